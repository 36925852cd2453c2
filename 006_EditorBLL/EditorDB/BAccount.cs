using System.Collections.Generic;
using System.Linq;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.BLL.EditorDB
{
    /// <summary> The account's own row in its database. </summary>
    public partial class BAccount : BKind<MAccount, JW_Account, BAccount>
    {
        protected override object Dal => DalFactory.EditorDB.Account;
        protected override int Level => 0;

        /// <summary> The row of that platform id, else the database's account row. </summary>
        public static MAccount GetByAccountID(DBKey aKey, long aAccountId)
        {
            List<MAccount> tAll = GetList(aKey, null);
            return tAll.FirstOrDefault(a => a.ID == aAccountId) ?? tAll.FirstOrDefault();
        }

        public static MAccount GetByAccountID(DBKey aKey) { return GetList(aKey, null).FirstOrDefault(); }

        public static bool EditBudget(TaskCommand aTask, DBKey aKey, double aBudget) { return EditDefault(aTask, aKey, GetIndex(aKey, null), aBudget, "Budget"); }
        public static bool EditExcludeIps(TaskCommand aTask, DBKey aKey, string aExcludeIps) { return EditDefault(aTask, aKey, GetIndex(aKey, null), aExcludeIps, "ExcludeIps"); }
        public static bool EditRegions(TaskCommand aTask, DBKey aKey, string aRegions) { return EditDefault(aTask, aKey, GetIndex(aKey, null), aRegions, "Regions"); }

        public static bool Restore(TaskCommand aTask, DBKey aKey) { return Restore(aTask, aKey, null); }

        /// <summary> Gives the account's database its account row when it has none; the name follows the platform's. </summary>
        public static void InitAccountData(DBKey aKey, long aAccountId, string aAccountName)
        {
            MAccount tAccount = GetByAccountID(aKey);
            if (tAccount == null)
                AddRows(null, aKey, null, new[] { new MAccount { ID = aAccountId, Name = aAccountName, Tag = "" } });
            else if (tAccount.Name != aAccountName)
                EditDefault(null, aKey, new List<long> { tAccount.UUID }, aAccountName, "Name");
        }

        /// <summary> Takes the account's row from the platform into its database. </summary>
        public static void GetAccountInfo(long aAccountId, bool aClearOther)
        {
            DBKey tKey = new DBKey { DBType = EDBType.AccountDB, Key = aAccountId.ToString() };
            ((IOnlineKind)new BAccount()).Download(tKey, Platform.Api(tKey), null, aClearOther);
        }
    }
}

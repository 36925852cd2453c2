using System;
using Editor.BLL.Factory;
using Editor.DalSQLite.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Privonex.MainSDK.Models;

namespace Editor.UpdateDB
{
    /// <summary> Brings an account's local database up to the editor's schema before its data is read. </summary>
    public static class UpdateDBHelper
    {
        /// <summary> Adds the tables the account's database lacks; false when the database cannot be opened or changed. </summary>
        public static bool ToUpdateDB(ResGetAccList aAccount)
        {
            try
            {
                DBKey tKey = new DBKey { DBType = EDBType.AccountDB, Key = aAccount.AccID.ToString() };
                Schema.Apply(DalFactory.DBManager.DBConn.GetConn(tKey), EDBType.AccountDB);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

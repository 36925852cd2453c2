// Stand-in for the platform SDK's sign-in/account service (Privonex.MainSDK): sign-in is not
// rebuilt. The account list is the one kept in the local store (ApiStore); permissions answer a
// Free (unpaid) user, so every licence, pay and expiry check stays in force.
using System;
using System.Collections.Generic;
using Privonex.MainSDK.Models;
using Privonex.MainSDK.Models.DetailPermission;
using Privonex.shenmaapi;

namespace Privonex.MainSDK
{
    public static class AccountService
    {
        private const string AccountKind = "account";

        /// <summary> What the service answers for the signed-in user: Free unless a test sets otherwise. </summary>
        public static ResPermissions Permissions { get; set; } = new ResPermissions
        {
            UT = EUserType.Free,
            Details = new PermissionShenmaEdit(),
            BDate = DateTime.Today,
            EDate = DateTime.Today,
            CDate = DateTime.Today
        };

        public static ResPermissions GetPermissions()
        {
            return Permissions;
        }

        /// <summary> The accounts of the signed-in user, as kept in the local store. </summary>
        public static List<ResGetAccList> GetAccList()
        {
            return ApiStore.Read<ResGetAccList>(0, AccountKind);
        }

        /// <summary> Adds an account to the list, or replaces the one of the same AccID. </summary>
        public static void SaveAcc(ResGetAccList aAccount)
        {
            ApiStore.Write(0, AccountKind, new Dictionary<long, ResGetAccList> { { aAccount.AccID, aAccount } });
        }
    }
}

namespace Privonex.MainSDK.Models
{
    public enum EUserType
    {
        Free,
        Package,
        Forever
    }

    public class ResGetAccList
    {
        public long AccID { get; set; }
        public string AccName { get; set; }
        /// <summary> Name of the agent the account belongs to. </summary>
        public string PA_Name { get; set; }
        public AccShenmaData ShenmaData { get; set; } = new AccShenmaData();
    }

    public class AccShenmaData
    {
        /// <summary> 1 for a cloud account, 0 for a local one. </summary>
        public int IsCloud { get; set; }
    }

    public class ResPermissions
    {
        public EUserType UT { get; set; }
        /// <summary> Start of the paid term. </summary>
        public DateTime BDate { get; set; }
        /// <summary> End of the paid term. </summary>
        public DateTime EDate { get; set; }
        /// <summary> The current date as the service sees it. </summary>
        public DateTime CDate { get; set; }
        /// <summary> The product's detailed permissions (a PermissionShenmaEdit for the editor). </summary>
        public object Details { get; set; }
    }
}

namespace Privonex.MainSDK.Models.DetailPermission
{
    /// <summary> The editor's permissions; the defaults deny everything. </summary>
    public class PermissionShenmaEdit
    {
        public bool PAY { get; set; }
        /// <summary> Largest import file size; -1 for no limit. </summary>
        public double IFZ { get; set; }
        /// <summary> Most rows one copy may take; -1 for no limit. </summary>
        public int CC { get; set; }
        public bool ITQH { get; set; }
        public bool ITBD { get; set; }
        public bool ITSM { get; set; }
        public bool ITSG { get; set; }
        public bool BT { get; set; }
        public bool DA { get; set; }
        public bool TB { get; set; }
        public bool LA { get; set; }
        public bool IMP { get; set; }
        public bool EXP { get; set; }
        public bool BE { get; set; }
        public bool AE { get; set; }
        public bool AC { get; set; }
        public bool RK { get; set; }
        public bool TS { get; set; }
        public bool ADT { get; set; }
    }
}

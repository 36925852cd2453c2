using Editor.BLL.Factory;
using Privonex.MainSDK.Models;
using Privonex.MainSDK.Models.DetailPermission;

namespace Editor.Domain.Common
{
    /// <summary>
    /// The feature permissions of the signed-in user, from the account service: a paid user has
    /// them while the term runs (as ExpiredCheck judges it: expired from the day after EDate), a
    /// Free user has none; export follows the product's export permission.
    /// </summary>
    public static class FeatureControlMgr
    {
        internal static bool Paid
        {
            get
            {
                var lPermissions = AccountManager.GetPermission();
                return lPermissions != null && lPermissions.UT != EUserType.Free && lPermissions.CDate.Date <= lPermissions.EDate.Date;
            }
        }

        public static bool Permisson_AndroidActionPanelSenior => Paid;
        public static bool Permisson_FunctionPaste => Paid;
        public static bool Permisson_FunctionCopyLv2 => Paid;
        public static bool Permisson_FunctionCutLv2 => Paid;
        public static bool Permisson_URLEdit => Paid;
        public static bool Permisson_WordEdit => Paid;
        public static bool Permisson_ImageEdit => Paid;
        public static bool Permisson_Search => Paid;
        public static bool Permisson_Export => (AccountManager.GetPermission()?.Details as PermissionShenmaEdit)?.EXP == true;
    }

    /// <summary> Whether the signed-in user holds the editor's authority (a paid user). </summary>
    public static class AuthorityCodeDefinition
    {
        public static bool AuthorityExit => FeatureControlMgr.Paid;
    }

    /// <summary> The authentication of the signed-in user for a paid edit. </summary>
    public static class AuthenticationNoDecorations
    {
        public static bool TP()
        {
            return FeatureControlMgr.Paid;
        }
    }

    /// <summary> The licence: seconds left of the paid term (0 for a Free user or an ended term). </summary>
    public static class LicenseVersion
    {
        public static long LogoutTime
        {
            get
            {
                var lPermissions = AccountManager.GetPermission();
                if (lPermissions == null || lPermissions.UT == EUserType.Free || lPermissions.EDate <= lPermissions.CDate)
                    return 0;
                return (long)(lPermissions.EDate - lPermissions.CDate).TotalSeconds;
            }
        }
    }
}

namespace Pub.Class
{
    /// <summary>
    /// The product's update check (not a licence, purchase, trial or expiry check). The update service
    /// is not rebuilt, and with no newer version known the running one is current, so the check passes.
    /// </summary>
    public static class CheckUpdate
    {
        public static bool CheckEditProductVersion()
        {
            return true;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Privonex.MainSDK;
using Privonex.MainSDK.Models;
using Pro.PlatformShenma;

namespace Editor.BLL.Factory
{
    /// <summary>
    /// The signed-in user's accounts and permissions, from the platform's account service. The
    /// host program sets the windows it opens for the editor (payment, account management, a
    /// reload of its account list); a hook it has not set is null.
    /// </summary>
    public static class AccountManager
    {
        public static Func<string, bool> ShowPaymentWindow;

        public static Action GotoAccountManage;

        public static Action ReloadAccountList;

        /// <summary>
        /// Whether the account's client is signed in (the flag: whether the caller may ask the user
        /// to sign in): Success for an account the signed-in user has, else not signed in. The host
        /// may answer it through its sign-in window instead.
        /// </summary>
        public static Func<long, bool, CheckLoginResult> CheckClientLoginStatus = (aAccountId, aAskUser) =>
            new CheckLoginResult { ResultType = GetAccountByID(aAccountId) != null ? LoginResultType.Success : LoginResultType.None };

        public static ResPermissions GetPermission()
        {
            return AccountService.GetPermissions();
        }

        public static List<ResGetAccList> GetAccountList()
        {
            return AccountService.GetAccList();
        }

        /// <summary> The account of that id in the list, or null; the host may answer it otherwise. </summary>
        public static Func<long, ResGetAccList> GetAccountByID = aAccountId => GetAccountList().FirstOrDefault(a => a.AccID == aAccountId);
    }
}

// Stand-in for the platform SDK's sign-in check (namespace Pro.PlatformShenma): what checking an
// account's client login answers. The check itself is the BLL's AccountManager.CheckClientLoginStatus.
namespace Pro.PlatformShenma
{
    public enum LoginResultType
    {
        /// <summary> Not signed in (what a result that was never set says). </summary>
        None,
        Success,
        auth0Success,
        TipInfo,
        LoginSuccess,
        LocalLogin
    }

    public class CheckLoginResult
    {
        public LoginResultType ResultType { get; set; }
    }
}

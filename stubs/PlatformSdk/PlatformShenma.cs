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
        /// <summary> What some callers name a signed-in answer: the same value as Success. </summary>
        LoginSuccess = Success,
        LocalLogin = Success
    }

    public class CheckLoginResult
    {
        public LoginResultType ResultType { get; set; }
    }
}

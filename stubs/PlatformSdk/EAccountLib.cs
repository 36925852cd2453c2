// Stand-in for the platform SDK's account library kinds (Privonex.MainSDK.Models): the values of an
// account's ShenmaData.IsCloud, with only the member the editor uses.
namespace Privonex.MainSDK.Models
{
    public static class EAccountLib
    {
        /// <summary> A local account (IsCloud 0). </summary>
        public const int Local = 0;
    }
}

using Privonex.shenmaapi;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary> The text of a failed platform call. </summary>
    internal static class APIFailureHelper
    {
        /// <summary> The failures, one a line; with none, the header's description. </summary>
        public static string GetFailureMessage(ResHeader aHeader)
        {
            return aHeader.failures.Count > 0 ? string.Join("\n", aHeader.failures) : aHeader.desc;
        }
    }
}

/*
 * Hands the business layer one logger, made once with the default level and the Editor.BLL name.
 */
using Pro.Common.Log;

namespace Editor.BLL.Factory
{
    /// <summary> The business layer's logger. </summary>
    public static class LogFactory
    {
        private static readonly MyLogParent sLog = new MyLogParent(MyLogParent.DefaultLogLevel, "Editor.BLL");

        public static MyLogParent GetLogger()
        {
            return sLog;
        }
    }
}

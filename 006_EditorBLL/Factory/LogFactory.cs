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

    /// <summary> 001 asks for the same logger under this name. </summary>
    public static class LoggerFactory
    {
        public static MyLogParent GetLogger()
        {
            return LogFactory.GetLogger();
        }
    }
}

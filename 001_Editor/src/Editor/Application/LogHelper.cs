using Pro.Common.Log;

namespace Editor.Application
{
    /// <summary>
    /// The editor's log, as ExLog is the control library's: callers write through
    /// LogHelper.Log.Print (a log4net ILog).
    /// </summary>
    public class LogHelper
    {
        private static MyLogParent _Log;

        /// <summary>
        /// Created on first use with the "Editor" name at the default level.
        /// </summary>
        public static MyLogParent Log
        {
            get
            {
                if (_Log == null)
                {
                    _Log = new MyLogParent(MyLogParent.DefaultLogLevel, "Editor");
                }
                return _Log;
            }
        }
    }
}

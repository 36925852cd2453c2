/*
 * Holds one shared data-interface logger, built lazily on first read with the current LogLevel,
 * which starts at the library default.
 */
using Pro.Common.Log;

namespace Report.DataInterface.Log
{
    public class DataInterfaceLog
    {
        private static LogLevel logLevel;

        private static MyLogParent dataInterfaceLog;

        public static LogLevel LogLevel
        {
            get
            {
                return logLevel;
            }
            set
            {
                logLevel = value;
            }
        }

        public static MyLogParent DataInterface
        {
            get
            {
                if (dataInterfaceLog == null)
                {
                    // Built with the level current at first read; assigning null to DataInterface
                    // makes the next read build a fresh one using the level at that time.
                    dataInterfaceLog = new MyLogParent(LogLevel, StringTable.Hidden.Text(0));
                }
                return dataInterfaceLog;
            }
            set
            {
                dataInterfaceLog = value;
            }
        }

        static DataInterfaceLog()
        {
            logLevel = MyLogParent.DefaultLogLevel;
        }
    }
}

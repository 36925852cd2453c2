using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace Pro.Common.Log
{
    /// <summary>
    /// A named logger of one assembly or module, writing through log4net at the level it was made with.
    /// </summary>
    public class MyLogParent
    {
        public static LogLevel DefaultLogLevel { get; set; } = LogLevel.Info;

        public MyLogParent(LogLevel aLevel, string aName)
        {
            Level = aLevel;
            Print = LogManager.GetLogger(typeof(MyLogParent).Assembly, aName ?? "");
            if (Print.Logger is Logger tLogger)
            {
                tLogger.Level = ToLog4netLevel(aLevel);
            }
        }

        public LogLevel Level { get; }

        /// <summary> The log4net logger that does the writing. </summary>
        public ILog Print { get; }

        private static Level ToLog4netLevel(LogLevel aLevel)
        {
            switch (aLevel)
            {
                case LogLevel.All: return log4net.Core.Level.All;
                case LogLevel.Debug: return log4net.Core.Level.Debug;
                case LogLevel.Info: return log4net.Core.Level.Info;
                case LogLevel.Warn: return log4net.Core.Level.Warn;
                case LogLevel.Error: return log4net.Core.Level.Error;
                case LogLevel.Fatal: return log4net.Core.Level.Fatal;
                default: return log4net.Core.Level.Off;
            }
        }
    }
}

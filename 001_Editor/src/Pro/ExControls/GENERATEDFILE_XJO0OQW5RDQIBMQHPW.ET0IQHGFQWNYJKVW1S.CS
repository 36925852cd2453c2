namespace Pro.ExControls {
    
    
    /// <summary>
    /// LogUtils
    /// </summary>
    internal class LogUtils {
        
        private static readonly string assemblyName;
        
        private static Pro.Common.Log.LogLevel level;
        
        private static Pro.Common.Log.MyLogParent logger;
        
        public static Pro.Common.Log.LogLevel Level {
            get {
                return level;
            }
            set {
                level = value;
            }
        }
        
        public static Pro.Common.Log.MyLogParent Logger {
            get {
                if ((logger == null)) {
                    logger = new Pro.Common.Log.MyLogParent(Level, assemblyName);
                }
                return logger;
            }
            set {
                logger = value;
            }
        }
        
        static LogUtils() {
            assemblyName = global::System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            level = Pro.Common.Log.MyLogParent.DefaultLogLevel;
        }
    }
}

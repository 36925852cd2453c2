namespace Pro.Common.Log
{
    /// <summary> How much a logger writes, from everything (All) to nothing (Off). </summary>
    public enum LogLevel
    {
        All,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        Off
    }
}

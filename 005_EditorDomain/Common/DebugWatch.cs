namespace Editor.Domain.Common
{
    /// <summary> Debug watch points; no watch stops a method, so each runs as written. </summary>
    public static class DebugWatch
    {
        /// <summary> Whether the method at this watch point (named by aPoint) may run. </summary>
        public static bool GetFunIsRun(string aPoint)
        {
            return true;
        }
    }
}

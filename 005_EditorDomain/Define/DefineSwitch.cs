namespace Editor.Domain.Define
{
    /// <summary> Switches for testing; off, so the code runs as written. </summary>
    public static class DefineSwitch
    {
        /// <summary> Skips the guarded initialisation for testing when on. </summary>
        public static bool CommContinue = false;
    }
}

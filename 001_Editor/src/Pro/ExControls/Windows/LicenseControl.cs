namespace Pro.ExControls.Windows
{
    /// <summary>
    /// The licence check that guards licensed controls (batch check). The licence server that
    /// would vouch for a licence can't be had, so, like a licence server that can't be reached,
    /// the check always refuses: the guarded code stays behind it.
    /// </summary>
    public class LicenseControl
    {
        private static readonly LicenseControl _Instance = new LicenseControl();

        public static LicenseControl GetInstance()
        {
            return _Instance;
        }

        public LicenseManager ControlManger { get; } = new LicenseManager();

        public class LicenseManager
        {
            public bool isVaild()
            {
                return false;
            }
        }
    }
}

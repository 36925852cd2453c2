namespace Editor.Domain.Common
{
    /// <summary>
    /// Which editor build this is. The code is shared with the SMZL ShenMa build, which skips the
    /// phone edit panel; this build (0) is the editor itself.
    /// </summary>
    public static class EDITORID
    {
        public const int Character_SMZLShenMa = 1;

        public static int CURRENT = 0;
    }
}

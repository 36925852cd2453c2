namespace Editor.Domain.Common
{
    /// <summary> The editor's configuration flags. </summary>
    public static class JWConfiguration
    {
        /// <summary> The Android grid is part of the editor. </summary>
        public static bool AND = true;
    }
}

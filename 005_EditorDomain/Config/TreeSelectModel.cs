namespace Editor.Domain.Config
{
    /// <summary> The tree modes EditorConfig.TreeSelectModel holds (1 the multi-select custom tree). </summary>
    public static class TreeSelectModel
    {
        /// <summary> One node selected at a time, by its name (the navigate bar shows it). </summary>
        public const int Single = 0;
    }
}

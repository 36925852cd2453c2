namespace Editor.Domain.EditorDB
{
    /// <summary> What was done to a row locally since the last download or upload. </summary>
    public enum EditLocalStatus
    {
        Normal,
        Added,
        Modified,
        Deleted
    }
}

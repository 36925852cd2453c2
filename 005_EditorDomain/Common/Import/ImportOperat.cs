namespace Editor.Domain.Common.Import
{
    /// <summary> 导入方式: add new rows and update existing ones, only add, or only update. </summary>
    public enum ImportOperat
    {
        InsertUpdate,
        Insert,
        Update
    }
}

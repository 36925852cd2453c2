namespace Editor.Application.CustomControls.CustomDataGrid.CellModel
{
    /// <summary>
    /// Edit state of a grid cell or row: unchanged, added, modified or deleted.
    /// </summary>
    public enum TagType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// 添加
        /// </summary>
        Add,
        /// <summary>
        /// 修改
        /// </summary>
        Update,
        /// <summary>
        /// 删除
        /// </summary>
        Delete,
    }
}

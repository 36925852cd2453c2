namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// 定义了选择的状态
    /// </summary>
    public enum TreeViewSelectStatus
    {
        /// <summary>
        /// 全选
        /// </summary>
        All,
        /// <summary>
        /// 全部部分选，即父子级没有统一的选择状态
        /// </summary>
        All_Part,
        /// <summary>
        /// 部分选中，至少有一个子级被选中；
        /// </summary>
        Part,
        /// <summary>
        /// 没有选中
        /// </summary>
        None
    }
}

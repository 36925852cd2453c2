namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// 定义了treeView可以单击选择的几种模式
    /// </summary>
    public enum TreeViewClickType
    {
        /// <summary>
        /// 默认模式，在checkBox上单击为全选，在节点上单击为单选
        /// </summary>
        Default,
        /// <summary>
        /// 在checkBox上单击为全选，在节点上单击为多选，即唯一文本加亮显示
        /// </summary>
        Checkbox,
        /// <summary>
        /// 按住Ctrl键单击为多选，单击为全选
        /// </summary>
        Ctrl
    }
}

using System;

namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// 定义了treeView控件中选择的类型，单选和多选
    /// </summary>
    public enum TreeViewSelectType
    {
        /// <summary>
        /// 单选
        /// </summary>
        Single,
        /// <summary>
        /// 多选
        /// </summary>
        Multi,
    }
}

/*
 * TreeViewIndexData carries one tree entry's payload: a row key, a structural UUID, a display
 * name, a Pause value and an item type. TreeViewNode wraps one payload and links it to its parent
 * and its previous and next siblings, so each level forms a doubly linked sibling chain, with the
 * first child reached through Child. New nodes start unlinked and collapsed, so callers must wire
 * every link themselves.
 */
using Editor.BLL;
using Editor.Domain.CommEnum;
using System.Windows.Controls;
using System.Windows;

namespace Editor.Application.CustomControls.CustomTreeView
{
    /// <summary>
    /// 数据类型
    /// </summary>
    public class TreeViewIndexData
    {
        public TreeViewIndexData()
        {
            // Name starts empty rather than null; Pause and UUID start at -1 and 0 until a caller
            // assigns them.
            this.Name = "";
            this.Pause = -1;
            this.UUID = 0;
        }

        //五张表的主键ID
        public long ID;

        /*结构的唯一ID，大纲表和故事表是没有唯一ID，通过UUID固定，大纲表与大纲表的关联通过这个作为组织结构
                   对应本地 
                            大纲 UUID 
                            故事（类型/模版）：文档UUID 
                            人物 人物UUID
                            客体 客体UUID
                            环境 环境UUID
                            图片 文档UUID*/
        public long UUID;
        public string Name;
        public int Pause;

        private EDataType _ItemType;

        public EDataType ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }
    }

    public class TreeViewNode
    {
        /// <summary>
        /// Keeps the passed data object itself, not a copy, so later edits to it show through this
        /// node.
        /// </summary>
        public TreeViewNode(TreeViewIndexData data)
        {
            this.Data = data;
            this.Previous = null;
            this.Next = null;
            this.Parent = null;
            this.Child = null;
            this.IsExpand = false;
        }

        private TreeViewIndex _Child; //首个子结点的索引
        public TreeViewIndex Child
        {
            get { return _Child; }
            set { _Child = value; }
        }

        private TreeViewIndexData _Data; //按数据结构类型封装结点数据
        public TreeViewIndexData Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        private bool _IsExpand; //是否已经张开，只对非终端结点有意义
        public bool IsExpand
        {
            get { return _IsExpand; }
            set { _IsExpand = value; }
        }

        /// <summary>
        /// Setters only store the reference and never update the other node's Previous, so callers
        /// keep both directions in step.
        /// </summary>
        private TreeViewNode _Next; //同层的下一个兄弟结点的索引
        public TreeViewNode Next
        {
            get { return _Next; }
            set { _Next = value; }
        }

        private TreeViewNode _Parent; //父结点的索引
        public TreeViewNode Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        private TreeViewNode _Previous; //同层的前一个兄弟结点的索引
        public TreeViewNode Previous
        {
            get { return _Previous; }
            set { _Previous = value; }
        }
    }
}

/*
 * Filters the tree by whether data of one type exists, with the status as an int.
 */
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common
{
    /// <summary> 按"存在/不存在"某类数据筛选树 </summary>
    public class TreeViewSearchExist
    {
        public int ExistStatus { get; set; }

        public EDataType Type { get; set; }
    }
}

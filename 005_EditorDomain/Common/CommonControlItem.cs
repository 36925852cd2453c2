using Editor.Domain.Common.Filter;

namespace Editor.Domain.Common
{
    /// <summary> 下拉框的一项: the text shown and the value it stands for. </summary>
    public class CommonControlItem
    {
        public long Id { get; set; }

        public string Text { get; set; }

        public object Value { get; set; }

        public bool Check { get; set; }

        /// <summary> The saved advanced search the item opens, if it is one. </summary>
        public MAdSearch AdSearch { get; set; }
    }
}

/*
 * Chosen per column by EAdSearchAllExtensions' Fields table; unmatched names get TextBox.
 */
namespace Editor.Domain.CommEnum
{
    /// <summary> 高级搜索列的取值控件 </summary>
    public enum SearchColumnValueType
    {
        TextBox,
        CheckBox,
        Number,
        DatePicker
    }
}

/*
 * An entry of the search scope box, with its shown Text and an integer Value.
 */
namespace Editor.Domain.Setting
{
    /// <summary> 选择账户窗口的搜索范围 </summary>
    public class SelectAccountComboxItem
    {
        public string Text { get; set; }

        public int Value { get; set; }
    }
}

/*
 * The account window's search: the typed Text, plus the chosen scope as its label and as its
 * SelectAccountItemType.
 */
namespace Editor.Domain.Setting
{
    /// <summary> 选择账户窗口的搜索 </summary>
    public class SelectAccountSearchModel
    {
        public string Text { get; set; }

        public string ItemText { get; set; }

        public SelectAccountItemType ItemType { get; set; }
    }
}

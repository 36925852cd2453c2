namespace Editor.Application.Center
{
    /// <summary>
    /// The idea grid's keys: hotkey command names (as HotkeyManager holds them), the name of the
    /// header filter button, and the columns (JW_Idea's) its header filters search.
    /// </summary>
    public static class SKeys
    {
        public const string CommandKey_Copy = "复制";
        public const string CommandKey_Cut = "剪切";
        public const string CommandKey_Pase = "粘贴";
        public const string CommandKey_Delete = "删除";
        public const string CommandKey_Restore = "还原";
        public const string CommandKey_DelCache = "删除行";
        public const string CommandKey_SelectAll = "全选";

        public const string SKeysHeaderFilter = "HeaderFilter";
        public const string SKeysConstantTextFilterCount = "Title";
        public const string SKeysDefaultTextFilterCount = "Description";
        public const string SKeysDefaultEnumFilterCount = "OnlineStatus";
        public const string SKeysDefaultDateFilterCount = "LastUpdateTime";
        public const string SKeysDefaultDigitFilterCount = "ID";
        public const string SKeysDefaultEditStateFilterCount = "LocalStatus";
    }
}

namespace Editor.Application.Center
{
    /// <summary> The iOS grid's hotkey command names (as HotkeyManager holds them). </summary>
    public static class CenterEnum
    {
        public const string EShortcutKey_Cpm_CUT = "剪切";
        public const string EShortcutKey_Cpm_COPY = "复制";
        public const string EShortcutKey_Cpm_PASTE = "粘贴";
        public const string EShortcutKey_Cpm_DELETE = "删除";
        public const string EShortcutKey_Cpm_READD = "重新上传";
        public const string EShortcutKey_Cpm_RESTORE = "还原";
        public const string EShortcutKey_Cpm_SELECT_ALL = "全选";
    }
}

namespace Editor.Application.Operate.EditPanel
{
    /// <summary> Hotkey settings: the command names the detail grid looks its hotkeys up by. </summary>
    public static class HotKeyConfig
    {
        public static class HotkeyName
        {
            public const string SeniorDetailSelectAll = "全选";
            public const string SeniorDetailAdd = "新增";
            public const string SeniorDetailDelete = "删除";
            public const string SeniorDetailRestore = "还原";
            public const string SeniorDetailCopy = "复制";
            public const string SeniorDetailPaste = "粘贴";
            public const string SeniorDetailCut = "剪切";
        }
    }
}

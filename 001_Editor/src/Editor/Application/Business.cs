namespace Editor.Application
{
    /// <summary> Names the business code looks things up by. </summary>
    public static class Business
    {
        /// <summary> The hotkey names of the center grid's commands (as HotkeyManager holds them). </summary>
        public static class StaticString
        {
            public const string Center_SelectAll = "全选";
            public const string Center_Undo = "撤销";
            public const string Center_Delete = "删除";
            public const string Center_Restore = "恢复";
            public const string Center_Copy = "复制";
            public const string Center_Paste = "粘贴";
            public const string Center_Cut = "剪切";
        }
    }
}

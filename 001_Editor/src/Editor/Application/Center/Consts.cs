namespace Editor.Application.Center
{
    /// <summary>
    /// The senior hunter grid's texts: hotkey command names (as HotkeyManager holds them), the tag
    /// filter's column, the filter bar labels and a log message.
    /// </summary>
    public static class Consts
    {
        public const string MainWindow_HotKey_Refresh_Center = "刷新";
        public const string MainWindow_HotKey_Copy_Center = "复制";
        public const string MainWindow_HotKey_Cut_Center = "剪切";
        public const string MainWindow_HotKey_Paste_Center = "粘贴";
        public const string MainWindow_HotKey_Delete_Center = "删除";
        public const string MainWindow_HotKey_DeleteReAdd_Center = "重新上传";
        public const string MainWindow_HotKey_Restore_Center = "还原";

        public const string MainWindow_Filter_TuiGuangBiaoQian = "LocalStatus";
        // {0} column, {1} first value, {2} second value; HeadFormat: {1} the sign's text, {2} the values.
        public const string MainWindow_Filter_HeadNameFormat = "{0}：{1}";
        public const string MainWindow_Filter_HeadNameFormat2 = "{0}：{1} - {2}";
        public const string MainWindow_Filter_HeadFormat = "{0} {1} {2}";
        public const string MainWindow_Filter_FilterSeperator = "、";
        public const string Commom_Fomat_UserControlFailed = "Column settings failed";
    }
}

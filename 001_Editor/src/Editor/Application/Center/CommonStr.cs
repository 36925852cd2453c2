namespace Editor.Application.Center
{
    /// <summary>
    /// The group grid's texts: hotkey command names (as HotkeyManager holds them), the columns its
    /// header filters search (JW_Group's), and the filter bar labels.
    /// </summary>
    public static class CommonStr
    {
        public const string Hotkey_Center_SelectAll = "全选";
        public const string Hotkey_Center_CopyToCampaign = "复制到计划";
        public const string Hotkey_Center_Delete = "删除";
        public const string Hotkey_Center_Restore = "还原";
        public const string Hotkey_Center_Copy = "复制";
        public const string Hotkey_Center_Paste = "粘贴";
        public const string Hotkey_Center_Cut = "剪切";

        public const string ColumnTitle_ID = "ID";
        public const string ColumnTitle_OnlineStatus = "OnlineStatus";
        public const string ColumnTitle_Pause = "Pause";
        public const string ColumnTitle__AdPlatform = "AdPlatformOS";
        public const string ColumnTitle_Campaign_CoId = "PlanUUID";
        public const string ColumnTitle_Group_UserID = "Name";
        public const string ColumnTitle_DeleteStatus = "LastUpdateTime";
        public const string ColumnTitle_CoId = "PlanID";
        public const string ColumnTitle_GrId = "UUID";
        public const string ColumnTitle_FlowRate = "BroadRatio";
        public const string ColumnTitle_YoYearRate = "ExactRatio";
        public const string Title_EditState = "LocalStatus";

        // {0} column, {1} first value, {2} second value; Filter_HeaderSearch: {1} the sign's text, {2} the values.
        public const string Filter_HeaderSearch_Empty = "{0} 为空";
        public const string Filter_HeaderSearch_NotEmpty = "{0} 不为空";
        public const string Filter_HeaderSearch_InRange = "{0} 在 {1} 和 {2} 之间";
        public const string Filter_HeaderSearch = "{0} {1} {2}";
        public const string String_Or = " 或 ";
    }
}

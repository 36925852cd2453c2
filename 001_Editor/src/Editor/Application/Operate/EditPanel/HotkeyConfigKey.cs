/*
 * Holds the command names the CSS grid looks its hotkeys up by; the texts equal those of
 * HotKeyConfig.HotkeyName, so both grids share the same command names.
 */
namespace Editor.Application.Operate.EditPanel
{
    /// <summary> Command names of the CSS grid's hotkeys (HotkeyManager.GetHotkey). </summary>
    public static class HotkeyConfigKey
    {
        public const string SeniorCss_SelectAll = "全选";
        public const string SeniorCss_AddNewGroup = "新增";
        public const string SeniorCss_Delete = "删除";
        public const string SeniorCss_Restore = "还原";
        public const string SeniorCss_Copy = "复制";
        public const string SeniorCss_Paste = "粘贴";
        public const string SeniorCss_Cut = "剪切";
    }
}

namespace Editor.Domain.Common
{
    /// <summary> Command names the grids look their hotkeys up by. </summary>
    public static class Hotkey
    {
        public const string CenterFilterClear = "清除筛选";
        public const string CenterSearch = "搜索";
        public const string CenterAdd = "新增";
        public const string CenterEdit = "编辑";
        public const string CenterDelete = "删除";
        public const string CenterRestore = "还原";
        public const string CenterCurson = "光标";
    }
}

namespace Editor.Application.Operate.EditPanel
{
    /// <summary> Command names the grids look their hotkeys up by (HotkeyManager.GetHotkey). </summary>
    public static class EditPanelConstString
    {
        public const string 命令_启停账号 = "启停账号";
        public const string 命令_修改账号名 = "修改账号名";
        public const string 命令_批量修改 = "批量修改";
        public const string 命令_还原账户 = "还原账户";
        public const string 命令_删除账户 = "删除账户";
        public const string 命令_删除重建账户 = "删除重建账户";
        public const string 命令_复制账户 = "复制账户";
    }
}

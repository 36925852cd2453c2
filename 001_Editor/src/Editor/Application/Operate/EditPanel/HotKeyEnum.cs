namespace Editor.Application.Operate.EditPanel
{
    /// <summary> Hotkeys of the sublink grid; a member's name is the command name looked up. </summary>
    public enum HotKeyEnum
    {
        OR,
        AND,
        Exclude,
        Contain,
        Replace,
        Export,
        Search
    }
}

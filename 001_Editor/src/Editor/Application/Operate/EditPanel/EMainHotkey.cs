namespace Editor.Application.Operate.EditPanel
{
    /// <summary> Hotkeys of the main grids; a member's name is the command name looked up. </summary>
    public enum EMainHotkey
    {
        EClearAccountCenterSearchOption,
        EGoToCreateSearchOption,
        ESearchPasteOption,
        EExactSearchIcon,
        ESwitchDetailKeyOption,
        ECenterPasteOption,
        ECenterCutOption
    }
}

namespace Editor.Domain.Setting
{
    /// <summary> 编辑器设置 saved by the settings window: 0 checks before upload, 1 skips the check. </summary>
    public class EditorConfigSetting
    {
        public int IgnoreValidate { get; set; }
    }
}

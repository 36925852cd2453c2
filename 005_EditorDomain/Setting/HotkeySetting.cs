namespace Editor.Domain.Setting
{
    /// <summary> 快捷键设置, saved whole as JSON in the editor settings file. </summary>
    public class HotkeySetting
    {
    }
}

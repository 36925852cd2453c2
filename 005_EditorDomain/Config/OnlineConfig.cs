using Editor.Domain.Setting;

namespace Editor.Domain.Config
{
    /// <summary> 线上配置: the upload sizes in force (the saved ones once loaded). </summary>
    public static class OnlineConfig
    {
        public static UploadSetting Upload { get; set; } = new UploadSetting();
    }
}

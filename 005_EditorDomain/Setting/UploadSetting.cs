namespace Editor.Domain.Setting
{
    /// <summary>
    /// 上传设置: how many items one platform call carries, per kind and action. The defaults are
    /// the largest counts the settings window allows.
    /// </summary>
    public class UploadSetting
    {
        public int APICount { get; set; } = 100;

        public int PlanAddCount { get; set; } = 100;

        public int PlanUpdateCount { get; set; } = 10;

        public int PlanDeleteCount { get; set; } = 1000;

        public int GroupAddCount { get; set; } = 1000;

        public int GroupUpdateCount { get; set; } = 10;

        public int GroupDeleteCount { get; set; } = 5000;

        public int KeywordAddCount { get; set; } = 5000;

        public int KeywordUpdateCount { get; set; } = 10000;

        public int KeywordDeleteCount { get; set; } = 3000;

        public int IdeaAddCount { get; set; } = 3000;

        public int IdeaUpdateCount { get; set; } = 3000;

        public int IdeaDeleteCount { get; set; } = 3000;

        public int TemplateAddCount { get; set; } = 3000;

        public int TemplateUpdateCount { get; set; } = 3000;

        public int TemplateDeleteCount { get; set; } = 15;
    }
}

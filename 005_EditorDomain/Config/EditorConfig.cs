using System;
using System.IO;

namespace Editor.Domain.Config
{
    /// <summary>
    /// 编辑器配置: where the editor keeps its files, and the delays, counts and switches the
    /// windows read. The switches are set at start from the saved settings and by the settings
    /// window.
    /// </summary>
    public static class EditorConfig
    {
        /// <summary> The editor's folder in the user's application data. </summary>
        public static string DataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Editor");

        /// <summary> 编辑器设置文件 (hotkeys, upload sizes, switches). </summary>
        public static string EditorSettingFilePath
        {
            get { return Path.Combine(DataPath, "EditorSetting.ini"); }
        }

        /// <summary> 应用设置文件 (remarks, common accounts). </summary>
        public static string AppSettingFilePath
        {
            get { return Path.Combine(DataPath, "AppSetting.ini"); }
        }

        /// <summary> 模板图片目录: one folder per account under it. </summary>
        public static string TemplateImagePath
        {
            get { return Path.Combine(DataPath, "TemplateImage"); }
        }

        /// <summary> 导入模板目录 </summary>
        public static string EditorImportTemplate
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ImportTemplate"); }
        }

        /// <summary> 导入模板的扩展名 </summary>
        public const string EditorImportTemplateExe = ".csv";

        /// <summary> 0: check before upload; 1: skip the check. </summary>
        public static int IgnoreValidate { get; set; }

        /// <summary> 0: check repeats; 1: skip the repeat check. Follows IgnoreValidate. </summary>
        public static int IgnoreRepeatCheck { get; set; }

        /// <summary> 树的模式: 1 custom tree, else plan tree. </summary>
        public static int TreeSelectModel { get; set; }

        public static bool IsBackTaskBarVisible { get; set; } = true;

        /// <summary> 后台任务栏最多显示几项, and the width of one. </summary>
        public const int BackTaskMaxShow = 5;

        public const double BackTaskWidth = 200;

        /// <summary> 文本搜索的等待 (ms) after the last key. </summary>
        public const int TextSearchDelay = 500;

        /// <summary> 文本预览的等待 (ms). </summary>
        public const int TextPreviewDelay = 300;

        /// <summary> 忙碌标志的等待 (ms). </summary>
        public const int BusySignDelay = 300;

        /// <summary> 进度条报告的间隔 (ms); 0 reports every value. </summary>
        public const int ProgressBarReportDelay = 100;

        /// <summary> 进度条显示前的等待 (ms): short tasks never show a bar. </summary>
        public const int ProgressBarShowDelay = 500;

        /// <summary> 表格每次读取的行数, and the most rows a grid reads. </summary>
        public const int DataGridPerReadCount = 1000;

        public const int DataGridMaxReadCount = 100000;

        /// <summary> 每处理多少项刷新一次界面. </summary>
        public const int PerRefreshCount = 100;

        /// <summary> 报表图表的动画时长 (ms) and zoom speed. </summary>
        public const int ReportAnimationsSpeed = 300;

        public const double ReportZoomingSpeed = 0.8;

        /// <summary> 账户报表列出的关键词、搜索词、地域数. </summary>
        public const int AccountReport_KeywordCount = 10;

        public const int AccountReport_QuerywordCount = 10;

        public const int AccountReport_RegionCount = 10;

        public const string AddIdeaSelectGroupEmpty = "请先选择推广组";

        public const string OperateFail = "操作失败";
    }
}

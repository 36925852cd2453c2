/*
 * Holds fixed display texts, both as plain constants that callers read directly and as key-to-text
 * tables behind lookup methods. I18n, EditorLang, EditorImportExportLang and DefaultLang each keep
 * a private dictionary; their string lookups return the key itself when it has no entry, so a
 * missing entry shows the raw key instead of failing. EditorLang.GetLangLabel is the one lookup
 * with no fallback. Several texts carry string.Format placeholders that the caller has to fill.
 */
using System.Collections.Generic;

// The texts the editor's windows, logs and task messages show, under the names their callers use.
namespace Editor.Application
{
    /// <summary>
    /// Texts for function, method and task logging, for load and lookup failures, for CSV export
    /// and for the column titles of a check result. All of them are plain literals except
    /// BatchCheckInfo, which needs two format arguments.
    /// </summary>
    public static class EResourceText
    {
        /// <summary>
        /// FunctionBegin and MethodBegin mark the start of a step; the Failure texts beside them
        /// mark its failure and carry no placeholder, so any detail has to be appended by the
        /// caller.
        /// </summary>
        public const string FunctionBegin = "功能开始";
        public const string FunctionStartupFailure = "功能启动失败";
        public const string MethodBegin = "方法开始";
        public const string MethodFailure = "方法执行失败";
        public const string TaskFailure = "任务执行失败";
        public const string UserCancels = "用户取消";
        public const string LoadingPageFailure = "加载页面失败";
        public const string LoadingDataFailure = "加载数据失败";
        /// <summary>
        /// Differs from LoadingDataFailure only by an added reason, so a caller can tell an absent
        /// record apart from a failed read.
        /// </summary>
        public const string LoadingDataNotExistFailure = "加载数据失败：数据不存在";
        public const string ObtainFailure = "获取数据失败";
        public const string ObtainDisplayUrlFailure = "获取显示网址失败";
        public const string ObtainAccessAddressFailure = "获取访问网址失败";
        public const string GetPauseIdentifyingFailure = "获取暂停状态失败";
        public const string GetMatchTypeIdentifyingFailure = "获取匹配方式失败";
        public const string GetKeywordPriceIdentifyingFailure = "获取关键词出价失败";
        public const string GetGroupSuitableIdentifyingFailure = "获取单元适配失败";
        public const string GetGroupPriceIdentifyingFailure = "获取单元出价失败";
        /// <summary>
        /// GenerateCsvFailure, ExportCsvSuccess and CsvFileOutput are three separate texts: the
        /// failure, the success and the action name can each be changed on its own.
        /// </summary>
        public const string GenerateCsvFailure = "生成CSV文件失败";
        public const string ExportCsvSuccess = "导出CSV文件成功";
        public const string CsvFileOutput = "导出CSV文件";
        public const string DefaultNameCsv = "批量检查结果";
        /// <summary>
        /// A custom .NET date-time format: four-digit year, month and day, a hyphen, then 24-hour
        /// hour, minutes and seconds. A formatted value is 15 characters long, eight digits, a
        /// hyphen and six digits, and contains only digits and a hyphen, so it fits into a file
        /// name.
        /// </summary>
        public const string DateTimeFormatCsv = "yyyyMMdd-HHmmss";
        /// <summary> Done first, then total. </summary>
        public const string BatchCheckInfo = "已检查 {0} / {1}";
        /// <summary>
        /// GroupPrice holds the same text as TitleGroupPrice below; they are separate constants, so
        /// changing one leaves the other as it is.
        /// </summary>
        public const string KeywordPrice = "关键词出价";
        public const string GroupPrice = "单元出价";
        /// <summary>
        /// The Title constants are the header texts of a check result's columns, from line number
        /// and error message through plan, group, keyword and creative fields to the two URLs.
        /// </summary>
        public const string TitleLine = "行号";
        public const string TitleMessage = "错误信息";
        public const string TitlePlanName = "推广计划";
        public const string TitleGroupName = "推广单元";
        public const string TitleGroupPrice = "单元出价";
        public const string TitleGroupApp = "单元适配";
        public const string TitleWord = "关键词";
        public const string TitlePrice = "出价";
        public const string TitleMatchType = "匹配方式";
        public const string TitlePause = "暂停/启用";
        public const string TitleTitle = "标题";
        public const string TitleDescription = "描述";
        public const string TitleShowUrl = "显示网址";
        public const string TitleRealVisitUrl = "访问网址";
    }

    /// <summary>
    /// Status texts for update and report-data tasks: success, failure and cancellation of an
    /// update, completion and cancellation of report generation and loading, and the names of the
    /// update tasks. All are plain literals with no placeholders.
    /// </summary>
    public static class LanguageShow
    {
        public const string Yetstop = "任务已停止";
        public const string UpdateSuccess = "修改成功";
        public const string UpdateError = "修改失败";
        public const string UpdateManed = "修改已取消";
        public const string Altered = "修改";
        public const string ImprovementIB = "优化";
        public const string PrinciPlus = "账户报告查看";
        public const string AccountReport = "账户报告";
        public const string ReportDataTask = "获取报告数据";
        public const string ReportOfDataMade = "报告数据生成完成";
        public const string ReportOfDataMadeMan = "报告数据生成已取消";
        public const string ReportOfLoadedData = "报告数据加载完成";
        public const string ReportOfLoadedDataMan = "报告数据加载已取消";
        public const string DownloadingReTask = "正在重新下载";
        public const string UpdatingRecordLogoDataTask = "修改推广Logo";
        public const string UpdatingKeywordPriceDataTask = "修改关键词出价";
        public const string UpdatingGroupPriceDataTask = "修改单元出价";
        public const string UpdateTelephoneRecordDataTask = "修改推广电话";
    }

    /// <summary>
    /// Generic outcome texts for an operation: completed, failed and cancelled.
    /// </summary>
    public static class CommLanguageKey
    {
        public const string Key_OfComplate = "操作完成";
        public const string Key_OfError = "操作出错";
        public const string Key_OfCancel = "操作已取消";
    }

    /// <summary>
    /// The error title, the prompt title and the messages shown while a batch check runs, when it
    /// is stopped or closed early, and when it finishes.
    /// </summary>
    public static class LanguagePack
    {
        public const string SLID_AppError = "程序异常";
        public const string SLID_MessageTip = "提示";
        public const string BatchNew_Message_1 = "是否停止当前检查？";
        public const string BatchNew_Message_2 = "检查未完成，是否关闭？";
        public const string BatchNew_Message_3 = "检查完成";
        public const string BatchNew_Message_5 = "正在检查……";
    }

    /// <summary>
    /// Confirmation texts: the prompt title, the question of whether to act on all data when
    /// nothing is selected, the delete and restore confirmations, and a file name text for an
    /// export.
    /// </summary>
    public static class BaseLang
    {
        public const string SedPromptInfo = "提示";
        public const string SedSelectAll = "没有选中数据，是否对全部数据执行？";
        public const string SedExecuteDelete = "确定删除选中的数据？";
        public const string SedSublinkRestore = "确定还原选中的子链？";
        public const string SedSublinkExportFileName = "子链";
    }

    /// <summary>
    /// The single text shown when an edit fails.
    /// </summary>
    public static class MessageConsts
    {
        public const string EditException = "编辑出错";
    }

    /// <summary> Task and panel texts by key; an unknown key gives itself. </summary>
    public static class I18n
    {
        /// <summary>
        /// Keys are matched with the default case-sensitive comparer, so a key that differs only in
        /// case misses and comes back unchanged. Entries holding {0} or {1} still need
        /// string.Format from the caller; the row-tip entry, formatted with 3 and 2, names row 3
        /// and word 2.
        /// </summary>
        private static readonly Dictionary<string, string> mTexts = new Dictionary<string, string>
        {
            { "Common", "通用" },
            { "group_edit", "单元编辑" },
            { "task_throw_exception", "任务执行出错" },
            { "task_word_update_failed", "关键词修改失败" },
            { "task_insertwordcomplate", "关键词插入完成" },
            { "task_insertcomplate", "插入完成" },
            { "task_delete_failed", "删除失败" },
            { "task_common_success", "执行成功" },
            { "task_common_fail", "执行失败" },
            { "Task_faild", "任务失败" },
            { "Task_complate", "任务完成" },
            { "Task_complate_fail", "任务完成，部分失败" },
            { "RI_Advanced_AccountBudget_def_DayBudgetLimitNotNull", "每日预算（不能为空）" },
            { "ServiceCharge", "消费" },
            { "NegativeWordView_UserWordCount", "已使用 {0} 个" },
            { "Word_ValidationOnly_Negative_Tips_PCSearch_Edit", "第{0}个否定关键词：" },
            { "Word_ValidationOnly_Negative_Tips_PPCSearch_Rows", "第{0}行第{1}个否定关键词：" },
            { "NewDataSheetView_NegativeWordGv_TIP_RepeatRow", "（重复）" }
        };

        /// <summary>
        /// Returns the mapped text or, for an unknown key, the key itself: Translate("Common")
        /// gives the table's text, while Translate("Other") gives "Other". A null key makes
        /// TryGetValue throw ArgumentNullException, so callers must pass a non-null key.
        /// </summary>
        public static string Translate(string aKey)
        {
            string tText;
            return mTexts.TryGetValue(aKey, out tText) ? tText : aKey;
        }
    }

    /// <summary> Import/export texts by key; an unknown key gives itself. </summary>
    public static class EditorLang
    {
        /// <summary>
        /// The value of each key constant is its own name, so when a key has no entry in mTexts,
        /// Get returns that readable name.
        /// </summary>
        public const string IMPORT_EXPORT_ERROR = "IMPORT_EXPORT_ERROR";
        public const string IMPORT_EXPORT_CLOSE_FAILED = "IMPORT_EXPORT_CLOSE_FAILED";
        public const string IMPORT_EXPORT_TAB_SWITCH_FAILED = "IMPORT_EXPORT_TAB_SWITCH_FAILED";
        public const string IMPORT_EXPORT_QUALITY_OPTIMIZATION = "IMPORT_EXPORT_QUALITY_OPTIMIZATION";

        /// <summary>
        /// One entry for each of the four key constants above.
        /// </summary>
        private static readonly Dictionary<string, string> mTexts = new Dictionary<string, string>
        {
            { IMPORT_EXPORT_ERROR, "导入导出出错" },
            { IMPORT_EXPORT_CLOSE_FAILED, "关闭窗口失败" },
            { IMPORT_EXPORT_TAB_SWITCH_FAILED, "切换页面失败" },
            { IMPORT_EXPORT_QUALITY_OPTIMIZATION, "质量优化" }
        };

        /// <summary>
        /// Labels by enum value. There is one entry for each of the eight EditorKey members, and
        /// GetLangLabel has no fallback, so a member added to the enum also needs an entry here.
        /// </summary>
        private static readonly Dictionary<EditorKey, string> mLabels = new Dictionary<EditorKey, string>
        {
            { EditorKey.Name, "名称" },
            { EditorKey.Status, "状态" },
            { EditorKey.Quality, "质量" },
            { EditorKey.DownloadTaskFind, "正在查找下载任务……" },
            { EditorKey.DownloadLanguage, "没有选择要下载的计划" },
            { EditorKey.DownloadLanguageValue, "提示" },
            { EditorKey.DownloadTemplates, "没有选择要下载的模板" },
            { EditorKey.DownloadTemplatesValue, "提示" }
        };

        /// <summary>
        /// Same fallback as I18n.Translate: the text if present, otherwise the key passed in.
        /// </summary>
        public static string Get(string aKey)
        {
            string tText;
            return mTexts.TryGetValue(aKey, out tText) ? tText : aKey;
        }

        /// <summary>
        /// Reads with the indexer, so unlike Get an absent key throws KeyNotFoundException rather
        /// than returning a fallback.
        /// </summary>
        public static string GetLangLabel(EditorKey aKey)
        {
            return mLabels[aKey];
        }
    }

    /// <summary>
    /// Keys for mLabels. Each member has an entry there, and DownloadLanguageValue and
    /// DownloadTemplatesValue map to the same prompt-title text.
    /// </summary>
    public enum EditorKey
    {
        Name,
        Status,
        Quality,
        DownloadTaskFind,
        DownloadLanguage,
        DownloadLanguageValue,
        DownloadTemplates,
        DownloadTemplatesValue
    }

    /// <summary> The names of the blank import templates, by key; an unknown key gives itself. </summary>
    public static class EditorImportExportLang
    {
        /// <summary>
        /// As with EditorLang, each constant's value equals its name, so Get returns that name when
        /// the key has no text.
        /// </summary>
        public const string IMPORT_EXPORT_TEMPLATE_NOT_EXIST = "IMPORT_EXPORT_TEMPLATE_NOT_EXIST";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_PLAN = "IMPORT_EXPORT_TEMPLATE_NEW_PLAN";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_UNITGROUP = "IMPORT_EXPORT_TEMPLATE_NEW_UNITGROUP";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_KEYWORD = "IMPORT_EXPORT_TEMPLATE_NEW_KEYWORD";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_CREATIVE = "IMPORT_EXPORT_TEMPLATE_NEW_CREATIVE";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_SUBLINK = "IMPORT_EXPORT_TEMPLATE_NEW_SUBLINK";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_ANDROID = "IMPORT_EXPORT_TEMPLATE_NEW_ANDROID";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_IOS = "IMPORT_EXPORT_TEMPLATE_NEW_IOS";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_MULTI_ANDROID = "IMPORT_EXPORT_TEMPLATE_NEW_MULTI_ANDROID";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_MULTI_IOS_LINK = "IMPORT_EXPORT_TEMPLATE_NEW_MULTI_IOS_LINK";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_BAIDU_BANNER = "IMPORT_EXPORT_TEMPLATE_NEW_BAIDU_BANNER";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_CSS = "IMPORT_EXPORT_TEMPLATE_NEW_CSS";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_FLOOR = "IMPORT_EXPORT_TEMPLATE_NEW_FLOOR";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_ORPHAN = "IMPORT_EXPORT_TEMPLATE_NEW_ORPHAN";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_PICTURE_LINK = "IMPORT_EXPORT_TEMPLATE_NEW_PICTURE_LINK";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_RESERVATION = "IMPORT_EXPORT_TEMPLATE_NEW_RESERVATION";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_SITE_DETAIL = "IMPORT_EXPORT_TEMPLATE_NEW_SITE_DETAIL";
        public const string IMPORT_EXPORT_TEMPLATE_NEW_THREE_SCREENS = "IMPORT_EXPORT_TEMPLATE_NEW_THREE_SCREENS";

        /// <summary>
        /// All eighteen key constants above have an entry here: the missing-template message and
        /// seventeen template names.
        /// </summary>
        private static readonly Dictionary<string, string> mTexts = new Dictionary<string, string>
        {
            { IMPORT_EXPORT_TEMPLATE_NOT_EXIST, "模板文件不存在" },
            { IMPORT_EXPORT_TEMPLATE_NEW_PLAN, "新建推广计划模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_UNITGROUP, "新建推广单元模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_KEYWORD, "新建关键词模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_CREATIVE, "新建创意模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_SUBLINK, "新建子链模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_ANDROID, "新建高级安卓应用模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_IOS, "新建高级iOS应用模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_MULTI_ANDROID, "新建高级安卓多应用模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_MULTI_IOS_LINK, "新建高级iOS多应用模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_BAIDU_BANNER, "新建高级图文模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_CSS, "新建高级样式模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_FLOOR, "新建高级展位模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_ORPHAN, "新建高级猎手模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_PICTURE_LINK, "新建高级图片链接模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_RESERVATION, "新建高级预约模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_SITE_DETAIL, "新建高级详情模板" },
            { IMPORT_EXPORT_TEMPLATE_NEW_THREE_SCREENS, "新建高级金牌模板" }
        };

        /// <summary>
        /// Unknown keys come back unchanged; a null key throws ArgumentNullException from
        /// TryGetValue.
        /// </summary>
        public static string Get(string aKey)
        {
            string tText;
            return mTexts.TryGetValue(aKey, out tText) ? tText : aKey;
        }
    }

    /// <summary> File dialog texts by key; an unknown key gives itself. </summary>
    public static class DefaultLang
    {
        /// <summary>
        /// Its mapped value is the CSV extension with its leading dot, not a name.
        /// </summary>
        public const string EXCEL_SUFFIX = "EXCEL_SUFFIX";
        public const string EXCEL_SUFFIX_NAME = "EXCEL_SUFFIX_NAME";

        /// <summary>
        /// EXCEL_SUFFIX_NAME maps to a file-dialog Filter string, made of a description, a bar and
        /// then the pattern. Adding a file type means appending another description|pattern pair to
        /// the same string, separated by a bar.
        /// </summary>
        private static readonly Dictionary<string, string> mTexts = new Dictionary<string, string>
        {
            { EXCEL_SUFFIX, ".csv" },
            { EXCEL_SUFFIX_NAME, "CSV文件(*.csv)|*.csv" }
        };

        /// <summary>
        /// The text for a known key, otherwise the key itself; a null key throws.
        /// </summary>
        public static string Get(string aKey)
        {
            string tText;
            return mTexts.TryGetValue(aKey, out tText) ? tText : aKey;
        }
    }
}

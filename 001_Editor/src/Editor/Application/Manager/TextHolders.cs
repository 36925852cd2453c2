using System.Collections.Generic;
using Editor.Domain.Common;

namespace Editor.Application
{
    /// <summary> The member paths of a combo box over CommonControlItem (its Text shown, its Value selected). </summary>
    public static class AppConst
    {
        public const string Const_Value = CommonDataSource.DisplayMemberShortPath;
        public const string Const_Binder = CommonDataSource.DisplayMemberName;
    }

    /// <summary> As AppConst: the value and the shown name of a CommonControlItem. </summary>
    public static class CommonText
    {
        public const string Value = CommonDataSource.DisplayMemberShortPath;
        public const string Name = CommonDataSource.DisplayMemberName;
    }

    /// <summary> The export's save dialog: the time stamp of the file name, the file kind (the export writes CSV). </summary>
    public static class ExportResource
    {
        public const string FileNameDateTimeConvert = "yyyyMMddHHmmss";
        public const string FileExtentionExcel = ".csv";
        public const string FileTypeExcel = "CSV (逗号分隔)(*.csv)|*.csv";
    }

    /// <summary> Tips of the add windows. </summary>
    public static class StringResource
    {
        public const string tipname_SelectWordFolder = "请先选择单元";
        public const string tipname_Tip = "提示";
    }

    /// <summary> Texts by key. </summary>
    public static class StringResTool
    {
        private static readonly Dictionary<string, string> mTexts = new Dictionary<string, string> { { "SaveFile", "_导出文件_" } };

        public static string Gettext(string aKey)
        {
            return mTexts[aKey];
        }
    }

    /// <summary> Words of the reports, by key. </summary>
    public static class DomainLanguage
    {
        private static readonly Dictionary<string, string> mWords = new Dictionary<string, string> { { "ServiceCharge", "服务费" } };

        public static string GetWord(string aKey)
        {
            return mWords[aKey];
        }
    }

    /// <summary> The placeholder an edit panel shows where the selected rows hold different values. </summary>
    public static class ConstString18
    {
        public const string CommandLine_Empty = "<多值>";
    }
}

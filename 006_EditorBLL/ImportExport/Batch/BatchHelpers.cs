using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CsvHelper;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;

namespace Editor.BLL.ImportExport.Batch
{
    /// <summary> One column of the batch text. </summary>
    public class BatchColumnItem
    {
        public string Title { get; set; }
    }

    /// <summary>
    /// The columns of a batch line of each kind, in the order the check page reads them: the plan
    /// and group names the line lies under, its own name, then its values. Text written for
    /// containers (rows copied from the grids) starts at the row's own name.
    /// </summary>
    public static class BatchColumnSource
    {
        private static readonly Dictionary<EDataType, string[]> sColumns = new Dictionary<EDataType, string[]>
        {
            [EDataType.Plan] = new[] { CsvRows.PlanName },
            [EDataType.Group] = new[] { CsvRows.PlanName, CsvRows.GroupName, "Price", "AdPlatformOS", "Pause" },
            [EDataType.Keyword] = new[] { CsvRows.PlanName, CsvRows.GroupName, "Word", "MatchType", "Price", "VisitUrl", "Pause" },
            [EDataType.Idea] = new[] { CsvRows.PlanName, CsvRows.GroupName, "Title", "Desc1", "VisitUrl", "ShowUrl", "Pause" }
        };

        /// <summary> The columns of kind aType, with the names of the plan and group above it when aNames. </summary>
        internal static string[] Columns(EDataType aType, bool aNames)
        {
            return sColumns[aType].Skip(aNames ? 0 : Kinds.Of(aType).Level).ToArray();
        }

        /// <summary> The column holding the row's own name. </summary>
        internal static string NameColumn(EDataType aType)
        {
            return sColumns[aType][Kinds.Of(aType).Level];
        }

        private static List<BatchColumnItem> Of(EDataType aType, bool aNames)
        {
            return Columns(aType, aNames).Select(c => new BatchColumnItem { Title = c }).ToList();
        }

        public static List<BatchColumnItem> Select_Keyword_Source => Of(EDataType.Keyword, true);
        public static List<BatchColumnItem> Select_Idea_Source => Of(EDataType.Idea, true);
        public static List<BatchColumnItem> Select_Group_Source => Of(EDataType.Group, true);
        public static List<BatchColumnItem> Contain_Keyword_Source => Of(EDataType.Keyword, false);
        public static List<BatchColumnItem> Contain_Idea_Source => Of(EDataType.Idea, false);
        public static List<BatchColumnItem> Contain_Group_Source => Of(EDataType.Group, false);
    }

    /// <summary> Reads the cells of a batch text line for the check view, and shows each as it will be stored. </summary>
    public class BatchCheckHelper
    {
        /// <summary> What an empty cell shows when empty cells leave the stored value alone. </summary>
        public const string Ignored = "<忽略>";

        /// <summary> The cells of one line of the batch text (the editor's CSV). </summary>
        public string[] GetBatchLine(string aLine)
        {
            using (CsvReader tCsv = new CsvReader(new StringReader(aLine ?? "")))
                return tCsv.Read() ? tCsv.Context.Record : new string[0];
        }

        public string GetText(string[] aCells, int aIndex)
        {
            return aCells != null && aIndex < aCells.Length ? aCells[aIndex].Trim() : "";
        }

        public void UpdateIgnoreCheck(ref string aText)
        {
            aText = Ignored;
        }

        /// <summary> An address without its scheme gets http://. </summary>
        public void HttpCheck(ref string aText)
        {
            if (!aText.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !aText.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) aText = "http://" + aText;
        }

        /// <summary> A shown address is its host only. </summary>
        public void ShowUrlCheck(ref string aText)
        {
            string t = aText.Contains("://") ? aText.Substring(aText.IndexOf("://", StringComparison.Ordinal) + 3) : aText;
            aText = t.Split('/')[0];
        }

        public string GetPause(string aText) { return Label<EPause>(aText); }

        public string GetMatchType(string aText) { return Label<EMatchType>(aText); }

        public string GetAdPlatformOS(string aText) { return Label<EAdPlatformOS>(aText); }

        /// <summary> The price with two decimals, or the price's name and "格式错误" when it is not a number above 0. </summary>
        public string GetPrice(string aText, string aName)
        {
            return double.TryParse(aText, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) && v > 0 ? v.ToString("0.00", CultureInfo.InvariantCulture) : aName + "格式错误";
        }

        /// <summary> The enum value the cell names (by name or number), or the cell as it is. </summary>
        private static string Label<T>(string aText) where T : struct
        {
            return Enum.TryParse(aText, true, out T v) && Enum.IsDefined(typeof(T), v) ? v.ToString() : aText;
        }
    }
}

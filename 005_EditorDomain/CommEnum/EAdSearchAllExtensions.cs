using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace Editor.Domain.CommEnum
{
    /// <summary> A search column: the label shown, its table (DType, "" the grid's own), its column (Name), the control its value takes. </summary>
    public class SearchColumnData
    {
        public string Description { get; set; }
        public string DType { get; set; }
        public string Name { get; set; }
        public SearchColumnValueType ValueType { get; set; }
    }

    /// <summary>
    /// The column data of each EAdSearchAll, read from the member's name: the kind it names gives
    /// the table, the field it names the column of our schema (the first candidate the table has).
    /// </summary>
    public static class EAdSearchAllExtensions
    {
        /// <summary> Name pattern (lower case, first match) and the table of that kind. </summary>
        private static readonly string[][] Kinds =
        {
            new[] { "device$", "JW_Group" }, new[] { "cshow|average_month", "JW_Plan" }, new[] { "match$|^eacadmatchtype$", "JW_Keyword" },
            new[] { "android_multi", "JW_SeniorAndroidMulti" }, new[] { "ios_multi", "JW_SeniorIosMulti" },
            new[] { "senior_android", "JW_SeniorAndroid" }, new[] { "senior_ios", "JW_SeniorIos" },
            new[] { "banner", "JW_SeniorBanner" }, new[] { "booking", "JW_SeniorBooking" }, new[] { "booth", "JW_SeniorBooth" },
            new[] { "detail", "JW_SeniorDetail" }, new[] { "golden", "JW_SeniorGolden" }, new[] { "hunter", "JW_SeniorHunter" },
            new[] { "sublink|sitelink|zilian", "JW_Sublink" }, new[] { "imglink|imagelink", "JW_SeniorImgLink" },
            new[] { "css|eacadsenior", "JW_SeniorCss" }, new[] { "highlight", "JW_Highlight" },
            new[] { "group_|_pic$", "JW_Group" }, new[] { "panel", "JW_Plan" }, new[] { "keyw|^word_", "JW_Keyword" },
            new[] { "idea", "JW_Idea" }, new[] { "android", "JW_Android" }, new[] { "iphone|ios", "JW_Ios" },
            new[] { "phone|^mobile", "JW_Phone" }, new[] { "^material|^period|^all_", "" },
            new[] { "title|description|url", "JW_Idea" }, new[] { "price", "JW_Keyword" }, new[] { "", "JW_Plan" }
        };

        /// <summary> Name pattern (lower case, first match), label, value type, candidate columns ({0} the pattern's number). </summary>
        private static readonly object[][] Fields =
        {
            new object[] { "defaultstatus|online_status", "状态", SearchColumnValueType.CheckBox, "OnlineStatus" },
            new object[] { "pause", "启用/暂停", SearchColumnValueType.CheckBox, "Pause" },
            new object[] { "device|probabilityrelease", "设备", SearchColumnValueType.CheckBox, "AdPlatformOS" },
            new object[] { "cshow|average_month|adprogress$", "创意展现", SearchColumnValueType.CheckBox, "ShowProb" },
            new object[] { "match(type)?$", "匹配方式", SearchColumnValueType.CheckBox, "MatchType" },
            new object[] { "createtime", "修改时间", SearchColumnValueType.DatePicker, "LastUpdateTime" },
            new object[] { "(eacad|senior)id(_|$)", "ID", SearchColumnValueType.Number, "UUID" },
            new object[] { "item(\\d+)title", "子链标题{0}", SearchColumnValueType.TextBox, "SubpathH1{0}", "H1{0}" },
            new object[] { "item(\\d+)url", "子链URL{0}", SearchColumnValueType.TextBox, "SubpathUrl{0}", "SubpathUrl1{0}" },
            new object[] { "appname(\\d)", "应用名称{0}", SearchColumnValueType.TextBox, "Appname{0}H1" },
            new object[] { "appname", "应用名称", SearchColumnValueType.TextBox, "AppnameH1" },
            new object[] { "image(\\d)", "图片{0}", SearchColumnValueType.TextBox, "Pic{0}Img" },
            new object[] { "link(\\d)", "链接{0}", SearchColumnValueType.TextBox, "SubpathUrl{0}" },
            new object[] { "mobiletitle", "移动标题", SearchColumnValueType.TextBox, "MobileTitle" },
            new object[] { "title", "标题", SearchColumnValueType.TextBox, "Title", "AppnameH1" },
            new object[] { "description1", "描述1", SearchColumnValueType.TextBox, "Desc1", "DescText", "Desc1Text", "AppdescText" },
            new object[] { "description2", "描述2", SearchColumnValueType.TextBox, "Description", "Desc2Text" },
            new object[] { "linkadpcurl", "访问URL", SearchColumnValueType.TextBox, "VisitUrl" },
            new object[] { "linkadmurl", "访问URL", SearchColumnValueType.TextBox, "TargetUrl" },
            new object[] { "^eacadprice$", "出价", SearchColumnValueType.Number, "Price" },
            new object[] { "price|factor|count", null, SearchColumnValueType.Number },
            new object[] { "advtag", "标签", SearchColumnValueType.TextBox, "Tag" },
            new object[] { "name", "名称", SearchColumnValueType.TextBox, "Word", "Name" },
            new object[] { "", null, SearchColumnValueType.TextBox }
        };

        /// <summary> Each member's column data, read from its name once: the search panels ask for it again and again. </summary>
        private static readonly ConcurrentDictionary<EAdSearchAll, SearchColumnData> mData = new ConcurrentDictionary<EAdSearchAll, SearchColumnData>();

        public static SearchColumnData AttachSearchColumnData(this EAdSearchAll aColumn)
        {
            return mData.GetOrAdd(aColumn, Read);
        }

        private static SearchColumnData Read(EAdSearchAll aColumn)
        {
            string lName = aColumn.ToString();
            string lLower = lName.ToLowerInvariant();
            string lTable = Kinds.First(k => Regex.IsMatch(lLower, k[0]))[1];
            object[] lField = Fields.First(f => Regex.IsMatch(lLower, (string)f[0]));
            string lNumber = Regex.Match(lLower, (string)lField[0]).Groups[1].Value;
            // The field the name ends with stands where no column of the schema answers it.
            string lOwn = Regex.Replace(lName, "^.*(eacAd|EAd|_)", "");
            string[] lColumns = lField.Skip(3).Select(c => string.Format((string)c, lNumber)).DefaultIfEmpty(lOwn).ToArray();
            return new SearchColumnData
            {
                Description = lField[1] == null ? lOwn : string.Format((string)lField[1], lNumber),
                DType = lTable,
                Name = lColumns.FirstOrDefault(c => HasColumn(lTable, c)) ?? lColumns[0],
                ValueType = (SearchColumnValueType)lField[2]
            };
        }

        private static bool HasColumn(string aTable, string aColumn)
        {
            Type lType = typeof(SearchColumnData).Assembly.GetType("Editor.Domain.EditorDB." + aTable);
            return lType != null && lType.GetProperty(aColumn) != null;
        }

        /// <summary> The search panel's columns of a table: the kind's members whose column the table has. </summary>
        internal static ObservableCollection<EAdSearchAll> SearchItems(string aTable)
        {
            var lItems = Enum.GetValues(typeof(EAdSearchAll)).Cast<EAdSearchAll>()
                .Where(c => c.ToString().StartsWith("eacAd") || c.ToString().StartsWith("highLight_"))
                .Where(c => { SearchColumnData d = c.AttachSearchColumnData(); return d.DType == aTable && HasColumn(aTable, d.Name); });
            return new ObservableCollection<EAdSearchAll>(lItems);
        }
    }
}

/*
 * Supplies the fixed choice lists that combo boxes, header filters and edit dialogs use, as public
 * static collections built once when the class is first used. Each item pairs a shown text with a
 * value: an enum member, a number, or, for edit ranges, a list of column names. Search builds the
 * search lists, putting any extra items between 全部 and 高级搜索. Columns builds the range lists,
 * labelling each column through ColumnName and putting a 全部 entry first when there is more than
 * one column. Numbered and Join build the column name arrays that Columns is given.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;

namespace Editor.Domain.Common
{
    /// <summary>
    /// 下拉框的数据源: the choices of the combo boxes and header filters. The search sources are
    /// shared: the advanced search adds the saved searches of a kind to its list.
    /// </summary>
    public static partial class CommonDataSource
    {
        /// <summary> The item members the combo boxes show and select by. </summary>
        public const string DisplayMemberName = "Text";

        /// <summary>
        /// Value holds an enum member, a number or a List&lt;string&gt; of columns, so code reading
        /// a selection must cast to the type its list stores.
        /// </summary>
        public const string DisplayMemberShortPath = "Value";

        /// <summary>
        /// Labels for exact column names. ColumnName tries the whole name here first, then the name
        /// with its digits removed. Keys match case-sensitively, since the default string comparer
        /// is used.
        /// </summary>
        private static readonly Dictionary<string, string> mColumnNames = new Dictionary<string, string>
        {
            { "Name", "名称" }, { "Word", "关键词" }, { "Title", "标题" }, { "Desc1", "描述" }, { "DescText", "描述" },
            { "Desc1Text", "描述1" }, { "Desc2Text", "描述2" }, { "Desc3Text", "描述3" }, { "AppnameH1", "应用名称" },
            { "AppdescText", "应用描述" }, { "H11", "标题1" }, { "H12", "标题2" }, { "H13", "标题3" },
            { "VisitUrl", "访问URL" }, { "ShowUrl", "显示URL" }, { "TargetUrl", "访问URL" }, { "SubpathUrl", "子链URL" },
            { "AndroiddownloadUrl", "下载地址" }, { "AndroiddetailUrl", "详情地址" }, { "IosdownloadUrl", "下载地址" },
            { "PicImg", "图片" }, { "LogoImg", "图标" }
        };

        /// <summary>
        /// Id, Check and AdSearch keep their defaults: 0, false, null.
        /// </summary>
        private static CommonControlItem Item(string aText, object aValue)
        {
            return new CommonControlItem { Text = aText, Value = aValue };
        }

        /// <summary> The label of a column: "SubpathText2" is 子链文字2, "Pic3Img" is 图片3. </summary>
        private static string ColumnName(string aColumn)
        {
            string lName;
            // A whole-name hit wins first, so H11 shows as 标题1 and is never split into digits.
            if (mColumnNames.TryGetValue(aColumn, out lName))
                return lName;
            // Splits the name into its digits, in order, and the rest: SubpathUrl13 gives digits
            // 13 and base SubpathUrl.
            string lDigits = new string(aColumn.Where(char.IsDigit).ToArray());
            string lBase = new string(aColumn.Where(c => !char.IsDigit(c)).ToArray());
            // Appname2H1 gives digits 21 and base AppnameH; only the first digit is kept, so the
            // label is 应用名称2, without the 1 of H1.
            if (lBase == "AppnameH")
                return "应用名称" + lDigits.Substring(0, 1);
            // The base is a key: SubpathUrl13 gives 子链URL13, and Pic3Img gives PicImg plus 3,
            // which is 图片3.
            if (mColumnNames.TryGetValue(lBase, out lName))
                return lName + lDigits;
            // SubpathText12 gives 子链文字12; SubpathH11 has base SubpathH and digits 11, so it also
            // shows as 子链文字11.
            if (lBase.StartsWith("SubpathText") || lBase.StartsWith("SubpathH"))
                return "子链文字" + lDigits;
            // SubpathPrice2 gives 子链价格2.
            if (lBase.StartsWith("SubpathPrice"))
                return "子链价格" + lDigits;
            // Reached only by Pic bases other than PicImg, since PicImg is found by the lookup
            // above.
            if (lBase.StartsWith("Pic"))
                return "图片" + lDigits;
            // Reached only by bases that extend these names; the plain ones are found by the
            // lookup above, so AndroiddownloadUrl2 already gives 下载地址2 there.
            if (lBase.StartsWith("AndroiddownloadUrl") || lBase.StartsWith("IosdownloadUrl"))
                return "下载地址" + lDigits;
            // With no entry and no matching prefix the raw name is shown: TelPhone stays TelPhone.
            return aColumn;
        }

        /// <summary> The range choices of an edit: all the columns first, then each column; the value is the column list. </summary>
        private static ObservableCollection<CommonControlItem> Columns(params string[] aColumns)
        {
            var lItems = new ObservableCollection<CommonControlItem>();
            // One column gets no 全部 entry: Columns("Name") yields only 名称.
            if (aColumns.Length > 1)
                lItems.Add(Item("全部", aColumns.ToList()));
            foreach (string lColumn in aColumns)
                lItems.Add(Item(ColumnName(lColumn), new List<string> { lColumn }));
            return lItems;
        }

        private static string[] Numbered(string aFormat, int aCount)
        {
            // Numbering starts at 1: Numbered("Pic{0}Img", 3) gives Pic1Img, Pic2Img, Pic3Img. A
            // count of 0 gives an empty array.
            return Enumerable.Range(1, aCount).Select(i => string.Format(aFormat, i)).ToArray();
        }

        private static string[] Join(params object[] aParts)
        {
            // Flattens strings and string arrays in order: Join("Title", Numbered("H1{0}", 2))
            // gives Title, H11, H12. A part of any other type makes the cast throw.
            return aParts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
        }

        private static ObservableCollection<CommonControlItem> Search(params CommonControlItem[] aExtra)
        {
            // 全部 is always first and 高级搜索 always last, with extras in between: KeywordSearchSource
            // is 全部, 重复关键词, 高级搜索.
            var lItems = new ObservableCollection<CommonControlItem> { Item("全部", ETemplateSearch.All) };
            foreach (CommonControlItem lItem in aExtra)
                lItems.Add(lItem);
            lItems.Add(Item("高级搜索", ETemplateSearch.AdvancedSearch));
            return lItems;
        }

        private static ObservableCollection<CommonControlItem> OnlineStatus()
        {
            // Offers 正常, 有效 and 本地新增 only, leaving out Unknow, _空 and __获取失败.
            return new ObservableCollection<CommonControlItem> { Item("正常", EOnlineStatus.Normal), Item("有效", EOnlineStatus.Effective), Item("本地新增", EOnlineStatus.OnlineAdd) };
        }

        /// <summary>
        /// The comparison operators a header filter offers, in this order.
        /// </summary>
        public static Collection<ESqlSearchSign> HeaderSearchSign = new Collection<ESqlSearchSign> { ESqlSearchSign.Equal, ESqlSearchSign.Like, ESqlSearchSign.NotLike, ESqlSearchSign.Greater, ESqlSearchSign.IsNull };

        /// <summary>
        /// 启用 is EPause.Off (0) and 暂停 is EPause.Pause (1).
        /// </summary>
        public static ObservableCollection<CommonControlItem> PauseSource = new ObservableCollection<CommonControlItem> { Item("启用", EPause.Off), Item("暂停", EPause.Pause) };

        public static ObservableCollection<CommonControlItem> TagSource = new ObservableCollection<CommonControlItem> { Item("无", EditLocalStatus.Normal), Item("新增", EditLocalStatus.Added), Item("修改", EditLocalStatus.Modified), Item("删除", EditLocalStatus.Deleted) };

        public static ObservableCollection<CommonControlItem> MatchTypeSource = new ObservableCollection<CommonControlItem> { Item("精确", EMatchType.Exact), Item("短语", EMatchType.Phrase), Item("广泛", EMatchType.Broad) };

        public static ObservableCollection<CommonControlItem> ShowProbSource = new ObservableCollection<CommonControlItem> { Item("优选", EShowProb.Standard), Item("轮替", EShowProb.Rotate) };

        /// <summary>
        /// 所有 is EAdPlatformOS member 0, shown with the same text.
        /// </summary>
        public static ObservableCollection<CommonControlItem> AdPlatformOSSource = new ObservableCollection<CommonControlItem> { Item("所有", EAdPlatformOS.所有), Item("安卓", EAdPlatformOS.Android), Item("iOS", EAdPlatformOS.IOS) };

        public static ObservableCollection<CommonControlItem> PriceStepDirectionSource = new ObservableCollection<CommonControlItem> { Item("提高", PriceStepDirection.Raise), Item("降低", PriceStepDirection.Reduce) };

        public static ObservableCollection<CommonControlItem> AccountReportDateSource = new ObservableCollection<CommonControlItem> { Item("今天", EReportDateType.ToDay), Item("昨天", EReportDateType.BeforeDay1), Item("最近7天", EReportDateType.BeforeDay7) };

        /// <summary>
        /// BingPC and BingMobile are not listed.
        /// </summary>
        public static ObservableCollection<CommonControlItem> ImportPlatformSource = new ObservableCollection<CommonControlItem> { Item("百度", EPlatformType.Baidu), Item("搜狗", EPlatformType.Sogou), Item("神马", EPlatformType.Shenma), Item("360", EPlatformType.QH360) };

        /// <summary> 导出: which rows (0 all, 1 paused), which content, which file. </summary>
        public static ObservableCollection<CommonControlItem> ExportSearchSource = new ObservableCollection<CommonControlItem> { Item("全部", 0), Item("暂停", 1) };

        /// <summary>
        /// BasicInfo comes before AllInfo here, unlike the enum, so an item's position is not its
        /// enum value.
        /// </summary>
        public static ObservableCollection<CommonControlItem> ExportStructureSource = new ObservableCollection<CommonControlItem> { Item("全部选择", EExportSelectType.AllSelect), Item("基本信息", EExportSelectType.BasicInfo), Item("全部信息", EExportSelectType.AllInfo) };

        /// <summary>
        /// EExportFileType.Excel is shown with the label CSV文件.
        /// </summary>
        public static ObservableCollection<CommonControlItem> ExportFileTypeSource = new ObservableCollection<CommonControlItem> { Item("CSV文件", EExportFileType.Excel), Item("账户文件", EExportFileType.AccFile) };

        /// <summary> 下载: search plans by name (0), quality (1) or download state (2). </summary>
        public static ObservableCollection<CommonControlItem> DownloadSearchSource = new ObservableCollection<CommonControlItem> { Item("计划名称", 0), Item("方案质量", 1), Item("下载状态", 2) };

        /// <summary>
        /// Each status list is its own instance from OnlineStatus, so changing one filter's items
        /// leaves the others unchanged.
        /// </summary>
        public static ObservableCollection<CommonControlItem> TemplateOnlineStatus = OnlineStatus();
        public static ObservableCollection<CommonControlItem> PlanOnlineStatus = OnlineStatus();
        public static ObservableCollection<CommonControlItem> GroupOnlineStatus = OnlineStatus();
        public static ObservableCollection<CommonControlItem> KeywordOnlineStatus = OnlineStatus();
        public static ObservableCollection<CommonControlItem> IdeaOnlineStatus = OnlineStatus();

        /// <summary>
        /// Each search list is a new instance from Search, so saved searches added for one kind
        /// stay in that kind's list.
        /// </summary>
        public static ObservableCollection<CommonControlItem> PlanSearchSource = Search();
        public static ObservableCollection<CommonControlItem> GroupSearchSource = Search();
        public static ObservableCollection<CommonControlItem> KeywordSearchSource = Search(Item("重复关键词", ETemplateSearch.重复关键词));
        public static ObservableCollection<CommonControlItem> IdeaSearchSource = Search();
        public static ObservableCollection<CommonControlItem> PhoneSearchSource = Search();
        public static ObservableCollection<CommonControlItem> HighlightSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SublinkSearchSource = Search();
        public static ObservableCollection<CommonControlItem> AndRoidSearchSource = Search();
        public static ObservableCollection<CommonControlItem> IosSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorGoldenSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorBoothSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorBannerSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorCssSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorHunterSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorImgLinkSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorAndroidSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorAndroidMultiSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorIosSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorIosMultiSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorDetailSearchSource = Search();
        public static ObservableCollection<CommonControlItem> SeniorBookingSearchSource = Search();

        public static ObservableCollection<CommonControlItem> PlanWordEditSource = Columns("Name");
        public static ObservableCollection<CommonControlItem> GroupWordEditSource = Columns("Name");
        public static ObservableCollection<CommonControlItem> KeywordWordEditSource = Columns("Word");
        /// <summary>
        /// Gives 全部 (Title and Desc1), 标题, and 描述 from the map entry for Desc1.
        /// </summary>
        public static ObservableCollection<CommonControlItem> IdeaWordEditSource = Columns("Title", "Desc1");
        /// <summary>
        /// SubpathText1 to SubpathText4 show as 子链文字1 to 子链文字4 after 全部.
        /// </summary>
        public static ObservableCollection<CommonControlItem> SublinkWordEditSource = Columns(Numbered("SubpathText{0}", 4));
        public static ObservableCollection<CommonControlItem> AndroidWordEditSource = Columns("AppnameH1");
        public static ObservableCollection<CommonControlItem> IosWordEditSource = Columns("AppnameH1");
        /// <summary>
        /// Join gives 14 columns: Title, DescText, H11 to H13 (shown 标题1 to 标题3 from the map), then
        /// SubpathText11 to 13, 21 to 23 and 31 to 33 (shown 子链文字11 and so on), plus 全部 first for
        /// 15 items.
        /// </summary>
        public static ObservableCollection<CommonControlItem> SeniorGoldenWordEditSource = Columns(Join("Title", "DescText", Numbered("H1{0}", 3), Numbered("SubpathText1{0}", 3), Numbered("SubpathText2{0}", 3), Numbered("SubpathText3{0}", 3)));
        /// <summary>
        /// SubpathH11 to SubpathH13 show as 子链文字11 to 子链文字13, and SubpathText1 to SubpathText3 as
        /// 子链文字1 to 子链文字3.
        /// </summary>
        public static ObservableCollection<CommonControlItem> SeniorBoothWordEditSource = Columns(Join("Title", Numbered("SubpathH1{0}", 3), Numbered("SubpathText{0}", 3)));
        public static ObservableCollection<CommonControlItem> SeniorBannerWordEditSource = Columns(Join("Title", "DescText", Numbered("SubpathH1{0}", 3)));
        public static ObservableCollection<CommonControlItem> SeniorCssWordEditSource = Columns("Title", "Desc1Text", "Desc2Text", "Desc3Text");
        public static ObservableCollection<CommonControlItem> SeniorHunterWordEditSource = Columns("Title", "DescText", "H11");
        public static ObservableCollection<CommonControlItem> SeniorImgLinkWordEditSource = Columns(Join("Title", "DescText", Numbered("SubpathText{0}", 2)));
        public static ObservableCollection<CommonControlItem> SeniorAndroidWordEditSource = Columns("Title", "AppnameH1", "AppdescText");
        /// <summary>
        /// Appname1H1 has digits 11 and base AppnameH, so the first-digit rule shows it as 应用名称1.
        /// </summary>
        public static ObservableCollection<CommonControlItem> SeniorAndroidMultiWordEditSource = Columns(Join("Title", Numbered("Appname{0}H1", 3)));
        public static ObservableCollection<CommonControlItem> SeniorIosWordEditSource = Columns("Title", "AppnameH1", "AppdescText");
        public static ObservableCollection<CommonControlItem> SeniorIosMultiWordEditSource = Columns(Join("Title", Numbered("Appname{0}H1", 3)));
        public static ObservableCollection<CommonControlItem> SeniorDetailWordEditSource = Columns(Join("Title", "DescText", Numbered("SubpathH1{0}", 3), Numbered("SubpathH1Des{0}", 3)));
        /// <summary>
        /// SubpathPrice1 to SubpathPrice3 show as 子链价格1 to 子链价格3 through the prefix rule.
        /// </summary>
        public static ObservableCollection<CommonControlItem> SeniorBookingWordEditSource = Columns(Join("Title", "DescText", Numbered("SubpathH1{0}", 3), Numbered("SubpathPrice{0}", 3)));

        public static ObservableCollection<CommonControlItem> KeywordURLEditSource = Columns("VisitUrl");
        /// <summary>
        /// Gives 全部, 访问URL, 显示URL.
        /// </summary>
        public static ObservableCollection<CommonControlItem> IdeaURLEditSource = Columns("VisitUrl", "ShowUrl");
        /// <summary>
        /// SubpathUrl1 to SubpathUrl4 show as 子链URL1 to 子链URL4 through the map key SubpathUrl.
        /// </summary>
        public static ObservableCollection<CommonControlItem> SublinkURLEditSource = Columns(Numbered("SubpathUrl{0}", 4));
        public static ObservableCollection<CommonControlItem> AndroidURLEditSource = Columns("AndroiddownloadUrl", "AndroiddetailUrl");
        public static ObservableCollection<CommonControlItem> IosURLEditSource = Columns("IosdownloadUrl");
        /// <summary>
        /// 11 columns and 12 items: 显示URL, 访问URL, then SubpathUrl11 to SubpathUrl33 keeping both
        /// digits, as in 子链URL11.
        /// </summary>
        public static ObservableCollection<CommonControlItem> SeniorGoldenURLEditSource = Columns(Join("ShowUrl", "TargetUrl", Numbered("SubpathUrl1{0}", 3), Numbered("SubpathUrl2{0}", 3), Numbered("SubpathUrl3{0}", 3)));
        public static ObservableCollection<CommonControlItem> SeniorBoothURLEditSource = Columns(Join("ShowUrl", "TargetUrl", Numbered("SubpathUrl{0}", 3)));
        public static ObservableCollection<CommonControlItem> SeniorBannerURLEditSource = Columns(Join("ShowUrl", "TargetUrl", Numbered("SubpathUrl{0}", 3)));
        public static ObservableCollection<CommonControlItem> SeniorCssURLEditSource = Columns("ShowUrl", "TargetUrl");
        public static ObservableCollection<CommonControlItem> SeniorHunterURLEditSource = Columns("ShowUrl", "TargetUrl");
        public static ObservableCollection<CommonControlItem> SeniorImgLinkURLEditSource = Columns(Join("ShowUrl", "TargetUrl", Numbered("SubpathUrl{0}", 2)));
        public static ObservableCollection<CommonControlItem> SeniorAndroidURLEditSource = Columns("ShowUrl", "TargetUrl", "AndroiddownloadUrl");
        /// <summary>
        /// AndroiddownloadUrl1 to 3 show as 下载地址1 to 3, since their base is a map key.
        /// </summary>
        public static ObservableCollection<CommonControlItem> SeniorAndroidMultiURLEditSource = Columns(Join("ShowUrl", "TargetUrl", Numbered("AndroiddownloadUrl{0}", 3)));
        public static ObservableCollection<CommonControlItem> SeniorIosURLEditSource = Columns("ShowUrl", "TargetUrl", "IosdownloadUrl");
        public static ObservableCollection<CommonControlItem> SeniorIosMultiURLEditSource = Columns(Join("ShowUrl", "TargetUrl", Numbered("IosdownloadUrl{0}", 3)));
        /// <summary>
        /// SubpathUrl has no digits, so it is labelled just 子链URL.
        /// </summary>
        public static ObservableCollection<CommonControlItem> SeniorDetailURLEditSource = Columns("ShowUrl", "TargetUrl", "SubpathUrl");
        public static ObservableCollection<CommonControlItem> SeniorBookingURLEditSource = Columns(Join("ShowUrl", "TargetUrl", Numbered("SubpathUrl{0}", 3)));

        /// <summary>
        /// TelPhone has no label, so the single item reads TelPhone.
        /// </summary>
        public static ObservableCollection<CommonControlItem> PhonePhoneEditSource = Columns("TelPhone");

        /// <summary>
        /// LogoImg is labelled 图标 from the map.
        /// </summary>
        public static ObservableCollection<CommonControlItem> HighlightLogoEditSource = Columns("LogoImg");
        public static ObservableCollection<CommonControlItem> AndroidImageEditSource = Columns("PicImg");
        public static ObservableCollection<CommonControlItem> IosImageEditSource = Columns("PicImg");
        public static ObservableCollection<CommonControlItem> SeniorGoldenImageEditSource = Columns("PicImg");
        /// <summary>
        /// Pic1Img to Pic3Img reduce to the key PicImg and show as 图片1 to 图片3 after 全部.
        /// </summary>
        public static ObservableCollection<CommonControlItem> SeniorBoothImageEditSource = Columns(Numbered("Pic{0}Img", 3));
        public static ObservableCollection<CommonControlItem> SeniorBannerImageEditSource = Columns("PicImg");
        public static ObservableCollection<CommonControlItem> SeniorCssImageEditSource = Columns("PicImg");
        public static ObservableCollection<CommonControlItem> SeniorImgLinkImageEditSource = Columns("PicImg");
        public static ObservableCollection<CommonControlItem> SeniorAndroidImageEditSource = Columns("PicImg");
        public static ObservableCollection<CommonControlItem> SeniorAndroidMultiImageEditSource = Columns(Numbered("Pic{0}Img", 3));
        public static ObservableCollection<CommonControlItem> SeniorIosImageEditSource = Columns("PicImg");
        public static ObservableCollection<CommonControlItem> SeniorIosMultiImageEditSource = Columns(Numbered("Pic{0}Img", 3));
        public static ObservableCollection<CommonControlItem> SeniorDetailImageEditSource = Columns("PicImg");
        public static ObservableCollection<CommonControlItem> SeniorBookingImageEditSource = Columns("PicImg");
    }
}

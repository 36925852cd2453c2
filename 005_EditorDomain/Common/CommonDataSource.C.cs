/*
 * Builds the search column list of each kind's table with EAdSearchAllExtensions.SearchItems,
 * which keeps the members whose names start with eacAd or highLight_, whose derived table is that
 * one, and whose column is a property of the type of that name in Editor.Domain.EditorDB. The
 * lists are built when CommonDataSource is first used, together with the fields of its other part.
 * Building them reads every member's column data, which stays cached from then on.
 */
using System.Collections.ObjectModel;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common
{
    /// <summary> The columns the advanced search offers on each kind's tab (its table's members). </summary>
    public static partial class CommonDataSource
    {
        /// <summary>
        /// SearchItemsPanl holds the JW_Plan columns; JW_Plan is also the table of any member name
        /// that no other kind pattern matches.
        /// </summary>
        public static ObservableCollection<EAdSearchAll> SearchItemsPanl = EAdSearchAllExtensions.SearchItems("JW_Plan");
        /// <summary>
        /// Each field gets its own collection, so items added to one tab's list do not show up in
        /// the others.
        /// </summary>
        public static ObservableCollection<EAdSearchAll> SearchItemsGroup = EAdSearchAllExtensions.SearchItems("JW_Group");
        public static ObservableCollection<EAdSearchAll> SearchItemsKeyWord = EAdSearchAllExtensions.SearchItems("JW_Keyword");
        public static ObservableCollection<EAdSearchAll> SearchItemsIdea = EAdSearchAllExtensions.SearchItems("JW_Idea");
        /// <summary>
        /// If no type named Editor.Domain.EditorDB plus the table exists, HasColumn is false for
        /// every member and the list comes out empty rather than failing.
        /// </summary>
        public static ObservableCollection<EAdSearchAll> SearchItemsAndroid = EAdSearchAllExtensions.SearchItems("JW_Android");
        public static ObservableCollection<EAdSearchAll> SearchItemsIos = EAdSearchAllExtensions.SearchItems("JW_Ios");
        public static ObservableCollection<EAdSearchAll> SearchItemsPhone = EAdSearchAllExtensions.SearchItems("JW_Phone");
        public static ObservableCollection<EAdSearchAll> SearchItemsSublink = EAdSearchAllExtensions.SearchItems("JW_Sublink");
        public static ObservableCollection<EAdSearchAll> SearchItemsHighlight = EAdSearchAllExtensions.SearchItems("JW_Highlight");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorCss = EAdSearchAllExtensions.SearchItems("JW_SeniorCss");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorAndroid = EAdSearchAllExtensions.SearchItems("JW_SeniorAndroid");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorImgLink = EAdSearchAllExtensions.SearchItems("JW_SeniorImgLink");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorGolden = EAdSearchAllExtensions.SearchItems("JW_SeniorGolden");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorAndroidMulti = EAdSearchAllExtensions.SearchItems("JW_SeniorAndroidMulti");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorBooth = EAdSearchAllExtensions.SearchItems("JW_SeniorBooth");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorBanner = EAdSearchAllExtensions.SearchItems("JW_SeniorBanner");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorBooking = EAdSearchAllExtensions.SearchItems("JW_SeniorBooking");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorDetail = EAdSearchAllExtensions.SearchItems("JW_SeniorDetail");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorIos = EAdSearchAllExtensions.SearchItems("JW_SeniorIos");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorIosMulti = EAdSearchAllExtensions.SearchItems("JW_SeniorIosMulti");
        public static ObservableCollection<EAdSearchAll> SearchItemsSeniorHunter = EAdSearchAllExtensions.SearchItems("JW_SeniorHunter");
    }
}

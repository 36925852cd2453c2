/*
 * Defines MainManager, an empty FilterManager.CloseAll and AdvancedSearchTool's panel store in the
 * application's own namespaces, so that FilterManager reads the plan selection from the static
 * MainManager.Plans. Each test sets up filter state on FilterManager: header, text and template
 * searches in MainFilter, or a saved search in SelecedMadSearch. It then runs a grid's index
 * command with FilterManager.GetFilterSql, or with a where list taken from a private method, and
 * compares the UUIDs or names that come back. All of this state is static and shared between
 * tests, so the FilterTests constructor resets it before each one.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.BLL.Online.Upload;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.Upload;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Xunit;

namespace Editor.Application.Manager
{
    /// <summary> Stands in for the editor window's tree (WPF): the plans and groups selected in it. </summary>
    internal static class MainManager
    {
        /// <summary>
        /// The plan selection the filter code reads; tests assign a new list to it.
        /// GetTreeSelectPlanIndex returns a copy, so callers cannot change it.
        /// </summary>
        public static List<long> Plans = new List<long>();
        /// <summary>
        /// Set only by the check-word test, before it calls the private filter method.
        /// </summary>
        public static Editor.Domain.Common.DBKey CurrentDBKey;
        public static List<long> GetTreeSelectPlanIndex() { return new List<long>(Plans); }
        /// <summary>
        /// The group selection is always empty and GetTreeNodeByIndex returns null for any index,
        /// so every filter here is driven by plans alone.
        /// </summary>
        public static List<long> GetTreeSelectGroupIndex() { return new List<long>(); }
        public static dynamic GetTreeNodeByIndex(long aIndex) { return null; }
        /// <summary>
        /// Hands out the selected plans and an empty group list.
        /// </summary>
        public static void GetFilterIndex(out List<long> oPlans, out List<long> oGroups) { oPlans = GetTreeSelectPlanIndex(); oGroups = new List<long>(); }
    }

    public partial class FilterManager
    {
        /// <summary>
        /// Does nothing, so FilterManager can call it during the tests.
        /// </summary>
        public static void CloseAll() { }
    }
}

namespace Editor.Application.Search
{
    /// <summary> Stands in for the advanced-search window's store of its temporary panels. </summary>
    public class AdvancedSearchTool
    {
        /// <summary>
        /// Panels keyed by data type; nothing in these tests writes to it.
        /// </summary>
        public static ConcurrentDictionary<EDataType, MAdSearch> CustomTemplateTemporaryPanel = new ConcurrentDictionary<EDataType, MAdSearch>();
    }
}

namespace Editor.Tests.Bll
{
    /// <summary> The grids' filters, as FilterManager joins them, through the grids' index queries. </summary>
    [Collection("Bll")]
    public class FilterTests : BllTestBase
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this clears the static filter, the saved
        /// searches and the plan selection left by an earlier test.
        /// </summary>
        public FilterTests()
        {
            FilterManager.MainFilter = new EditorFilter();
            FilterManager.SelecedMadSearch = new ConcurrentDictionary<EDataType, MAdSearch>();
            MainManager.Plans = new List<long>();
        }

        /// <summary>
        /// Runs the command and disposes it, then collects the first column of every row as a long,
        /// in the order the query returns them.
        /// </summary>
        private static List<long> Grid(DbCommand aComm)
        {
            List<long> tRows = new List<long>();
            using (aComm)
            using (DbDataReader r = aComm.ExecuteReader())
                while (r.Read()) tRows.Add(r.GetInt64(0));
            return tRows;
        }

        /// <summary>
        /// Runs the Plan index query with the current filter, no report, no sort and UUID as the
        /// index column. It then maps the UUIDs back to plan names sorted alphabetically, so the
        /// query's own order does not matter.
        /// </summary>
        private List<string> PlanGrid()
        {
            List<long> tRows = Grid(BPlan.GridSelectIndexCommand(mKey, null, FilterManager.GetFilterSql(EDataType.Plan), null, new SqlColumn { ColumnName = "UUID" }));
            return BPlan.GetList(mKey, null).Where(p => tRows.Contains(p.UUID)).Select(p => p.Name).OrderBy(n => n).ToList();
        }

        /// <summary>
        /// Builds a header search on one keyword column with one sign and one value; Uuid is the
        /// column name, the same as its dictionary key.
        /// </summary>
        private static MHeaderSearch Header(string aColumn, ESqlSearchSign aSign, object aValue)
        {
            return new MHeaderSearch { Uuid = aColumn, SearchItems = new List<MHeaderSearchItem> { new MHeaderSearchItem { TableName = JW_Keyword.TableName, SearchName = aColumn, SearchSign = aSign, ValueList = new List<object> { aValue } } } };
        }

        /// <summary>
        /// "elsewhere" matches both header filters but sits under the unselected plan. Under the
        /// selected plan, "cheap" fails the price filter with 1 and "broad" fails the match-type
        /// filter. Only "exact" should remain, whether the report figures are shown or hidden.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void KeywordGrid_KeepsOnlyTheSelectedPlansRowsItsHeaderFiltersMatch(bool aShowReport)
        {
            var (tPlan, tGroup) = PlanAndGroup(mKey);
            var (_, tOther) = PlanAndGroup(mKey, "other");
            BKeyword.Add(Task(mKey), mKey, new List<long> { tOther }, new List<string> { "elsewhere" }, new MKeyword { Price = 3, MatchType = EMatchType.Exact });
            MainManager.Plans = new List<long> { tPlan };
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "cheap" }, new MKeyword { Price = 1, MatchType = EMatchType.Exact });
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "broad" }, new MKeyword { Price = 3, MatchType = EMatchType.Broad });
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "exact" }, new MKeyword { Price = 3, MatchType = EMatchType.Exact });
            FilterManager.MainFilter.HeaderSearch[EDataType.Keyword] = new ConcurrentDictionary<string, MHeaderSearch>
            {
                ["Price"] = Header("Price", ESqlSearchSign.GreaterContains, 2.0),
                ["MatchType"] = Header("MatchType", ESqlSearchSign.In, EMatchType.Exact)
            };

            GridReportFilter tReport = new GridReportFilter { IsShowReport = aShowReport, StartDate = System.DateTime.Today.AddDays(-7), EndDate = System.DateTime.Today };
            // The last seven days serve as the report range, and the keyword grid's configured
            // index column is read.
            List<long> tRows = Grid(BKeyword.GridSelectIndexCommand(mKey, tReport, FilterManager.GetFilterSql(EDataType.Keyword), null, Editor.Domain.Config.DataGridConfig.Keyword.IndexColumn));

            Assert.Equal(Keywords(mKey, tGroup).Where(k => k.Price == 3 && k.MatchType == EMatchType.Exact).Select(k => k.UUID), tRows);
        }

        [Fact]
        public void TextSearch_ListsTheSelectedPlansThatMatchTheText()
        {
            // "summer" is selected but does not match, and "winter boots" matches but is not
            // selected. Only "winter coats" is both selected and matching.
            var (tSummer, _) = PlanAndGroup(mKey, "summer");
            var (tCoats, _) = PlanAndGroup(mKey, "winter coats");
            PlanAndGroup(mKey, "winter boots");
            MainManager.Plans = new List<long> { tSummer, tCoats };
            FilterManager.MainFilter.TextSearch[EDataType.Plan] = new MTextSearch { SearchText = new List<string> { "winter" } };

            Assert.Equal(new[] { "winter coats" }, PlanGrid());
        }

        [Fact]
        public void TextSearch_WithOneOfFiveWordsChanged_IsAChangedFilter()
        {
            // Sets an exact text search of the given words on the Plan grid and returns the where
            // list it produces.
            List<SqlWhere> Wheres(params string[] aWords)
            {
                FilterManager.MainFilter.TextSearch[EDataType.Plan] = new MTextSearch { SearchText = aWords.ToList(), SearchIsAccurate = true };
                return FilterManager.GetFilterSql(EDataType.Plan);
            }

            List<SqlWhere> tBefore = Wheres("a", "b", "c", "d", "e");
            // CompareSqlWhere returns true for the same five words in reverse order and false once
            // one of them changes.
            Assert.True(DataGridCompare.CompareSqlWhere(tBefore, Wheres("e", "d", "c", "b", "a")));
            Assert.False(DataGridCompare.CompareSqlWhere(tBefore, Wheres("a", "b", "c", "dd", "e")));
        }

        [Fact]
        public void CheckWordFilter_ListsTheSelectedPlansWithAnEditStatus()
        {
            var (tKept, _) = PlanAndGroup(mKey, "uploaded");
            // Uploading right after "uploaded" is added leaves that plan with no pending edit.
            // "added" is created after the upload and so still carries an edit status.
            Assert.True(new UploadWorkHelper(Task(mKey), mKey, new UploadCheckData(Task(mKey), null, new UploadSelectResult()).Check(), null).Upload());
            var (tAdded, _) = PlanAndGroup(mKey, "added");
            PlanAndGroup(mKey, "not selected");
            MainManager.CurrentDBKey = mKey;
            List<long> Listed(params long[] aSelected)
            {
                MainManager.Plans = aSelected.ToList();
                // Calls the private static GetCheckWordSqlIgnoreDelWhereList by name, so GetMethod
                // returns null and the test fails if that method is renamed or made public.
                var tWheres = (List<SqlWhere>)typeof(FilterManager).GetMethod("GetCheckWordSqlIgnoreDelWhereList", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { EDataType.Plan });
                return Grid(BPlan.GridSelectIndexCommand(mKey, null, tWheres, null, new SqlColumn { ColumnName = "UUID" }));
            }

            // With both plans selected, only the edited one is listed; with just the uploaded one
            // selected, nothing is.
            Assert.Equal(new[] { tAdded }, Listed(tKept, tAdded));
            Assert.Empty(Listed(tKept));
        }

        [Fact]
        public void RepeatKeywordTemplate_ListsNoRowAfterTheRepeatIsDeleted()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            // Two identical "shoes" rows make a repeat, and the repeat-keyword template lists both
            // of them.
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "shoes", "shoes" }, new MKeyword());
            FilterManager.MainFilter.TemplateSearch[EDataType.Keyword] = new MTemplateSearch { SearchType = ETemplateSearch.重复关键词 };
            List<long> Listed() => Grid(BKeyword.GridSelectIndexCommand(mKey, null, FilterManager.GetFilterSql(EDataType.Keyword), null, Editor.Domain.Config.DataGridConfig.Keyword.IndexColumn));
            Assert.Equal(2, Listed().Count);

            List<SqlWhere> tWheres = null;
            // Deletes the repeats found by the current filter. tWheres starts null and is passed
            // by reference. Afterwards the template lists nothing.
            BKeyword.DelKeywordByFilter(Task(mKey), mKey, null, FilterManager.GetFilterSql(EDataType.Keyword), EDelRepeatKeywordType.Unknown, null, ref tWheres);

            Assert.Empty(Listed());
        }

        [Fact]
        public void SavedTemplate_ContainsIsLikeAndSeveralEqualsIsIn()
        {
            // Plans named "winter", "a", "b" and "ab"; each Template call replaces the saved
            // search with one condition on the plan name.
            foreach (string tName in new[] { "winter", "a", "b", "ab" }) PlanAndGroup(mKey, tName);
            FilterManager.MainFilter.TemplateSearch[EDataType.Plan] = new MTemplateSearch { SearchType = ETemplateSearch.Custom };
            List<string> Template(ESqlSearchSign aSign, params string[] aValues)
            {
                MSearchItem tItem = new MSearchItem { TableName = JW_Plan.TableName, ColumnName = nameof(JW_Plan.Name), Sign = aSign, ValueList = aValues.ToList() };
                FilterManager.SelecedMadSearch[EDataType.Plan] = new MAdSearch { SearchsItems = new List<MSearchItem> { tItem } };
                return PlanGrid();
            }

            // Like means contains: "int" finds "winter", and several values are joined with OR, so
            // "a" or "zz" finds "a" and "ab". Several Equal values act as IN, giving "a" and "b".
            // NotEqual leaves "ab" and "winter", and NotLike drops every name containing "a" or
            // "b", leaving "winter".
            Assert.Equal(new[] { "winter" }, Template(ESqlSearchSign.Like, "int"));
            Assert.Equal(new[] { "a", "ab" }, Template(ESqlSearchSign.Like, "a", "zz"));
            Assert.Equal(new[] { "a", "b" }, Template(ESqlSearchSign.Equal, "a", "b"));
            Assert.Equal(new[] { "ab", "winter" }, Template(ESqlSearchSign.NotEqual, "a", "b"));
            Assert.Equal(new[] { "winter" }, Template(ESqlSearchSign.NotLike, "a", "b"));
        }
    }
}

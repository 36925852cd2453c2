/*
 * Checks the search column data attached to EAdSearchAll values, and which columns each kind's
 * search list offers.
 */
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Xunit;

namespace Editor.Tests.Domain
{
    public class EAdSearchAllTests
    {
        /// <summary>
        /// Each case gives the table, column and input type. The online status column names no
        /// table.
        /// </summary>
        [Theory]
        [InlineData(EAdSearchAll.eacAdName_keyW, "JW_Keyword", "Word", SearchColumnValueType.TextBox)]
        [InlineData(EAdSearchAll.eacAd_senior_golden_eacAdItem2Url, "JW_SeniorGolden", "SubpathUrl12", SearchColumnValueType.TextBox)]
        [InlineData(EAdSearchAll.Material_online_status, "", "OnlineStatus", SearchColumnValueType.CheckBox)]
        public void ColumnData_NamesTheKindsTableAndColumn(EAdSearchAll aColumn, string aTable, string aName, SearchColumnValueType aType)
        {
            SearchColumnData lData = aColumn.AttachSearchColumnData();
            Assert.Equal((aTable, aName, aType), (lData.DType, lData.Name, lData.ValueType));
        }

        [Fact]
        public void SearchItems_OfferOnlyColumnsTheTableHas()
        {
            // The sublink list offers its pause status but not the image link column, and the
            // image link kind's list lacks that value too.
            Assert.Contains(EAdSearchAll.eacAd_sublink_eacAdPauseStatus, CommonDataSource.SearchItemsSublink);
            Assert.DoesNotContain(EAdSearchAll.eacAd_sublink_eacAdImgLink, CommonDataSource.SearchItemsSublink);
            Assert.DoesNotContain(EAdSearchAll.eacAd_sublink_eacAdImgLink, CommonDataSource.SearchItemsSeniorImgLink);
        }
    }
}

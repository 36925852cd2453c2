/*
 * Tests for the report data that downloads write into the account's report database. Two checks
 * read back through the SQL that the panels use. One checks a range download whose last day is
 * already stored. One checks the grid's report columns over the keyword figures. Platform rows are
 * staged with ApiStore.Write and fetched with BAccountReport or BEditorReport before anything is
 * read.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.BLL.EditorReport;
using Editor.BLL.Factory;
using Editor.BLL.Online.Upload;
using Editor.BLL.Report;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.Upload;
using Editor.Domain.EditorDB;
using Editor.Domain.EditorReport;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Privonex.shenmaapi;
using Xunit;

namespace Editor.Tests.Bll
{
    /// <summary> The account report panels and the grid's report columns, over what the report downloads bring. </summary>
    [Collection("Bll")]
    public class ReportTests : BllTestBase
    {
        /// <summary>
        /// The report database with the same account key; queries made through DalFactory read from
        /// this connection.
        /// </summary>
        private readonly DBKey mReport;

        public ReportTests()
        {
            mReport = new DBKey { DBType = EDBType.Report, Key = mKey.Key };
            mKeys.Add(mReport);
        }

        /// <summary> Keyword "k" under P/G, uploaded; on the platform 1, 2 and 4 clicks on 2, 3 and 4 January 2026; the grid's range download of the 2nd to the 3rd. </summary>
        private void KeywordClicksDownloaded()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "k" }, new MKeyword());
            Assert.True(new UploadWorkHelper(Task(mKey), mKey, new UploadCheckData(Task(mKey), null, new UploadSelectResult()).Check(), null).Upload());
            long tId = Keywords(mKey, tGroup).Single().ID;
            // Click c falls on day 2 + c / 2 in integer division: 1 click on the 2nd, 2 on the
            // 3rd, 4 on the 4th, each with 10 impressions. UUID is the keyword's ID after the
            // upload.
            ApiStore.Write(long.Parse(mKey.Key), "keywordRpt", new[] { 1, 2, 4 }.ToDictionary(c => (long)c,
                c => new Editor.Domain.EditorReport.JW_KeywordRpt { UUID = tId, Date = new DateTime(2026, 1, 2 + c / 2), Click = c, Impression = 10 }));
            // Only the 2nd and 3rd are asked for, so the 4-click row on the 4th is never fetched.
            new BEditorReport(Task(mKey)).Download(new DateTime(2026, 1, 2), new DateTime(2026, 1, 3), true);
        }

        [Fact]
        public void KeywordPanel_ItsGivenQueryReadsTheWordsFiguresOfItsRange()
        {
            KeywordClicksDownloaded();
            // KeywordReport.LoadDataSource_Click's text, for the 3rd.
            string tSql = string.Format("SELECT top {2}  SUM(a.click) as Click, sum(a.impression) as Impression,PlanName,Groupname,word as Word,SUM(a.cost) as Cost"
                + " FROM vw_KeywordDaily as a WITH(nolock)   WHERE(a.viewdate BETWEEN '{0}' AND '{1}') GROUP BY  a.PlanName,a.groupname,a.word ORDER BY Click DESC ",
                "2026-01-03 00:00:00.000", "2026-01-03 23:59:59.999", 10);
            // GetCustomCommand runs the given SQL text as it stands on the report connection.
            using (DbDataReader tReader = DalFactory.EditorReport.KeywordRpt.GetCustomCommand(DalFactory.DBManager.DBConn.GetConn(mReport), tSql, null).ExecuteReader())
            {
                Assert.True(tReader.Read());
                // Only the 2-click row falls on the 3rd, so the query yields exactly one row for
                // P/G/k.
                Assert.Equal(("P", "G", "k", 2L), ((string)tReader["PlanName"], (string)tReader["Groupname"], (string)tReader["Word"], Convert.ToInt64(tReader["Click"])));
                Assert.False(tReader.Read());
            }
        }

        [Fact]
        public void AccountPanels_FilterWholeDaysWhateverDateColumnTheyName()
        {
            // Three days, 1 to 3 January, each with clicks equal to its day.
            ApiStore.Write(long.Parse(mKey.Key), "accountDailyRpt", Enumerable.Range(1, 3).ToDictionary(d => (long)d, d => new JW_AccountDailyRpt { UUID = d, Date = new DateTime(2026, 1, d), Click = d }));
            new BAccountReport(Task(mKey)).Download(new DateTime(2026, 1, 1), new DateTime(2026, 1, 3));
            // The click panel's filter, with bounds at the time of day as the report helper passes them.
            SqlWhere tWhere = DalFactory.EditorReport.AccountDailyRpt.GetWhereBetweenAnd(ESqlConnectionSign.And, "ExtensionAccount", new DateTime(2026, 1, 2, 15, 30, 0), new DateTime(2026, 1, 3, 15, 30, 0));
            List<MAccountDailyRpt> tRows = BAccountDailyRpt.GetList(DalFactory.DBManager.DBConn.GetConn(mReport), new List<SqlWhere> { tWhere });
            Assert.Equal(new long[] { 2, 3 }, tRows.Select(r => r.Click).OrderBy(c => c));
        }

        [Fact]
        public void EditorReport_FetchesTheDaysOfARangeNotYetInThoughItsLastDayIs()
        {
            // Region figures of 1, 2 and 3 clicks on 1, 2 and 3 January.
            ApiStore.Write(long.Parse(mKey.Key), "regionRpt", Enumerable.Range(1, 3).ToDictionary(d => (long)d, d => new JW_RegionRpt { UUID = d, Date = new DateTime(2026, 1, d), Click = d }));
            // 昨天, then 近3天 ending the same day.
            new BEditorReport(Task(mKey)).Download(new DateTime(2026, 1, 3), new DateTime(2026, 1, 3), false);
            // The 3rd is already stored, but the 1st and 2nd still get fetched. The result is
            // clicks 1, 2 and 3, with no second copy of the 3rd.
            new BEditorReport(Task(mKey)).Download(new DateTime(2026, 1, 1), new DateTime(2026, 1, 3), false);
            Assert.Equal(new long[] { 1, 2, 3 }, BRegionRpt.GetList(mReport, null).Select(r => r.Click).OrderBy(c => c));
        }

        [Fact]
        public void GridReport_ShowsTheKeywordFiguresDownloadedForTheRange()
        {
            KeywordClicksDownloaded();
            // The range reaches the 4th, but only the 2nd and 3rd were downloaded: clicks 1 + 2 =
            // 3, impressions 10 + 10 = 20.
            GridReportFilter tRange = new GridReportFilter { IsShowReport = true, StartDate = new DateTime(2026, 1, 2), EndDate = new DateTime(2026, 1, 4) };
            using (DbCommand tComm = BKeyword.GridSelectIndexCommand(mKey, tRange, new List<SqlWhere>(), null, Editor.Domain.Config.DataGridConfig.Keyword.IndexColumn))
            using (DbDataReader tReader = tComm.ExecuteReader())
            {
                Assert.True(tReader.Read());
                Assert.Equal((3L, 20L), (Convert.ToInt64(tReader["Click"]), Convert.ToInt64(tReader["Impression"])));
            }
        }
    }
}

/*
 * Adds one keyword, writes report rows for it straight through the DAL for the 2nd, 3rd and 5th of
 * the month, and loads its grid row for the 2nd to the 4th. The loaded row must carry its plan and
 * group names and the sums of the in-range days. The same test then runs the keyword index query
 * sorted by a parent name and by report columns, and the golden grid's query sorted by cost, to
 * check that each of these sorts executes.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.Common.Report;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Xunit;

namespace Editor.Tests.Bll
{
    /// <summary> The rows a centre grid loads, with their parents' names and report figures. </summary>
    [Collection("Bll")]
    public class GridTests : BllTestBase
    {
        [Fact]
        public void GridLoadData_GivesEachRowItsParentsNamesAndTheFiguresOfTheReportsDays()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "k" }, new MKeyword());
            long tUuid = Keywords(mKey, tGroup).Single().UUID;
            DbConnection tConn = DalFactory.DBManager.DBConn.GetConn(mKey);
            // Day d has 10*d impressions, d clicks and cost d. The range from the 2nd to the 4th
            // covers days 2 and 3, so the sums are 20+30=50 impressions, 5 clicks and cost 5.0,
            // and day 5 is left out.
            foreach (int d in new[] { 2, 3, 5 })
                using (DbCommand tComm = DalFactory.EditorDB.KeywordRpt.GetReplaceCommand(tConn))
                {
                    DalFactory.EditorDB.KeywordRpt.SetParameter(tComm, new JW_KeywordRpt { UUID = tUuid, Date = new DateTime(2026, 1, d), Impression = 10 * d, Click = d, Cost = d });
                    tComm.ExecuteNonQuery();
                }

            GridReportFilter tRange = new GridReportFilter { IsShowReport = true, StartDate = new DateTime(2026, 1, 2), EndDate = new DateTime(2026, 1, 4) };
            MGridRow tGrid = ((MKeyword)BKeyword.GridLoadData(mKey, new List<long> { tUuid }, tRange).Single()).Grid;
            // "P" and "G" are the names PlanAndGroup gives by default.
            Assert.Equal(("P", "G", 50L, 5L, 5.0), (tGrid.PlanName, tGrid.GroupName, tGrid.Impression, tGrid.Click, tGrid.Cost));

            // The index query sorts by the parents' names with the report hidden, by every report column with it shown (the golden grid's too).
            foreach (var (tReport, tColumn) in new[] { (null, "GroupName"), (tRange, "Ctr"), (tRange, "Cpc") })
                using (DbCommand tComm = BKeyword.GridSelectIndexCommand(mKey, tReport, new List<SqlWhere>(), new List<SqlSort> { new SqlSort { ColumnName = tColumn } }, DataGridConfig.Keyword.IndexColumn))
                    Assert.Equal(tUuid, Convert.ToInt64(tComm.ExecuteScalar()));
            // No golden rows exist, so the scalar is null; the query must still run with the
            // report range and a Cost sort.
            using (DbCommand tComm = BSeniorGolden.GridSelectIndexCommand(mKey, tRange, new List<SqlWhere>(), new List<SqlSort> { new SqlSort { ColumnName = "Cost" } }, DataGridConfig.SeniorGolden.IndexColumn))
                Assert.Null(tComm.ExecuteScalar());
        }
    }
}

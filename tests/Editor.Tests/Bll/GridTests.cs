using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.Common.Report;
using Editor.Domain.EditorDB;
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
            foreach (int d in new[] { 2, 3, 5 })
                using (DbCommand tComm = DalFactory.EditorDB.KeywordRpt.GetReplaceCommand(tConn))
                {
                    DalFactory.EditorDB.KeywordRpt.SetParameter(tComm, new JW_KeywordRpt { UUID = tUuid, Date = new DateTime(2026, 1, d), Impression = 10 * d, Click = d, Cost = d });
                    tComm.ExecuteNonQuery();
                }

            GridReportFilter tRange = new GridReportFilter { IsShowReport = true, StartDate = new DateTime(2026, 1, 2), EndDate = new DateTime(2026, 1, 4) };
            MGridRow tGrid = ((MKeyword)BKeyword.GridLoadData(mKey, new List<long> { tUuid }, tRange).Single()).Grid;
            Assert.Equal(("P", "G", 50L, 5L, 5.0), (tGrid.PlanName, tGrid.GroupName, tGrid.Impression, tGrid.Click, tGrid.Cost));
        }
    }
}

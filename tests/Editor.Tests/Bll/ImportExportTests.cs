/*
 * Imports a Shenma CSV file into one account and checks the stored rows and the error reports
 * raised through the task's ReportValueEvent. Copies a chosen plan from one account key into
 * another under a new name. Exports chosen plans and groups to a CSV file, comparing the first
 * three fields of each line after the header. Rows are read back through BPlan and BGroup, and
 * files are written under mFolder.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.BLL.ImportExport.Export;
using Editor.BLL.ImportExport.Import;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Import;
using Editor.Domain.EditorDB;
using Xunit;

namespace Editor.Tests.Bll
{
    /// <summary>
    /// Import from a file and from another account, and export of an account to a file, on real
    /// databases.
    /// </summary>
    [Collection("Bll")]
    public class ImportExportTests : BllTestBase
    {
        [Fact]
        public void FileImport_StoresTheGoodRowsAndReportsEachRefusedOrUnreadRowWithItsLineAndReason()
        {
            Directory.CreateDirectory(mFolder);
            string tFile = Path.Combine(mFolder, "import.csv");
            File.WriteAllLines(tFile, new[] { "DataType,PlanName,GroupName,Name", "Plan,P,,", "Group,P,,", "Nonsense,P,G,", "Group,P,G," });
            TaskCommand tTask = Task(mKey);
            List<ImportReportModel> tFailed = new List<ImportReportModel>();
            // Collects only the report models flagged as errors, in the order they are raised.
            tTask.ReportValueEvent += (c, v, m, d) => { if (d is ImportReportModel r && r.isError) tFailed.Add(r); };

            // As the import window hands over a chosen file: its type, the platform and the columns it takes.
            ImportSelectResult tInfo = new ImportSelectResult { ImportType = EImportType.File, PlatformType = EPlatformType.Shenma, CsvPath = tFile, CsvColumns = ImportColumnSource.ShenmaColumn };
            // Result is false because some rows failed, yet the good rows are still stored.
            Assert.False(new CsvImportShenma(tTask, tInfo).Import().Result);

            Assert.Equal(("P", "G"), (BPlan.GetList(mKey, null).Single().Name, BGroup.GetList(mKey, null).Single().Name));
            Assert.Equal((EDataType.Group, 3, "Group,P,,", "名称不能为空"), (tFailed[0].DataType, tFailed[0].ErrorData.Line, tFailed[0].ErrorData.Data, tFailed[0].ErrorData.Desc));
            // An unreadable row has no data type, so it reports None with its line, 4.
            Assert.Equal((EDataType.None, 4), (tFailed[1].DataType, tFailed[1].ErrorData.Line));
            Assert.Equal(2, tFailed.Count);
        }

        [Fact]
        public void AccountImport_BringsTheChosenPlanOfTheOtherAccountUnderItsImportName()
        {
            var (tPlan, _) = PlanAndGroup(mKey);
            DBKey tOther = NewKey();
            // As the import panel keys the account chosen in its list.
            ImportPlanSelectModel tSelect = new ImportPlanSelectModel { Key = new DBKey { DBType = 0, Key = mKey.Key }, DicSelectPlans = new ConcurrentDictionary<long, string> { [tPlan] = "Q" } };
            ImportResult tResult = new AccountImportShenma(Task(tOther), new ImportSelectResult { ImportType = EImportType.Account, PlatformType = EPlatformType.Shenma, PlanSelect = tSelect }).Import();

            Assert.True(tResult.Result, tResult.Message);
            Assert.Equal(("Q", "G"), (BPlan.GetList(tOther, null).Single().Name, BGroup.GetList(tOther, null).Single().Name));
        }

        [Fact]
        public void AccountExport_WritesEachRowOnceAndOnlyTheChosenGroups()
        {
            var (tPlan, tGroup) = PlanAndGroup(mKey);
            List<long> tNew = null;
            Assert.True(BGroup.Add(Task(mKey), mKey, new List<long> { tPlan }, new MGroup { Name = "G2" }, ref tNew));
            Assert.True(BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "k" }, new MKeyword()));
            Directory.CreateDirectory(mFolder);
            string tFile = Path.Combine(mFolder, "account.csv");
            // Exports the plan with the given groups, or with no group list, then keeps the first
            // three comma-separated fields of each line after the header.
            IEnumerable<string> Export(List<long> aGroups)
            {
                ExportSelectModel tSelect = new ExportSelectModel { FilePath = tFile, SelectUuids = new List<long> { tPlan }, SelectGroupUuids = aGroups };
                Assert.True(new AccountExport(Task(mKey), mKey, tSelect).ToAccountExport());
                return File.ReadAllLines(tFile).Skip(1).Select(l => string.Join(",", l.Split(',').Take(3)));
            }

            // With only G chosen, G2 is left out; with no list, every group is written, G2 last.
            // Each row appears once in either case.
            Assert.Equal(new[] { "Plan,P,", "Group,P,G", "Keyword,P,G" }, Export(new List<long> { tGroup }));
            Assert.Equal(new[] { "Plan,P,", "Group,P,G", "Keyword,P,G", "Group,P,G2" }, Export(null));
        }
    }
}

/*
 * Runs the static B* business methods end to end against a real account database per test, with
 * the file-backed ApiStore standing in for the platform. BllTestBase gives each test a random
 * numeric DBKey and points ApiStore.Folder at a temporary folder of its own. It records every key
 * it hands out, then drops those databases and that folder in Dispose. The tests add, edit,
 * delete, restore, re-add and paste rows and read them back with GetList, GetByIndex or a grid
 * command. They also carry data through upload, ClearDatabase and download, through CSV export and
 * import into a second key, and through a report download. ApiStore.Folder is static, so the test
 * class sits in the Bll collection, whose tests never run side by side.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Editor.BLL.EditorDB;
using Editor.BLL.EditorReport;
using Editor.BLL.Factory;
using Editor.BLL.ImportExport.Batch;
using Editor.BLL.ImportExport.Export;
using Editor.BLL.ImportExport.Import;
using Editor.BLL.Online.Download.DownloadData;
using Editor.BLL.Online.Upload;
using Editor.BLL.Report;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Download;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Import;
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
    /// <summary> One account database (and platform store) per test, through the B* classes. </summary>
    public abstract class BllTestBase : IDisposable
    {
        /// <summary>
        /// A single generator for all instances, so the keys of successive tests come from one
        /// sequence.
        /// </summary>
        protected static readonly Random sRandom = new Random();
        /// <summary>
        /// A unique temporary path per test that nothing here creates; the store or a test creates
        /// it on first write, and Dispose removes it with everything below.
        /// </summary>
        protected readonly string mFolder = Path.Combine(Path.GetTempPath(), "bll-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every key handed out, including ones a test adds itself, such as the report database, so
        /// that Dispose can drop each database.
        /// </summary>
        protected readonly List<DBKey> mKeys = new List<DBKey>();
        protected readonly DBKey mKey;

        protected BllTestBase()
        {
            // This is set before any B* call, so this test's uploads, downloads and account list
            // touch only its own store files.
            ApiStore.Folder = Path.Combine(mFolder, "store");
            mKey = NewKey();
        }

        protected DBKey NewKey(EDBType aType = EDBType.AccountDB)
        {
            // The key is a decimal number of at least seven digits because the report test parses
            // it back with long.Parse as the platform account id. Next excludes its upper bound,
            // so the key stays below int.MaxValue.
            DBKey tKey = new DBKey { DBType = aType, Key = sRandom.Next(1000000, int.MaxValue).ToString() };
            mKeys.Add(tKey);
            return tKey;
        }

        /// <summary>
        /// Builds the TaskCommand for the key that every B* call below is given.
        /// </summary>
        protected static TaskCommand Task(DBKey aKey)
        {
            return new TaskCommand(aKey, "test", null, default(ETaskType), true);
        }

        public void Dispose()
        {
            // Drops the database of every recorded key, then the temporary folder with the store
            // files and the exported CSV.
            foreach (DBKey k in mKeys) DalFactory.DBManager.DBConn.DeleteDatabase(k);
            if (Directory.Exists(mFolder)) Directory.Delete(mFolder, true);
        }

        /// <summary> A plan "P" with a group "G", and their uuids. </summary>
        protected (long plan, long group) PlanAndGroup(DBKey aKey, string aPlan = "P", string aGroup = "G")
        {
            // BPlan.Add must fill in tPlan.UUID, which the group's parent list needs. The new
            // group's uuid comes back only through the ref list, which must hold exactly one
            // entry.
            MPlan tPlan = new MPlan { Name = aPlan };
            Assert.True(BPlan.Add(Task(aKey), aKey, tPlan));
            List<long> tNew = null;
            Assert.True(BGroup.Add(Task(aKey), aKey, new List<long> { tPlan.UUID }, new MGroup { Name = aGroup }, ref tNew));
            return (tPlan.UUID, tNew.Single());
        }

        protected static List<MKeyword> Keywords(DBKey aKey, long aGroup)
        {
            // The GroupUUID equality filter keeps out keywords of other groups.
            return BKeyword.GetList(DalFactory.DBManager.DBConn.GetConn(aKey),
                new List<SqlWhere> { DalFactory.EditorDB.Keyword.GetWhereEqual(ESqlConnectionSign.And, "GroupUUID", aGroup) });
        }
    }

    /// <summary> The platform store and the data folder are shared, so the B* tests run one after another. </summary>
    [Collection("Bll")]
    public class BllJobTests : BllTestBase
    {
        [Fact]
        public void Add_PutsTheRowsUnderTheirParentsAsAdded()
        {
            var (tPlan, tGroup) = PlanAndGroup(mKey);
            MGroup tRow = BGroup.GetByIndex(mKey, tGroup);
            // A new group is Added both in LocalStatus and in group_state, which holds the same
            // value as a number. It sits under the plan it was added to.
            Assert.Equal(("G", tPlan, EditLocalStatus.Added, (long)EditLocalStatus.Added), (tRow.Name, tRow.PlanUUID, tRow.LocalStatus, tRow.group_state));
            // Validating a second plan named P against the stored one gives exactly one message,
            // the duplicate-name one.
            Assert.Equal("名称“P”已存在", BPlan.ToValid(mKey, new MPlan { Name = "P" }, null, false).Single().Message);
            // One keyword row is added per word, each under the given group.
            Assert.True(BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "a", "b" }, new MKeyword()));

            Assert.Equal(new[] { "a", "b" }, Keywords(mKey, tGroup).Select(k => k.Word).OrderBy(n => n));
            Assert.All(Keywords(mKey, tGroup), k => Assert.Equal(EditLocalStatus.Added, k.LocalStatus));
        }

        [Fact]
        public void Edit_ChangesTheColumnOfEachSelectedRow()
        {
            var (tPlan, _) = PlanAndGroup(mKey);
            Assert.True(BPlan.EditName(Task(mKey), mKey, new List<long> { tPlan }, "Q"));
            Assert.Equal("Q", BPlan.GetByIndex(mKey, tPlan).Name);
        }

        [Fact]
        public void PlanGrid_ShowsThePlansSelectedInTheTree()
        {
            var (tPlan, _) = PlanAndGroup(mKey);
            PlanAndGroup(mKey, "P2", "G2");
            // The tree filter for the first plan limits the grid command to that plan. The reader
            // yields its UUID in column 0 and then ends, even though P2 is also stored.
            SqlWhere tTree = BPlan.GetIndexSearchWhere(new List<long> { tPlan });
            using (var tComm = BPlan.GridSelectIndexCommand(mKey, null, new List<SqlWhere> { tTree }, null, new SqlColumn { ColumnName = "UUID" }))
            using (var tReader = tComm.ExecuteReader())
            {
                Assert.True(tReader.Read());
                Assert.Equal(tPlan, tReader.GetInt64(0));
                Assert.False(tReader.Read());
            }
        }

        [Fact]
        public void DeleteAndRestore_MarkTheRowAndBringItBack()
        {
            var (tPlan, tGroup) = PlanAndGroup(mKey);
            // Delete only marks rows: both stay readable by uuid, with LocalStatus and the group's
            // group_state set to Deleted.
            Assert.True(BPlan.Delete(Task(mKey), mKey, new List<long> { tPlan }));
            Assert.True(BGroup.Delete(Task(mKey), mKey, new List<long> { tGroup }));
            Assert.Equal(EditLocalStatus.Deleted, BPlan.GetByIndex(mKey, tPlan).LocalStatus);
            MGroup tRow = BGroup.GetByIndex(mKey, tGroup);
            Assert.Equal(("G", tPlan, EditLocalStatus.Deleted, (long)EditLocalStatus.Deleted), (tRow.Name, tRow.PlanUUID, tRow.LocalStatus, tRow.group_state));

            // Restore clears the Deleted mark; only its absence is checked, not which status comes
            // back.
            Assert.True(BPlan.Restore(Task(mKey), mKey, new List<long> { tPlan }));
            Assert.True(BGroup.Restore(Task(mKey), mKey, new List<long> { tGroup }));
            Assert.NotEqual(EditLocalStatus.Deleted, BPlan.GetByIndex(mKey, tPlan).LocalStatus);
            Assert.NotEqual(EditLocalStatus.Deleted, BGroup.GetByIndex(mKey, tGroup).LocalStatus);

            // After DeleteReAdd the list holds a single group: a fresh row with a new uuid, Added,
            // with the same name and plan, in place of the old one.
            Assert.True(BGroup.DeleteReAdd(Task(mKey), mKey, new List<long> { tGroup }));
            MGroup tReAdded = BGroup.GetList(mKey, null).Single();
            Assert.Equal(("G", tPlan, EditLocalStatus.Added), (tReAdded.Name, tReAdded.PlanUUID, tReAdded.LocalStatus));
            Assert.NotEqual(tGroup, tReAdded.UUID);
        }

        [Fact]
        public void CopyPaste_AddsACopyUnderTheTargetGroup()
        {
            var (_, tFrom) = PlanAndGroup(mKey);
            var (tPlan2, tTo) = PlanAndGroup(mKey, "P2", "G2");
            BKeyword.Add(Task(mKey), mKey, new List<long> { tFrom }, new List<string> { "k" }, new MKeyword());
            long tSource = Keywords(mKey, tFrom).Single().UUID;

            // The copy clip names the source keyword. Pasting it into G2 adds a row with the same
            // word and a new uuid.
            CopyCutPasteModel tClip = new CopyCutPasteModel { EditType = CopyCutPasteType.Copy, Key = mKey, Indexs = new List<long> { tSource } };
            Assert.True(BKeyword.Paste(Task(mKey), mKey, new List<long> { tTo }, tClip));

            MKeyword tCopy = Keywords(mKey, tTo).Single();
            Assert.Equal("k", tCopy.Word);
            Assert.NotEqual(tSource, tCopy.UUID);

            // Pasting a copied group under P2 brings its keywords along. P2 already holds G2, so
            // the copy is found by plan and the name G.
            CopyCutPasteModel tGroups = new CopyCutPasteModel { EditType = CopyCutPasteType.Copy, Key = mKey, Indexs = new List<long> { tFrom } };
            Assert.True(BGroup.Paste(Task(mKey), mKey, new List<long> { tPlan2 }, tGroups));
            MGroup tGroupCopy = BGroup.GetList(mKey, null).Single(g => g.PlanUUID == tPlan2 && g.Name == "G");
            Assert.Equal("k", Keywords(mKey, tGroupCopy.UUID).Single().Word);
        }

        /// <summary> The kinds whose given commands do not all run, with a column of their own. </summary>
        public static TheoryData<Type, string> Kinds => new TheoryData<Type, string>
        {
            { typeof(BSeniorAndroidMulti), "Pic1Img" }, { typeof(BAndroid), "AndroiddownloadUrl" }, { typeof(BSeniorAndroid), "AppnameH1" },
            { typeof(BSeniorIos), "Title" }, { typeof(BSeniorCss), "Desc1Text" }, { typeof(BSeniorBanner), "Title" },
            { typeof(BSeniorBooking), "SubpathPrice1" }, { typeof(BSeniorGolden), "Tag" }, { typeof(BSeniorBooth), "Title" },
            { typeof(BSeniorDetail), "Title" }, { typeof(BSeniorImgLink), "SubpathUrl1" }, { typeof(BSeniorIosMulti), "Title" }, { typeof(BSublink), "SubpathText1" }
        };

        /// <summary>
        /// Runs each B* kind through one life cycle by reflection, since the classes share method
        /// names but take different model types. Kinds pairs each class with the text column the
        /// test writes and reads back.
        /// </summary>
        [Theory]
        [MemberData(nameof(Kinds))]
        public void EachKind_IsAddedShownWithItsReportEditedDeletedRestoredPastedReAddedAndDownloaded(Type aKind, string aColumn)
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            var (_, tTo) = PlanAndGroup(mKey, "P2", "G2");
            // Finds a public static method, inherited ones included, by name, argument count and
            // the exact runtime type of the first argument, and invokes it. The first argument
            // must not be null, later arguments are not matched, and the first fitting overload
            // wins.
            object Call(string aName, params object[] aArgs) => aKind.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .First(m => m.Name == aName && m.GetParameters().Length == aArgs.Length && m.GetParameters()[0].ParameterType == aArgs[0].GetType()).Invoke(null, aArgs);
            List<dynamic> Rows() => ((System.Collections.IEnumerable)Call("GetList", mKey, null, new SqlColumn[0])).Cast<dynamic>().ToList();
            (string, long, EditLocalStatus) Row(dynamic r) => ((string)r.GetType().GetProperty(aColumn).GetValue(r), (long)r.GroupUUID, (EditLocalStatus)r.LocalStatus);
            // The model type is the first generic argument of the kind's base class.
            dynamic tModel = Activator.CreateInstance(aKind.BaseType.GetGenericArguments()[0]);
            // The model's Name or Title, where it has one, gets "t". When aColumn is Title, the
            // next line overwrites it with "v".
            foreach (string tMain in new[] { "Name", "Title" }) tModel.GetType().GetProperty(tMain)?.SetValue(tModel, "t");
            tModel.GetType().GetProperty(aColumn).SetValue(tModel, "v");
            Assert.True((bool)Call("Add", Task(mKey), mKey, new List<long> { tGroup }, tModel));
            // Add has written the new row's uuid back into the model.
            List<long> tUuid = new List<long> { (long)tModel.UUID };
            Assert.Equal(("v", tGroup, EditLocalStatus.Added), Row(Rows().Single()));
            GridReportFilter tReport = new GridReportFilter { IsShowReport = true, StartDate = DateTime.Today, EndDate = DateTime.Today };
            // The grid config is the static DataGridConfig field named after the kind without its
            // leading B, for example SeniorIos for BSeniorIos.
            var tConfig = (Editor.Domain.Config.GridConfig)typeof(Editor.Domain.Config.DataGridConfig).GetField(aKind.Name.Substring(1)).GetValue(null);
            // With the report filter on for today and no other filter, the scalar is the index
            // column of the first row, which must be the added row's uuid.
            using (dynamic tGrid = Call("GridSelectIndexCommand", mKey, tReport, new List<SqlWhere>(), tConfig.DefaultSort, tConfig.IndexColumn))
                Assert.Equal(tUuid[0], Convert.ToInt64(tGrid.ExecuteScalar()));

            // EditDefault writes "w" into aColumn; the deleted row then still carries that value.
            Assert.True((bool)Call("EditDefault", Task(mKey), mKey, tUuid, "w", aColumn));
            Assert.True((bool)Call("Delete", Task(mKey), mKey, tUuid));
            Assert.Equal(("w", tGroup, EditLocalStatus.Deleted), Row(Rows().Single()));
            Assert.True((bool)Call("Restore", Task(mKey), mKey, tUuid));
            Assert.NotEqual(EditLocalStatus.Deleted, Row(Rows().Single()).Item3);

            CopyCutPasteModel tClip = new CopyCutPasteModel { EditType = CopyCutPasteType.Copy, Key = mKey, Indexs = tUuid };
            Assert.True((bool)Call("Paste", Task(mKey), mKey, new List<long> { tTo }, tClip));
            // After the paste, the only row with another uuid is the copy under G2.
            long tCopy = Rows().Single(r => r.UUID != tUuid[0]).UUID;
            // Re-adding the copy leaves one row that is neither the original nor the copy: new,
            // Added, under G2 and holding "w".
            Assert.True((bool)Call("DeleteReAdd", Task(mKey), mKey, new List<long> { tCopy }));
            Assert.Equal(("w", tTo, EditLocalStatus.Added), Row(Rows().Single(r => r.UUID != tUuid[0] && r.UUID != tCopy)));

            // Uploads everything the check finds, then empties the local database, so only the two
            // downloads can rebuild the rows.
            Assert.True(new UploadWorkHelper(Task(mKey), mKey, new UploadCheckData(Task(mKey), null, new UploadSelectResult()).Check(), null).Upload());
            DalFactory.DBManager.DBConn.ClearDatabase(mKey);
            Assert.Equal(EDownloadResult.Success, new DownloadData(Task(mKey), new DownloadSelectInfo { IsAllAccount = true }).Download());
            Assert.Equal(EDownloadResult.Success, new Editor.BLL.Online.Download.DownloadQuality.DownloadQuality(Task(mKey), null).Download());
            // Exactly two rows return as Normal with their group uuids kept, so the deleted copy
            // is not among them. The expected order relies on the first group's uuid sorting
            // before the second's.
            Assert.Equal(new[] { ("w", tGroup, EditLocalStatus.Normal), ("w", tTo, EditLocalStatus.Normal) }, Rows().Select(r => Row(r)).OrderBy(r => r.Item2));
        }

        [Fact]
        public void ExportThenImport_BringsThePlansIntoAnotherAccount()
        {
            MPlan tPlan = new MPlan { Name = "P" };
            BPlan.Add(Task(mKey), mKey, tPlan);
            string tFile = Path.Combine(mFolder, "plan.csv");
            // The base class only sets paths, so the export's folder is created here.
            Directory.CreateDirectory(mFolder);
            Assert.True(new PlanExportCsv(Task(mKey), mKey, new List<long> { tPlan.UUID }, new ExportSelectModel { FilePath = tFile, NeedChild = true }).ToPlanExport());

            // The second key comes from NewKey, so Dispose drops its database too.
            DBKey tOther = NewKey();
            ImportResult tResult = new CsvImportShenma(Task(tOther), new ImportSelectResult { CsvPath = tFile }).Import();

            // The import's message is shown if the import fails.
            Assert.True(tResult.Result, tResult.Message);
            Assert.Equal("P", BPlan.GetList(tOther, null).Single().Name);
        }

        [Fact]
        public void UploadThenDownload_TheAccountComesBackFromThePlatform()
        {
            var (tPlan, tGroup) = PlanAndGroup(mKey);
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "k" }, new MKeyword());
            // Uploading turns the rows Normal and gives the plan a nonzero ID and a plan_state of
            // 0.
            UploadCheckResult tCheck = new UploadCheckData(Task(mKey), null, new UploadSelectResult()).Check();
            Assert.True(new UploadWorkHelper(Task(mKey), mKey, tCheck, null).Upload());
            MPlan tUploaded = BPlan.GetByIndex(mKey, tPlan);
            Assert.Equal(EditLocalStatus.Normal, tUploaded.LocalStatus);
            Assert.NotEqual(0, tUploaded.ID);
            Assert.Equal(0, tUploaded.plan_state);

            // Once the database is cleared, only the store can bring the rows back. The group
            // returns under the same plan uuid, so uuids survive the round trip.
            DalFactory.DBManager.DBConn.ClearDatabase(mKey);
            Assert.Equal(EDownloadResult.Success, new DownloadData(Task(mKey), new DownloadSelectInfo { IsAllAccount = true }).Download());

            Assert.Equal("P", BPlan.GetList(mKey, null).Single().Name);
            Assert.Equal(("G", tPlan), BGroup.GetList(mKey, null).Select(g => (g.Name, g.PlanUUID)).Single());
            Assert.Equal("k", BKeyword.GetList(mKey, null).Single().Word);
        }

        [Fact]
        public void Report_DownloadsTheDaysAndReadsThemBack()
        {
            // Three days of account report, each with a click count equal to its day number, are
            // written straight into the store under the account id parsed from the key.
            var tDays = Enumerable.Range(1, 3).ToDictionary(d => (long)d, d => new JW_AccountDailyRpt { UUID = d, Date = new DateTime(2026, 1, d), Click = d });
            ApiStore.Write(long.Parse(mKey.Key), "accountDailyRpt", tDays);
            // Only the second and third day are requested.
            new BAccountReport(Task(mKey)).Download(new DateTime(2026, 1, 2), new DateTime(2026, 1, 3));

            // The report rows live in a Report database with the same key, added to mKeys so that
            // Dispose drops it.
            DBKey tReport = new DBKey { DBType = EDBType.Report, Key = mKey.Key };
            mKeys.Add(tReport);
            List<MAccountDailyRpt> tRows = BAccountDailyRpt.GetList(DalFactory.DBManager.DBConn.GetConn(tReport), new List<SqlWhere>());

            // Clicks 2 and 3 show that day 1, outside the requested range, was not stored.
            Assert.Equal(new long[] { 2, 3 }, tRows.Select(r => r.Click).OrderBy(c => c));
        }
    }
}

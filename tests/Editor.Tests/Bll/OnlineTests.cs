/*
 * Tests for uploading local changes to the platform, downloading the account back, and opening an
 * account. Uploads run in two steps: UploadCheckData.Check turns a selection into a check result,
 * and UploadWorkHelper.Upload sends what that result lists. Progress reaches the test through the
 * task command's ReportValueEvent. Downloads go through DownloadData. Each test builds its own
 * rows with the base class's helpers on the database and platform store behind mKey.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.BLL.Online.Download.DownloadData;
using Editor.BLL.Online.Upload;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Download;
using Editor.Domain.Common.Upload;
using Editor.Domain.EditorDB;
using Privonex.shenmaapi;
using Xunit;

namespace Editor.Tests.Bll
{
    /// <summary> Upload and the account's download, through the B* classes on a fresh database and store. </summary>
    [Collection("Bll")]
    public class OnlineTests : BllTestBase
    {
        /// <summary> The whole account's changes (a plan, a group, a keyword "k"), or with aGrid the keyword alone as its grid sends it, uploaded; each row's report. </summary>
        private List<(double done, double total, UploadWorkProgressItem item)> UploadAll(bool aGrid = false)
        {
            // Only the group's UUID is kept; the keyword is added under it, so the account holds
            // one plan, one group and one keyword.
            var (_, tGroup) = PlanAndGroup(mKey);
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "k" }, new MKeyword());
            TaskCommand tTask = Task(mKey);
            var tReports = new List<(double, double, UploadWorkProgressItem)>();
            // The handler is attached before Upload runs, so every progress report is caught: v is
            // the count done, m the total, o the row's item.
            tTask.ReportValueEvent += (t, v, m, o) => tReports.Add((v, m, (UploadWorkProgressItem)o));
            // With aGrid the selection names the keyword kind and its UUIDs. Otherwise it is an
            // empty UploadSelectResult, which stands for the whole account.
            UploadSelectResult tSelect = aGrid ? new UploadSelectResult { DataType = EDataType.Keyword, UuidList = Keywords(mKey, tGroup).Select(k => k.UUID).ToList() } : new UploadSelectResult();
            // The check runs on its own task command, while the helper reports on tTask, the one
            // being listened to.
            new UploadWorkHelper(tTask, mKey, new UploadCheckData(Task(mKey), null, tSelect).Check(), null).Upload();
            return tReports;
        }

        [Fact]
        public void GridUpload_ChecksOnlyTheChosenRowsOfItsKind()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "a", "b" }, new MKeyword());
            long tChosen = Keywords(mKey, tGroup).Single(k => k.Word == "a").UUID;

            UploadCheckResult tCheck = new UploadCheckData(Task(mKey), null, new UploadSelectResult { DataType = EDataType.Keyword, UuidList = new List<long> { tChosen } }).Check();

            // The result is keyed by upload kind. Its only entry is the keyword kind, and that
            // entry holds just the chosen UUID, so "b" is left out.
            Assert.Equal(new[] { tChosen }, tCheck.Result.Single(r => r.Key == EUploadDataType.Keyword).Value.Values.Single());
            Assert.Single(tCheck.Result);
        }

        [Fact]
        public void Upload_ReportsEachRowDoneOfTotal()
        {
            // The plan, the group and the keyword each report once, counting 1, 2, then 3 of 3.
            Assert.Equal(new[] { (1.0, 3.0), (2.0, 3.0), (3.0, 3.0) }, UploadAll().Select(r => (r.done, r.total)));
        }

        [Fact]
        public void RefusedUpload_KeepsTheRowsNameAndThePlatformsReason()
        {
            // A directory is created at the path of the account's .json store file, so the
            // platform side refuses the plan, and the reason it gives contains that path.
            string tStore = Path.Combine(ApiStore.Folder, mKey.Key + ".json");
            Directory.CreateDirectory(tStore);

            // Only the plan row's error is picked out; other rows may also carry errors.
            UploadWorkErrorItem tError = UploadAll().Select(r => r.item.ErrorData).Single(e => e.DataType == "Plan");

            Assert.Equal("P", tError.Name);
            Assert.Contains(tStore, tError.Desc);
        }

        [Fact]
        public void DownloadClearingOthers_RewritesTheGroupsThePlatformHoldsAndDropsTheRest()
        {
            // After the upload, the account's single group "G" is on the platform. "G2" is then
            // added only locally, under the same plan.
            UploadAll();
            MGroup tOnline = BGroup.GetList(mKey, null).Single();
            List<long> tNew = null;
            Assert.True(BGroup.Add(Task(mKey), mKey, new List<long> { tOnline.PlanUUID }, new MGroup { Name = "G2" }, ref tNew));

            // The download covers the whole account and clears what the platform lacks. "G2" goes,
            // and "G" comes back with its local UUID and its name.
            Assert.Equal(EDownloadResult.Success, new DownloadData(Task(mKey), new DownloadSelectInfo { IsAllAccount = true, ClearOther = true }).Download());

            Assert.Equal((tOnline.UUID, "G"), BGroup.GetList(mKey, null).Select(g => (g.UUID, g.Name)).Single());
        }

        [Fact]
        public void GridUpload_OfARowWhosePlanIsNotOnThePlatform_IsRefusedWithAReasonAndStaysLocal()
        {
            // Only the keyword is selected and its plan was never uploaded, so there is a single
            // report and it carries an error. The row keeps ID 0 and the Added status.
            UploadWorkErrorItem tError = UploadAll(true).Single().item.ErrorData;
            MKeyword tRow = BKeyword.GetList(mKey, null).Single();
            Assert.Equal(("k", 0L, EditLocalStatus.Added), (tError.Name, tRow.ID, tRow.LocalStatus));
            Assert.NotEmpty(tError.Desc);
        }

        [Fact]
        public void AccountOpen_KeepsTheAccountRowThePlatformHasNot()
        {
            // The account row is written locally with name "A". Opening the account with the
            // platform's info must not drop it; a missing row gives null and fails the check.
            BAccount.InitAccountData(mKey, long.Parse(mKey.Key), "A");
            BAccount.GetAccountInfo(long.Parse(mKey.Key), true);
            Assert.Equal("A", BAccount.GetByAccountID(mKey)?.Name);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.BLL.ImportExport.Batch;
using Editor.BLL.ImportExport.Export;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Batch;
using Editor.Domain.EditorDB;
using Privonex.MainSDK;
using Privonex.MainSDK.Models;
using Privonex.MainSDK.Models.DetailPermission;
using Xunit;

namespace Editor.Tests.Bll
{
    [Collection("Bll")]
    public class BatchAndGuardTests : BllTestBase
    {
        /// <summary> The batch text of the keyword "old" (header, its row), and the group's and keyword's uuids. </summary>
        private (string[] lines, long group, long keyword) KeywordText()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "old" }, new MKeyword());
            long tUuid = Keywords(mKey, tGroup).Single().UUID;
            string tText = "";
            Assert.True(new KeywordExportBatch(Task(mKey), mKey, new List<long> { tUuid }, EBatchEditSelectType.All).ExportToBatch(ref tText));
            return (tText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries), tGroup, tUuid);
        }

        [Fact]
        public void Batch_ChecksTheLinesThenRewritesAndAdds()
        {
            var (tLines, tGroup, tUuid) = KeywordText();
            // A row without uuid under the group by name: added.
            List<string> tHeader = tLines[0].Split(',').ToList();
            string[] tCells = tLines[1].Split(',');
            tCells[tHeader.IndexOf("UUID")] = "";
            tCells[tHeader.IndexOf("Name")] = "added";
            tCells[tHeader.IndexOf("PlanName")] = "P";
            tCells[tHeader.IndexOf("GroupName")] = "G";
            string tNew = string.Join(",", tCells);
            BatchEditSelectInfo tInfo = new BatchEditSelectInfo
            {
                BatchType = EBatchEditSelectType.All, DataType = EDataType.Keyword, SelectParent = new List<long> { tGroup },
                Document = new[] { tLines[0], tLines[1].Replace(",old,", ",new,"), "", tNew, "Plan,x" }
            };

            BatchEditCheckResult tResult = new BatchCheckSelect(Task(mKey), null, tInfo).Check();
            Assert.True(tResult.Result);
            Assert.Equal(1, tResult.DicCheckItem[EBatchDataType.PlanIdKeyword].Single().Line);
            Assert.Equal(3, tResult.DicCheckItem[EBatchDataType.PlanNoneIdKeyword].Single().Line);
            Assert.Equal(4, tResult.DicCheckItem[EBatchDataType.IgnoreAll].Single().Line);

            Assert.True(new BatchWorkData(Task(mKey), tResult).BatchWork());
            Assert.Equal(new[] { "added", "new" }, BKeyword.GetList(Editor.BLL.Factory.DalFactory.DBManager.DBConn.GetConn(mKey), null).Select(k => k.Name).OrderBy(n => n));
        }

        [Fact]
        public void BatchSelect_IgnoresAStoredRowOutsideTheChosenGroups()
        {
            var (tLines, _, _) = KeywordText();
            BatchEditSelectInfo tInfo = new BatchEditSelectInfo
            {
                BatchType = EBatchEditSelectType.All, DataType = EDataType.Keyword, SelectParent = new List<long> { -1 }, Document = tLines
            };

            Assert.Equal("不在所选范围内", new BatchCheckSelect(Task(mKey), null, tInfo).Check().DicCheckItem[EBatchDataType.IgnoreAll].Single().Message);
            Assert.True(new BatchCheckContain(Task(mKey), null, tInfo).Check().DicCheckItem.ContainsKey(EBatchDataType.PlanIdKeyword));
        }

        [Theory]
        [InlineData(EUserType.Free, 10, false)]
        [InlineData(EUserType.Package, 0, false)]
        [InlineData(EUserType.Package, 10, true)]
        public void Guards_RefuseAnUnpaidUserOrAnEndedTerm(EUserType aType, int aDaysLeft, bool aLicensed)
        {
            ResPermissions tSaved = AccountService.Permissions;
            try
            {
                AccountService.Permissions = new ResPermissions { UT = aType, CDate = DateTime.Today, EDate = DateTime.Today.AddDays(aDaysLeft), Details = new PermissionShenmaEdit() };
                Assert.Equal(aLicensed, LicenseVersion.LogoutTime > 0);
                Assert.Equal(aType != EUserType.Free, FeatureControlMgr.Permisson_WordEdit && AuthorityCodeDefinition.AuthorityExit && AuthenticationNoDecorations.TP());
                Assert.False(FeatureControlMgr.Permisson_Export);
                Assert.False(Pub.Class.CheckUpdate.CheckEditProductVersion());
            }
            finally
            {
                AccountService.Permissions = tSaved;
            }
        }
    }
}

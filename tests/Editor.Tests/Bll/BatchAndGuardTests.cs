/*
 * Tests the batch text editor and the licence and pay guards against the fresh account database
 * that BllTestBase gives each test. KeywordText stores one keyword and turns the grids' copy of it
 * into batch lines. The two batch tests pass either those lines or hand-written ones to a checker,
 * BatchCheckSelect or BatchCheckContain, and BatchWorkData then applies the checker's result. The
 * guard test swaps the static AccountService.Permissions for one case and puts the saved value
 * back in finally. The class is in the Bll collection, so no other test there runs while that
 * value is swapped.
 */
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
        /// <summary> The batch text of the keyword "old" as the grids' copy gives it, and the group's uuid. </summary>
        private (string[] lines, long group) KeywordText()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "old" }, new MKeyword());
            string tText = "";
            // The Copy export of the one stored keyword must succeed. Its text is split on either
            // line ending with empty entries dropped, so a caller can expect exactly one line.
            Assert.True(new KeywordExportBatch(Task(mKey), mKey, new List<long> { Keywords(mKey, tGroup).Single().UUID }, EBatchEditSelectType.Copy).ExportToBatch(ref tText));
            return (tText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries), tGroup);
        }

        [Fact]
        public void Batch_ChecksTheLinesThenRewritesAndAdds()
        {
            var (tLines, tGroup) = KeywordText();
            // The copied line leads with the keyword itself, while the hand-written lines below
            // lead with the plan and group names.
            Assert.StartsWith("old,", tLines.Single());
            // Plan, group, keyword, match type, price: "old" is stored in P/G (rewritten), "added" is not (added);
            // a price that is no number fails its row alone.
            BatchEditSelectInfo tInfo = new BatchEditSelectInfo
            {
                BatchType = EBatchEditSelectType.All, DataType = EDataType.Keyword, SelectParent = new List<long> { tGroup },
                Document = new[] { "P,G,old,,abc", "P,G,old,,2.5", "", "P,G,added" }
            };

            // Line numbers are indexes into Document. Rows 0 and 1 name the stored "old" and land
            // in PlanIdKeyword, and row 3 names no stored keyword and lands in PlanNoneIdKeyword.
            // The empty row 2 is in neither list, and the "abc" price does not stop row 0 from
            // passing the check.
            BatchEditCheckResult tResult = new BatchCheckSelect(Task(mKey), null, tInfo).Check();
            Assert.True(tResult.Result);
            Assert.Equal(new[] { 0, 1 }, tResult.DicCheckItem[EBatchDataType.PlanIdKeyword].Select(i => i.Line));
            Assert.Equal(3, tResult.DicCheckItem[EBatchDataType.PlanNoneIdKeyword].Single().Line);

            // The work is expected to report false because of the "abc" row, yet the other rows
            // still apply: "old" takes 2.5 from row 1, and "added" is created with price 0.
            Assert.False(new BatchWorkData(Task(mKey), tResult).BatchWork());
            Assert.Equal(new[] { "added:0", "old:2.5" }, Keywords(mKey, tGroup).Select(k => k.Word + ":" + k.Price).OrderBy(n => n));
        }

        [Theory]
        [InlineData(EBatchEditSelectType.All, "P,G,old", -1L, "不在所选范围内")]
        [InlineData(EBatchEditSelectType.Copy, "none", 0L, "数据不存在")]
        [InlineData(EBatchEditSelectType.Copy, null, -1L, null)]
        public void BatchCheck_IgnoresRowsOutsideTheChosenGroupsOrNamingNoStoredRow(EBatchEditSelectType aType, string aLine, long aParent, string aMessage)
        {
            var (tLines, tGroup) = KeywordText();
            // An aParent of 0 stands for the group KeywordText makes, whose uuid is not known in
            // the attributes; -1 matches no group.
            BatchEditSelectInfo tInfo = new BatchEditSelectInfo
            {
                BatchType = aType, DataType = EDataType.Keyword, SelectParent = new List<long> { aParent == 0 ? tGroup : aParent }, Document = aLine == null ? tLines : new[] { aLine }
            };

            // In All mode, a P/G row outside the selected parents is ignored with the out-of-range
            // message. In Copy mode, a line naming no stored keyword is ignored with the not-found
            // message, while the copied lines pass even with parent -1.
            BatchEditCheckResult tResult = new BatchCheckContain(Task(mKey), null, tInfo).Check();
            // DicPlanName maps the accepted row's PlanUuid back to the name of the plan the row
            // was copied from.
            if (aMessage == null) Assert.Equal("P", tResult.DicPlanName[tResult.DicCheckItem[EBatchDataType.PlanIdKeyword].Single().PlanUuid]);
            else Assert.Equal(aMessage, tResult.DicCheckItem[EBatchDataType.IgnoreAll].Single().Message);
        }

        /// <summary>
        /// Each case gives a user type and the days from today to the term's end. A Free user fails
        /// everything. A Package term ending today passes the guards but gives no positive
        /// LogoutTime. A term that ended yesterday fails both, and ten days left passes both.
        /// </summary>
        [Theory]
        [InlineData(EUserType.Free, 10, false, false)]
        [InlineData(EUserType.Package, 0, false, true)]
        [InlineData(EUserType.Package, -1, false, false)]
        [InlineData(EUserType.Package, 10, true, true)]
        public void Guards_RefuseAnUnpaidUserOrAnEndedTerm(EUserType aType, int aDaysLeft, bool aLicensed, bool aPaid)
        {
            // Every guard reads the static Permissions, so the saved value is restored in finally
            // even when an assertion throws, which leaves the Free default for later tests.
            ResPermissions tSaved = AccountService.Permissions;
            try
            {
                // Every flag of Details is false, so the passes expected in the paid cases need
                // none of those flags set.
                AccountService.Permissions = new ResPermissions { UT = aType, CDate = DateTime.Today, EDate = DateTime.Today.AddDays(aDaysLeft), Details = new PermissionShenmaEdit() };
                Assert.Equal(aLicensed, LicenseVersion.LogoutTime > 0);
                Assert.Equal(new[] { aPaid, aPaid, aPaid }, new[] { FeatureControlMgr.Permisson_WordEdit, AuthorityCodeDefinition.AuthorityExit, AuthenticationNoDecorations.TP() });
            }
            finally
            {
                AccountService.Permissions = tSaved;
            }
        }
    }
}

/*
 * Checks the rules behind the B* edit, paste, validation, upload, report and account calls against
 * a real database that BllTestBase supplies through mKey, Task, PlanAndGroup and Keywords. Most
 * tests add one keyword through the Keyword helper, run a single BKeyword call on its UUID and
 * read the row back with GetByIndex. The upload, report download and sign-in tests instead seed or
 * read ApiStore and the account service, then compare what the editor stored with what they hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.BLL.Online.Upload;
using Editor.BLL.Report;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Upload;
using Privonex.shenmaapi;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Xunit;

namespace Editor.Tests.Bll
{
    /// <summary> The rules the B* classes rest on, on rows of a real database. </summary>
    [Collection("Bll")]
    public class BllRuleTests : BllTestBase
    {
        /// <summary>
        /// Adds one keyword with the given text under the group PlanAndGroup returns and hands back
        /// its UUID; Single() throws unless that group then holds exactly one keyword.
        /// </summary>
        private long Keyword(string aText)
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { aText }, new MKeyword());
            return Keywords(mKey, tGroup).Single().UUID;
        }

        /// <summary>
        /// Passed as Coloums so that each edit below works on the keyword's Word column only.
        /// </summary>
        private static readonly List<string> sWord = new List<string> { "Word" };

        /// <summary>
        /// On the row "AbA": Normal matches regardless of case, so "B" gives "AxA". Case needs the
        /// case to agree, so "B" is not found. Match needs the whole text, so "b" leaves the row
        /// alone while "aba" matches "AbA" and gives "x". An empty find string changes nothing.
        /// </summary>
        [Theory]
        [InlineData(EWordReplaceOpt.Normal, "B", "x", "AxA")]
        [InlineData(EWordReplaceOpt.Case, "B", "x", "AbA")]
        [InlineData(EWordReplaceOpt.Match, "b", "x", "AbA")]
        [InlineData(EWordReplaceOpt.Match, "aba", "x", "x")]
        [InlineData(EWordReplaceOpt.Normal, "", "x", "AbA")]
        public void WordReplace_HonoursCaseAndWholeText(EWordReplaceOpt aOpt, string aFind, string aReplace, string aExpected)
        {
            long tUuid = Keyword("AbA");
            BKeyword.WordReplace(Task(mKey), mKey, new List<long> { tUuid }, new WordReplaceEditModel { Coloums = sWord, ROpt = aOpt, FindString = aFind, ReplaceString = aReplace });
            Assert.Equal(aExpected, BKeyword.GetByIndex(mKey, tUuid).Word);
        }

        /// <summary>
        /// Inserting "-" into "k" at the start, the end or both ends; SuccessCount counts the
        /// single edited row.
        /// </summary>
        [Theory]
        [InlineData(EWordInsertPost.Start, "-k")]
        [InlineData(EWordInsertPost.End, "k-")]
        [InlineData(EWordInsertPost.Both, "-k-")]
        public void WordInsert_PutsTheTextWhereAsked(EWordInsertPost aPost, string aExpected)
        {
            long tUuid = Keyword("k");
            AdvEditResult tResult = BKeyword.WordInsert(Task(mKey), mKey, new List<long> { tUuid }, new WordInsertEditModel { Coloums = sWord, Post = aPost, InsertString = "-" });
            Assert.Equal(1, tResult.SuccessCount);
            Assert.Equal(aExpected, BKeyword.GetByIndex(mKey, tUuid).Word);
        }

        /// <summary>
        /// ParameterChange replaces a key already in the query in place (y=2 becomes y=3). A new
        /// key is appended with "&amp;" when a query exists and with "?" when there is none.
        /// </summary>
        [Theory]
        [InlineData("http://a/?x=1&y=2", "y=3", "http://a/?x=1&y=3")]
        [InlineData("http://a/?x=1", "z=3", "http://a/?x=1&z=3")]
        [InlineData("http://a/", "z=3", "http://a/?z=3")]
        public void URLEdit_ChangesOrAddsTheParameters(string aUrl, string aPairs, string aExpected)
        {
            long tUuid = Keyword(aUrl);
            BKeyword.URLEdit(Task(mKey), mKey, new List<long> { tUuid }, new URLEditModel { Coloums = sWord, URLOpt = EURLEditOpt.ParameterChange, URLString = aPairs });
            Assert.Equal(aExpected, BKeyword.GetByIndex(mKey, tUuid).Word);
        }

        /// <summary>
        /// The price is first set to 2.0. A 10% raise gives 2.2, and a 50% raise would give 3.0 but
        /// MaxValue 2.5 caps it. Reducing by 1.5 yuan gives 0.5, and MinValue 1 raises that to 1. A
        /// zero limit caps nothing, and with both enums at their default the value 3 becomes the
        /// price. Prices are compared to two decimals.
        /// </summary>
        [Theory]
        [InlineData(PriceUnit.Percent, PriceStepDirection.Raise, 10, 0, 0, 2.2)]
        [InlineData(PriceUnit.Percent, PriceStepDirection.Raise, 50, 2.5, 0, 2.5)]
        [InlineData(PriceUnit.Yuan, PriceStepDirection.Reduce, 1.5, 0, 0, 0.5)]
        [InlineData(PriceUnit.Yuan, PriceStepDirection.Reduce, 1.5, 0, 1, 1)]
        [InlineData(default(PriceUnit), default(PriceStepDirection), 3, 0, 0, 3)]
        public void PriceEdit_SetsOrStepsByYuanOrPercentWithinTheLimit(PriceUnit aUnit, PriceStepDirection aDirection, double aValue, double aMax, double aMin, double aExpected)
        {
            long tUuid = Keyword("k");
            BKeyword.EditPrice(Task(mKey), mKey, new List<long> { tUuid }, 2.0);
            BKeyword.PriceEdit(Task(mKey), mKey, new List<long> { tUuid }, new PriceEditModel { Unit = aUnit, Direction = aDirection, Value = aValue, MaxValue = aMax, MinValue = aMin });
            Assert.Equal(aExpected, BKeyword.GetByIndex(mKey, tUuid).Price, 2);
        }

        /// <summary>
        /// An Added row stays Added after an edit, while a Normal one becomes Modified.
        /// </summary>
        [Theory]
        [InlineData(EditLocalStatus.Added, EditLocalStatus.Added)]
        [InlineData(EditLocalStatus.Normal, EditLocalStatus.Modified)]
        public void Edit_MarksAnUploadedRowModifiedButKeepsAnAddedOneAdded(EditLocalStatus aBefore, EditLocalStatus aAfter)
        {
            long tUuid = Keyword("k");
            var tConn = DalFactory.DBManager.DBConn.GetConn(mKey);
            // Writes the status straight through the DAL so the row starts in the wanted state
            // without a B* edit: the update command touches only LocalStatus, and its parameter is
            // filled from a JW_Keyword carrying just that field.
            var tComm = DalFactory.EditorDB.Keyword.GetUpdateCommand(tConn, tUuid, "LocalStatus");
            DalFactory.EditorDB.Keyword.SetParameter(tComm, new JW_Keyword { LocalStatus = aBefore }, "LocalStatus");
            tComm.ExecuteNonQuery();
            Assert.True(BKeyword.EditWord(Task(mKey), mKey, new List<long> { tUuid }, "w"));
            Assert.Equal(aAfter, BKeyword.GetByIndex(mKey, tUuid).LocalStatus);
        }

        /// <summary>
        /// No row has the UUID 999999, so one target of the paste has no parent. Paste then returns
        /// false, and the existing group must stay empty, so nothing is written to the valid target
        /// either.
        /// </summary>
        [Fact]
        public void Paste_UnderAMissingParent_WritesNothing()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            long tSource = Keyword("k");
            CopyCutPasteModel tClip = new CopyCutPasteModel { EditType = CopyCutPasteType.Copy, Key = mKey, Indexs = new List<long> { tSource } };

            Assert.False(BKeyword.Paste(Task(mKey), mKey, new List<long> { tGroup, 999999 }, tClip));
            Assert.Empty(Keywords(mKey, tGroup));
        }

        /// <summary>
        /// A cut pasted into a group keeps the source row but marks it Deleted, so GetByIndex still
        /// finds it.
        /// </summary>
        [Fact]
        public void Cut_MarksTheSourcesDeleted()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            long tSource = Keyword("k");
            CopyCutPasteModel tClip = new CopyCutPasteModel { EditType = CopyCutPasteType.Cut, Key = mKey, Indexs = new List<long> { tSource } };

            Assert.True(BKeyword.Paste(Task(mKey), mKey, new List<long> { tGroup }, tClip));
            Assert.Equal(EditLocalStatus.Deleted, BKeyword.GetByIndex(mKey, tSource).LocalStatus);
        }

        /// <summary>
        /// A keyword "k" exists in the group first. An empty name gives the empty-name message, and
        /// a second "k" gives the name-taken message. Naming the "RealTyKeyword:IsExist" check in
        /// the exclude list skips the name check, so no error is returned. SingleOrDefault yields
        /// null when the list is empty and throws if more than one error comes back.
        /// </summary>
        [Theory]
        [InlineData("", null, "名称不能为空")]
        [InlineData("k", null, "名称“k”已存在")]
        [InlineData("k", "RealTyKeyword:IsExist", null)]
        public void ToValid_RefusesAnEmptyOrTakenName(string aName, string aExclude, string aMessage)
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "k" }, new MKeyword());
            List<string> tExclude = aExclude == null ? null : new List<string> { aExclude };
            List<ValidResult> tErrors = BKeyword.ToValid(mKey, new MKeyword { Word = aName, GroupUUID = tGroup }, tExclude, false);
            Assert.Equal(aMessage, tErrors.SingleOrDefault()?.Message);
        }

        /// <summary>
        /// The plan goes through add, delete and restore before the upload check runs on a default
        /// UploadSelectResult. After the upload the plan must carry platform ID 1, and ApiStore
        /// must hold exactly one plan for the account.
        /// </summary>
        [Fact]
        public void Upload_GivesARestoredNewRowAPlatformId()
        {
            MPlan tPlan = new MPlan { Name = "P" };
            BPlan.Add(Task(mKey), mKey, tPlan);
            BPlan.Delete(Task(mKey), mKey, new List<long> { tPlan.UUID });
            BPlan.Restore(Task(mKey), mKey, new List<long> { tPlan.UUID });

            UploadCheckResult tCheck = new UploadCheckData(Task(mKey), null, new UploadSelectResult()).Check();
            Assert.True(new UploadWorkHelper(Task(mKey), mKey, tCheck, null).Upload());

            Assert.Equal(1, BPlan.GetByIndex(mKey, tPlan.UUID).ID);
            Assert.Single(ApiStore.Read<JW_Plan>(long.Parse(mKey.Key), "plan"));
        }

        [Fact]
        public void EditorReport_SkipsADayAlreadyInUnlessForced()
        {
            // The report database shares the editor key's Key value but has the Report type, and
            // it is added to mKeys beside the editor key.
            DBKey tReport = new DBKey { DBType = EDBType.Report, Key = mKey.Key };
            mKeys.Add(tReport);
            DateTime tDay = new DateTime(2026, 1, 5);
            // Online(n) puts n keyword report rows for tDay into ApiStore with UUIDs 1 to n. Local
            // counts the rows in the report database.
            void Online(int aCount) => ApiStore.Write(long.Parse(mKey.Key), "keywordRpt", Enumerable.Range(1, aCount).ToDictionary(i => (long)i, i => new Editor.Domain.EditorReport.JW_KeywordRpt { UUID = i, Date = tDay }));
            int Local() => KeywordReportRows(tReport);

            Online(1);
            new BEditorReport(Task(mKey)).Download(tDay, tDay, false);
            // The second download sees two online rows, but the day is already stored, so without
            // forcing the local count stays 1. Only the forced download brings it to 2.
            Online(2);
            new BEditorReport(Task(mKey)).Download(tDay, tDay, false);
            Assert.Equal(1, Local());
            new BEditorReport(Task(mKey)).Download(tDay, tDay, true);
            Assert.Equal(2, Local());
        }

        /// <summary>
        /// Counts the keyword report rows by reading them all through a select with no conditions
        /// and no sort.
        /// </summary>
        private static int KeywordReportRows(DBKey aReport)
        {
            var tConn = DalFactory.DBManager.DBConn.GetConn(aReport);
            using (var tComm = DalFactory.EditorReport.KeywordRpt.GetSelectCommand(tConn, new List<Editor.Domain.SQL.Model.SqlWhere>(), null, null))
            using (var r = tComm.ExecuteReader())
            {
                int n = 0;
                while (r.Read()) n++;
                return n;
            }
        }

        /// <summary>
        /// Only account 7 is saved before the check, so 7 signs in with Success and 8 yields None.
        /// </summary>
        [Theory]
        [InlineData(7, Pro.PlatformShenma.LoginResultType.Success)]
        [InlineData(8, Pro.PlatformShenma.LoginResultType.None)]
        public void CheckClientLoginStatus_SignsInOnlyTheUsersAccounts(long aAccountId, Pro.PlatformShenma.LoginResultType aExpected)
        {
            Privonex.MainSDK.AccountService.SaveAcc(new Privonex.MainSDK.Models.ResGetAccList { AccID = 7, AccName = "a" });
            Assert.Equal(aExpected, AccountManager.CheckClientLoginStatus(aAccountId, false).ResultType);
        }

        /// <summary>
        /// Asking twice for "free" must return the same UUID, and that UUID maps back to "free".
        /// </summary>
        [Fact]
        public void NegativeWords_KeepOneUuidPerWord()
        {
            long tUuid = NegativeWordFactory.GetNegativeUUID(mKey, "free");
            Assert.Equal(tUuid, NegativeWordFactory.GetNegativeUUID(mKey, "free"));
            Assert.Equal("free", NegativeWordFactory.GetNegativeWord(mKey, tUuid));
        }

        /// <summary>
        /// Weekday 2 from hour 8 to 10 marks hours 8 and 9 only, so the end hour is exclusive. The
        /// result is indexed by weekday, and a marked hour holds -1.
        /// </summary>
        [Fact]
        public void RevertScheduleToAllHour_MarksTheHoursFromStartUpToEnd()
        {
            var tDays = BPlan.RevertScheduleToAllHour(new List<PlanScheduleModel> { new PlanScheduleModel { weekDay = 2, startHour = 8, endHour = 10 } }, false);
            int[] tHours = tDays[2].allHour;
            Assert.Equal(new[] { 8, 9 }, Enumerable.Range(0, 24).Where(h => tHours[h] != 0));
            Assert.Equal(-1, tHours[8]);
        }
    }
}

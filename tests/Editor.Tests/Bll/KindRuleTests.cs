/*
 * Checks, through reflection and the calls each kind's window makes, that: a tree selection of a
 * plan or a group limits the grid of groups, keywords and android multi rows; the add checks test
 * the field each form fills; keyword edits and repeat deletion go by the word; phone and logo
 * edits store the number, the logo and their library relations. The grid test finds each kind's
 * Add, GridSelectIndexCommand and grid config by name, so it relies on those names and signatures.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Editor.Bll.Validate.Template;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Report;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Privonex.shenmaapi.Model;
using Xunit;

namespace Editor.Tests.Bll
{
    /// <summary> The kinds' grid, add check, keyword word and library edits, as their windows call them. </summary>
    [Collection("Bll")]
    public class KindRuleTests : BllTestBase
    {
        /// <summary>
        /// Public static members, including those declared on base classes, so Add and
        /// GridSelectIndexCommand are found through the kind's own type.
        /// </summary>
        private const BindingFlags cStatic = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        /// <summary>
        /// BGroup's rows are the groups themselves; the other kinds get one row added under each
        /// group.
        /// </summary>
        public static TheoryData<Type> GridKinds => new TheoryData<Type>
        {
            typeof(BGroup), typeof(BKeyword), typeof(BSeniorAndroidMulti)
        };

        [Theory]
        [MemberData(nameof(GridKinds))]
        public void TreeSelection_FillsTheKindsGridWithThePlansOrGroupsRows(Type aKind)
        {
            var (tPlan, tGroup) = PlanAndGroup(mKey);
            var (_, tGroup2) = PlanAndGroup(mKey, "P2", "G2");
            // The model type is the first generic argument of the kind's base class.
            Type tModel = aKind.BaseType.GetGenericArguments()[0];
            long Row(long aGroup)
            {
                // For groups the row is the group. For other kinds Add is invoked with a default
                // model, and the UUID is read from the model afterwards.
                if (aKind == typeof(BGroup)) return aGroup;
                dynamic m = Activator.CreateInstance(tModel);
                aKind.GetMethod("Add", cStatic, null, new[] { typeof(TaskCommand), typeof(DBKey), typeof(List<long>), tModel }, null).Invoke(null, new object[] { Task(mKey), mKey, new List<long> { aGroup }, m });
                return m.UUID;
            }
            // The grid config is the DataGridConfig field named after the kind without its leading
            // "B", so BKeyword uses Keyword.
            GridConfig tConfig = (GridConfig)typeof(DataGridConfig).GetField(aKind.Name.Substring(1)).GetValue(null);
            MethodInfo tGrid = aKind.GetMethod("GridSelectIndexCommand", cStatic, null, new[] { typeof(DBKey), typeof(GridReportFilter), typeof(List<SqlWhere>), typeof(List<SqlSort>), typeof(SqlColumn) }, null);
            List<long> Grid(SqlWhere aTree)
            {
                List<long> tRows = new List<long>();
                // Runs the grid with the report shown for today, the config's default sort and
                // index column, and the tree selection as the only condition.
                using (DbCommand c = (DbCommand)tGrid.Invoke(null, new object[] { mKey, new GridReportFilter { IsShowReport = true, StartDate = DateTime.Today, EndDate = DateTime.Today }, new List<SqlWhere> { aTree }, tConfig.DefaultSort, tConfig.IndexColumn }))
                using (DbDataReader r = c.ExecuteReader())
                    while (r.Read()) tRows.Add(Convert.ToInt64(r[0]));
                return tRows;
            }
            long tRow = Row(tGroup), tRow2 = Row(tGroup2);

            // Selecting the first plan lists only the row under its group, and selecting the
            // second group lists only the row under it.
            Assert.Equal(new[] { tRow }, Grid(BPlan.GetIndexSearchWhere(new List<long> { tPlan })));
            Assert.Equal(new[] { tRow2 }, Grid(BGroup.GetIndexSearchWhere(new List<long> { tGroup2 })));
        }

        [Fact]
        public void AddCheck_TestsTheColumnTheFormFills()
        {
            // A title is enough for the detail and hunter forms. The highlight form passes with a
            // logo image and fails without one.
            Assert.False(SeniorDetailValidate.Validate(mKey, new MSeniorDetail { Title = "t" }).IsError);
            Assert.False(Editor.BLL.Validate.Template.SeniorHunterValidate.Validate(mKey, new MSeniorHunter { Title = "t" }).IsError);
            Assert.False(HighlightValidate.Validate(mKey, new MHighlight { LogoImg = "http://l/1.png" }).IsError);
            Assert.True(HighlightValidate.Validate(mKey, new MHighlight()).IsError);
        }

        [Fact]
        public void KeywordText_IsTheWord_AddedEditedAndRepeatDeletedByIt()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            BKeyword.Add(Task(mKey), mKey, new List<long> { tGroup }, new List<string> { "a", "b", "c" }, new MKeyword());
            // Renaming "c" to "a" makes a repeat of "a". Deleting repeats with no filter then
            // marks one of the two Deleted, leaving "a" and "b".
            Assert.True(BKeyword.EditWord(Task(mKey), mKey, new List<long> { Keywords(mKey, tGroup).Single(k => k.Word == "c").UUID }, "a"));
            List<SqlWhere> tWheres = null;
            BKeyword.DelKeywordByFilter(Task(mKey), mKey, null, null, EDelRepeatKeywordType.Unknown, null, ref tWheres);

            Assert.Equal(new[] { "a", "b" }, Keywords(mKey, tGroup).Where(k => k.LocalStatus != EditLocalStatus.Deleted).Select(k => k.Word).OrderBy(w => w));
        }

        [Fact]
        public void PhoneAndLogoPicks_WriteTheNumberAndTheLogo()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            MPhone tPhone = new MPhone();
            MHighlight tLogo = new MHighlight();
            BPhone.Add(Task(mKey), mKey, new List<long> { tGroup }, tPhone);
            BHighlight.Add(Task(mKey), mKey, new List<long> { tGroup }, tLogo);

            // Picking a library item writes its number into TelPhone and its URL into LogoImg.
            Assert.True(BPhone.EditDefault(Task(mKey), mKey, new List<long> { tPhone.UUID }, new PhoneLibItem { phoneId = 7, phone = "400-1" }));
            Assert.True(BHighlight.EditDefault(Task(mKey), mKey, new List<long> { tLogo.UUID }, new LogoLibItem { logoId = 8, logoUrl = "http://l/8.png" }));
            Assert.Equal("400-1", BPhone.GetByIndex(mKey, tPhone.UUID).TelPhone);
            Assert.Equal("http://l/8.png", BHighlight.GetByIndex(mKey, tLogo.UUID).LogoImg);
        }

        [Fact]
        public void AdvancedPhoneAndLogoEdits_KeepTheDialogsLibraryRelation()
        {
            var (_, tGroup) = PlanAndGroup(mKey);
            // Both rows start with a library relation that the advanced edits must replace.
            MPhone tPhone = new MPhone { PhoneLibRelations = "[{\"phoneId\":1,\"index\":1}]" };
            MHighlight tLogo = new MHighlight { ImageLibRelations = "[{\"libId\":1,\"libType\":1,\"indexInMaterial\":1}]" };
            BPhone.Add(Task(mKey), mKey, new List<long> { tGroup }, tPhone);
            BHighlight.Add(Task(mKey), mKey, new List<long> { tGroup }, tLogo);
            string tPhoneLib = "[{\"phoneId\":2,\"index\":1}]", tLogoLib = "[{\"libId\":2,\"libType\":1,\"indexInMaterial\":1}]";

            // Each edit names the one column it writes and carries the relation from the dialog;
            // the relation is stored exactly as passed.
            BPhone.PhoneEdit(Task(mKey), mKey, new List<long> { tPhone.UUID }, new PhoneEditModel { Coloums = new List<string> { "TelPhone" }, Phone = "400-2", Relation = tPhoneLib });
            BHighlight.LogoEdit(Task(mKey), mKey, new List<long> { tLogo.UUID }, new LogoEditModel { Coloums = new List<string> { "LogoImg" }, Source = "http://l/2.png", Relation = tLogoLib });
            MPhone tPhoneRow = BPhone.GetByIndex(mKey, tPhone.UUID);
            MHighlight tLogoRow = BHighlight.GetByIndex(mKey, tLogo.UUID);
            Assert.Equal(("400-2", tPhoneLib), (tPhoneRow.TelPhone, tPhoneRow.PhoneLibRelations));
            Assert.Equal(("http://l/2.png", tLogoLib), (tLogoRow.LogoImg, tLogoRow.ImageLibRelations));
        }
    }
}

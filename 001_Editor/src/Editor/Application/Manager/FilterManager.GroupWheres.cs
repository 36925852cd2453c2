/*
 * Builds lists of SqlWhere filter conditions for a given EDataType, which the other parts of the
 * FilterManager class combine into queries. GetNotEmptyWheres wraps two per-table not-equal
 * conditions, one against an empty string and one against 0, inside a single wrapper condition.
 * The Group-only helpers each return one not-contain condition whose value is text assembled
 * around the idea or keyword table name. GetIdeaNotLikeWheres returns two not-like conditions for
 * Idea. Every method is static, keeps no state, and returns a new list, so callers can append to
 * or merge the results freely.
 */
using System.Collections.Generic;
using Editor.BLL.Factory;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using EditorDB = Editor.Domain.EditorDB;

namespace Editor.Application.Manager
{
    public partial class FilterManager
    {
        /// <summary>
        /// Returns a list that is either empty (Account) or holds exactly one wrapper SqlWhere. The
        /// wrapper's Wheres holds one child per condition the matching case adds. For example,
        /// SeniorBanner gives a list of Count 1 whose wrapper has two children: column not equal to
        /// "" and column not equal to 0. Each case asks its own table's DAL object from
        /// DalFactory.EditorDB to build the children, so the column text belongs to that table.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static List<SqlWhere> GetNotEmptyWheres(EDataType dataType)
        {
            List<SqlWhere> list = new List<SqlWhere>();
            // The wrapper carries no column of its own and only groups the child conditions in its
            // Wheres list.
            SqlWhere sqlWhere = new SqlWhere();
            // Wheres must exist before the switch, because every case adds to it directly.
            sqlWhere.Wheres = new List<SqlWhere>();
            // On the wrapper, Search is Equal and Connection is Or, while each child built below
            // uses And. Any case that adds children must keep this split.
            sqlWhere.Search = ESqlSearchSign.Equal;
            sqlWhere.Connection = ESqlConnectionSign.Or;
            // A value with no case here still reaches the final Add, so the caller gets one
            // wrapper with zero children rather than an empty list.
            switch (dataType)
            {
                case EDataType.SeniorAndroid:
                    SqlWhere item = DalFactory.EditorDB.SeniorAndroid.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88366), "");
                    sqlWhere.Wheres.Add(item);
                    SqlWhere item2 = DalFactory.EditorDB.SeniorAndroid.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88392), 0);
                    sqlWhere.Wheres.Add(item2);
                    break;
                case EDataType.SeniorImgLink:
                    SqlWhere item3 = DalFactory.EditorDB.SeniorImgLink.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88420), "");
                    sqlWhere.Wheres.Add(item3);
                    SqlWhere item4 = DalFactory.EditorDB.SeniorImgLink.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88446), 0);
                    sqlWhere.Wheres.Add(item4);
                    break;
                case EDataType.SeniorGolden:
                    SqlWhere item5 = DalFactory.EditorDB.SeniorGolden.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88474), "");
                    sqlWhere.Wheres.Add(item5);
                    SqlWhere item6 = DalFactory.EditorDB.SeniorGolden.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88500), 0);
                    sqlWhere.Wheres.Add(item6);
                    break;
                case EDataType.SeniorAndroidMulti:
                    SqlWhere item7 = DalFactory.EditorDB.SeniorAndroidMulti.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88528), "");
                    sqlWhere.Wheres.Add(item7);
                    SqlWhere item8 = DalFactory.EditorDB.SeniorAndroidMulti.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88554), 0);
                    sqlWhere.Wheres.Add(item8);
                    break;
                case EDataType.SeniorBooth:
                    SqlWhere item9 = DalFactory.EditorDB.SeniorBooth.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88582), "");
                    sqlWhere.Wheres.Add(item9);
                    SqlWhere item10 = DalFactory.EditorDB.SeniorBooth.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88608), 0);
                    sqlWhere.Wheres.Add(item10);
                    break;
                case EDataType.SeniorBanner:
                    SqlWhere item11 = DalFactory.EditorDB.SeniorBanner.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88636), "");
                    sqlWhere.Wheres.Add(item11);
                    SqlWhere item12 = DalFactory.EditorDB.SeniorBanner.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88662), 0);
                    sqlWhere.Wheres.Add(item12);
                    break;
                case EDataType.SeniorBooking:
                    SqlWhere item13 = DalFactory.EditorDB.SeniorBooking.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88690), "");
                    sqlWhere.Wheres.Add(item13);
                    SqlWhere item14 = DalFactory.EditorDB.SeniorBooking.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88716), 0);
                    sqlWhere.Wheres.Add(item14);
                    break;
                case EDataType.SeniorDetail:
                    SqlWhere item15 = DalFactory.EditorDB.SeniorDetail.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88744), "");
                    sqlWhere.Wheres.Add(item15);
                    SqlWhere item16 = DalFactory.EditorDB.SeniorDetail.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88770), 0);
                    sqlWhere.Wheres.Add(item16);
                    break;
                case EDataType.SeniorIos:
                    SqlWhere item17 = DalFactory.EditorDB.SeniorIos.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88798), "");
                    sqlWhere.Wheres.Add(item17);
                    SqlWhere item18 = DalFactory.EditorDB.SeniorIos.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88824), 0);
                    sqlWhere.Wheres.Add(item18);
                    break;
                case EDataType.SeniorIosMulti:
                    SqlWhere item19 = DalFactory.EditorDB.SeniorIosMulti.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88852), "");
                    sqlWhere.Wheres.Add(item19);
                    SqlWhere item20 = DalFactory.EditorDB.SeniorIosMulti.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88878), 0);
                    sqlWhere.Wheres.Add(item20);
                    break;
                case EDataType.SeniorHunter:
                    SqlWhere item21 = DalFactory.EditorDB.SeniorHunter.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88906), "");
                    sqlWhere.Wheres.Add(item21);
                    SqlWhere item22 = DalFactory.EditorDB.SeniorHunter.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88932), 0);
                    sqlWhere.Wheres.Add(item22);
                    break;
                // Account returns before the wrapper is added, so the caller gets a list of Count
                // 0. It is the only type that yields no condition at all.
                case EDataType.Account:
                    return list;
                // The cases from here down follow the same two-child pattern as the Senior cases
                // above. A new EDataType needs its own case with its own DAL object and column
                // ids, or it falls into the zero-child wrapper path.
                case EDataType.Plan:
                    SqlWhere whereNotEqual = DalFactory.EditorDB.Plan.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(87826), "");
                    sqlWhere.Wheres.Add(whereNotEqual);
                    SqlWhere where4 = DalFactory.EditorDB.Plan.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(87852), 0);
                    sqlWhere.Wheres.Add(where4);
                    break;
                case EDataType.Group:
                    SqlWhere whereNotEqual2 = DalFactory.EditorDB.Group.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(87880), "");
                    sqlWhere.Wheres.Add(whereNotEqual2);
                    SqlWhere where5 = DalFactory.EditorDB.Group.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(87906), 0);
                    sqlWhere.Wheres.Add(where5);
                    break;
                case EDataType.Keyword:
                    SqlWhere whereNotEqual3 = DalFactory.EditorDB.Keyword.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(87934), "");
                    sqlWhere.Wheres.Add(whereNotEqual3);
                    SqlWhere where6 = DalFactory.EditorDB.Keyword.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(87960), 0);
                    sqlWhere.Wheres.Add(where6);
                    break;
                case EDataType.Idea:
                    SqlWhere whereNotEqual4 = DalFactory.EditorDB.Idea.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(87988), "");
                    sqlWhere.Wheres.Add(whereNotEqual4);
                    SqlWhere where7 = DalFactory.EditorDB.Idea.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88014), 0);
                    sqlWhere.Wheres.Add(where7);
                    break;
                case EDataType.Android:
                    SqlWhere whereNotEqual5 = DalFactory.EditorDB.Android.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88042), "");
                    sqlWhere.Wheres.Add(whereNotEqual5);
                    SqlWhere where8 = DalFactory.EditorDB.Android.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88068), 0);
                    sqlWhere.Wheres.Add(where8);
                    break;
                case EDataType.IOS:
                    SqlWhere whereNotEqual6 = DalFactory.EditorDB.Ios.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88096), "");
                    sqlWhere.Wheres.Add(whereNotEqual6);
                    SqlWhere where9 = DalFactory.EditorDB.Ios.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88122), 0);
                    sqlWhere.Wheres.Add(where9);
                    break;
                case EDataType.Phone:
                    SqlWhere whereNotEqual7 = DalFactory.EditorDB.Phone.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88150), "");
                    sqlWhere.Wheres.Add(whereNotEqual7);
                    SqlWhere where10 = DalFactory.EditorDB.Phone.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88176), 0);
                    sqlWhere.Wheres.Add(where10);
                    break;
                case EDataType.Sublink:
                    SqlWhere whereNotEqual8 = DalFactory.EditorDB.Sublink.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88204), "");
                    sqlWhere.Wheres.Add(whereNotEqual8);
                    SqlWhere where11 = DalFactory.EditorDB.Sublink.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88230), 0);
                    sqlWhere.Wheres.Add(where11);
                    break;
                case EDataType.Highlight:
                    SqlWhere whereNotEqual9 = DalFactory.EditorDB.Highlight.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88258), "");
                    sqlWhere.Wheres.Add(whereNotEqual9);
                    SqlWhere where12 = DalFactory.EditorDB.Highlight.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88284), 0);
                    sqlWhere.Wheres.Add(where12);
                    break;
                case EDataType.SeniorCss:
                    SqlWhere whereNotEqual10 = DalFactory.EditorDB.SeniorCss.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88312), "");
                    sqlWhere.Wheres.Add(whereNotEqual10);
                    SqlWhere where13 = DalFactory.EditorDB.SeniorCss.GetWhereNotEqual(ESqlConnectionSign.And, Obfuscator.Hidden.Text(88338), 0);
                    sqlWhere.Wheres.Add(where13);
                    break;
            }
            // The wrapper is added only after the switch, so its children are complete when the
            // caller receives it.
            list.Add(sqlWhere);
            return list;
        }

        /// <summary>
        /// For Group, returns a list with one not-contain condition whose value comes from text
        /// built around the idea table name and formatted with 503. Any other type gives an empty
        /// list, so the result can be merged without a null check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static List<SqlWhere> GetGroupIdeaStatusWheres(EDataType dataType)
        {
            List<SqlWhere> list = new List<SqlWhere>();
            string value;
            if (dataType == EDataType.Group)
            {
                // JW_Idea.TableName is placed between the text pieces four times, and the whole
                // string is then passed to string.Format with 503 as its only argument. Any {0} in
                // the combined text becomes 503, and doubled braces become single braces.
                value = string.Format(Obfuscator.Hidden.Text(88960) + EditorDB.JW_Idea.TableName + Obfuscator.Hidden.Text(88982) + EditorDB.JW_Idea.TableName + Obfuscator.Hidden.Text(89026) + EditorDB.JW_Idea.TableName + Obfuscator.Hidden.Text(89050) + EditorDB.JW_Idea.TableName + Obfuscator.Hidden.Text(89116), 503);
                // The condition is built on the Group DAL with an Or connection, so it filters
                // Group rows by the assembled value.
                SqlWhere whereNotContain = DalFactory.EditorDB.Group.GetWhereNotContain(ESqlConnectionSign.Or, Obfuscator.Hidden.Text(89148), value);
                list.Add(whereNotContain);
            }
            return list;
        }

        /// <summary>
        /// Same shape as GetGroupIdeaStatusWheres: for Group it returns one Or-connected
        /// not-contain condition built from the idea table name, and for other types an empty list.
        /// Here the table name is used three times and no number is formatted in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static List<SqlWhere> GetGroupIdeaWheres(EDataType dataType)
        {
            List<SqlWhere> list = new List<SqlWhere>();
            string value;
            if (dataType == EDataType.Group)
            {
                // string.Format gets an empty argument array, so the combined text must contain no
                // {n} placeholder or Format throws a FormatException. Doubled braces still
                // collapse to single ones.
                value = string.Format(Obfuscator.Hidden.Text(89160) + EditorDB.JW_Idea.TableName + Obfuscator.Hidden.Text(89182) + EditorDB.JW_Idea.TableName + Obfuscator.Hidden.Text(89226) + EditorDB.JW_Idea.TableName + Obfuscator.Hidden.Text(89256), new object[0]);
                SqlWhere whereNotContain = DalFactory.EditorDB.Group.GetWhereNotContain(ESqlConnectionSign.Or, Obfuscator.Hidden.Text(89288), value);
                list.Add(whereNotContain);
            }
            return list;
        }

        /// <summary>
        /// Keyword counterpart of GetGroupIdeaStatusWheres: for Group it returns one not-contain
        /// condition built around JW_Keyword.TableName and formatted with 403. Other types get an
        /// empty list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static List<SqlWhere> GetGroupKeywordStatusWheres(EDataType dataType)
        {
            List<SqlWhere> list = new List<SqlWhere>();
            string value;
            if (dataType == EDataType.Group)
            {
                // The keyword table name is inserted four times, and 403 is the single format
                // argument substituted for any {0} in the combined text.
                value = string.Format(Obfuscator.Hidden.Text(89300) + EditorDB.JW_Keyword.TableName + Obfuscator.Hidden.Text(89322) + EditorDB.JW_Keyword.TableName + Obfuscator.Hidden.Text(89366) + EditorDB.JW_Keyword.TableName + Obfuscator.Hidden.Text(89390) + EditorDB.JW_Keyword.TableName + Obfuscator.Hidden.Text(89456), 403);
                SqlWhere whereNotContain = DalFactory.EditorDB.Group.GetWhereNotContain(ESqlConnectionSign.Or, Obfuscator.Hidden.Text(89488), value);
                list.Add(whereNotContain);
            }
            return list;
        }

        /// <summary>
        /// Keyword counterpart of GetGroupIdeaWheres: the keyword table name is used three times,
        /// no argument is formatted in, and the result is still one Or-connected not-contain
        /// condition on Group.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static List<SqlWhere> GetGroupKeywordWheres(EDataType dataType)
        {
            List<SqlWhere> list = new List<SqlWhere>();
            string value;
            if (dataType == EDataType.Group)
            {
                // As with the idea variant, the empty argument array means the combined text can
                // hold no {n} placeholder.
                value = string.Format(Obfuscator.Hidden.Text(89500) + EditorDB.JW_Keyword.TableName + Obfuscator.Hidden.Text(89522) + EditorDB.JW_Keyword.TableName + Obfuscator.Hidden.Text(89566) + EditorDB.JW_Keyword.TableName + Obfuscator.Hidden.Text(89596), new object[0]);
                SqlWhere whereNotContain = DalFactory.EditorDB.Group.GetWhereNotContain(ESqlConnectionSign.Or, Obfuscator.Hidden.Text(89628), value);
                list.Add(whereNotContain);
            }
            return list;
        }

        /// <summary>
        /// For Idea, returns two not-like conditions, each with its own column text and pattern
        /// text. Any other type gives an empty list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static List<SqlWhere> GetIdeaNotLikeWheres(EDataType dataType)
        {
            List<SqlWhere> result = new List<SqlWhere>();
            if (dataType == EDataType.Idea)
            {
                // Both conditions use an Or connection and are added as separate top-level list
                // entries, not nested in a wrapper like the ones GetNotEmptyWheres builds.
                SqlWhere whereNotLike = DalFactory.EditorDB.Idea.GetWhereNotLike(ESqlConnectionSign.Or, Obfuscator.Hidden.Text(89640), Obfuscator.Hidden.Text(89654));
                result.Add(whereNotLike);
                SqlWhere whereNotLike2 = DalFactory.EditorDB.Idea.GetWhereNotLike(ESqlConnectionSign.Or, Obfuscator.Hidden.Text(89668), Obfuscator.Hidden.Text(89682));
                result.Add(whereNotLike2);
            }
            // The list has Count 2 for Idea and Count 0 otherwise.
            return result;
        }
    }
}

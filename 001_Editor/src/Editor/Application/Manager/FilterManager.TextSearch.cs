/*
 * Turns the text-search terms entered for one data type into SQL condition objects that the filter
 * code can combine with its other conditions. The static method reads the entry for that type from
 * MainFilter.TextSearch and picks the table and columns that type is searched on. It then wraps
 * one condition per column in a single grouping SqlWhere. In the exact mode it builds the column
 * conditions itself: a Like test for one term and an In test for several. In the other mode it
 * passes the table, columns and terms to changeFilterDefItem. The result holds at most one
 * grouping condition, and any exception is logged instead of being thrown.
 */
using Editor.BLL;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.Domain.EditorDB;
using System;
using System.Collections.Generic;
using CommEnum = Editor.Domain.CommEnum;

namespace Editor.Application.Manager
{
    public partial class FilterManager
    {

        /// <summary>
        /// The returned list is empty in four cases: the type has no text-search entry, the entry
        /// has no terms, the type has no case in the switch that runs, or an exception is caught.
        /// Otherwise it holds exactly one grouping SqlWhere. Only one case runs per call, and each
        /// case adds the grouping condition at most once, so the list never holds two copies. Being
        /// static, the method can use no instance members; its only input besides the type is what
        /// it reads from MainFilter.
        /// </summary>
        static List<SqlWhere> buildSqlWhereForSearch(CommEnum.EDataType type)
        {
            // The list is created before the try, so every early return, the catch path and the
            // final return all hand back this same list. A caller always gets a list, never null.
            List<SqlWhere> wheres = new List<SqlWhere>();
            // The try covers the dictionary lookup, every read of SearchText and the calls to
            // changeFilterDefItem. A failure in any of them goes to the catch at the end, not to
            // the caller.
            try
            {
                MTextSearch mtextSearch = new MTextSearch();
                // TryGetValue assigns mtextSearch whether or not it finds an entry. When
                // MainFilter.TextSearch has no entry for this type, the whole block is skipped and
                // the empty list is returned, so a type with no saved search adds no condition.
                if (MainFilter.TextSearch.TryGetValue(type, out mtextSearch))
                {
                    // This outer SqlWhere only groups the per-column conditions collected in its
                    // Wheres. It is given no table, column or value of its own. It is added to the
                    // result only after at least one child has been put in. It is And-joined to the
                    // tree's and the other filters' conditions: rows must match them and the text.
                    SqlWhere where = new SqlWhere();
                    where.Connection = ESqlConnectionSign.And;
                    where.Search = ESqlSearchSign.Equal;
                    where.Wheres = new List<SqlWhere>();
                    // SearchIsAccurate chooses between the two switches below. Both map a type to
                    // the same table. The exact switch writes the column conditions inline, with
                    // fixed search signs and value forms. The other switch leaves the shape of
                    // those conditions to changeFilterDefItem. The columns are not the same for
                    // every type in the two switches, so changing one switch's column list does
                    // not change the other's.
                    if (mtextSearch.SearchIsAccurate)
                    {
                        // Every case here follows one pattern. No terms returns the empty list at
                        // once. One term adds a Like child per column, holding the term string.
                        // More than one term adds an In child per column, holding an array of all
                        // the terms. The Count == 1 and Count > 1 tests exclude each other, so the
                        // grouping condition reaches wheres exactly once when terms exist.
                        switch (type)
                        {
                            // Plan rows are searched on their Name column only. With SearchText
                            // ["alpha"] this yields one child: JW_Plan.Name, sign Like, Value
                            // "alpha". With ["alpha", "beta"] it yields one child with sign In and
                            // Value the array {"alpha", "beta"}.
                            case CommEnum.EDataType.Plan:
                                // Returning here leaves wheres empty and drops the prepared
                                // grouping condition. An entry that exists but holds no terms
                                // therefore filters nothing.
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                // For a single term the child's Value is the string SearchText[0]
                                // and its sign is Like. The In branch below stores a string array
                                // instead. Whatever reads Value therefore sees a string or a
                                // string[], depending on how many terms were entered.
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Plan.TableName, ColumnName = nameof(JW_Plan.Name), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.Or, Search = ESqlSearchSign.Like });
                                    // The group is added only after its child is in where.Wheres,
                                    // so the grouping condition returned from this branch always
                                    // has a child.
                                    wheres.Add(where);
                                }
                                // ToArray gives the In child every term at once, for example
                                // {"alpha", "beta"} for two terms, rather than one child per term.
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Plan.TableName, ColumnName = nameof(JW_Plan.Name), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.Or, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                // Leaving the switch with wheres holding the group skips the else
                                // branch and the catch, so the list reaches the final return
                                // unchanged.
                                break;
                            // Group has the same shape as Plan, on JW_Group.Name. Each child
                            // carries Or as its connection sign, as in the Plan and Keyword cases.
                            case CommEnum.EDataType.Group:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Group.TableName, ColumnName = nameof(JW_Group.Name), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.Or, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Group.TableName, ColumnName = nameof(JW_Group.Name), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.Or, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // Keyword terms are matched against the Word column of JW_Keyword
                            // rather than a Name column. Otherwise this case follows the Plan
                            // pattern: one child, with Or as its connection sign.
                            case CommEnum.EDataType.Keyword:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Keyword.TableName, ColumnName = nameof(JW_Keyword.Word), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.Or, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Keyword.TableName, ColumnName = nameof(JW_Keyword.Word), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.Or, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // From this case on, the children carry And as their connection sign,
                            // where Plan, Group and Keyword use Or. Idea is searched on two
                            // columns. One term gives two Like children, Title and Description,
                            // both holding the same string. Several terms give two In children,
                            // both holding the full term array.
                            case CommEnum.EDataType.Idea:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Idea.TableName, ColumnName = nameof(JW_Idea.Title), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Idea.TableName, ColumnName = nameof(JW_Idea.Description), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    // Both Idea children are in where.Wheres before this add, so
                                    // the group holds two conditions in Title, Description order.
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Idea.TableName, ColumnName = nameof(JW_Idea.Title), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Idea.TableName, ColumnName = nameof(JW_Idea.Description), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // Android, IOS and Phone each search a single LinkUrl column in their
                            // own table: JW_Android, JW_Ios and JW_Phone. The three cases differ
                            // only in the table they name.
                            case CommEnum.EDataType.Android:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Android.TableName, ColumnName = nameof(JW_Android.LinkUrl), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Android.TableName, ColumnName = nameof(JW_Android.LinkUrl), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.IOS:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Ios.TableName, ColumnName = nameof(JW_Ios.LinkUrl), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Ios.TableName, ColumnName = nameof(JW_Ios.LinkUrl), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.Phone:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Phone.TableName, ColumnName = nameof(JW_Phone.LinkUrl), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Phone.TableName, ColumnName = nameof(JW_Phone.LinkUrl), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // Sublink is searched on four columns: SublinkLarge, SublinkMedium,
                            // SublinkSmall and AppMid. With terms ["x", "y"] the group gets four
                            // In children, each holding {"x", "y"}. With ["x"] it gets four Like
                            // children, each holding "x". The children keep the order of these Add
                            // calls.
                            case CommEnum.EDataType.Sublink:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Sublink.TableName, ColumnName = nameof(JW_Sublink.SublinkLarge), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Sublink.TableName, ColumnName = nameof(JW_Sublink.SublinkMedium), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Sublink.TableName, ColumnName = nameof(JW_Sublink.SublinkSmall), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Sublink.TableName, ColumnName = nameof(JW_Sublink.AppMid), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Sublink.TableName, ColumnName = nameof(JW_Sublink.SublinkLarge), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Sublink.TableName, ColumnName = nameof(JW_Sublink.SublinkMedium), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Sublink.TableName, ColumnName = nameof(JW_Sublink.SublinkSmall), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Sublink.TableName, ColumnName = nameof(JW_Sublink.AppMid), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    // After this add the group holds four children with identical
                                    // values, one per Sublink column.
                                    wheres.Add(where);
                                }
                                break;
                            // Highlight matches on JW_Highlight.Name with one child. This is the
                            // Plan shape, but with And as the connection sign.
                            case CommEnum.EDataType.Highlight:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Highlight.TableName, ColumnName = nameof(JW_Highlight.Name), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_Highlight.TableName, ColumnName = nameof(JW_Highlight.Name), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // SeniorCss matches the same terms against all four columns, SectionA
                            // to SectionD, giving four children in that order, each with the same
                            // value and sign.
                            case CommEnum.EDataType.SeniorCss:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorCss.TableName, ColumnName = nameof(JW_SeniorCss.SectionA), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorCss.TableName, ColumnName = nameof(JW_SeniorCss.SectionB), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorCss.TableName, ColumnName = nameof(JW_SeniorCss.SectionC), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorCss.TableName, ColumnName = nameof(JW_SeniorCss.SectionD), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorCss.TableName, ColumnName = nameof(JW_SeniorCss.SectionA), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorCss.TableName, ColumnName = nameof(JW_SeniorCss.SectionB), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorCss.TableName, ColumnName = nameof(JW_SeniorCss.SectionC), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorCss.TableName, ColumnName = nameof(JW_SeniorCss.SectionD), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // In this switch SeniorAndroid is searched on Title alone. The other
                            // switch passes Title, Image and Field to changeFilterDefItem, so the
                            // two modes search different columns for this type.
                            case CommEnum.EDataType.SeniorAndroid:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorAndroid.TableName, ColumnName = nameof(JW_SeniorAndroid.Title), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorAndroid.TableName, ColumnName = nameof(JW_SeniorAndroid.Title), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // SeniorImgLink searches Image and Link, giving two children that hold
                            // the same term or term array. SeniorBanner and SeniorBooking below
                            // use the same two-column shape, on Image and Title.
                            case CommEnum.EDataType.SeniorImgLink:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorImgLink.TableName, ColumnName = nameof(JW_SeniorImgLink.Image), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorImgLink.TableName, ColumnName = nameof(JW_SeniorImgLink.Link), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorImgLink.TableName, ColumnName = nameof(JW_SeniorImgLink.Image), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorImgLink.TableName, ColumnName = nameof(JW_SeniorImgLink.Link), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // SeniorGolden searches LargeTitle and SmallTitle, giving two children
                            // per search with the same value and sign.
                            case CommEnum.EDataType.SeniorGolden:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorGolden.TableName, ColumnName = nameof(JW_SeniorGolden.LargeTitle), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorGolden.TableName, ColumnName = nameof(JW_SeniorGolden.SmallTitle), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorGolden.TableName, ColumnName = nameof(JW_SeniorGolden.LargeTitle), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorGolden.TableName, ColumnName = nameof(JW_SeniorGolden.SmallTitle), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // As with SeniorAndroid, this switch searches Title only. The other
                            // switch adds Image, Image2 and FieldHorizontal for
                            // SeniorAndroidMulti.
                            case CommEnum.EDataType.SeniorAndroidMulti:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorAndroidMulti.TableName, ColumnName = nameof(JW_SeniorAndroidMulti.Title), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorAndroidMulti.TableName, ColumnName = nameof(JW_SeniorAndroidMulti.Title), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // SeniorBooth searches one column, Appid of JW_SeniorBooth.
                            // SeniorDetail below searches Appid together with Name.
                            case CommEnum.EDataType.SeniorBooth:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorBooth.TableName, ColumnName = nameof(JW_SeniorBooth.Appid), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorBooth.TableName, ColumnName = nameof(JW_SeniorBooth.Appid), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // SeniorBanner adds Image first and then Title, both with the same
                            // sign, so a single term yields two Like children.
                            case CommEnum.EDataType.SeniorBanner:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorBanner.TableName, ColumnName = nameof(JW_SeniorBanner.Image), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorBanner.TableName, ColumnName = nameof(JW_SeniorBanner.Title), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorBanner.TableName, ColumnName = nameof(JW_SeniorBanner.Image), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorBanner.TableName, ColumnName = nameof(JW_SeniorBanner.Title), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // SeniorBooking mirrors SeniorBanner on its own table, with Image and
                            // Title children in that order.
                            case CommEnum.EDataType.SeniorBooking:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorBooking.TableName, ColumnName = nameof(JW_SeniorBooking.Image), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorBooking.TableName, ColumnName = nameof(JW_SeniorBooking.Title), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorBooking.TableName, ColumnName = nameof(JW_SeniorBooking.Image), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorBooking.TableName, ColumnName = nameof(JW_SeniorBooking.Title), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // SeniorDetail pairs Appid with Name, giving two children per search
                            // in that order.
                            case CommEnum.EDataType.SeniorDetail:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorDetail.TableName, ColumnName = nameof(JW_SeniorDetail.Appid), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorDetail.TableName, ColumnName = nameof(JW_SeniorDetail.Name), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorDetail.TableName, ColumnName = nameof(JW_SeniorDetail.Appid), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorDetail.TableName, ColumnName = nameof(JW_SeniorDetail.Name), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // SeniorIos and SeniorIosMulti each search only a Title column of
                            // their own table, one child per search.
                            case CommEnum.EDataType.SeniorIos:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorIos.TableName, ColumnName = nameof(JW_SeniorIos.Title), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorIos.TableName, ColumnName = nameof(JW_SeniorIos.Title), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorIosMulti:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorIosMulti.TableName, ColumnName = nameof(JW_SeniorIosMulti.Title), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorIosMulti.TableName, ColumnName = nameof(JW_SeniorIosMulti.Title), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // SeniorHunter is the last case with columns. It searches ArticleTitle
                            // and Name, in the same order as the other switch.
                            case CommEnum.EDataType.SeniorHunter:
                                if (mtextSearch.SearchText.Count == 0)
                                    return wheres;
                                if (mtextSearch.SearchText.Count == 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorHunter.TableName, ColumnName = nameof(JW_SeniorHunter.ArticleTitle), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorHunter.TableName, ColumnName = nameof(JW_SeniorHunter.Name), Value = mtextSearch.SearchText[0], Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.Like });
                                    wheres.Add(where);
                                }
                                if (mtextSearch.SearchText.Count > 1)
                                {
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorHunter.TableName, ColumnName = nameof(JW_SeniorHunter.ArticleTitle), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    where.Wheres.Add(new SqlWhere() { TableName = JW_SeniorHunter.TableName, ColumnName = nameof(JW_SeniorHunter.Name), Value = mtextSearch.SearchText.ToArray(), Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In });
                                    wheres.Add(where);
                                }
                                break;
                            // A type with no case here returns the empty list even when terms were
                            // entered, so a data type without a case gets no text-search condition
                            // in exact mode.
                            default:
                                return wheres;
                        }
                    }
                    else
                    {
                        // This switch has no default. A type with no case leaves it with nothing
                        // added, and the method returns the empty list at the end. Each case here
                        // checks only that terms exist and leaves the sign and value form to
                        // changeFilterDefItem, so one term and several terms follow the same path.
                        switch (type)
                        {
                            // Plan, Group and Keyword pass their column name as a single string.
                            // The cases from Idea on pass a string array, even for one column.
                            case CommEnum.EDataType.Plan:
                                // Unlike the exact switch, an empty term list does not return
                                // early. The case breaks out with wheres still empty, which gives
                                // the same result.
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    // The where variable is passed by ref, so changeFilterDefItem
                                    // may fill its Wheres or replace the object entirely. The
                                    // SqlWhere added on the next line is whatever the variable
                                    // holds after the call returns.
                                    changeFilterDefItem(ref where, JW_Plan.TableName, nameof(JW_Plan.Name), mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.Group:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_Group.TableName, nameof(JW_Group.Name), mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.Keyword:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_Keyword.TableName, nameof(JW_Keyword.Word), mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.Idea:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    // Idea passes Title and Description, the same two columns as
                                    // in the exact switch.
                                    changeFilterDefItem(ref where, JW_Idea.TableName, new string[] { nameof(JW_Idea.Title), nameof(JW_Idea.Description) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.Android:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    // Android has a single column, LinkUrl, yet it is passed as a
                                    // one-element array. IOS and Phone below do the same with
                                    // their LinkUrl columns.
                                    changeFilterDefItem(ref where, JW_Android.TableName, new string[] { nameof(JW_Android.LinkUrl) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.IOS:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_Ios.TableName, new string[] { nameof(JW_Ios.LinkUrl) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.Phone:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_Phone.TableName, new string[] { nameof(JW_Phone.LinkUrl) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.Sublink:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    // The four Sublink columns are passed in the same order as the
                                    // children built in the exact switch.
                                    changeFilterDefItem(ref where, JW_Sublink.TableName, new string[] { nameof(JW_Sublink.SublinkLarge), nameof(JW_Sublink.SublinkMedium), nameof(JW_Sublink.SublinkSmall), nameof(JW_Sublink.AppMid) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.Highlight:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_Highlight.TableName, new string[] { nameof(JW_Highlight.Name) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorCss:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_SeniorCss.TableName, new string[] { nameof(JW_SeniorCss.SectionA), nameof(JW_SeniorCss.SectionB), nameof(JW_SeniorCss.SectionC), nameof(JW_SeniorCss.SectionD) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorAndroid:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    // This column list has three entries, Title, Image and Field,
                                    // where the exact switch searches Title only.
                                    changeFilterDefItem(ref where, JW_SeniorAndroid.TableName, new string[] { nameof(JW_SeniorAndroid.Title), nameof(JW_SeniorAndroid.Image), nameof(JW_SeniorAndroid.Field) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorImgLink:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_SeniorImgLink.TableName, new string[] { nameof(JW_SeniorImgLink.Image), nameof(JW_SeniorImgLink.Link) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorGolden:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_SeniorGolden.TableName, new string[] { nameof(JW_SeniorGolden.LargeTitle), nameof(JW_SeniorGolden.SmallTitle) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorAndroidMulti:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    // Four columns are passed here: Title, Image, Image2 and
                                    // FieldHorizontal. The exact switch searches Title only for
                                    // this type.
                                    changeFilterDefItem(ref where, JW_SeniorAndroidMulti.TableName, new string[] { nameof(JW_SeniorAndroidMulti.Title), nameof(JW_SeniorAndroidMulti.Image), nameof(JW_SeniorAndroidMulti.Image2), nameof(JW_SeniorAndroidMulti.FieldHorizontal) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorBooth:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    // SeniorBooth passes Appid alone, matching the exact switch.
                                    changeFilterDefItem(ref where, JW_SeniorBooth.TableName, new string[] { nameof(JW_SeniorBooth.Appid) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorBanner:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_SeniorBanner.TableName, new string[] { nameof(JW_SeniorBanner.Image), nameof(JW_SeniorBanner.Title) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorBooking:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_SeniorBooking.TableName, new string[] { nameof(JW_SeniorBooking.Image), nameof(JW_SeniorBooking.Title) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorDetail:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    // Appid and Name are passed in the same order as the exact
                                    // switch's children.
                                    changeFilterDefItem(ref where, JW_SeniorDetail.TableName, new string[] { nameof(JW_SeniorDetail.Appid), nameof(JW_SeniorDetail.Name) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorIos:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_SeniorIos.TableName, new string[] { nameof(JW_SeniorIos.Title) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorIosMulti:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    changeFilterDefItem(ref where, JW_SeniorIosMulti.TableName, new string[] { nameof(JW_SeniorIosMulti.Title) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                            case CommEnum.EDataType.SeniorHunter:
                                if (mtextSearch.SearchText.Count != 0)
                                {
                                    // SeniorHunter passes ArticleTitle and Name. Any type not
                                    // listed in this switch ends with nothing added.
                                    changeFilterDefItem(ref where, JW_SeniorHunter.TableName, new string[] { nameof(JW_SeniorHunter.ArticleTitle), nameof(JW_SeniorHunter.Name) }, mtextSearch.SearchText);
                                    wheres.Add(where);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, and control goes on to the return
                // below. Each branch adds the grouping condition as its last step, so an exception
                // can only happen before that add. The list returned after a failure is therefore
                // empty, and the text search drops out instead of surfacing an error to the
                // caller.
                LogHelper.Log.Print.Error(ex);

            }
            // Reached after every break, after a failed lookup and after the catch. The list holds
            // either nothing or one grouping SqlWhere.
            return wheres;
        }
    }
}

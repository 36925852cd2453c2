/*
 * Builds SqlWhere condition trees for the editor's filters. SearchFilter looks up the template
 * search setting registered for a data type, runs the one builder that matches its search kind,
 * and gathers the result into a list. GetSqlWhereByItem turns one search item (column, table, sign
 * and values) into a single condition. It switches between equal and in forms by value count, and
 * it hands two special columns to Todaily and TSearch2, which replace the condition through the
 * ref parameter with a nested group. IntersectWhere fills a caller's condition with one quoted
 * child per value and splits the children into two sub-groups past 500 values. SearchFilter and
 * IntersectWhere log errors instead of throwing, while TSearch2 can throw out through
 * GetSqlWhereByItem.
 */
using Editor.Domain.Common.Filter;
using System;
using System.Collections.Generic;
using System.Linq;
using Editor.Domain.SQL.Model;
using Editor.Domain.CommEnum;
using Editor.BLL;
using Editor.Domain.SQL.Enum;
using Editor.Domain.Common;
using System.Windows;

namespace Editor.Application.Manager
{
    public partial class FilterManager
    {
        #region SearchFilter
        /// <summary>
        /// 获取自定义筛选条件
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private static List<SqlWhere> SearchFilter(EDataType dataType)
        {
            // The result is never null. An unknown data type or a search kind with no case here
            // gives an empty list, and a builder's output is appended only when it is non-null and
            // non-empty.
            var whereList = new List<SqlWhere>();
            try
            {
                // Only one search kind is applied per call, the one named by SearchType in the
                // setting stored for this data type.
                if (MainFilter.TemplateSearch.TryGetValue(dataType, out MTemplateSearch sevalue))
                {
                    switch (sevalue.SearchType)
                    {
                        //品牌专用
                        case ETemplateSearch.L1品牌筛选:
                            var WheresB = GetBrandWhere(dataType);
                            if (WheresB != null && WheresB.Count > 0)
                            {
                                whereList.AddRange(WheresB);
                            }
                            break;
                        //U1,U2,U7
                        case ETemplateSearch.Template:
                            var WheresT = GetTemplateTemWhere(dataType);
                            if (WheresT != null && WheresT.Count > 0)
                            {
                                whereList.AddRange(WheresT);
                            }
                            break;
                        //广告
                        case ETemplateSearch.投放结果:
                            var SearchAdvertisement = GetAdvertisement(dataType);
                            if (SearchAdvertisement != null && SearchAdvertisement.Count > 0)
                            {
                                whereList.AddRange(SearchAdvertisement);
                            }
                            break;
                        //当日作业完成度
                        case ETemplateSearch.当日作业完成度:
                            var SearchTodaway = GetSearchTodaway(dataType);
                            if (SearchTodaway != null && SearchTodaway.Count > 0)
                            {
                                whereList.AddRange(SearchTodaway);
                            }
                            break;
                        //账号筛选
                        case ETemplateSearch.账号筛选:
                            var SearchAccount = GetSearchAccount(dataType);
                            if (SearchAccount != null && SearchAccount.Count > 0)
                            {
                                whereList.AddRange(SearchAccount);
                            }
                            break;
                        //标题筛选
                        case ETemplateSearch.标题筛选:
                            var SearchTitle = GetSearchTitle(dataType);
                            if (SearchTitle != null && SearchTitle.Count > 0)
                            {
                                whereList.AddRange(SearchTitle);
                            }
                            break;
                        //价格筛选
                        case ETemplateSearch.价格筛选:
                            var SearchPrice = GetSearchPrice(dataType);
                            if (SearchPrice != null && SearchPrice.Count > 0)
                            {
                                whereList.AddRange(SearchPrice);
                            }
                            break;
                        //利润率筛选
                        case ETemplateSearch.利润率筛选:
                            var SearchProfit = GetSearchProfit(dataType);
                            if (SearchProfit != null && SearchProfit.Count > 0)
                            {
                                whereList.AddRange(SearchProfit);
                            }
                            break;
                        //"文件名筛选"
                        case ETemplateSearch.文件名筛选:
                            var SearchFilename = GetSearchFilename(dataType);
                            if (SearchFilename != null && SearchFilename.Count > 0)
                            {
                                whereList.AddRange(SearchFilename);
                            }
                            break;
                        case ETemplateSearch.自定义筛选:
                            var SearchCustom = GetSearchCustom(dataType);
                            if (SearchCustom != null && SearchCustom.Count > 0)
                            {
                                whereList.AddRange(SearchCustom);
                            }
                            break;
                        //--修改时间筛选
                        case ETemplateSearch.修改时间筛选:
                            // The three time kinds share GetSearchTime, and the second argument
                            // names the field: EDataType.Time for 修改时间筛选, CreateTime for 创建时间筛选
                            // and CutOffTime for 任务截止时间筛选.
                            var SearchTime = GetSearchTime(dataType, EDataType.Time);
                            if (SearchTime != null && SearchTime.Count > 0)
                            {
                                whereList.AddRange(SearchTime);
                            }
                            break;
                        //--创建时间筛选
                        case ETemplateSearch.创建时间筛选:
                            var SearchCreateTime = GetSearchTime(dataType, EDataType.CreateTime);
                            if (SearchCreateTime != null && SearchCreateTime.Count > 0)
                            {
                                whereList.AddRange(SearchCreateTime);
                            }
                            break;
                        case ETemplateSearch.任务截止时间筛选:
                            var CutOffTime = GetSearchTime(dataType, EDataType.CutOffTime);
                            if (CutOffTime != null && CutOffTime.Count > 0)
                            {
                                whereList.AddRange(CutOffTime);
                            }
                            break;
                        case ETemplateSearch.外链地址:
                            var LinkUrl = GetSearchLinkUrl(dataType);
                            if (LinkUrl != null && LinkUrl.Count > 0)
                            {
                                whereList.AddRange(LinkUrl);
                            }
                            break;
                    }
                    return whereList;
                }
                return whereList;
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, and the caller gets whatever whereList
                // holds at that point.
                LogHelper.Log.Print.Error(ex);
            }
            return whereList;
        }
        /// <summary>
        /// Overwrites the caller's where in place. Its Wheres list is replaced, so any earlier
        /// children are dropped, and it becomes an And-flagged Base group. Each value becomes a
        /// child with sign In and Connection Or, trimmed and wrapped in single quotes with inner
        /// quotes doubled, so " ab'c " becomes 'ab''c'. An empty list leaves an empty group.
        /// </summary>
        private static void IntersectWhere(ref SqlWhere where, string TableName, string ColumnName, List<string> ValueList)
        {
            try
            {
                where.Wheres = new List<SqlWhere>();
                where.Search = ESqlSearchSign.Base;
                where.Connection = ESqlConnectionSign.And;

                //对ValueList 大于500  增加OR

                if (ValueList.Count > 500)
                {
                    // Past 500 values the children go into two Or-flagged Base sub-groups.
                    // ICurrent is raised before the test, so the first 499 values go to SqlWhere1
                    // and the 500th onward to SqlWhere2: 1200 values give 499 and 701. Exactly 500
                    // values take the else path and stay in one level.
                    var SqlWhere1 = new SqlWhere();
                    SqlWhere1.Wheres = new List<SqlWhere>();
                    SqlWhere1.Search = ESqlSearchSign.Base;
                    SqlWhere1.Connection = ESqlConnectionSign.Or;

                    var SqlWhere2 = new SqlWhere();
                    SqlWhere2.Wheres = new List<SqlWhere>();
                    SqlWhere2.Search = ESqlSearchSign.Base;
                    SqlWhere2.Connection = ESqlConnectionSign.Or;
                    var ICurrent = 0;
                    foreach (var r in ValueList)
                    {
                        ICurrent++;
                        var SqlWhere = new SqlWhere();
                        SqlWhere.Connection = ESqlConnectionSign.Or;
                        SqlWhere.ColumnName = ColumnName;
                        SqlWhere.TableName = TableName;
                        SqlWhere.Search = ESqlSearchSign.In;
                        SqlWhere.Value = "'" + r.Trim().Replace("'", "''") + "'";
                        if (ICurrent < 500)
                        {
                            SqlWhere1.Search = ESqlSearchSign.Base;
                            SqlWhere1.Connection = ESqlConnectionSign.Or;
                            SqlWhere1.Wheres.Add(SqlWhere);
                        }
                        else
                        {
                            SqlWhere2.Search = ESqlSearchSign.Base;
                            SqlWhere2.Connection = ESqlConnectionSign.Or;
                            SqlWhere2.Wheres.Add(SqlWhere);
                        }
                    }
                    where.Wheres.Add(SqlWhere1);
                    where.Wheres.Add(SqlWhere2);
                }
                else
                {
                    foreach (var r in ValueList)
                    {
                        var SqlWhere = new SqlWhere();
                        SqlWhere.Connection = ESqlConnectionSign.Or;
                        SqlWhere.ColumnName = ColumnName;
                        SqlWhere.TableName = TableName;
                        SqlWhere.Search = ESqlSearchSign.In;
                        SqlWhere.Value = "'" + r.Trim().Replace("'", "''") + "'";
                        where.Wheres.Add(SqlWhere);
                    }
                }
            }
            catch (Exception ex)
            {
                // On error the where keeps the children added so far, and nothing is rethrown.
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Returns null when the item has no values, so a caller must check for null before using
        /// the result. Every other result has Connection And.
        /// </summary>
        private static SqlWhere GetSqlWhereByItem(MSearchItem SearchItem, EDataType dtype)
        {
            var SqlWhere = new SqlWhere();
            SqlWhere.Connection = ESqlConnectionSign.And;
            if (SearchItem.ValueList.Count == 0)
            { return null; }
            else if (SearchItem.ValueList.Count > 1)
            {
                // With several values, Equal and NotEqual become In and NotIn over the whole value
                // array. This path returns before the single-value rewrites below, so the 畅销程度_
                // and Gozen_Execution_ handling and the table-name clearing apply only to
                // one-value items.
                SqlWhere.ColumnName = SearchItem.ColumnName;
                SqlWhere.TableName = SearchItem.TableName.ToString();
                SqlWhere.Search = SearchItem.Sign;
                switch (SearchItem.Sign)
                {
                    case ESqlSearchSign.NotEqual:
                        SqlWhere.Search = ESqlSearchSign.NotIn;
                        break;
                    case ESqlSearchSign.Equal:
                        SqlWhere.Search = ESqlSearchSign.In;
                        break;
                }
                // The array holds the values untrimmed, unlike the single-value path, which trims
                // its one value.
                SqlWhere.Value = SearchItem.ValueList.ToArray();
                // Contains / not contains: each value is looked for in the column, as the header filters do.
                if (SearchItem.Sign == ESqlSearchSign.Like || SearchItem.Sign == ESqlSearchSign.NotLike)
                    setMultTextSearch(SqlWhere, new MHeaderSearchItem { TableName = SqlWhere.TableName, SearchName = SqlWhere.ColumnName, SearchSign = SearchItem.Sign, ValueList = SearchItem.ValueList.Cast<object>().ToList() });

                // The test reads the item's original Sign, not the rewritten Search. An Equal item
                // turned into In above therefore skips GetInSearch, and only items that were In or
                // NotIn from the start go through it.
                if (SearchItem.Sign == ESqlSearchSign.In || SearchItem.Sign == ESqlSearchSign.NotIn)
                    GetInSearch(ref SqlWhere, SearchItem);
                return SqlWhere;
            }
            else
            {
                // With one value the item's sign is kept, except that In and NotIn become Equal
                // and NotEqual in the switch below.
                SqlWhere.ColumnName = SearchItem.ColumnName;
                SqlWhere.TableName = SearchItem.TableName.ToString();
                SqlWhere.Search = SearchItem.Sign;
            }
            switch (SearchItem.Sign)
            {
                case ESqlSearchSign.NotIn:
                    SqlWhere.Search = ESqlSearchSign.NotEqual;
                    break;
                case ESqlSearchSign.In:
                    SqlWhere.Search = ESqlSearchSign.Equal;
                    break;
            }
            SqlWhere.Value = SearchItem.ValueList[0].Trim();
            // For In and NotIn items, Search is already Equal or NotEqual here, so GetInSearch
            // receives the rewritten condition with its trimmed single value.
            if (SearchItem.Sign == ESqlSearchSign.In || SearchItem.Sign == ESqlSearchSign.NotIn)
            {
                GetInSearch(ref SqlWhere, SearchItem);
            }
            // 畅销程度_ is rebuilt as a numeric condition, Gozen_Execution_ as a date condition.
            // TSearch2 calls Convert.ToDateTime with no catch, so a value that does not parse
            // throws out of this method.
            if (SqlWhere.ColumnName == "畅销程度_")
            {
                Todaily(ref SqlWhere, SearchItem);
            }
            else if (SqlWhere.ColumnName == "Gozen_Execution_")
            {
                TSearch2(ref SqlWhere, SearchItem);
            }

            // Because && binds tighter than ||, the table name is cleared for Forbidden_Degree_
            // only outside the TableUSEFULWORD and TableUSEFULPOINT tables, but for Useful_ in
            // every table.
            if (SqlWhere.TableName != comConfig.TableUSEFULWORD && SqlWhere.TableName != comConfig.TableUSEFULPOINT && SqlWhere.ColumnName == "Forbidden_Degree_" || SqlWhere.ColumnName == "Useful_")
            {
                SqlWhere.TableName = "";
            }
            return SqlWhere;
        }

        /// <summary>
        /// Rebuilds the 畅销程度_ condition in ss. The first value is parsed as a double, and text that
        /// does not parse counts as 0, so "abc" and "0.0" both take the zero branch while "5" takes
        /// the other one.
        /// </summary>
        private static void Todaily(ref SqlWhere ss, MSearchItem searchItem)
        {
            var S1 = new SqlWhere();
            S1.Connection = ESqlConnectionSign.And;
            S1.ColumnName = "畅销程度_";
            S1.TableName = comConfig.TableData;
            S1.Search = searchItem.Sign;
            S1.Value = searchItem.ValueList[0];
            var Lo = 0D;
            if (!double.TryParse(searchItem.ValueList[0], out Lo)) Lo = 0;
            // On the zero branch, In, NotIn, Like, NotLike and NotBETWEEN return with ss as the
            // caller built it, while Equal and NotEqual compare the column with 0.0.
            if (Lo == 0)
            {
                switch (searchItem.Sign)
                {
                    case ESqlSearchSign.NotIn:
                    case ESqlSearchSign.Like:
                    case ESqlSearchSign.In:
                    case ESqlSearchSign.NotLike:
                    case ESqlSearchSign.NotBETWEEN:
                        return;
                    case ESqlSearchSign.NotEqual:
                    case ESqlSearchSign.Equal:
                        ss.Connection = ESqlConnectionSign.And;
                        ss.Search = searchItem.Sign;
                        ss.Value = 0.0;
                        break;
                    // For at-most or at-least zero, ss becomes a group of two And-flagged
                    // children. One tests the column equal to 0, and the other compares the column
                    // by the sign with the column Compare_Column_, since ValueIsColumn marks the
                    // value as a column name rather than a literal.
                    case ESqlSearchSign.LessContains:
                    case ESqlSearchSign.GreaterContains:
                        var S01 = new SqlWhere();
                        S01.Connection = ESqlConnectionSign.And;
                        S01.ColumnName = "畅销程度_";
                        S01.Search = ESqlSearchSign.Equal;
                        S01.Value = 0;

                        var S02 = new SqlWhere();
                        S02.Connection = ESqlConnectionSign.And;
                        S02.ColumnName = "畅销程度_";
                        S02.Search = searchItem.Sign;
                        S02.Value = "Compare_Column_";
                        S02.ValueIsColumn = true;

                        ss.Connection = ESqlConnectionSign.And;
                        ss.Search = ESqlSearchSign.Base;
                        ss.Wheres = new List<SqlWhere>() { S01, S02 };
                        break;
                    // For strictly less or greater than zero, the group has the same shape, but
                    // both children are flagged Or and the first tests the column as not equal to
                    // 0.
                    case ESqlSearchSign.Less:
                    case ESqlSearchSign.Greater:
                        var S03 = new SqlWhere();
                        S03.Connection = ESqlConnectionSign.Or;
                        S03.ColumnName = "畅销程度_";
                        S03.Search = ESqlSearchSign.NotEqual;
                        S03.Value = 0;

                        var S04 = new SqlWhere();
                        S04.Connection = ESqlConnectionSign.Or;
                        S04.ColumnName = "畅销程度_";
                        S04.Search = searchItem.Sign;
                        S04.Value = "Compare_Column_";
                        S04.ValueIsColumn = true;

                        ss.Connection = ESqlConnectionSign.And;
                        ss.Search = ESqlSearchSign.Base;
                        ss.Wheres = new List<SqlWhere>() { S03, S04 };
                        break;
                    // Any other sign, such as Base, leaves ss unchanged.
                    default:
                        break;

                }
            }
            else
            {
                // For a nonzero value, ss becomes an And-flagged Base group over two Or-flagged
                // groups. LS holds S1 (the column compared by the sign with the value, on
                // comConfig.TableData) and S091 (the column not 0). SKUS holds SKU_ID_ equal to 0
                // and SKU_ID_ compared by the sign with the same untrimmed value. S1 is the only
                // child given a table name.
                var S091 = new SqlWhere();
                S091.Connection = ESqlConnectionSign.And;
                S091.ColumnName = "畅销程度_";
                S091.Search = ESqlSearchSign.NotEqual;
                S091.Value = 0;

                var LS = new SqlWhere();
                LS.Wheres = new List<SqlWhere>() { S1, S091 };
                LS.Connection = ESqlConnectionSign.Or;

                var SKU = new SqlWhere();
                SKU.Connection = ESqlConnectionSign.And;
                SKU.ColumnName = "SKU_ID_";
                SKU.Search = ESqlSearchSign.Equal;
                SKU.Value = 0;

                var S02 = new SqlWhere();
                S02.Connection = ESqlConnectionSign.And;
                S02.ColumnName = "SKU_ID_";
                S02.Search = searchItem.Sign;
                S02.Value = searchItem.ValueList[0];

                var SKUS = new SqlWhere();
                SKUS.Wheres = new List<SqlWhere>() { SKU, S02 };
                SKUS.Connection = ESqlConnectionSign.Or;

                ss.Connection = ESqlConnectionSign.And;
                ss.Search = ESqlSearchSign.Base;
                ss.Wheres = new List<SqlWhere>() { LS, SKUS };
            }
        }

        /// <summary>
        /// 执行时间筛选
        /// </summary>
        /// <param name="ss"></param>
        /// <param name="searchItem"></param>
        private static void TSearch2(ref SqlWhere ss, MSearchItem searchItem)
        {
            // Throws when the first value is not a date. Td1 holds the day's start and Td2 the
            // day's end. For example, an input of 2024-05-06 gives Td1 as "2024-05-06" and Td2
            // as "2024-05-06 23:59:59", whatever time the input holds.
            var ftTime = Convert.ToDateTime(searchItem.ValueList[0]);
            // Convert.ToDateTime above parses with the current culture, so the accepted text and
            // its day-month order follow that culture. The custom format then writes the day as
            // year, month and day joined by dashes.
            var Td1 = ftTime.ToString("yyyy-MM-dd");
            var Td2 = Td1 + " 23:59:59";
            switch (searchItem.Sign)
            {
                // NotEqual gives one child that excludes the whole chosen day, from Td1 through
                // Td2.
                case ESqlSearchSign.NotEqual:
                    var SW01 = new SqlWhere();
                    SW01.Connection = ESqlConnectionSign.And;
                    SW01.ColumnName = searchItem.ColumnName;
                    SW01.Search = ESqlSearchSign.NotBETWEEN;
                    SW01.Value = new string[] { Td1, Td2 };
                    ss.Wheres = new List<SqlWhere>() { SW01 };
                    break;
                case ESqlSearchSign.Equal:
                    var S01 = new SqlWhere();
                    // Equal is built as two AND-connected children: the column is at or after Td1,
                    // and the column is at or before Td2.
                    S01.Connection = ESqlConnectionSign.And;
                    S01.ColumnName = searchItem.ColumnName;
                    S01.Search = ESqlSearchSign.GreaterContains;
                    S01.Value = Td1;

                    var S02 = new SqlWhere();
                    S02.Connection = ESqlConnectionSign.And;
                    S02.ColumnName = searchItem.ColumnName;
                    S02.Search = ESqlSearchSign.LessContains;
                    S02.Value = Td2;
                    ss.Wheres = new List<SqlWhere>() { S01, S02 };

                    break;
                case ESqlSearchSign.GreaterContains:
                    var G01 = new SqlWhere();
                    G01.Connection = ESqlConnectionSign.And;
                    G01.ColumnName = searchItem.ColumnName;
                    G01.Search = searchItem.Sign;
                    // "At or after" compares with the day's start, while "after" below
                    // compares with the day's end.
                    G01.Value = Td1;
                    ss.Wheres = new List<SqlWhere>() { G01 };

                    break;
                // Strictly after compares with the day's end, so rows timed on the chosen day up
                // to 23:59:59 do not match.
                case ESqlSearchSign.Greater:
                    var G02 = new SqlWhere();
                    G02.Connection = ESqlConnectionSign.And;
                    G02.ColumnName = searchItem.ColumnName;
                    G02.Search = searchItem.Sign;
                    G02.Value = Td2;
                    ss.Wheres = new List<SqlWhere>() { G02 };

                    break;
                case ESqlSearchSign.LessContains:
                    var L01 = new SqlWhere();
                    L01.Connection = ESqlConnectionSign.And;
                    L01.ColumnName = searchItem.ColumnName;
                    L01.Search = searchItem.Sign;
                    // "At or before" uses the day's end, while "before" below uses the
                    // day's start.
                    L01.Value = Td2;
                    ss.Wheres = new List<SqlWhere>() { L01 };

                    break;
                // Strictly before compares with the day's start, so no row on the chosen day
                // matches.
                case ESqlSearchSign.Less:
                    var L02 = new SqlWhere();
                    L02.Connection = ESqlConnectionSign.And;
                    L02.ColumnName = searchItem.ColumnName;
                    L02.Search = searchItem.Sign;
                    L02.Value = Td1;
                    ss.Wheres = new List<SqlWhere>() { L02 };

                    break;
            }
            // A sign with no case here, such as In or Like, leaves ss.Wheres as it was, yet ss
            // still becomes an And-flagged Base group. In every case the children use
            // searchItem.ColumnName and have no table name set.
            ss.Connection = ESqlConnectionSign.And;
            ss.Search = ESqlSearchSign.Base;
        }
        #endregion
    }
}

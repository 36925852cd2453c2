/*
 * Builds the list of SqlWhere conditions that filters an editor grid of a given data type, from
 * filter state held in static fields that every caller shares. GetFilterSql gathers four sources
 * in a fixed order: tree selection, text search, column-header search and template search. Tree
 * conditions follow one of two strategies picked by EditorConfig.TreeSelectModel, and both turn
 * plan and group indexes from MainManager into index conditions. Header items are converted one by
 * one: lists of values become In/NotIn, text matches become nested Like groups, and numeric and
 * date pairs become Between ranges. Apart from the GetTreeSql dispatcher, every method catches and
 * logs its own exceptions and returns whatever it had built.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Filter;
using Editor.Domain.Config;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.BLL.Factory;
using Pro.Common;
using Editor.Domain;
using Editor.BLL.EditorDB;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.Domain.Common.Report;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL;
using Newtonsoft.Json.Linq;

namespace Editor.Application.Manager
{
    /// <summary>
    /// 筛选器管理器
    /// </summary>
    public partial class FilterManager
    {
        #region  =========== 通用筛选器 - 相关属性

        /// <summary>
        /// 表格报告专用筛选属性
        /// </summary>
        public static GridReportFilter ReportFilter = null;

        /// <summary>
        /// 主筛选器
        /// </summary>
        public static EditorFilter MainFilter = null;

        /// <summary>
        /// 选择搜索组合
        /// <para>Key:数据类型</para>
        /// <para>Value:搜索项</para>
        /// </summary>
        public static ConcurrentDictionary<EDataType, MAdSearch> SelecedMadSearch = null;

        /// <summary>
        /// 清空当前筛选器
        /// </summary>
        public static void ToClear()
        {
            // Each search dictionary is replaced by a new empty one rather than cleared in place,
            // so any reference already taken to an old dictionary keeps its contents.
            try
            {
                MainFilter.TemplateSearch = new ConcurrentDictionary<EDataType, MTemplateSearch>();
                MainFilter.TextSearch = new ConcurrentDictionary<EDataType, MTextSearch>();
                MainFilter.HeaderSearch = new ConcurrentDictionary<EDataType, ConcurrentDictionary<string, MHeaderSearch>>();
                
                //清空公用筛选组件的信息
                CloseAll();
                // Forces a full garbage collection once the old dictionaries and the shared
                // components' data are no longer referenced here.
                GC.Collect();
            }
            catch (Exception ex)
            {
                // A failure, including a null MainFilter, is logged and ToClear returns normally,
                // possibly with only some dictionaries replaced.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获取筛选器
        /// </summary>
        public static List<SqlWhere> GetFilterSql(EDataType gridType)
        {
            // Each source is appended only when it returns a non-empty list, so a null result from
            // any builder is tolerated and adds nothing.
            var sqlWheres = new List<SqlWhere>();
            try
            {
                var tSqls = GetTreeSql(gridType);
                if (tSqls != null && tSqls.Count > 0)
                    sqlWheres.AddRange(tSqls);
                var tTextSqls = buildSqlWhereForSearch(gridType);
                if (tTextSqls != null && tTextSqls.Count > 0)
                    sqlWheres.AddRange(tTextSqls);
                var hSqls = GetHeaderSql(gridType);
                if (hSqls != null && hSqls.Count > 0)
                    sqlWheres.AddRange(hSqls);
                var tTSqls = GetTemplateSql(gridType);
                if (tTSqls != null && tTSqls.Count > 0)
                    sqlWheres.AddRange(tTSqls);
            }
            catch (Exception ex) 
            {
                // If a later source throws, the conditions gathered from earlier sources are still
                // returned.
                LogHelper.Log.Print.Error(ex);
            }
            return sqlWheres;
        }

        #endregion

        #region =========== 树状结构筛选条件

        /// <summary>
        /// 获取树状结构
        /// </summary>
        private static List<SqlWhere> GetTreeSql(EDataType gridType)
        {
            var sqlWheres = new List<SqlWhere>();
            // A TreeSelectModel of 1 selects the custom strategy; any other value, including 0,
            // falls back to the plan strategy.
            switch (EditorConfig.TreeSelectModel)
            {
                case 1:
                    sqlWheres = GetTreeSqlForCustom(gridType);
                    break;
                default:
                    sqlWheres = GetTreeSqlForPlan(gridType);
                    break;
            }
            if (sqlWheres != null && sqlWheres.Count > 0)
            {
                //按语句排序,占时不关注,让其按树状显示的方式显示
                sqlWheres.Sort((x1, x2) => { return 1; });
            }

            return sqlWheres;
        }

        /// <summary>
        /// 自定义方式，根据树状结构获取筛选条件sql
        /// </summary>
        private static List<SqlWhere> GetTreeSqlForCustom(EDataType gridType)
        {
            //语句，没有反馈null
            var sqlWheres = new List<SqlWhere>();
            try
            {
                //根据类型返回数据
                switch (gridType)
                {
                    // For the plan grid only directly selected plans matter; the selected groups
                    // are not consulted in this strategy.
                    case EDataType.Plan:
                        //策划，只需要取到选择树状结构中的策划标识
                        var planIndexs = MainManager.GetTreeSelectPlanIndex();
                        var w1 = new SqlWhere();
                        if(planIndexs != null && planIndexs.Count > 0)
                        {
                            // List.Sort reorders the index list returned by MainManager in place,
                            // ascending, before the condition is built from it.
                            planIndexs.Sort();
                            w1 = BPlan.GetIndexSearchWhere(planIndexs);
                        }
                        else
                        {
                            // An empty selection adds a custom "(false)" condition rather than
                            // nothing, so this strategy never leaves the plan grid unrestricted by
                            // the tree.
                            w1 = DalFactory.EditorDB.Plan.GetWhereCustom(ESqlConnectionSign.And, "(false)");
                        }
                        sqlWheres.Add(w1);
                        break;
                    // Other grid types are filtered by the plans and groups that MainManager
                    // reports as actually covered by the filter, not only by the nodes ticked in
                    // the tree.
                    default:
                        //单元、创意，需要将所有所属于策划、组下的单元标识传入进行
                        //所以需要将匹配过滤的数据，按实际情况填补后，根据不同的数据类型进行对应的筛选组合
                        var pIndexs = new List<long>();
                        var gIndexs = new List<long>();
                        //获取筛选项实际包含的策划和组
                        MainManager.GetFilterIndex(out pIndexs, out gIndexs);
                        //条件1：策划列表不存在 并且 组列表不存在
                        if ((pIndexs == null || pIndexs.Count == 0) && (gIndexs == null || gIndexs.Count == 0))
                        {
                            //如果没对上，返回一个不可能发生的语句
                            sqlWheres.Add(DalFactory.EditorDB.Plan.GetWhereCustom(ESqlConnectionSign.And, "(false)"));
                            break;
                        }
                        //不属于上面的情况，可以先建立容器
                        var w2 = new SqlWhere();
                        w2.Connection = ESqlConnectionSign.And;
                        w2.Wheres = new List<SqlWhere>();
                        // With plans 3 and 7 and group 12, for example, w2 holds two children: the
                        // plan condition over [3, 7] and the group condition over [12].
                        if (pIndexs != null && pIndexs.Count > 0)
                        {
                            //策划列表有效，就将其筛选条件建立出来
                            pIndexs.Sort();
                            var ws1 = BPlan.GetIndexSearchWhere(pIndexs);
                            ws1.Connection = ESqlConnectionSign.Or;
                            w2.Wheres.Add(ws1);
                        }
                        if (gIndexs != null && gIndexs.Count > 0)
                        {
                            //组列表有效，就将其筛选条件建立出来
                            gIndexs.Sort();
                            var ws2 = BGroup.GetIndexSearchWhere(gIndexs);
                            ws2.Connection = ESqlConnectionSign.Or;
                            w2.Wheres.Add(ws2);
                        }

                        // Reaching this point means at least one of the two lists was non-empty,
                        // so w2 always has one or two children when it is added.
                        if(w2.Wheres != null && w2.Wheres.Count > 0)
                            sqlWheres.Add(w2);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return sqlWheres;
        }

        /// <summary>
        /// 策划方式，根据树状结构获取筛选条件sql
        /// </summary>
        /// <param name="gridType"></param>
        private static List<SqlWhere> GetTreeSqlForPlan(EDataType gridType)
        {
            //语句，没有反馈null
            var sqlWheres = new List<SqlWhere>();
            try
            {
                // Unlike the custom strategy, an empty selection here adds no condition at all, so
                // the grid is not restricted by the tree.
                switch (gridType)
                {
                    case EDataType.Plan:
                        //策划，只需要取到选择树状结构中的策划标识
                        var planIndexs = MainManager.GetTreeSelectPlanIndex();
                        // Directly selected plans take precedence; the selected group nodes are
                        // used only when no plan is selected.
                        if(planIndexs != null && planIndexs.Count > 0)
                        {
                            var w1 = BPlan.GetIndexSearchWhere(planIndexs);
                            sqlWheres.Add(w1);
                        }
                        else
                        {
                            // With no plan selected, each selected group node contributes its
                            // parent plan's UUID, so selecting a group shows the plan that owns
                            // it.
                            var planTreeIndexes = MainManager.GetTreeSelectGroupIndex();
                            if(planTreeIndexes == null || planTreeIndexes.Count <= 0)
                            {
                                break;
                            }
                            foreach (var planTreeIndex in planTreeIndexes)
                            {
                                var planTreeItem = MainManager.GetTreeNodeByIndex(planTreeIndex);
                                // Nodes that are not groups are skipped. Two selected groups under
                                // the same plan add that plan's UUID twice, because nothing
                                // removes duplicates here.
                                if (planTreeItem.Data.ItemType == EDataType.Group)
                                {
                                    planIndexs.Add(planTreeItem.Parent.Data.UUID);
                                }
                            }
                            if (planIndexs == null || planIndexs.Count <= 0)
                            {
                                break;
                            }
                            var w1 = BPlan.GetIndexSearchWhere(planIndexs);
                            sqlWheres.Add(w1);
                        }

                        break;
                    // The plan and group conditions are added as separate top-level entries, not
                    // nested under one container, and each keeps the connection that BPlan or
                    // BGroup gives it.
                    default:
                        //单元、创意，需要将所有所属于策划、组下的单元标识传入进行
                        //所以需要将匹配过滤的数据，按实际情况填补后，根据不同的数据类型进行对应的筛选组合
                        var pIndex = MainManager.GetTreeSelectPlanIndex();
                        if (pIndex != null && pIndex.Count > 0)
                        {
                            var w1 = BPlan.GetIndexSearchWhere(pIndex);
                            sqlWheres.Add(w1);
                        }
                        var gIndex = MainManager.GetTreeSelectGroupIndex();
                        if (gIndex != null && gIndex.Count > 0)
                        {
                            var w2 = BGroup.GetIndexSearchWhere(gIndex);
                            sqlWheres.Add(w2);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return sqlWheres;
        }

        #endregion

        #region 抬头筛选复杂筛选

        /// <summary>
        /// 获取表格抬头上的筛选语句
        /// </summary>
        private static List<SqlWhere> GetHeaderSql(EDataType gridType)
        {
            var sqlWheres = new List<SqlWhere>();
            try
            {
                // The new dictionary only satisfies the out parameter and is overwritten by
                // TryGetValue; a grid type with no header entry returns an empty list.
                var tHeaderSearch = new ConcurrentDictionary<string, MHeaderSearch>();
                // A null HeaderSearch dictionary throws here; the error is logged and the empty
                // list is returned.
                if (MainFilter.HeaderSearch.TryGetValue(gridType, out tHeaderSearch) == false)
                    return sqlWheres;
                //根据不同的输入框类型进行设定
                var ms = tHeaderSearch.Values.ToList();
                // A grid with no stored header search gets no header conditions.
                if (ms == null || ms.Count == 0)
                    return sqlWheres;
                // Each column's stored search adds one condition per search item; entries that are
                // null or have no items are skipped.
                foreach (var m in ms)
                {
                    if (m == null || m.SearchItems == null || m.SearchItems.Count == 0)
                        continue;
                    foreach (var search in m.SearchItems)
                    {
                        // setHeaderSql returns null for an item with an empty value list, and that
                        // item is dropped.
                        var item = setHeaderSql(search, gridType);
                        if (item == null)
                            continue;
                        sqlWheres.Add(item);
                    }
                }
            }
            catch (Exception ex) 
            {
                LogHelper.Log.Print.Error(ex);
            }
            return sqlWheres;
        }

        /// <summary>
        /// 设置表格的筛选条件
        /// </summary>
        private static SqlWhere setHeaderSql(MHeaderSearchItem t, EDataType type)
        {
            // The returned wrapper is a Base/And condition whose only child is tWhere; if building
            // fails partway, the wrapper is still returned without that child attached.
            var sqlWhere = new SqlWhere
            {
                Connection = ESqlConnectionSign.And,
                Search = ESqlSearchSign.Base
            };
            try
            {
                var tWhere = new SqlWhere();
                tWhere.Connection = ESqlConnectionSign.And;
                // Null signals "no condition" to GetHeaderSql. A null ValueList throws instead,
                // which is logged, and the bare wrapper is returned.
                if (t.ValueList.Count == 0)
                {
                    return null;
                }
                // With several values, Equal becomes In and NotEqual becomes NotIn, and the whole
                // list becomes the value; for example, Equal with A and B gives In over [A, B].
                if (t.ValueList.Count > 1)
                {
                    tWhere.ColumnName = t.SearchName;
                    tWhere.TableName = t.TableName;
                    tWhere.Search = t.SearchSign;

                    switch (t.SearchSign)
                    {
                        case ESqlSearchSign.Equal:
                            tWhere.Search = ESqlSearchSign.In;
                            break;
                        case ESqlSearchSign.NotEqual:
                            tWhere.Search = ESqlSearchSign.NotIn;
                            break;
                        default:
                            break;
                    }

                    // The three rewrites below run in sequence, each replacing tWhere.Wheres, so a
                    // later match overrides an earlier one. The range rewrites read only the first
                    // two values.
                    tWhere.Value = t.ValueList.ToArray();
                    //数值范围特殊处理
                    if (t.SearchName == EPerformance.DKeyword.ToString() && t.SearchType == EDataType.SQLDate)
                        SetKeywordRangeSql(tWhere, t);
                    //日期范围特殊处理
                    if (t.SearchName == EPerformance.DDisplayDate.ToString())
                        SetDateRangeSql(tWhere, t);
                    if (t.SearchSign == ESqlSearchSign.Like || t.SearchSign == ESqlSearchSign.NotLike)
                        setMultTextSearch(tWhere, t);
                }
                else
                {
                    // With one value, In becomes Equal and NotIn becomes NotEqual, and the value
                    // itself is used instead of a one-element array.
                    tWhere.ColumnName = t.SearchName;
                    tWhere.TableName = t.TableName;
                    tWhere.Search = t.SearchSign;

                    switch (t.SearchSign)
                    {
                        case ESqlSearchSign.In:
                            tWhere.Search = ESqlSearchSign.Equal;
                            break;
                        case ESqlSearchSign.NotIn:
                            tWhere.Search = ESqlSearchSign.NotEqual;
                            break;
                        default:
                            break;
                    }
                    tWhere.Value = t.ValueList[0];
                    // A single Like or NotLike value also goes through setMultTextSearch and ends
                    // up as one child condition inside a container.
                    if (t.SearchSign == ESqlSearchSign.Like || t.SearchSign == ESqlSearchSign.NotLike)
                        setMultTextSearch(tWhere, t);
                }
                sqlWhere.Wheres = new List<SqlWhere> { tWhere };
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return sqlWhere;
        }

        /// <summary>
        /// Each value is looked for anywhere in the column text (no column stores tab-bounded
        /// values, so tabs around it matched nothing). Contain values are
        /// trimmed; NotContain values are taken as given.
        /// </summary>
        private static void setMultTextSearch(SqlWhere tWhere, MHeaderSearchItem t)
        {
            try
            {
                //重新赋值
                tWhere.Wheres = new List<SqlWhere>();
                // tWhere becomes a pure container: its column and value are blanked and its sign
                // set to Base, so only the children added below carry the match.
                tWhere.ColumnName = "";
                tWhere.Search = ESqlSearchSign.Base;
                tWhere.Connection = ESqlConnectionSign.And;
                tWhere.Value = "";
                //存在一个多关键词匹配问题
                if (t.SearchSign == ESqlSearchSign.Like)
                {
                    // More than 500 values are split into two Or-connected groups. Because index
                    // is incremented before the test against 500, the first group gets values 1 to
                    // 499 and the second gets the rest; 1200 values split as 499 and 701.
                    if (t.ValueList.Count > 500)
                    {
                        var otherTextWhere = new SqlWhere();
                        otherTextWhere.Wheres = new List<SqlWhere>();
                        otherTextWhere.Search = ESqlSearchSign.Base;
                        otherTextWhere.Connection = ESqlConnectionSign.Or;

                        var otherTextWhere2 = new SqlWhere();
                        otherTextWhere2.Wheres = new List<SqlWhere>();
                        otherTextWhere2.Search = ESqlSearchSign.Base;
                        otherTextWhere2.Connection = ESqlConnectionSign.Or;


                        var index = 0;
                        foreach (string value in t.ValueList)
                        {
                            index++;
                            var itemWhere = new SqlWhere
                            {
                                Connection = ESqlConnectionSign.Or,
                                ColumnName = t.SearchName,
                                TableName = t.TableName,
                                Search = ESqlSearchSign.Like,
                                Value = value.Trim(),
                            };
                            if (index < 500)
                            {
                                otherTextWhere.Search = ESqlSearchSign.Base;
                                otherTextWhere.Connection = ESqlConnectionSign.Or;
                                otherTextWhere.Wheres.Add(itemWhere);
                            }
                            else
                            {
                                otherTextWhere2.Search = ESqlSearchSign.Base;
                                otherTextWhere2.Connection = ESqlConnectionSign.Or;
                                otherTextWhere2.Wheres.Add(itemWhere);
                            }
                        }

                        tWhere.Wheres.Add(otherTextWhere);
                        tWhere.Wheres.Add(otherTextWhere2);

                    }
                    else
                    {
                        // Up to and including 500 values, each value becomes a direct Like child
                        // marked Or, so a row matching any one value passes.
                        foreach (string value in t.ValueList)
                        {
                            var itemWhere = new SqlWhere
                            {
                                Connection = ESqlConnectionSign.Or,
                                ColumnName = t.SearchName,
                                TableName = t.TableName,
                                Search = ESqlSearchSign.Like,
                                Value = value.Trim(),
                            };
                            tWhere.Wheres.Add(itemWhere);
                        }
                    }

                }

                //存在一个多关键词匹配问题
                if (t.SearchSign == ESqlSearchSign.NotLike)
                {
                    // NotLike mirrors the Like branch, but the children and groups are marked And,
                    // so a row must avoid every value; the same 499-and-rest split applies above
                    // 500.
                    if (t.ValueList.Count > 500)
                    {
                        var otherTextWhere = new SqlWhere();
                        otherTextWhere.Wheres = new List<SqlWhere>();
                        otherTextWhere.Search = ESqlSearchSign.Base;
                        otherTextWhere.Connection = ESqlConnectionSign.And;

                        var otherTextWhere2 = new SqlWhere();
                        otherTextWhere2.Wheres = new List<SqlWhere>();
                        otherTextWhere2.Search = ESqlSearchSign.Base;
                        otherTextWhere2.Connection = ESqlConnectionSign.And;


                        var index = 0;
                        foreach (string value in t.ValueList)
                        {
                            index++;
                            var itemWhere = new SqlWhere
                            {
                                Connection = ESqlConnectionSign.And,
                                ColumnName = t.SearchName,
                                TableName = t.TableName,
                                Search = ESqlSearchSign.NotLike,
                                Value = value,
                            };
                            if (index < 500)
                            {
                                otherTextWhere.Search = ESqlSearchSign.Base;
                                otherTextWhere.Connection = ESqlConnectionSign.And;
                                otherTextWhere.Wheres.Add(itemWhere);
                            }
                            else
                            {
                                otherTextWhere2.Search = ESqlSearchSign.Base;
                                otherTextWhere2.Connection = ESqlConnectionSign.And;
                                otherTextWhere2.Wheres.Add(itemWhere);
                            }
                        }

                        tWhere.Wheres.Add(otherTextWhere);
                        tWhere.Wheres.Add(otherTextWhere2);

                    }
                    else
                    {
                        // Up to 500 NotLike values are added as flat And-connected children of
                        // tWhere.
                        foreach (string value in t.ValueList)
                        {
                            var itemWhere = new SqlWhere
                            {
                                Connection = ESqlConnectionSign.And,
                                ColumnName = t.SearchName,
                                TableName = t.TableName,
                                Search = ESqlSearchSign.NotLike,
                                Value = value,
                            };
                            tWhere.Wheres.Add(itemWhere);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A null entry in ValueList makes Trim throw in the Like branch. The error is
                // logged, and tWhere keeps its blanked fields plus any children added before the
                // failure.
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// 特殊处理数值范围
        /// </summary>
        private static void SetKeywordRangeSql(SqlWhere tWhere, MHeaderSearchItem t)
        {
            try
            {
                var rangeWhere = new SqlWhere();
                rangeWhere.Connection = ESqlConnectionSign.And;
                rangeWhere.ColumnName = "";
                rangeWhere.TableName = "";
                rangeWhere.Search = ESqlSearchSign.Between;
                var rangeValues = new List<object>();
                // Both bounds are parsed as doubles and ordered so the smaller comes first; for
                // example, "10" and "5" give [5, 10].
                var value1 = MyConvert.ToDouble(t.ValueList[0]);
                var value2 = MyConvert.ToDouble(t.ValueList[1]);
                if (value1 <= value2)
                {
                    rangeValues.Add(value1);
                    rangeValues.Add(value2);
                }
                else
                {
                    rangeValues.Add(value2);
                    rangeValues.Add(value1);
                }
                rangeWhere.Value = rangeValues.ToArray();

                // The first branch pairs the range with an Equal-0 check on the JW_Keyword table,
                // and both use an empty column name.
                var flagWhere = new SqlWhere
                {
                    Connection = ESqlConnectionSign.And,
                    ColumnName = "",
                    TableName = JW_Keyword.TableName,
                    Search = ESqlSearchSign.Equal,
                    Value = 0
                };
                // firstWhere and secondWhere are both marked Or, so a row passes when either
                // branch holds in full.
                var firstWhere = new SqlWhere
                {
                    Wheres = new List<SqlWhere> { rangeWhere, flagWhere },
                    Connection = ESqlConnectionSign.Or
                };

                // The second branch pairs a NotEqual-0 check with the same range, this time scoped
                // to the JW_Keyword table.
                var otherFlagWhere = new SqlWhere
                {
                    Connection = ESqlConnectionSign.And,
                    ColumnName = "",
                    TableName = JW_Keyword.TableName,
                    Search = ESqlSearchSign.NotEqual,
                    Value = 0
                };
                var otherRangeWhere = new SqlWhere
                {
                    Connection = ESqlConnectionSign.And,
                    ColumnName = "",
                    TableName = JW_Keyword.TableName,
                    Search = ESqlSearchSign.Between,
                    Value = rangeValues.ToArray()
                };
                var secondWhere = new SqlWhere
                {
                    Wheres = new List<SqlWhere> { otherFlagWhere, otherRangeWhere },
                    Connection = ESqlConnectionSign.Or
                };

                // tWhere becomes a Base container holding the two branches. Its ColumnName,
                // TableName and Value are left as setHeaderSql set them.
                tWhere.Connection = ESqlConnectionSign.And;
                tWhere.Search = ESqlSearchSign.Base;
                tWhere.Wheres = new List<SqlWhere> { firstWhere, secondWhere };
            }
            catch (Exception ex)
            {
                // A failure leaves tWhere as the In/list condition built by setHeaderSql.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 特殊处理日期格式
        /// </summary>
        private static void SetDateRangeSql(SqlWhere tWhere, MHeaderSearchItem t)
        {
            //特殊处理两个日期格式的情况
            try
            {
                // An unparseable value throws; the error is logged, and tWhere keeps the condition
                // that setHeaderSql built.
                var start = Convert.ToDateTime(t.ValueList[0]);
                var end = Convert.ToDateTime(t.ValueList[1]);
                var newValueList = new List<string>();
                // The dates are ordered earlier first and formatted at day precision, so any time
                // of day is dropped. Two equal dates give a range whose bounds are the same day.
                if (DateTime.Compare(start, end) <= 0)
                {
                    var oldStrDate = start.ToString("yyyy-MM-dd");//"2008-12-21
                    var oldEndDate = end.ToString("yyyy-MM-dd");
                    newValueList.Add(oldStrDate);
                    newValueList.Add(oldEndDate);
                }
                else
                {
                    var otherEndDate = end.ToString("yyyy-MM-dd");//"2008-12-21
                    var otherStrDate = start.ToString("yyyy-MM-dd");
                    newValueList.Add(otherEndDate);
                    newValueList.Add(otherStrDate);
                }
                // A Between over the original column and table replaces the In/list condition; the
                // bounds are passed as the formatted strings, not as DateTime values.
                var rangeWhere = new SqlWhere
                {
                    Connection = ESqlConnectionSign.And,
                    ColumnName = t.SearchName,
                    TableName = t.TableName,
                    Search = ESqlSearchSign.Between,
                    Value = newValueList.ToArray()
                };
                tWhere.Wheres = new List<SqlWhere> { rangeWhere };
                // The outer tWhere is turned into a Base/And container so only the range child
                // carries the match.
                tWhere.Connection = ESqlConnectionSign.And;
                tWhere.Search = ESqlSearchSign.Base;

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion
    }
}

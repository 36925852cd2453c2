/*
 * Decides whether two grid settings match, one part at a time: the data set key, the report date
 * filter, the sort rules and the search rules. Each public static method takes the new and the old
 * value and returns true only when it treats them as the same. Any exception is caught, logged
 * through LogHelper and answered with false. CompareSqlWhere walks nested search trees recursively
 * and compares array values after sorting copies, using the GetValueFlag overloads to build a
 * sampled summary string of each sorted list. Where_Sort reorders a search tree in place by column
 * name, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Editor.Domain.Common;
using Editor.Domain.Common.Report;
using Editor.Domain.SQL.Model;

namespace Editor.Application.CustomControls.CustomDataGrid
{
  /// <summary>
  /// Holds only static comparers, so nothing needs to be constructed and the methods can be called
  /// in any order.
  /// </summary>
  public   class DataGridCompare
  {
        /// <summary>
        /// 比较是否是同一个数据集
        /// </summary>
        public static bool CompareDBKey(DBKey xDBKey, DBKey yDBKey)
        { 
            // Stays false unless one of the two checks below matches, so a null key paired with a
            // non-null key is never the same data set.
            bool isRet = false;
            try
            {
                //没有数据，视为同一个数据集即true
                if (xDBKey == null && yDBKey == null)
                {
                    isRet = true;
                }

                //数据集Key相同
                if (xDBKey != null && yDBKey != null && xDBKey.ToString() == yDBKey.ToString())
                {
                    isRet = true;
                }

            }
            catch (Exception ex)
            {
                // An exception from ToString leaves the result false.
                LogHelper.Log.Print.Error(ex);
            }

            return isRet;
        }


        /// <summary>
        /// Two report filters are equal when neither shows a report, whatever their dates;
        /// otherwise both start and end must fall on the same calendar day. Null filters throw at
        /// the first property read, which lands in the catch and yields false.
        /// </summary>
        public static bool CompareReportFilter(GridReportFilter xReportFilter, GridReportFilter yReportFilter)
        {
            bool isRet = false;

            try
            {
                // When only one of the two shows a report, the else branch still compares dates,
                // so IsShowReport differing alone does not make the filters unequal.
                if (!xReportFilter.IsShowReport && !yReportFilter.IsShowReport)
                {
                    isRet = true;
                }
                else
                {
                    // Only the Date part is compared, so a start of 09:00 and one of 17:30 on the
                    // same day match.
                    if (xReportFilter.StartDate.Date == yReportFilter.StartDate.Date
                        && xReportFilter.EndDate.Date == yReportFilter.EndDate.Date)
                    {
                        isRet = true;
                    }
                    else
                    {
                        isRet = false;
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            return isRet;
        }

        /// <summary>
        /// 比较排序规则（新设置的和老配置）是否一样
        /// </summary>
        public static bool CompareSqlSort(List<SqlSort> xSqlSorts, List<SqlSort> ySqlSorts)
        {
            // Order matters here: lists are compared position by position, so [A asc, B desc] and
            // [B desc, A asc] differ. A null list and an empty list are not equal here, because
            // the null check needs both to be null.
            bool isRet = false;

            try
            {
                if (xSqlSorts == null && ySqlSorts == null)
                {
                    isRet = true;
                }
                else if (xSqlSorts != null && ySqlSorts != null && xSqlSorts.Count == ySqlSorts.Count)
                {
                    bool isEqual = true;
                    for (int i = 0; i < xSqlSorts.Count; i++)
                    {
                        SqlSort xSqlsort = xSqlSorts[i];
                        SqlSort ySqlsort = ySqlSorts[i];

                        // Each pair must agree on ColumnName, TableName and Order, and the first
                        // mismatch stops the loop.
                        if (xSqlsort.ColumnName != ySqlsort.ColumnName)
                        {
                            isEqual = false;
                            break;
                        }

                        if (xSqlsort.TableName != ySqlsort.TableName)
                        {
                            isEqual = false;
                            break;
                        }

                        if (xSqlsort.Order != ySqlsort.Order)
                        {
                            isEqual = false;
                            break;
                        }
                    }
                    // Two empty lists skip the loop and stay equal.
                    isRet = isEqual;
                }


            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return isRet;
        }

        /// <summary>
        /// 比较搜索规则（新设置的和老配置）是否一样
        /// </summary>
        public static bool CompareSqlWhere(List<SqlWhere> xSqlWheres, List<SqlWhere> ySqlWheres)
        {
            // A null list and an empty list count as equal: the guard only rejects null against a
            // non-empty list, and if either side is null the loop is skipped and true is returned.
            try
            {
                if ((xSqlWheres == null && ySqlWheres != null && ySqlWheres.Count > 0)
                    || (xSqlWheres != null && xSqlWheres.Count > 0 && ySqlWheres == null))
                {
                    return false;
                }

                if (xSqlWheres != null && ySqlWheres != null)
                {

                    /*
                     1) 对应属性完全相等
                     2） 数组，值的对比之前，先排序， 再开始比较
                     3)  对象会递归调用
                     */
                    int xcount = xSqlWheres.Count;
                    // Entries are matched by position, so the conditions must appear in the same
                    // order on both sides; only the contents of array values are
                    // order-insensitive.
                    if (xcount != ySqlWheres.Count)
                    {
                        return false;
                    }
                    for (int i = 0; i < xcount; i++)
                    {
                        // Each scalar property must match by !=, and any difference ends the
                        // comparison with false.
                        if (xSqlWheres[i].ColumnName != ySqlWheres[i].ColumnName) { return false; }
                        if (xSqlWheres[i].Connection != ySqlWheres[i].Connection) { return false; }
                        if (xSqlWheres[i].Search != ySqlWheres[i].Search) { return false; }
                        if (xSqlWheres[i].TableName != ySqlWheres[i].TableName) { return false; }
                        if (xSqlWheres[i].Tag != ySqlWheres[i].Tag) { return false; }
                        if (xSqlWheres[i].ValueIsColumn != ySqlWheres[i].ValueIsColumn) { return false; }
                        if (xSqlWheres[i].ColumnName != ySqlWheres[i].ColumnName) { return false; }
                        if (xSqlWheres[i].Connection != ySqlWheres[i].Connection) { return false; }
                        if (xSqlWheres[i].Search != ySqlWheres[i].Search) { return false; }

                        // Values are checked here only when both are non-null; the case where
                        // exactly one is null is handled after this block.
                        if (xSqlWheres[i].Value != null && ySqlWheres[i].Value != null)
                        {
                            // Types are matched by their short Name, so a double[] on one side and
                            // an int[] on the other are unequal even when the numbers coincide.
                            if (xSqlWheres[i].Value.GetType().Name != ySqlWheres[i].Value.GetType().Name)
                            {
                                return false;
                            }

                            // Array values are compared without regard to order: sorted copies are
                            // made, so {3, 1, 2} and {1, 2, 3} match while the stored arrays stay
                            // untouched. Both the sampled flag string and a full SequenceEqual
                            // must agree.
                            if (xSqlWheres[i].Value.GetType() == typeof(double[]))
                            {
                                var a = (xSqlWheres[i].Value as double[]).ToList();
                                a.Sort();
                                var b = (ySqlWheres[i].Value as double[]).ToList();
                                b.Sort();

                                if (a.Count != b.Count)
                                {
                                    return false;
                                }

                                // For empty arrays GetValueFlag throws internally, logs the error
                                // and returns an empty string on both sides, so two empty arrays
                                // still compare equal through SequenceEqual.
                                string strA = GetValueFlag(a);
                                string strB = GetValueFlag(b);

                                if (strA != strB || !a.SequenceEqual(b))
                                {
                                    return false;
                                }

                            }
                            else if (xSqlWheres[i].Value.GetType() == typeof(int[]))
                            {
                                // Same sorted comparison as the double[] branch, applied to int[]
                                // values.
                                var a = (xSqlWheres[i].Value as int[]).ToList();
                                a.Sort();
                                var b = (ySqlWheres[i].Value as int[]).ToList();
                                b.Sort();
                                if (a.Count != b.Count)
                                {
                                    return false;
                                }

                                string strA = GetValueFlag(a);
                                string strB = GetValueFlag(b);
                                if (strA != strB || !a.SequenceEqual(b))
                                {
                                    return false;
                                }

                            }
                            else if (xSqlWheres[i].Value.GetType() == typeof(long[]))
                            {
                                // Same sorted comparison, applied to long[] values.
                                var a = (xSqlWheres[i].Value as long[]).ToList();
                                a.Sort();
                                var b = (ySqlWheres[i].Value as long[]).ToList();
                                b.Sort();
                                if (a.Count != b.Count)
                                {
                                    return false;
                                }

                                string strA = GetValueFlag(a);
                                string strB = GetValueFlag(b);
                                if (strA != strB || !a.SequenceEqual(b))
                                {
                                    return false;
                                }

                            }
                            else if (xSqlWheres[i].Value.GetType() == typeof(string[]))
                            {
                                // List.Sort on strings uses the default comparer, which is
                                // culture-sensitive, so {"b", "a"} and {"a", "b"} match.
                                var a = (xSqlWheres[i].Value as string[]).ToList();
                                a.Sort();
                                var b = (ySqlWheres[i].Value as string[]).ToList();
                                b.Sort();
                                if (a.Count != b.Count)
                                {
                                    return false;
                                }

                                string strA = GetValueFlag(a);
                                string strB = GetValueFlag(b);
                                if (strA != strB || !a.SequenceEqual(b))
                                {
                                    return false;
                                }

                            }
                            else
                            {
                                // Any other value falls back to its type's Equals: a boxed int 5
                                // equals another boxed 5, while reference types without an Equals
                                // override match only when they are the same instance.
                                if (!xSqlWheres[i].Value.Equals(ySqlWheres[i].Value))
                                {
                                    return false;
                                }
                            }

                        }

                        // Exactly one null value makes the entries unequal; both null passes.
                        if (xSqlWheres[i].Value != null || ySqlWheres[i].Value != null)
                        {
                            if (xSqlWheres[i].Value == null || ySqlWheres[i].Value == null)
                            {
                                return false;
                            }
                        }

                        // Recursing into the nested conditions applies the same rules at every
                        // depth, including null being equal to empty.
                        if (!CompareSqlWhere(xSqlWheres[i].Wheres, ySqlWheres[i].Wheres))
                        {
                            return false;
                        }
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Any exception inside the comparison is logged and treated as unequal.
                return false;
            }
        }

        /// <summary>
        /// 递归，将List<SqlWhere>中的搜索字段进行排序，便于显示
        /// </summary>
        /// <param name="aSqlWheres"></param>
        private static void Where_Sort(List<SqlWhere> aSqlWheres)
        {
            // Null or empty lists are left alone; otherwise the list is sorted in place, which
            // changes the caller's list.
            if (aSqlWheres != null && aSqlWheres.Count > 0)
            {
                aSqlWheres.Sort((x, y) =>
                {
                    #region 排序判断
                    // When either name is null, a non-empty x goes first and anything else goes
                    // after, so null names sink below named entries. Two non-null names use
                    // string.CompareTo, which is culture-sensitive, so "" sorts before "a".
                    if (x.ColumnName == null || y.ColumnName == null)
                    {
                        if (!string.IsNullOrEmpty(x.ColumnName))
                        {
                            return -1;
                        }
                        return 1;
                    }
                    return x.ColumnName.CompareTo(y.ColumnName);
                    #endregion
                });

                // After this level is sorted, each child list is sorted by the same rule, so the
                // whole tree ends up ordered level by level.
                foreach (SqlWhere where in aSqlWheres)
                {
                    if (where.Wheres != null)
                    {
                        Where_Sort(where.Wheres);
                    }
                }
            }
        }

        /// <summary>
        /// 返回搜索结果的标识
        /// </summary>
        /// <param name="aValues">原有值</param>
        private static string GetValueFlag(List<string> aValues)
        {
            // The four GetValueFlag overloads are identical apart from element type. Each builds a
            // short fingerprint of a list from its count plus sampled items: lists of one or two
            // give every item, and longer lists give the first item, two inner samples and the
            // last item.
            string strRet = "";
            try
            {
                int iLength = aValues.Count;
                switch (iLength)
                {
                    case 1:
                        strRet = iLength + ",第1个:" + aValues[0];
                        break;
                    case 2:
                        strRet = iLength + ",第1个:" + aValues[0] + ",第2个:" + aValues[1];
                        break;
                    default:
                        // For 10 items: half = 5, iSecond = 5 / 2 = 2, iThird = 5 + (10 - 5) / 2 -
                        // 1 = 6, giving "10,第1个:v0,第2个:v2,第6个:v6,最后:v9". The labels print the raw
                        // index, not a 1-based position.
                        int half = iLength / 2;
                        /*
                        求半中的再中间, 取第1个数
                        half = (iLength-half)/2 + half -1,
                        简化为 half += (iLength-half)/2 - 1;
                        */
                        int iSecond = half / 2;
                        int iThird = half + (iLength - half) / 2 - 1;
                        //超出数组范围就先取边界值
                        if (iSecond <= 0)
                        {
                            // For 3 items half = 1 and iSecond = 0, so the first item appears
                            // twice in the result.
                            iSecond = 0;
                        }
                        if (iThird <= 0)
                        {
                            // For an empty list half = 0 and iThird starts at 0 + 0 - 1 = -1,
                            // which is raised to 0 here.
                            iThird = 0;
                        }
                        if (iThird >= iLength)
                        {
                            iThird = iLength;
                        }

                        strRet = iLength + ",第1个:" + aValues[0] + ",第" + iSecond + "个:" + aValues[iSecond] + ",第" + iThird + "个:" + aValues[iThird] + ",最后:" + aValues[iLength - 1];
                        break;
                }
            }
            catch (Exception ex)
            {
                // An empty list reaches the default branch, where aValues[0] throws; the error is
                // logged and the empty string is returned.
                LogHelper.Log.Print.Error(ex);
            }
            return strRet;
        }

        /// <summary>
        /// 返回搜索结果的标识
        /// </summary>
        /// <param name="aValues">原有值</param>
        private static string GetValueFlag(List<long> aValues)
        {
            // Same sampling as the List<string> overload, applied to long values.
            string strRet = "";
            try
            {
                int iLength = aValues.Count;
                switch (iLength)
                {
                    case 1:
                        strRet = iLength + ",第1个:" + aValues[0];
                        break;
                    case 2:
                        strRet = iLength + ",第1个:" + aValues[0] + ",第2个:" + aValues[1];
                        break;
                    default:
                        int half = iLength / 2;
                        /*
                        求半中的再中间, 取第1个数
                        half = (iLength-half)/2 + half -1,
                        简化为 half += (iLength-half)/2 - 1;
                        */
                        int iSecond = half / 2;
                        // For 4 items: half = 2, iSecond = 1, iThird = 2 + 1 - 1 = 2, so indices
                        // 0, 1, 2 and 3 are all listed.
                        int iThird = half + (iLength - half) / 2 - 1;
                        //超出数组范围就先取边界值
                        if (iSecond <= 0)
                        {
                            iSecond = 0;
                        }
                        if (iThird <= 0)
                        {
                            iThird = 0;
                        }
                        if (iThird >= iLength)
                        {
                            iThird = iLength;
                        }

                        strRet = iLength + ",第1个:" + aValues[0] + ",第" + iSecond + "个:" + aValues[iSecond] + ",第" + iThird + "个:" + aValues[iThird] + ",最后:" + aValues[iLength - 1];
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return strRet;
        }

        /// <summary>
        /// 返回搜索结果的标识
        /// </summary>
        /// <param name="aValues">原有值</param>
        private static string GetValueFlag(List<int> aValues)
        {
            // Same sampling as the List<string> overload, applied to int values.
            string strRet = "";
            try
            {
                int iLength = aValues.Count;
                switch (iLength)
                {
                    case 1:
                        strRet = iLength + ",第1个:" + aValues[0];
                        break;
                    case 2:
                        strRet = iLength + ",第1个:" + aValues[0] + ",第2个:" + aValues[1];
                        break;
                    default:
                        int half = iLength / 2;
                        /*
                        求半中的再中间, 取第1个数
                        half = (iLength-half)/2 + half -1,
                        简化为 half += (iLength-half)/2 - 1;
                        */
                        int iSecond = half / 2;
                        // For 5 items: half = 2, iSecond = 1, iThird = 2 + 3 / 2 - 1 = 2, so index
                        // 3 is the only one not shown.
                        int iThird = half + (iLength - half) / 2 - 1;
                        //超出数组范围就先取边界值
                        if (iSecond <= 0)
                        {
                            iSecond = 0;
                        }
                        if (iThird <= 0)
                        {
                            iThird = 0;
                        }
                        if (iThird >= iLength)
                        {
                            iThird = iLength;
                        }

                        strRet = iLength + ",第1个:" + aValues[0] + ",第" + iSecond + "个:" + aValues[iSecond] + ",第" + iThird + "个:" + aValues[iThird] + ",最后:" + aValues[iLength - 1];
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return strRet;
        }


        /// <summary>
        /// 返回搜索结果的标识
        /// </summary>
        /// <param name="aValues">原有值</param>
        private static string GetValueFlag(List<double> aValues)
        {
            // Same sampling for double values; the caller still runs SequenceEqual, so this string
            // is not the only check.
            string strRet = "";
            try
            {
                int iLength = aValues.Count;
                switch (iLength)
                {
                    case 1:
                        strRet = iLength + ",第1个:" + aValues[0];
                        break;
                    case 2:
                        strRet = iLength + ",第1个:" + aValues[0] + ",第2个:" + aValues[1];
                        break;
                    default:
                        int half = iLength / 2;
                        /*
                        求半中的再中间, 取第1个数
                        half = (iLength-half)/2 + half -1,
                        简化为 half += (iLength-half)/2 - 1;
                        */
                        int iSecond = half / 2;
                        // For 7 items: half = 3, iSecond = 1, iThird = 3 + 4 / 2 - 1 = 4, giving
                        // samples at indices 0, 1, 4 and 6.
                        int iThird = half + (iLength - half) / 2 - 1;
                        //超出数组范围就先取边界值
                        if (iSecond <= 0)
                        {
                            iSecond = 0;
                        }
                        if (iThird <= 0)
                        {
                            iThird = 0;
                        }
                        if (iThird >= iLength)
                        {
                            iThird = iLength;
                        }

                        strRet = iLength + ",第1个:" + aValues[0] + ",第" + iSecond + "个:" + aValues[iSecond] + ",第" + iThird + "个:" + aValues[iThird] + ",最后:" + aValues[iLength - 1];
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return strRet;
        }
    }
}

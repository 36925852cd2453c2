/*
 * Turns stored search settings into nested SqlWhere condition trees. GetAlwaySqlWhereList reads
 * the selection in SelecedMadSearch, and GetLateSqlWhereList reads the one in
 * Search.AdvancedSearchTool.CustomTemplateTemporaryPanel; both look it up by data type. Each
 * copies every search item, may blank the copy's table name, passes it to GetSqlWhereByItem and
 * keeps the non-null results. The two GetInSearch overloads expand an In or NotIn value list into
 * one child condition per value, nested under the SqlWhere passed by ref. Lists of more than 500
 * values are split into two sub-groups.
 */
using Editor.BLL;
using Editor.Domain.Common.Filter;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Editor.Application.Manager
{
    public partial class FilterManager
    {
        #region <搜索条件>
        #region 搜索条件生成
        /// <summary>
        /// Rebuilds sqlWhere as an And-connected container and fills it with one child per value in
        /// item.ValueList. For In the children are Or-connected, and for NotIn they are
        /// And-connected. Any other sign leaves the container with no children, a blank column and
        /// a blank value.
        /// </summary>
        private static void GetInSearch(ref SqlWhere sqlWhere, Editor.Domain.Common.Filter.MSearchItem item)
        {

            // Assigning a new Wheres list discards any children the caller's object already held,
            // so the container always starts empty.
            sqlWhere.Wheres = new List<SqlWhere>();
            sqlWhere.ColumnName = "";
            sqlWhere.Search = ESqlSearchSign.Equal;
            sqlWhere.Connection = ESqlConnectionSign.And;
            sqlWhere.Value = "";


            if (item.Sign == ESqlSearchSign.In)
            {
                // With more than 500 values the children are not added directly. They go into two
                // Or-connected groups nested under the container.
                if (item.ValueList.Count > 500) { 
                    SqlWhere sqlWhereItems1 = new SqlWhere();
                    sqlWhereItems1.Wheres = new List<SqlWhere>();
                    sqlWhereItems1.Search = ESqlSearchSign.Equal;
                    sqlWhereItems1.Connection = ESqlConnectionSign.Or;

                    SqlWhere sqlWhereItems2 = new SqlWhere();
                    sqlWhereItems2.Wheres = new List<SqlWhere>();
                    sqlWhereItems2.Search = ESqlSearchSign.Equal;
                    sqlWhereItems2.Connection = ESqlConnectionSign.Or;

                    // count is 1-based after the increment, so values 1 to 499 go to the first
                    // group and value 500 onward to the second. With 501 values the first group
                    // gets 499 children and the second gets 2.
                    int count = 0;
                    foreach (var whereStr in item.ValueList)
                    {
                        count++;
                        SqlWhere itemSqlWhere = new SqlWhere();
                        itemSqlWhere.Connection = ESqlConnectionSign.Or;
                        itemSqlWhere.ColumnName = item.ColumnName;
                        itemSqlWhere.Search = ESqlSearchSign.In;
                        // Each value is trimmed and wrapped in double quotes before being stored
                        // on the child.
                        itemSqlWhere.Value = "\"" + whereStr.Trim() + "\"";

                        if (count < 500)
                        {
                            sqlWhereItems1.Search = ESqlSearchSign.Equal;
                            // In this branch the group takes the table name from item.TableName on
                            // every pass, and the children carry no table name of their own.
                            sqlWhereItems1.TableName = item.TableName.ToString();
                            sqlWhereItems1.Connection = ESqlConnectionSign.Or;
                            sqlWhereItems1.Wheres.Add(itemSqlWhere);
                        }
                        else
                        {
                            sqlWhereItems2.Search = ESqlSearchSign.Equal;
                            sqlWhereItems2.Connection = ESqlConnectionSign.Or;
                            sqlWhereItems2.TableName = item.TableName.ToString();
                            sqlWhereItems2.Wheres.Add(itemSqlWhere);
                        }
                    }
                    // The two groups become the container's only children, in first-then-second
                    // order.
                    sqlWhere.Wheres.Add(sqlWhereItems1);
                    sqlWhere.Wheres.Add(sqlWhereItems2);
                }
                else { 
                    // With 500 or fewer values each child goes straight into the container and
                    // carries the table name itself.
                    foreach (var whereStr in item.ValueList)
                    {

                        SqlWhere itemSqlWhere = new SqlWhere();
                        itemSqlWhere.Connection = ESqlConnectionSign.Or;
                        itemSqlWhere.ColumnName = item.ColumnName;
                        itemSqlWhere.TableName = item.TableName.ToString();
                        itemSqlWhere.Search = ESqlSearchSign.In;
                        itemSqlWhere.Value = "\"" + whereStr.Trim() + "\"";
                        sqlWhere.Wheres.Add(itemSqlWhere);
                    }
                }
            }
            // NotIn mirrors the In path but uses And connections and the NotIn sign on each child.
            // Values are quoted as given, without trimming.
            if (item.Sign == ESqlSearchSign.NotIn)
            {
                if (item.ValueList.Count > 500)
                {
                    SqlWhere sqlWhereItems1 = new SqlWhere();
                    sqlWhereItems1.Wheres = new List<SqlWhere>();
                    sqlWhereItems1.Search = ESqlSearchSign.Equal;
                    sqlWhereItems1.Connection = ESqlConnectionSign.And;

                    SqlWhere sqlWhereItems2 = new SqlWhere();
                    sqlWhereItems2.Wheres = new List<SqlWhere>();
                    sqlWhereItems2.Search = ESqlSearchSign.Equal;
                    sqlWhereItems2.Connection = ESqlConnectionSign.And;

                    int count = 0;

                    // The split point is the same as in the In branch: the first 499 values fill
                    // sqlWhereItems1 and the rest fill sqlWhereItems2.
                    foreach (var whereStr in item.ValueList)
                    {
                        count++;
                        SqlWhere itemSqlWhere = new SqlWhere();
                        itemSqlWhere.Connection = ESqlConnectionSign.And;
                        itemSqlWhere.ColumnName = item.ColumnName;
                        itemSqlWhere.Search = ESqlSearchSign.NotIn;
                        itemSqlWhere.Value = "\"" + whereStr + "\"";
                        if (count < 500)
                        {
                            sqlWhereItems1.Search = ESqlSearchSign.Equal;
                            sqlWhereItems1.Connection = ESqlConnectionSign.And;
                            sqlWhereItems1.Wheres.Add(itemSqlWhere);
                        }
                        else
                        {
                            sqlWhereItems2.Search = ESqlSearchSign.Equal;
                            sqlWhereItems2.Connection = ESqlConnectionSign.And;
                            sqlWhereItems2.Wheres.Add(itemSqlWhere);
                        }

                    }
                    sqlWhere.Wheres.Add(sqlWhereItems1);
                    sqlWhere.Wheres.Add(sqlWhereItems2);
                }
                else { 
                    // At or below 500 values, each NotIn child is added directly with the item's
                    // table name.
                    foreach (var whereStr in item.ValueList)
                    {

                        SqlWhere itemSqlWhere = new SqlWhere();
                        itemSqlWhere.Connection = ESqlConnectionSign.And;
                        itemSqlWhere.ColumnName = item.ColumnName;
                        itemSqlWhere.TableName = item.TableName;
                        itemSqlWhere.Search = ESqlSearchSign.NotIn;
                        itemSqlWhere.Value = "\"" + whereStr + "\"";
                        sqlWhere.Wheres.Add(itemSqlWhere);
                    }
                }
            }




        }


        /// <summary>
        /// Builds one Or-connected group per entry in columnName under an And-connected container,
        /// each group holding one In child per value. For columns {A, B} and values {x, y}, the
        /// container gets a group for A with children x and y, then a group for B with the same two
        /// values.
        /// </summary>
        private static void GetInSearch(ref SqlWhere sqlWhere, string tableName, string[] columnName, List<string> ValueList)
        {
            // Any exception is logged and swallowed. sqlWhere then keeps whatever column groups
            // were added before the failure, and the caller gets no other signal.
            try
            {

                sqlWhere.Wheres = new List<SqlWhere>();
                // The outer container is And-connected, while each column group created below is
                // Or-connected.
                sqlWhere.Search = ESqlSearchSign.Equal;
                sqlWhere.Connection = ESqlConnectionSign.And;
                foreach (var columnNameString in columnName)
                {
                    SqlWhere sqlWhereItems = new SqlWhere();
                    sqlWhereItems.Wheres = new List<SqlWhere>();
                    sqlWhereItems.Search = ESqlSearchSign.Equal;
                    sqlWhereItems.Connection = ESqlConnectionSign.Or;
                    // Lists of more than 500 values get the same two-way split as the single-item
                    // overload, nested one level deeper under the column group.
                    if (ValueList.Count > 500)
                    {
                        SqlWhere sqlWhereItems1 = new SqlWhere();
                        sqlWhereItems1.Wheres = new List<SqlWhere>();
                        sqlWhereItems1.Search = ESqlSearchSign.Equal;
                        sqlWhereItems1.Connection = ESqlConnectionSign.Or;

                        SqlWhere sqlWhereItems2 = new SqlWhere();
                        sqlWhereItems2.Wheres = new List<SqlWhere>();
                        sqlWhereItems2.Search = ESqlSearchSign.Equal;
                        sqlWhereItems2.Connection = ESqlConnectionSign.Or;

                        int count = 0;

                        foreach (var whereStr in ValueList)
                        {
                            count++;
                            SqlWhere itemSqlWhere = new SqlWhere();
                            itemSqlWhere.Connection = ESqlConnectionSign.Or;
                            itemSqlWhere.ColumnName = columnNameString;
                            itemSqlWhere.TableName = tableName;
                            itemSqlWhere.Search = ESqlSearchSign.In;
                            itemSqlWhere.Value = "\"" + whereStr.Trim() + "\"";

                            // Values 1 to 499 fill the first sub-group and the remainder fills the
                            // second. Every child here carries the table name.
                            if (count < 500)
                            {
                                sqlWhereItems1.Search = ESqlSearchSign.Equal;
                                sqlWhereItems1.Connection = ESqlConnectionSign.Or;
                                sqlWhereItems1.Wheres.Add(itemSqlWhere);
                            }
                            else
                            {
                                sqlWhereItems2.Search = ESqlSearchSign.Equal;
                                sqlWhereItems2.Connection = ESqlConnectionSign.Or;
                                sqlWhereItems2.Wheres.Add(itemSqlWhere);
                            }

                        }

                        sqlWhereItems.Wheres.Add(sqlWhereItems1);
                        sqlWhereItems.Wheres.Add(sqlWhereItems2);
                    }
                    else
                    {
                        foreach (var whereStr in ValueList)
                        {
                            SqlWhere itemSqlWhere = new SqlWhere();
                            itemSqlWhere.Connection = ESqlConnectionSign.Or;
                            itemSqlWhere.ColumnName = columnNameString;
                            itemSqlWhere.TableName = tableName;
                            itemSqlWhere.Search = ESqlSearchSign.In;
                            itemSqlWhere.Value = "\"" + whereStr.Trim() + "\"";
                            sqlWhereItems.Wheres.Add(itemSqlWhere);
                        }
                    }
                    // Each column group is added only after all its values are placed, so the
                    // container's children follow the order of columnName.
                    sqlWhere.Wheres.Add(sqlWhereItems);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }





        /// <summary>
        /// 搜索立即生效
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static List<SqlWhere> GetAlwaySqlWhereList(Editor.Domain.CommEnum.EDataType dt)
        {
            // Returns one SqlWhere for each search item that GetSqlWhereByItem turns into a
            // non-null condition. An empty list means no usable stored search for this data type.
            List<SqlWhere> rnbSqlWhereList = new List<SqlWhere>();
            SqlWhere rnbSqlWhere = new SqlWhere();
            Editor.Domain.Common.Filter.MAdSearch madSearch = new Editor.Domain.Common.Filter.MAdSearch();
            // When dt has no entry, TryGetValue sets madSearch to its default and replaces the
            // fresh instance above. The null check below covers that case.
            SelecedMadSearch.TryGetValue(dt, out madSearch);



            rnbSqlWhere.Wheres = new List<SqlWhere>();
            rnbSqlWhere.Connection = ESqlConnectionSign.And;
            if (madSearch == null || madSearch.SearchsItems == null || madSearch.SearchsItems.Count == 0)
            {
                return rnbSqlWhereList;
            }
            foreach (Editor.Domain.Common.Filter.MSearchItem item in madSearch.SearchsItems)
            {
                // The item is copied field by field so that blanking TableName below leaves the
                // stored search item unchanged. ValueList and TextList are assigned by reference
                // and still shared with the original.
                Editor.Domain.Common.Filter.MSearchItem itemnext = new Editor.Domain.Common.Filter.MSearchItem();
                itemnext.ColumnEnum = item.ColumnEnum;
                itemnext.ColumnName = item.ColumnName;
                itemnext.Sign = item.Sign;
                itemnext.TableName = item.TableName;
                itemnext.TextList = item.TextList;
                itemnext.ValueList = item.ValueList;
                itemnext.ValueType = item.ValueType;

                // && binds tighter than ||, so AreaId loses its table name only outside the domain
                // and User tables, while AreaConfigId loses it on any table. For example,
                // TableName "User" with ColumnName "AreaConfigId" is still cleared.
                if (itemnext.TableName != "domain" && itemnext.TableName != "User" && itemnext.ColumnName == "AreaId" || itemnext.ColumnName == "AreaConfigId")
                {
                    itemnext.TableName = "";
                }


                // Null results are dropped, so the returned list can be shorter than SearchsItems.
                rnbSqlWhere = GetSqlWhereByItem(itemnext, dt);
                if (rnbSqlWhere != null)
                {
                    rnbSqlWhereList.Add(rnbSqlWhere);
                }
            }


            return rnbSqlWhereList;
        }


        /// <summary>
        /// 搜索稍后生效
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static List<SqlWhere> GetLateSqlWhereList(Editor.Domain.CommEnum.EDataType dt)
        {
            List<SqlWhere> rnbSqlWhereList = new List<SqlWhere>();
            SqlWhere rnbSqlWhere = new SqlWhere();
            Editor.Domain.Common.Filter.MAdSearch madSearch = new Editor.Domain.Common.Filter.MAdSearch();

            // This reads the temporary panel selection instead of SelecedMadSearch, and returns an
            // empty list as soon as dt has no entry there.
            if (!Search.AdvancedSearchTool.CustomTemplateTemporaryPanel.TryGetValue(dt, out madSearch))
            {
                return rnbSqlWhereList;
            }


            rnbSqlWhere.Wheres = new List<SqlWhere>();
            rnbSqlWhere.Connection = ESqlConnectionSign.And;
            if (madSearch.SearchsItems == null || madSearch.SearchsItems.Count == 0)
            {
                return rnbSqlWhereList;
            }
            foreach (Editor.Domain.Common.Filter.MSearchItem item in madSearch.SearchsItems)
            {
                // The copy keeps the panel's stored item untouched when its table name is cleared,
                // while ValueList and TextList remain shared references.
                Editor.Domain.Common.Filter.MSearchItem itemnext = new Editor.Domain.Common.Filter.MSearchItem();
                itemnext.ColumnEnum = item.ColumnEnum;
                itemnext.ColumnName = item.ColumnName;
                itemnext.Sign = item.Sign;
                itemnext.TableName = item.TableName;
                itemnext.TextList = item.TextList;
                itemnext.ValueList = item.ValueList;
                itemnext.ValueType = item.ValueType;

                // This applies the same table-name rule as the immediate list: AreaConfigId is
                // cleared on every table, AreaId only outside domain and User.
                if (itemnext.TableName != "domain" && itemnext.TableName != "User" && itemnext.ColumnName == "AreaId" || itemnext.ColumnName == "AreaConfigId")
                {
                    itemnext.TableName = "";
                }


                // Results are collected in the order of SearchsItems, and any item that yields
                // null is skipped.
                rnbSqlWhere = GetSqlWhereByItem(itemnext, dt);
                if (rnbSqlWhere != null)
                {
                    rnbSqlWhereList.Add(rnbSqlWhere);
                }
            }


            return rnbSqlWhereList;
        }
        #endregion
        #endregion

    }
}

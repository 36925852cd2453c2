/*
 * Declares the data-access contract for JW_SeniorAndroidMultiRpt rows, built on IBasic. The
 * command methods build a DbCommand on a connection the caller supplies. The clause factories
 * produce the SqlWhere, SqlSort, SqlGroup and SqlColumn values those command methods take, so a
 * query is assembled by calling the factories, collecting their results into lists and passing the
 * lists in. Insert and replace commands take no model here; SetParameter is the member that copies
 * a JW_SeniorAndroidMultiRpt's values onto a command.
 */
#region Using Directives

using System;
using System.Data.Common;
using System.Collections.Generic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;

using Editor.DalInterface.Basic;

#endregion

namespace Editor.DalInterface.EditorDB
{
    ///<summary>
    /// 数据表 jw_seniorandroidmultirpt 的接口
    ///</summary>
    public interface ISeniorAndroidMultiRpt : IBasic
    {
        #region SQL操作命令
        //-----函数命名:GetXXXCommand;
        //-----GetInsertCommand;   //生成插入命令
        //-----GetUpdateCommand;   //生成修改命令
        //-----GetDeleteCommand;   //生成删除命令
        //-----GetSelectCommand;   //生成查询命令

        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// Because aColumns is params, the column names can be listed inline, and a call that gives
        /// no names passes an empty array, not null.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <param name="aConn">当前使用的数据库连接</param>
        /// <param name="aColumn">需要求最大值的字段名</param>
        /// <returns>成功返回当前表中的此字段的最大值,失败返回-1</returns>
        long GetMax(DbConnection aConn, string aColumn);
        #endregion

        #region SQl参数
        //-----函数命名:SetParameter;
        //-----两个重载,包含不包含需要设置参数的列show

        void SetParameter(DbCommand aComm, JW_SeniorAndroidMultiRpt aModel);
        /// <summary>
        /// A call SetParameter(comm, model) with no column names binds to the two-argument
        /// overload, because C# prefers an overload that applies in normal form over one that
        /// applies only by expanding params. This overload is reached only when at least one column
        /// name or an explicit array is given.
        /// </summary>
        void SetParameter(DbCommand aComm, JW_SeniorAndroidMultiRpt aModel, params string[] aColumns);
        #endregion

        #region SQl条件子句
        //-----函数命名:GetWhereXXXX
        //-----GetWhereEqual;
        //-----GetWhereNotEqual;
        //-----GetWhereContain;
        //-----GetWhereNotContain;
        //-----GetWhereLike;
        //-----GetWhereNotLike;
        //-----GetWhereBetweenAnd;
        //-----GetWhereNotExists;
        //-----GetWhereCustom;

        SqlWhere GetWhereEqual(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        SqlWhere GetWhereNotEqual(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        /// <summary>
        /// The list overloads are chosen by the list's declared type, and List&lt;T&gt; is not
        /// covariant, so a List&lt;int&gt; goes to the int overload and cannot be passed where a
        /// List&lt;long&gt; is expected.
        /// </summary>
        SqlWhere GetWhereContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        SqlWhere GetWhereNotContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereNotContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereNotContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        SqlWhere GetWhereNotContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        SqlWhere GetWhereLike(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        SqlWhere GetWhereNotLike(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        /// <summary>
        /// The GetWhereBetweenAnd overload is picked from the types of both bounds. For example,
        /// (5, 10) picks int, (5, 10L) picks long because int widens to long and long is a better
        /// target than double, and (5, 10.0) can only match double.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        SqlWhere GetWhereBetweenAnd(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
        SqlWhere GetWhereNotExists(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        SqlWhere GetWhereCustom(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aTag);
        #endregion

        #region SQL排序子句
        //-----函数命名:GetSort
        SqlSort GetSort(string aColumnName, Domain.SQL.Enum.ESqlOrder aOrder);
        #endregion

        #region SQL分组子句
        //-----函数命名:GetGroup
        SqlGroup GetGroup(string aColumnName);
        #endregion

        #region SQL查询字段子句
        //-----函数命名:GetColumn
        SqlColumn[] GetColumns(params string[] aColumnName);
        #endregion
    }
}

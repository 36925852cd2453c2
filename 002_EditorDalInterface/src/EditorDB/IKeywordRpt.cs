#region Imports

using System;
using System.Collections.Generic;
using System.Data.Common;

using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.Domain.SQL.Enum;

#endregion

namespace Editor.DalInterface.EditorDB
{
    /// <summary>
    /// <description>接口层</description>
    /// </summary>
    public interface IKeywordRpt : IBasic
    {
        /// <summary>
        /// 获取插入数据命令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns>命令</returns>
        DbCommand GetInsertCommand(DbConnection aConn);

        /// <summary>
        /// 获取替换数据命令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns>命令</returns>
        DbCommand GetReplaceCommand(DbConnection aConn);

        /// <summary>
        /// 获取删除数据命令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">条件</param>
        /// <returns>命令</returns>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        /// <summary>
        /// 获取更新数据命令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">条件</param>
        /// <param name="aColumns">列名</param>
        /// <returns>命令</returns>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        /// <summary>
        /// 获取选择数据命令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">条件</param>
        /// <param name="aSorts">排序</param>
        /// <param name="aGroups">分组</param>
        /// <param name="aColumns">列名</param>
        /// <returns>命令</returns>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <summary>
        /// 获取最大值
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aColumn">列名</param>
        /// <returns>值</returns>
        long GetMax(DbConnection aConn, string aColumn);

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="aComm">命令</param>
        /// <param name="aModel">模型</param>
        void SetParameter(DbCommand aComm,JW_KeywordRpt aModel);

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="aComm">命令</param>
        /// <param name="aModel">模型</param>
        /// <param name="aColumns">列名</param>
        void SetParameter(DbCommand aComm, JW_KeywordRpt aModel, params string[] aColumns);

        #region 辅助api

        /// <summary>
        /// “=”
        /// </summary>
		SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// “！=”
        /// </summary>
		SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// in
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        /// <summary>
        /// in
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        /// <summary>
        /// in
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        /// <summary>
        /// not in
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        /// <summary>
        /// not in
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        /// <summary>
        /// not in
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        /// <summary>
        /// not in
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        /// like
        /// </summary>
		SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        /// not like
        /// </summary>
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        /// between and DateTime
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);

        /// <summary>
        /// between and String
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);

        /// <summary>
        /// between and long
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);

        /// <summary>
        /// between and int
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);

        /// <summary>
        /// between and double
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);

        /// <summary>
        /// not exists tag 自定义insql表达式和用户名
        /// </summary>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        /// exists tag 自定义insql表达式和用户名
        /// </summary>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);

        /// <summary>
        /// 获取排序方式
        /// </summary>
        /// <param name="aColumnName">列名</param>
        /// <param name="aOrder">排序</param>
        /// <returns>排序方式</returns>
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

        /// <summary>
        /// 获取分组方式
        /// </summary>
        /// <param name="aColumnName">列名</param>
        /// <returns>分组方式</returns>
        SqlGroup GetGroup(string aColumnName);

        /// <summary>
        /// 获取列
        /// </summary>
        /// <param name="aColumnName">列名</param>
        /// <returns>列</returns>
        SqlColumn[] GetColumns(params string[] aColumnName);
        #endregion        
    }
}

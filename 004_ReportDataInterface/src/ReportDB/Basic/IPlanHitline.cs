using System;
using System.Collections.Generic;
using System.Data.Common;

using Report.DataInterface.Basic;
using Report.Model.ReportDB.Base;
using Report.Model.SQL.Enum;
using Report.Model.SQL.Model;
using Report.Model.MHitline;

namespace Report.DataInterface.ReportDB.Basic
{
    /// <summary>
    /// 计划命中率
    /// </summary>
    public partial interface IPlanHitline : IBasic
    {
        #region ICRUD 增删改查
        /// <summary>
        /// 获取[插入]指令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns></returns>
        DbCommand GetInsertCommand(DbConnection aConn);

        /// <summary>
        /// 获取[替换]指令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns></returns>
        DbCommand GetReplaceCommand(DbConnection aConn);

        /// <summary>
        /// 获取[移除]指令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns></returns>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// 获取[移除]指令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns></returns>
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);

        /// <summary>
        /// 获取[更改]指令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns></returns>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        /// <summary>
        /// 获取[更改]指令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns></returns>
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);

        /// <summary>
        /// 获取[选择]指令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns></returns>
        DbCommand GetSelectCommand(
            DbConnection aConn,
            List<SqlWhere> aWhere = null,
            List<SqlSort> aSorts = null,
            List<SqlGroup> aGroups = null,
            params SqlColumn[] aColumns);

        /// <summary>
        /// 获取表的自增长中最大的列值
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns></returns>
        long GetMax(
            DbConnection aConn,
            string aColumn);
        #endregion

        #region 进行参数化
        /// <summary>
        /// 设置参数值
        /// </summary>
        void SetParameter(DbCommand aComm, MPlanHitline aModel);

        /// <summary>
        /// 按列设置参数值
        /// </summary>
        void SetParameter(DbCommand aComm, MPlanHitline aModel, params string[] aColumns);
        #endregion

        #region 条件语句
        /// <summary>
        /// 获取相等条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereEqual(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, object aValue);

        /// <summary>
        /// 获取不相等条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereNotEqual(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, object aValue);

        /// <summary>
        /// 获取包含条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereContain(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, List<string> aValue);

        /// <summary>
        /// 获取包含条件
        /// </summary>
        SqlWhere GetWhereContain(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, List<long> aValue);

        /// <summary>
        /// 获取包含条件
        /// </summary>
        SqlWhere GetWhereContain(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, List<int> aValue);

        /// <summary>
        /// 获取不包含条件
        /// </summary>
        SqlWhere GetWhereNotContain(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, List<string> aValue);

        /// <summary>
        /// 获取不包含条件
        /// </summary>
        SqlWhere GetWhereNotContain(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, List<long> aValue);

        /// <summary>
        /// 获取不包含条件
        /// </summary>
        SqlWhere GetWhereNotContain(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, List<int> aValue);

        /// <summary>
        /// 获取包含条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereLike(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, string aValue);

        /// <summary>
        /// 获取不包含条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereNotLike(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, string aValue);

        /// <summary>
        /// 获取范围条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, DateTime aLeft, DateTime aRight);

        /// <summary>
        /// 获取范围条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, string aLeft, string aRight);

        /// <summary>
        /// 获取范围条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, long aLeft, long aRight);

        /// <summary>
        /// 获取范围条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, int aLeft, int aRight);

        /// <summary>
        /// 获取范围条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, double aLeft, double aRight);

        /// <summary>
        /// 获取不存在条件
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereNotExists(
            ESqlConnectionSign aConnectionSign,
            string aColumnName, string aTag);

        /// <summary>
        /// 获取自定义
        /// </summary>
        /// <returns></returns>
        SqlWhere GetWhereCustom(
            ESqlConnectionSign aConnectionSign, string aTag);
        #endregion

        #region 排序
        /// <summary>
        /// 获取排序类型
        /// </summary>
        /// <returns></returns>
        SqlSort GetSort(
            string aColumnName,
            ESqlOrder aOrder = ESqlOrder.Desc);
        #endregion

        #region 分组
        /// <summary>
        /// 获取分组类型
        /// </summary>
        /// <returns></returns>
        SqlGroup GetGroup(
            string aColumnName);
        #endregion

        #region 列
        /// <summary>
        /// 创建列
        /// </summary>
        SqlColumn[] GetColumns(
            params string[] aColumnName);
        #endregion
    }
}

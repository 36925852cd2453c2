using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.Common;
using Report.DataInterface.Basic;
using Report.Model;
using Report.Model.MReportClient;
using Report.Model.SQL.Enum;
using Report.Model.SQL.Model;

namespace Report.DataInterface.ReportDB.Local
{
    /// <summary>
    /// 报表任务（ReportTask）操作 IReportTask.cs 2018-0-19 11:43:08
    /// </summary>
    public
    interface IReportTask : IBasic
    {
        #region SQL 之 Command
        /// <summary>
        /// 获取 Insert language command
        /// </summary>
        /// <param name="aConn"></param>
        /// <returns></returns>
        DbCommand GetInsertCommand(DbConnection aConn);
        /// <summary>
        /// 获取 Replace language command (执行时如果有则 replace 没有则 insert)
        /// </summary>
        /// <param name="aConn"></param>
        /// <returns></returns>
        DbCommand GetReplaceCommand(DbConnection aConn);
        /// <summary>
        /// 获取 Delete language command
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aWhere"></param>
        /// <returns></returns>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// 获取 根据 Uuid item 的 Delete language command
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aUuid"></param>
        /// <returns></returns>
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);
        /// <summary>
        /// 获取 Update language command
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aWhere"></param>
        /// <param name="aColumns"></param>
        /// <returns></returns>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        /// <summary>
        /// 获取 Uuid Update language command
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aUuid"></param>
        /// <param name="aColumns"></param>
        /// <returns></returns>
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);
        /// <summary>
        /// 获取 Select language command
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aWhere"></param>
        /// <param name="aSorts"></param>
        /// <param name="aGroups"></param>
        /// <param name="aColumns"></param>
        /// <returns></returns>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        #endregion
        #region DbCommand
        /// <summary>
        /// 获取最大 id; 通常加 1 为补充
        /// </summary>
        /// <param name="aConn"></param>
        /// <returns></returns>
        long GetMax(DbConnection aConn, string aColumn);
        /// <summary>
        /// command 设置对应模型参数
        /// </summary>
        /// <param name="aComm"></param>
        /// <param name="aModel"></param>
        void SetParameter(DbCommand aComm, MReportTask aModel);
        /// <summary>
        /// Binds only the named columns of the task model, for use with the column-limited
        /// GetUpdateCommand. The column list here should be the same one given to the update
        /// command, so that every parameter the command needs is bound and no extra ones are added.
        /// The overload without columns binds the whole task record for insert and replace.
        /// </summary>
        void SetParameter(DbCommand aComm, MReportTask aModel, params string[] aColumns);
        #endregion
        #region SQL 语句拼接
        #region SqlWhere
        /// <summary>
        /// 获取 where equal 查询条件拼接模型
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <param name="aConnectionSign"></param>
        /// <returns></returns>
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        /// <summary>
        /// 获取 where not equal 查询条件拼接模型
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <param name="aConnectionSign"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        /// <summary>
        /// 获取 where (a,b,.n) 查询条件拼接模型
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <param name="aConnectionSign"></param>
        /// <returns></returns>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        /// <summary>
        /// The long overload takes numeric keys such as Uuid values. An empty list still produces a
        /// condition model, whose rendering is left to the implementation, so callers should check
        /// for an empty list before adding it.
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        /// <summary>
        /// The int overload follows the same rules as the string and long forms, including the
        /// check for an empty list.
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        /// <summary>
        /// 获取 where not (a,b,.n) 查询条件拼接模型
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <param name="aConnectionSign"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        /// <summary>
        /// This is the negated form for long values. An empty list should not be assumed to leave
        /// the filter unchanged.
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        /// <summary>
        /// This is the negated form for int values and follows the same empty-list caution.
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        /// <summary>
        /// 获取 where like 查询条件拼接模型
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <param name="aConnectionSign"></param>
        /// <returns></returns>
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        /// <summary>
        /// 获取 where not like 查询条件拼接模型
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <param name="aValue"></param>
        /// <param name="aConnectionSign"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        /// <summary>
        /// 获取 where between .. and .. 查询条件拼接模型
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <param name="aLeft"></param>
        /// <param name="aRight"></param>
        /// <param name="aConnectionSign"></param>
        /// <returns></returns>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        /// <summary>
        /// String bounds are compared as text, so date strings must use one fixed format for the
        /// range to hold.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        /// <summary>
        /// SQL BETWEEN includes both ends, so bounds 1 and 3 match 1, 2 and 3. aLeft should not be
        /// larger than aRight.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        /// <summary>
        /// The int form follows the same inclusive rule, and reversed bounds match nothing.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        /// <summary>
        /// With double bounds, rounding can leave values that look equal to a bound just outside
        /// the range.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
        /// <summary>
        /// 获取 where 不存在 ... 查询条件拼接模型
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <param name="aTag"></param>
        /// <param name="aConnectionSign"></param>
        /// <returns></returns>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        /// <summary>
        /// 获取 where 定制的查询条件拼接模型
        /// </summary>
        /// <param name="aTag"></param>
        /// <param name="aConnectionSign"></param>
        /// <returns></returns>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        #endregion
        #region Sort
        /// <summary>
        /// 获取 排序
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <returns></returns>
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        #endregion
        #region Group
        /// <summary>
        /// 获取 分组
        /// </summary>
        /// <param name="aColumnName"></param>
        /// <returns></returns>
        SqlGroup GetGroup(string aColumnName);
        #endregion
        #region SqlColumn
        /// <summary>
        /// 获取 columns SQL
        /// </summary>
        /// <returns></returns>
        SqlColumn[] GetColumns(params string[] aColumnName);
        #endregion
        #endregion
    }
}

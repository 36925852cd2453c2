/*
 * Declares the data-access contract for JW_SeniorBanner rows. Besides the generic insert, replace,
 * delete, update and select builders it shares with the report interfaces, it adds delete, update
 * and restore overloads keyed by one aUuid. It also adds copy and re-add commands keyed by six
 * long values, default-tag and upload commands, and two more select variants. As in the other
 * interfaces, GetWhere*, GetSort, GetGroup and GetColumns produce the clause objects that the
 * select, update, delete and restore commands take, and SetParameter copies a JW_SeniorBanner onto
 * a command.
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
    /// 数据表 JW_SeniorBanner 的接口
    ///</summary>
    public interface ISeniorBanner : IBasic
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
        /// Next to the SqlWhere-list form, delete and update each have an overload keyed by a
        /// single long aUuid, and the type of the second argument picks between them. A null second
        /// argument can only match the list form, since long is not nullable.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        /// <summary>
        /// aColumns is params here too, so after aUuid the column names can be listed inline, and
        /// when none are given the array is empty, not null.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        /// <summary>
        /// Restore follows the same pattern as delete: it takes either a SqlWhere list or a single
        /// aUuid.
        /// </summary>
        DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);
        DbCommand GetRestoreCommand(DbConnection aConn, long aUuid);
        /// <summary>
        /// GetCopyCommand and GetDeleteReAddCommand take the same six long parameters in the same
        /// order. Because every one of them is long, swapping two arguments still compiles, so
        /// callers must match the values to the parameters by position.
        /// </summary>
        DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID,long aPlanID, long aGroupUUID,long aGroupID, long aUUID);
        DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);
        /// <summary>
        /// Default-tag commands come in two forms: one for a List&lt;long&gt; of indexes and one
        /// for a single long index.
        /// </summary>
        DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs);
        DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex);
        /// <summary>
        /// The upload add command takes aUuid plus aID, aPlanID and aGroupID, while the upload
        /// update command below needs only aUuid.
        /// </summary>
        DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID,long aGroupID);
        DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid);

        /// <param name="aConn">当前使用的数据库连接</param>
        /// <param name="aColumn">需要求最大值的字段名</param>
        /// <returns>成功返回当前表中的此字段的最大值,失败返回-1</returns>
        long GetMax(DbConnection aConn, string aColumn);
        #endregion

        #region SQl参数
        //-----函数命名:SetParameter;
        //-----两个重载,包含不包含需要设置参数的列show

        void SetParameter(DbCommand aComm, JW_SeniorBanner aModel);
        void SetParameter(DbCommand aComm, JW_SeniorBanner aModel, params string[] aColumns);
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
        SqlWhere GetWhereContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        SqlWhere GetWhereNotContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereNotContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereNotContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        SqlWhere GetWhereNotContain(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        SqlWhere GetWhereLike(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        SqlWhere GetWhereNotLike(Domain.SQL.Enum.ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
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

        /// <summary>
        /// 当前是否存在重复有效的广告
        //   广告位父项UUID和广告位展示时间
        //   必须保证这两个条件下只能存在一个有效的广告
        /// </summary>
        /// <param name="aConn">当前使用的数据库连接</param>
        /// <param name="aParentUUID">父项类型UUID</param>
        /// <returns>生成的查询命令</returns>
        DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID);
        //广告UUID和广告展示时间的组合是否与DB中的组合时间有重复
        DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID);
        /// <summary>
        /// GetSelectUnionCommand has the same parameter list as GetSelectCommand, so the same
        /// where, sort, group and column objects can be passed to either one.
        /// </summary>
        DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        /// <summary>
        /// GetSelectFullCommand adds a DateTime start and end ahead of the usual clause arguments.
        /// These dates are separate from aWhere, which can still hold GetWhereBetweenAnd conditions
        /// built by the factories.
        /// </summary>
        DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}

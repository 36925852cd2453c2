/*
 * Declares the data-access contract for JW_Idea rows, member for member the same shape as
 * IHighlight. Builders return unexecuted DbCommands on the caller's DbConnection for querying,
 * changing, restoring, copying, re-adding, tag-fixing, uploading and validating rows. Conditions,
 * sorts, groups and columns are built by the factory methods below and passed in as lists or
 * arrays. Because the insert and replace builders take no model, SetParameter is how a JW_Idea's
 * values reach a command. GetMax is the only member that returns a value rather than a command.
 */
using System;
using System.Collections.Generic;
using Editor.DalInterface.Basic;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using System.Data.Common;


namespace Editor.DalInterface.EditorDB
{
    public interface IIdea : IBasic
    {
        #region 增删改查指令
        DbCommand GetInsertCommand(DbConnection aConn);

        DbCommand GetReplaceCommand(DbConnection aConn);

        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// A null literal as the second argument resolves to the List&lt;SqlWhere&gt; overload,
        /// since null cannot convert to the long uuid.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);

        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        /// <summary>
        /// aColumns is a params array, so calling with no column names passes an empty array rather
        /// than null.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);

        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        #endregion

        #region 还原指令
        DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);
        DbCommand GetRestoreCommand(DbConnection aConn, long aUuid);
        #endregion

        #region 复制指令
        /// <summary>
        /// The six ids share the type long, so the compiler does not catch a swapped pair.
        /// GetDeleteReAddCommand takes them in this same order.
        /// </summary>
        DbCommand GetCopyCommand(DbConnection aConn, 
            long aSUUID, 
            long aPlanUUID, 
            long aPlanID, 
            long aGroupUUID, 
            long aGroupID, 
            long aUUID);
        #endregion

        #region 复制再新增
        DbCommand GetDeleteReAddCommand(DbConnection aConn, 
            long aSUUID, 
            long aPlanUUID, 
            long aPlanID, 
            long aGroupUUID, 
            long aGroupID, 
            long aUUID);
        #endregion

        #region 修正Tag
        DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs);
        DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex);
        #endregion

        #region 上传
        /// <summary>
        /// The four longs are ordered aUuid, aID, aPlanID, aGroupID, and mixing them up still
        /// compiles.
        /// </summary>
        DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID);
        DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid);

        long GetMax(DbConnection aConn, string aColumn);
        #endregion

        #region 参数设置
        void SetParameter(DbCommand aComm, Domain.EditorDB.JW_Idea aModel);

        /// <summary>
        /// The column-list overload takes names in the same params string[] form as
        /// GetUpdateCommand's aColumns.
        /// </summary>
        void SetParameter(DbCommand aComm, Domain.EditorDB.JW_Idea aModel, params string[] aColumns);
        #endregion

        #region 原子语句
        #region Where
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        /// <summary>
        /// Overload choice follows the bounds' static types. For example, (10, 20) binds to int,
        /// while (10, 20L) binds to long, because int widens to long and long is preferred over
        /// double.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);

        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        #endregion

        #region Sort
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        #endregion

        #region Group
        SqlGroup GetGroup(string aColumnName);
        #endregion

        #region Columns
        SqlColumn[] GetColumns(params string[] aColumnName);
        #endregion
        #endregion

        #region 校验
        DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID);

        DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID);
        #endregion

        #region 联合查询
        DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        #endregion

        #region 全查询
        /// <summary>
        /// The two dates lead the argument list, and the remaining arguments match
        /// GetSelectCommand.
        /// </summary>
        DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        #endregion
    }
}

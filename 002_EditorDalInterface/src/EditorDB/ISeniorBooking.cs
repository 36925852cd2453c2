/*
 * Declares the command and condition builders that a data layer supplies for JW_SeniorBooking
 * rows. The condition, sort, group and column factories each return one SqlWhere, SqlSort,
 * SqlGroup or SqlColumn value. Gathered into lists and arrays, those values become the arguments
 * of the select, update, delete and restore builders. Each builder takes a DbConnection and hands
 * back a DbCommand for the caller to run, and SetParameter binds a JW_SeniorBooking model onto a
 * command. Members marked new hide any same-signature member inherited from IBasic, so calls made
 * through an ISeniorBooking reference bind to these declarations.
 */
#region Using Derectives
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlTypes;

using Editor.Domain.SQL;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;

#endregion

namespace Editor.DalInterface.EditorDB
{
    /// <summary>
    /// JW_SeniorBooking IDAL!
    /// </summary>
    public interface ISeniorBooking : IBasic
    {
    #region DbCommand        
        /// <summary>
        /// Takes only a connection, so this call carries no row values; they have to be bound
        /// afterward, for instance with SetParameter and a JW_SeniorBooking.
        /// </summary>
        System.Data.Common.DbCommand GetInsertCommand(System.Data.Common.DbConnection aConn);
        
        /// <summary>
        /// Like the insert builder, it receives no model, so the row values also reach the command
        /// after this call returns.
        /// </summary>
        System.Data.Common.DbCommand GetReplaceCommand(System.Data.Common.DbConnection aConn);
        
        /// <summary>
        /// There are two delete overloads. This one scopes the statement by a List&lt;SqlWhere&gt;
        /// built from the GetWhere factories below, and the next one by a single long key.
        /// </summary>
        new System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere);
        
        new System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, long aUuid);
        
        /// <summary>
        /// The params column names limit which columns the update sets. A SetParameter overload
        /// takes the same params column shape for binding. Calling with no names passes a
        /// zero-length array, not null.
        /// </summary>
        new System.Data.Common.DbCommand GetUpdateCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere, params String[] aColumns);
        
        /// <summary>
        /// This is the key-based form: the single long aUuid stands where the condition list was,
        /// and the params column list is the same.
        /// </summary>
        new System.Data.Common.DbCommand GetUpdateCommand(System.Data.Common.DbConnection aConn, long aUuid, params String[] aColumns);
        
        /// <summary>
        /// aColumns is a params SqlColumn[], so the array returned by GetColumns can be passed
        /// directly as the last argument, or single SqlColumn values can be listed inline.
        /// </summary>
        new System.Data.Common.DbCommand GetSelectCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        
        /// <summary>
        /// Restore mirrors the delete pair: one overload works from a condition list, the other
        /// from one long key.
        /// </summary>
        new System.Data.Common.DbCommand GetRestoreCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere);
        
        new System.Data.Common.DbCommand GetRestoreCommand(System.Data.Common.DbConnection aConn, long aUuid);
        
        /// <summary>
        /// Takes six long keys in a fixed order: aSUUID, then plan UUID and ID, group UUID and ID,
        /// then UUID. Because all six share one type, a swapped argument still compiles.
        /// GetDeleteReAddCommand below uses the same order.
        /// </summary>
        new System.Data.Common.DbCommand GetCopyCommand(System.Data.Common.DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);
        
        /// <summary>
        /// 删除有预约的情况下重新添加数据！[只有Update -> Finish的情况下才会触发该操作]
        /// </summary>
        /// <param name="aConn">Connection</param>
        /// <param name="aSUUID">数据库的唯一ID,该情况下会根据条件进行匹配LastState="Delete"</param>
        /// <param name="aPlanUUID">当前页面的Uuid</param>
        /// <param name="aPlanID">当前页面的父Id</param>
        /// <param name="aGroupUUID">当前页面的父uuid</param>
        /// <param name="aGroupID">当前页面的Id</param>
        /// <param name="aUUID">当前页面的Uuid</param>
        /// <returns>DbCommand</returns>
        new System.Data.Common.DbCommand GetDeleteReAddCommand(System.Data.Common.DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);
        
        /// <summary>
        /// The list overload covers many indexes in one command, the long overload a single one. A
        /// List&lt;int&gt; matches neither, because List&lt;T&gt; does not convert between element
        /// types.
        /// </summary>
        new DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs);
        
        new DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex);
        
        /// <summary>
        /// Upload add takes four long keys, while upload update below takes only aUuid.
        /// </summary>
        new DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID);
        
        new DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid);
    #endregion
        
        /// <summary>
        /// Unlike the builders above, it returns a long value directly rather than a DbCommand for
        /// the caller to execute; the column is named by string.
        /// </summary>
        long GetMax(System.Data.Common.DbConnection aConn, string aColumn);
        
    #region Parameter
        /// <summary>
        /// This overload takes the whole model. The params overload below narrows binding to the
        /// named columns, the same shape of list GetUpdateCommand accepts.
        /// </summary>
        void SetParameter(System.Data.Common.DbCommand aComm, JW_SeniorBooking aModel);
        
        void SetParameter(System.Data.Common.DbCommand aComm, JW_SeniorBooking aModel, params String[] aColumns);
    #endregion
    
    #region Where
        
        /// <summary>
        /// object equal
        /// </summary>
        new SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        
        /// <summary>
        /// object not equal
        /// </summary>
        new SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        
        /// <summary>
        /// [T]!
        /// in Value
        /// </summary>
        new SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        
        /// <summary>
        /// [T]!
        /// in Value
        /// </summary>
        new SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        
        /// <summary>
        /// [T]!
        /// in Value
        /// </summary>
        new SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        
        /// <summary>
        /// The not-contain overloads mirror the contain ones for string, long and int lists. They
        /// also add a form that takes a single string aTag instead of a list.
        /// </summary>
        new SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        
        new SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        
        new SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        
        new SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        
        /// <summary>
        /// like Value
        /// </summary>
        new SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        
        /// <summary>
        /// Negated partner of GetWhereLike, taking the same column and string value.
        /// </summary>
        new SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        
        /// <summary>
        /// Overload choice follows C# rules. (sign, col, 1, 10) picks the int form, and (sign, col,
        /// 1, 10L) picks the long form because int widens to long. (sign, col, 1.5, 2) can only
        /// reach the double form.
        /// </summary>
        new SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        
        new SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        
        new SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        
        new SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        
        new SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
        
        /// <summary>
        /// Takes a column and a string aTag rather than a value or value list.
        /// </summary>
        new SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        
        /// <summary>
        /// 自定义查询条件！
        /// </summary>
        new SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
    #endregion
 
    #region Sort
        /// <summary>
        /// Each SqlSort goes into the List&lt;SqlSort&gt; passed as aSorts to the select builders.
        /// </summary>
        new SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
    #endregion
    
    #region Group
        /// <summary>
        /// Builds one SqlGroup for the aGroups list accepted by GetSelectCommand,
        /// GetSelectUnionCommand and GetSelectFullCommand.
        /// </summary>
        new SqlGroup GetGroup(string aColumnName);
    #endregion
    
    #region Columns
        /// <summary>
        /// Turns column names into the SqlColumn[] the select builders take. A call with no names
        /// passes a zero-length array in.
        /// </summary>
        new SqlColumn[] GetColumns(params String[] aColumnName);
    #endregion
    
    #region Valid
        
        /// <summary>
        /// 重复冲突验证！
        /// 要求没有删除（即：已经添加的数据验证）
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aParentUUID">场次的UUID号（而非场次预定的UUID号）</param>
        System.Data.Common.DbCommand GetRepeatValidCommand(System.Data.Common.DbConnection aConn, long aParentUUID);

        /// <summary>
        /// Has the same argument shape as GetRepeatValidCommand: the connection plus the parent
        /// UUID described there.
        /// </summary>
        System.Data.Common.DbCommand GetConflictValidCommand(System.Data.Common.DbConnection aConn, long aParentUUID);
        
        /// <summary>
        /// Takes the same condition, sort, group and column arguments as GetSelectCommand, so the
        /// same factory output can feed either builder.
        /// </summary>
        System.Data.Common.DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        
        /// <summary>
        /// 获取PKG的DbCommand
        /// </summary>
        /// <param name="aConn">DbConnection</param>
        /// <param name="aStartDate">开始时间</param>
        /// <param name="aEndDate">结束时间</param>
        /// <param name="aWhere">其他的查询条件</param>
        /// <param name="aSorts">排序</param>
        /// <param name="aGroups">分组</param>
        /// <param name="aColumns">获取的字段</param>
        /// <returns>DbCommand</returns>
        System.Data.Common.DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    #endregion
    }
}

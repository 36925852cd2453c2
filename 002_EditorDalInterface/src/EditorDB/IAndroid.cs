/*
 * Declares the data-access contract for the JW_Android model, extending Basic.IBasic. Its methods
 * build DbCommand objects on a caller-supplied DbConnection for writing, deleting, updating,
 * selecting, restoring, copying and related operations. Separate builders produce the SqlWhere,
 * SqlSort, SqlGroup and SqlColumn values that those command methods take as lists or params
 * arrays. A caller typically gathers conditions with the GetWhere methods, passes them to a
 * command builder, then fills the returned command with SetParameter from a JW_Android model.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.Domain.EditorDB;

namespace Editor.DalInterface.EditorDB
{
    /// <summary>
    /// 1:Android 数据库交换接口
    /// </summary>
    public interface IAndroid : Basic.IBasic
    {
        #region 基本功能
        #region 增删改
        /// <summary>
        /// 写入语句
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns>语句对象（注意存储的语句部分没有顺序，使用的是参数模式。建议采用SetParameter函数辅助设置）</returns>
        DbCommand GetInsertCommand(DbConnection aConn);
        /// <summary>
        /// 替换语句
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <returns>语句对象（注意存储的语句部分没有顺序，使用的是参数模式。建议采用SetParameter函数辅助设置）</returns>
        DbCommand GetReplaceCommand(DbConnection aConn);
        /// <summary>
        /// 删除语句
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">条件参数列表</param>
        /// <returns>语句对象（注意存储的语句部分没有顺序，使用的是参数模式。建议采用SetParameter函数辅助设置）</returns>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// 删除语句
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aUuid">UUID编号</param>
        /// <returns>语句对象（注意存储的语句部分没有顺序，使用的是参数模式。建议采用SetParameter函数辅助设置）</returns>
        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);
        /// <summary>
        /// 更新语句
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">条件参数列表</param>
        /// <param name="aColumns">限定更新的列名称</param>
        /// <returns>语句对象（注意存储的语句部分没有顺序，使用的是参数模式。建议采用SetParameter函数辅助设置）</returns>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        /// <summary>
        /// 更新语句
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aUuid">UUID编号</param>
        /// <param name="aColumns">限定更新的列名称</param>
        /// <returns>语句对象（注意存储的语句部分没有顺序，使用的是参数模式。建议采用SetParameter函数辅助设置）</returns>
        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);
        /// <summary>
        /// 选取语句
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">条件参数列表</param>
        /// <param name="aSorts">排序参数列表</param>
        /// <param name="aGroups">分组参数列表</param>
        /// <param name="aColumns">限定选取的列名称</param>
        /// <returns>语句对象（注意存储的语句部分没有顺序，使用的是参数模式。建议采用SetParameter函数辅助设置）</returns>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        /// <summary>
        /// 恢复语句
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">条件参数列表</param>
        /// <returns>语句对象（注意存储的语句部分没有顺序，使用的是参数模式。建议采用SetParameter函数辅助设置）</returns>
        DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// 恢复语句
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aUuid">UUID编号</param>
        /// <returns>语句对象（注意存储的语句部分没有顺序，使用的是参数模式。建议采用SetParameter函数辅助设置）</returns>
        DbCommand GetRestoreCommand(DbConnection aConn, long aUuid);
        /// <summary>
        /// Builds a copy command from aSUUID, a plan UUID/ID pair, a group UUID/ID pair and aUUID,
        /// returned as a DbCommand on aConn.
        /// </summary>
        DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);
        /// <summary>
        /// Takes exactly the same parameters, in the same order, as GetCopyCommand, so a caller can
        /// pass one set of values to either builder.
        /// </summary>
        DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);
        /// <summary>
        /// Takes several index values as a List of long in one call; the overload below takes a
        /// single index.
        /// </summary>
        DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs);
        /// <summary>
        /// Single-index form of GetDefaultTagCommand.
        /// </summary>
        DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex);
        /// <summary>
        /// Along with aUuid, takes aID, aPlanID and aGroupID, which the update form below does not
        /// take.
        /// </summary>
        DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID,long aPlanID,long aGroupID);
        /// <summary>
        /// Keyed by aUuid alone.
        /// </summary>
        DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid);
        #endregion
        #region 其他功能
        /// <summary>
        /// 获取最大值
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aColumn">列名</param>
        /// <returns>最大值</returns>
        long GetMax(DbConnection aConn, string aColumn);
        #endregion
        #endregion

        #region 参数装配
        /// <summary>
        /// 装配参数
        /// </summary>
        /// <param name="aComm">语句</param>
        /// <param name="aModel">数据模型</param>
        void SetParameter(DbCommand aComm, JW_Android aModel);
        /// <summary>
        /// 装配参数
        /// </summary>
        /// <param name="aComm">语句</param>
        /// <param name="aModel">数据模型</param>
        /// <param name="aColumns">指定的列</param>
        void SetParameter(DbCommand aComm, JW_Android aModel, params string[] aColumns);
        #endregion

        #region 条件
        /// <summary>
        /// Each condition builder takes an ESqlConnectionSign and returns a SqlWhere for the List
        /// of SqlWhere accepted by the delete, update, select and restore builders.
        /// </summary>
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        /// <summary>
        /// Negated counterpart of GetWhereEqual, with the same arguments.
        /// </summary>
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        /// <summary>
        /// The Contain overloads differ only in the element type of the value list: string here,
        /// then long and int.
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        /// <summary>
        /// The NotContain overloads mirror the Contain ones for string, long and int lists.
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        /// <summary>
        /// Unlike the list overloads, this NotContain form takes a single string aTag.
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        /// <summary>
        /// Takes the match value as one string.
        /// </summary>
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        /// <summary>
        /// Negated counterpart of GetWhereLike, with the same arguments.
        /// </summary>
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        /// <summary>
        /// The BetweenAnd overloads take a left and right bound of one type: DateTime here, then
        /// string, long, int and double.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
        /// <summary>
        /// Takes a column name and a string aTag, not a list of values.
        /// </summary>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        /// <summary>
        /// The only condition builder with no column name; it takes just the connection sign and
        /// aTag.
        /// </summary>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        #endregion

        #region 排序
        /// <summary>
        /// Pairs a column name with an ESqlOrder to make a SqlSort for the aSorts list of the
        /// select builders.
        /// </summary>
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        #endregion

        #region 分组
        /// <summary>
        /// Wraps one column name in a SqlGroup for the aGroups list of the select builders.
        /// </summary>
        SqlGroup GetGroup(string aColumnName);
        #endregion

        #region 列
        /// <summary>
        /// Turns any number of column names into the SqlColumn array that the select builders take
        /// as their trailing params argument.
        /// </summary>
        SqlColumn[] GetColumns(params string[] aColumnName);
        #endregion

        /// <summary>
        /// Builds a command keyed by aParentUUID only.
        /// </summary>
        DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID);
        /// <summary>
        /// Has the same signature as GetRepeatValidCommand and is also keyed by aParentUUID.
        /// </summary>
        DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID);
        /// <summary>
        /// Takes the same conditions, sorts, groups and columns as GetSelectCommand.
        /// </summary>
        DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        /// <summary>
        /// Adds aStartDate and aEndDate ahead of the same condition, sort, group and column
        /// arguments that GetSelectCommand takes.
        /// </summary>
        DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}

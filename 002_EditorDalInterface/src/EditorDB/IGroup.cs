using System;
using System.Collections.Generic;
using System.Data.Common;
using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.DalInterface.EditorDB
{
  /// <summary>
  /// Contract for the JW_Group table. Beyond the commands every table contract has, it adds
  /// restore, copy, default-flag, upload, validity and joined-query commands. A row can be removed
  /// by uuid in two ways: the delete overload taking aUuid, noted as a hard delete, and the update
  /// overload taking aUuid, noted as used for deleting. The restore commands sit beside them. All
  /// commands run on a connection the caller passes in.
  /// </summary>
  public interface IGroup : IBasic
  {
    #region 命令
    /// <summary>
    /// 添加命令
    /// </summary>
    /// <returns></returns>
    DbCommand GetInsertCommand(DbConnection aConn);
    /// <summary>
    /// 添加或替换命令
    /// </summary>
    /// <returns></returns>
    DbCommand GetReplaceCommand(DbConnection aConn);
    /// <summary>
    /// 删除命令
    /// </summary>
    /// <param name="aWhere"></param>
    /// <returns></returns>
    DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
    /// <summary>
    /// 硬删除命令
    /// </summary>
    /// <param name="aUuid"></param>
    /// <returns></returns>
    DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);
    /// <summary>
    /// 修改命令
    /// 未确认暂时先使用ID
    /// </summary>
    /// <param name="aWhere"></param>
    /// <param name="aColumns"></param>
    /// <returns></returns>
    DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
    /// <summary>
    /// 修改命令
    /// 用于删除
    /// </summary>
    /// <param name="aUuid"></param>
    /// <param name="aColumns"></param>
    /// <returns></returns>
    DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);
    /// <summary>
    /// 获取查询命令
    /// </summary>
    /// <param name="aWhere"></param>
    /// <param name="aSorts"></param>
    /// <param name="aGroups"></param>
    /// <param name="aColumns"></param>
    /// <returns></returns>
    DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    /// <summary>
    /// 还原命令
    /// </summary>
    /// <param name="aWhere"></param>
    /// <returns></returns>
    DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);
    /// <summary>
    /// 还原命令
    /// </summary>
    /// <param name="aUuid"></param>
    /// <returns></returns>
    DbCommand GetRestoreCommand(DbConnection aConn, long aUuid);
    /// <summary>
    /// 复制
    /// </summary>
    /// <param name="aConn"></param>
    /// <param name="aSUUID"></param>
    /// <param name="aPlanUUID"></param>
    /// <param name="aPlanID"></param>
    /// <param name="aUUID"></param>
    /// <returns></returns>
    DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aUUID);
    /// <summary>
    /// 进行 删除-子计划更新-add 子句操作
    /// </summary>
    /// <param name="aConn"></param>
    /// <param name="aSUUID"></param>
    /// <param name="aPlanUUID"></param>
    /// <param name="aPlanID"></param>
    /// <param name="aUUID"></param>
    /// <returns></returns>
    DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aUUID);
    /// <summary>
    /// 设置合集中的所有数据IsDefault为0
    /// 除了aIndex的数据IsDefault为1
    /// </summary>
    /// <param name="aConn"></param>
    /// <param name="aIndexs"></param>
    /// <returns></returns>
    DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs);
    /// <summary>
    /// 设置合集中的所有数据IsDefault为0
    /// 除了aIndex的数据IsDefault为1
    /// </summary>
    /// <param name="aConn"></param>
    /// <param name="aIndex"></param>
    /// <returns></returns>
    DbCommand GetDefaultTagCommand(DbConnection aConn, long  aIndex);
    /// <summary>
    /// 上传外键表增加数据
    /// </summary>
    /// <param name="aConn"></param>
    /// <param name="aUuid"></param>
    /// <param name="aID"></param>
    /// <param name="aPlanID"></param>
    /// <returns></returns>
    DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID);
    /// <summary>
    /// 上传外键表更新数据
    /// </summary>
    /// <param name="aConn"></param>
    /// <param name="aUuid"></param>
    /// <returns></returns>
    DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid);
    #endregion
    #region 赋值
    /// <summary>
    /// 根据类型辅助返回整型最大值
    /// </summary>
    /// <param name="aConn"></param>
    /// <param name="aColumn"></param>
    /// <returns></returns>
    long GetMax(DbConnection aConn, string aColumn);
    /// <summary>
    /// Fills parameters from every field of a JW_Group. Use it for the insert and replace commands,
    /// which take no record.
    /// </summary>
    void SetParameter(DbCommand aComm, JW_Group aModel);
    /// <summary>
    /// Fills only the named columns. Pass the same names given to the update command so each
    /// changed column gets a value.
    /// </summary>
    void SetParameter(DbCommand aComm, JW_Group aModel, params string[] aColumns);
    #endregion
    #region 引用
    /// <summary>
    /// 条件等于
    /// 参数为 @ColumnName
    /// 值为.Equal(Value);
    /// </summary>
    /// <param name="aConnectionSign">连接符号可以选择and或者or，传入可能值失败的话就用And</param>
    /// <param name="aColumnName">字段名称</param>
    /// <param name="aValue">值</param>
    /// <returns></returns>
    SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
    /// <summary>
    /// 条件不等于
    /// 参数为 @ColumnName
    /// 值为.NotEqual(Value);
    /// </summary>
    /// <param name="aConnectionSign">连接符号可以选择and或者or，传入可能值失败的话就用And</param>
    /// <param name="aColumnName">字段名称</param>
    /// <param name="aValue">值</param>
    /// <returns></returns>
    SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
    /// <summary>
    /// 条件 in
    /// 参数为 @ColumnName
    /// 值为.Equal(Value);
    /// </summary>
    /// <param name="aConnectionSign">连接符号可以选择and或者or，传入可能值失败的话就用And</param>
    /// <param name="aColumnName">字段名称</param>
    /// <param name="aValue">值</param>
    /// <returns></returns>
    SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
    /// <summary>
    /// Long-list form of the in condition. The result fits the where lists of the delete, update,
    /// select, restore, union and full-information commands here.
    /// </summary>
    SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
    /// <summary>
    /// Int-list form of the same in condition.
    /// </summary>
    SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
    /// <summary>
    /// 条件没有 in
    /// </summary>
    /// <param name="aConnectionSign">连接符号可以选择and或者or，传入可能值失败的话就用And</param>
    /// <param name="aColumnName">字段名称</param>
    /// <param name="aValue">值</param>
    /// <returns></returns>
    SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
    /// <summary>
    /// Not-in condition for long values.
    /// </summary>
    SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
    /// <summary>
    /// Not-in condition for int values.
    /// </summary>
    SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
    /// <summary>
    /// Condition text in aTag instead of a value list, the same kind of argument GetWhereNotExists
    /// and GetWhereCustom take.
    /// </summary>
    SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
    /// <summary>
    /// 条件类似 like
    /// </summary>
    /// <param name="aConnectionSign">连接符号可以选择and或者or，传入可能值失败的话就用And</param>
    /// <param name="aColumnName">字段名称</param>
    /// <param name="aValue">值</param>
    /// <returns></returns>
    SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
    /// <summary>
    /// Negated form of GetWhereLike, with the same arguments.
    /// </summary>
    SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
    /// <summary>
    /// 条件和语句中的 between
    /// </summary>
    /// <param name="aConnectionSign">连接符号可以选择and或者or，传入可能值失败的话就用And</param>
    /// <param name="aColumnName">字符名称</param>
    /// <param name="aLeft">起始值</param>
    /// <param name="aRight">结束值</param>
    /// <returns></returns>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
    /// <summary>
    /// String bounds from aLeft as start to aRight as end. GetSelectFullCommand takes its own start
    /// and end dates, separate from any between condition in its where list.
    /// </summary>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
    /// <summary>
    /// Long bounds.
    /// </summary>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
    /// <summary>
    /// Int bounds. Int arguments bind here rather than widening to long.
    /// </summary>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
    /// <summary>
    /// Double bounds.
    /// </summary>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
    /// <summary>
    /// 条件没有
    /// </summary>
    /// <param name="aConnectionSign">连接符号可以选择and或者or，传入可能值失败的话就用And</param>
    /// <param name="aColumnName">字段名称</param>
    /// <param name="aTag">判定条件</param>
    /// <returns></returns>
    SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
    /// <summary>
    /// 自定义语句
    /// </summary>
    /// <param name="aConnectionSign">连接符号可以选择and或者or，传入可能值失败的话就用And</param>
    /// <param name="aTag">判定条件</param>
    /// <returns></returns>
    SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="aColumnName"></param>
    /// <param name="aOrder"></param>
    /// <returns></returns>
    SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
    /// <summary>
    /// 分组
    /// </summary>
    /// <param name="aColumnName"></param>
    /// <returns></returns>
    SqlGroup GetGroup(string aColumnName);
    /// <summary>
    /// 查询列
    /// </summary>
    /// <param name="aColumnName"></param>
    /// <returns></returns>
    SqlColumn[] GetColumns(params string[] aColumnName);
    /// <summary>
    /// 有效性检查命令
    /// 有效性检查1，检查子计划时间是否与其他的重复
    /// </summary>
    /// <param name="aParentUUID"></param>
    /// <returns></returns>
    DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID);
    /// <summary>
    /// 有效性检查命令
    /// </summary>
    /// <param name="aParentUUID"></param>
    /// <returns></returns>
    DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID);
    #endregion
    #region 收到消息计划使用方法
    /// <summary>
    /// 联合查询命令
    /// </summary>
    /// <param name="aWhere"></param>
    /// <param name="aSorts"></param>
    /// <param name="aGroups"></param>
    /// <param name="aColumns"></param>
    /// <returns></returns>
    DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    /// <summary>
    /// 完整信息查询命令
    /// </summary>
    /// <param name="aStartDate"></param>
    /// <param name="aEndDate"></param>
    /// <param name="aWhere"></param>
    /// <param name="aSorts"></param>
    /// <param name="aGroups"></param>
    /// <param name="aColumns"></param>
    /// <returns></returns>
    DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    /// <summary>
    /// 外键表更新子计划ID命令
    /// </summary>
    /// <param name="aConn"></param>
    /// <param name="aUuid"></param>
    /// <param name="aID"></param>
    /// <returns></returns>
    DbCommand GetUploadUpdateChildIDCommand(DbConnection aConn, long aUuid, long aID);
    #endregion
  }
}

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
  /// Contract for the JW_GroupRpt table. Commands are built on a caller-supplied connection, and
  /// nothing here opens or hands back one.
  /// </summary>
  public interface IGroupRpt : IBasic
  {
    #region 命令
    /// <summary>
    /// Built with no record attached. Values arrive through SetParameter with a JW_GroupRpt.
    /// </summary>
    DbCommand GetInsertCommand(DbConnection aConn);
    /// <summary>
    /// Like insert, this takes no record, so call SetParameter before running it.
    /// </summary>
    DbCommand GetReplaceCommand(DbConnection aConn);
    /// <summary>
    /// Rows to delete are picked only by the SqlWhere list. Make its entries with this contract's
    /// GetWhere helpers.
    /// </summary>
    DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
    /// <summary>
    /// Only the columns in aColumns change. Fill them with the column-limited SetParameter using
    /// the same names.
    /// </summary>
    DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
    /// <summary>
    /// One query from where, sort and group lists plus a column array made by GetColumns.
    /// </summary>
    DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    #endregion
    #region 赋值
    /// <summary>
    /// Fills parameters from every field of the record.
    /// </summary>
    void SetParameter(DbCommand aComm, JW_GroupRpt aModel);
    /// <summary>
    /// Fills only the named columns.
    /// </summary>
    void SetParameter(DbCommand aComm, JW_GroupRpt aModel, params string[] aColumns);
    /// <summary>
    /// 根据类型辅助返回整型最大值
    /// </summary>
    /// <param name="aConn"></param>
    /// <param name="aColumn"></param>
    /// <returns></returns>
    long GetMax(DbConnection aConn, string aColumn);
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
    /// In-list condition for long values.
    /// </summary>
    SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
    /// <summary>
    /// In-list condition for int values.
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
    /// Condition text in place of a value list.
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
    /// Negated counterpart of GetWhereLike.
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
    /// String bounds, aLeft as start and aRight as end.
    /// </summary>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
    /// <summary>
    /// Long bounds.
    /// </summary>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
    /// <summary>
    /// Int bounds. Int arguments match this overload exactly.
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
    #endregion
  }
}

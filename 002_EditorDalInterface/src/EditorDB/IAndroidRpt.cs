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
  /// Contract for the JW_AndroidRpt table. Every command is built on a connection the caller passes
  /// in, and no member here creates or returns one.
  /// </summary>
  public interface IAndroidRpt : IBasic
  {
    #region 命令
    /// <summary>
    /// The insert command is built without a record. Its values come from a later SetParameter call
    /// with a JW_AndroidRpt.
    /// </summary>
    DbCommand GetInsertCommand(DbConnection aConn);
    /// <summary>
    /// This also takes no record, so fill it with SetParameter before running it.
    /// </summary>
    DbCommand GetReplaceCommand(DbConnection aConn);
    /// <summary>
    /// The SqlWhere list alone decides which rows go, so build its entries with the GetWhere
    /// helpers of this contract.
    /// </summary>
    DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
    /// <summary>
    /// Only the columns named in aColumns are updated. Fill them through the SetParameter overload
    /// given the same names.
    /// </summary>
    DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
    /// <summary>
    /// The where, sort and group lists and the column array combine into one query. GetColumns
    /// turns plain names into that array.
    /// </summary>
    DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    #endregion
    #region 赋值
    /// <summary>
    /// Fills parameters from every field of the record, for the insert and replace commands.
    /// </summary>
    void SetParameter(DbCommand aComm, JW_AndroidRpt aModel);
    /// <summary>
    /// Fills only the named columns, for commands built with a column list.
    /// </summary>
    void SetParameter(DbCommand aComm, JW_AndroidRpt aModel, params string[] aColumns);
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
    /// Same in-list condition, for long values.
    /// </summary>
    SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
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
    /// Not-in condition for long values. The int form and the aTag text form follow.
    /// </summary>
    SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
    SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
    /// <summary>
    /// Takes condition text in place of a value list.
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
    /// Between comes in date, string, long, int and double forms. aLeft is the start and aRight the
    /// end.
    /// </summary>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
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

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
  /// 数据库接口
  /// </summary>
  public interface IDBInfo : IBasic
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
    /// 修改命令
    /// 未确认暂时先使用ID
    /// </summary>
    /// <param name="aWhere"></param>
    /// <param name="aColumns"></param>
    /// <returns></returns>
    DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
    /// <summary>
    /// 获取查询命令
    /// </summary>
    /// <param name="aWhere"></param>
    /// <param name="aSorts"></param>
    /// <param name="aGroups"></param>
    /// <param name="aColumns"></param>
    /// <returns></returns>
    DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    #endregion
    #region 赋值
    /// <summary>
    /// 赋值
    /// </summary>
    /// <param name="aComm"></param>
    /// <param name="aModel"></param>
    void SetParameter(DbCommand aComm, JW_DBInfo aModel);
    /// <summary>
    /// 赋值
    /// </summary>
    /// <param name="aComm"></param>
    /// <param name="aModel"></param>
    void SetParameter(DbCommand aComm, JW_DBInfo aModel, params string[] aColumns);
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
    /// In-list condition over long values, connected and named like the string-list form above.
    /// </summary>
    SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
    /// <summary>
    /// Int form of the same in-list condition. Choose the overload that matches the column's value
    /// type.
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
    /// Not-in condition for long values. The result is a SqlWhere that the delete, update and
    /// select commands of this contract accept in their where lists.
    /// </summary>
    SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
    /// <summary>
    /// Int form of the not-in condition.
    /// </summary>
    SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
    /// <summary>
    /// Takes condition text in aTag instead of a value list, the same kind of argument
    /// GetWhereNotExists and GetWhereCustom take.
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
    /// Negated form of GetWhereLike, with the same column and pattern arguments.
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
    /// String bounds. The range runs from aLeft as start to aRight as end, per the parameter notes
    /// above.
    /// </summary>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
    /// <summary>
    /// Long bounds.
    /// </summary>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
    /// <summary>
    /// Int bounds. Int arguments bind to this overload rather than widening to long or double.
    /// </summary>
    SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
    /// <summary>
    /// Double bounds. Int or long arguments pick their own overloads before this one.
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

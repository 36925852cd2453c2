using System.Collections.Generic;
using Editor.DalInterface.Basic;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using System.Data.Common;
using Editor.Domain.EditorDB;

namespace Editor.DalInterface.EditorDB
{
    /// <summary>
    /// 电话统计报表历史表数据库操作接口类。
    /// </summary>
    public interface IPhoneRpt : IBasic
    {
        #region 可重载的数据库操作

        /// <summary>
        /// 创建执行INSERT操作的命令。
        /// </summary>
        DbCommand GetInsertCommand(DbConnection aConn);

        /// <summary>
        /// 创建执行REPLACE操作的命令。
        /// </summary>
        DbCommand GetReplaceCommand(DbConnection aConn);

        /// <summary>
        /// 创建执行DELETE操作的命令。
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        /// <summary>
        /// 创建执行UPDATE操作的命令。
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        /// <summary>
        /// 创建执行SELECT操作的命令。
        /// </summary>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <summary>
        /// 获取最大的值id值。
        /// </summary>
        long GetMax(DbConnection aConn, string aColumn);

        #endregion

        #region 可重载的辅助类型方法

        /// <summary>
        /// 添加SQL命令参数。
        /// </summary>
        void SetParameter(DbCommand aComm, JW_PhoneRpt aModel);

        /// <summary>
        /// 添加SQL命令参数。
        /// </summary>
        void SetParameter(DbCommand aComm, JW_PhoneRpt aModel, params string[] aColumns);

        /// <summary>
        /// 创建条件之等于。
        /// </summary>
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// 创建条件之不等于。
        /// </summary>
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// 创建条件之包含于。
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        /// <summary>
        /// 创建条件之包含于。
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        /// <summary>
        /// 创建条件之包含于。
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        /// <summary>
        /// 创建条件之不包含于。
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);

        /// <summary>
        /// 创建条件之不包含于。
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);

        /// <summary>
        /// 创建条件之不包含于。
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);

        /// <summary>
        /// 创建条件之不包含于。
        /// </summary>
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        /// 创建条件之类似于。
        /// </summary>
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        /// 创建条件之不类似于。
        /// </summary>
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);

        /// <summary>
        /// 创建条件之在...之间。
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, System.DateTime aLeft, System.DateTime aRight);

        /// <summary>
        /// 创建条件之在...之间。
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);

        /// <summary>
        /// 创建条件之在...之间。
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);

        /// <summary>
        /// 创建条件之在...之间。
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);

        /// <summary>
        /// 创建条件之在...之间。
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);

        /// <summary>
        /// 创建条件之不存在。
        /// </summary>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        /// 创建用户自定义条件。
        /// </summary>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);

        /// <summary>
        /// 创建排序条件。
        /// </summary>
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

        /// <summary>
        /// 创建分组条件。
        /// </summary>
        SqlGroup GetGroup(string aColumnName);

        /// <summary>
        /// 创建查询语句需要的列名。
        /// </summary>
        SqlColumn[] GetColumns(params string[] aColumnName);

        #endregion
    }
}

/*
 * Declares the data-access contract for JW_DBInfo records. Given a DbConnection, its methods build
 * insert, replace, delete, update and select commands. Factory methods supply the SqlWhere,
 * SqlSort, SqlGroup and SqlColumn values that those builders take. Conditions from the GetWhere
 * methods are collected into a List<SqlWhere> and passed to the delete, update or select builders.
 * SetParameter then fills a command that already exists from a JW_DBInfo instance.
 */
namespace Editor.DalInterface.EditorReport
{
    #region using

    using System.Collections.Generic;
    using System.Data.Common;  //请先添加引用 

    using Editor.Domain.EditorReport; //请先添加引用 
    using Editor.Domain.SQL.Enum;
    using Editor.Domain.SQL.Model; //请先添加引用 
    using Editor.DalInterface.Basic;
    #endregion
    
     /// <summary>
    /// 描述:IDBInfo
    /// </summary>
    public interface IDBInfo : IBasic
    {
        #region Command生成
        /// <summary>
        /// Insert takes only the connection, with no condition or column list, so the values to
        /// write reach the command through SetParameter.
        /// </summary>
        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// The three-argument SetParameter also takes a params list of column names, so the same
        /// names can be given to both calls.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        /// <summary>
        /// aColumns has the same type as the array GetColumns returns, so that result can be passed
        /// straight in; the sort and group lists are filled from GetSort and GetGroup.
        /// </summary>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        long GetMax(DbConnection aConn, string aColumn);
        void SetParameter(DbCommand aComm, JW_DBInfo aModel);
        void SetParameter(DbCommand aComm, JW_DBInfo aModel, params string[] aColumns);
        #endregion

        #region Sql语句生成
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
        /// <summary>
        /// Every BetweenAnd overload takes both bounds as one type (DateTime, string, long, int or
        /// double), so mixed bound types do not compile.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, System.DateTime aLeft, System.DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(string aColumnName);
        SqlColumn[] GetColumns(params string[] aColumnName);
        #endregion
    }
}

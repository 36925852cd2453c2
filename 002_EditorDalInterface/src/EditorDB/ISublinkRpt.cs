/*
 * Declares the data-access contract for JW_SublinkRpt rows, extending IBasic. Command members take
 * a DbConnection and return a DbCommand. The SetParameter overloads load such a command from a
 * JW_SublinkRpt model, either for all of its columns or only for named ones. The builder members
 * create the SqlWhere, SqlSort, SqlGroup and SqlColumn values passed to the delete, update and
 * select members.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;
namespace Editor.DalInterface.EditorDB
{
    public interface ISublinkRpt : IBasic
    {
        #region 处理Command的方法
        DbCommand GetInsertCommand(DbConnection aConn);
        /// <summary>
        /// Has the same inputs as GetInsertCommand, only a connection, so the values are set
        /// afterwards with SetParameter.
        /// </summary>
        DbCommand GetReplaceCommand(DbConnection aConn);
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);
        /// <summary>
        /// Sorting and grouping arrive as separate lists from GetSort and GetGroup, kept apart from
        /// the where conditions.
        /// </summary>
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        long GetMax(DbConnection aConn, string aColumn);
        #endregion

        #region 处理Command的参数的方法
        /// <summary>
        /// The model type ties this overload to JW_SublinkRpt, so a model of a sibling report type
        /// cannot be passed in.
        /// </summary>
        void SetParameter(DbCommand aComm, JW_SublinkRpt aModel);
        void SetParameter(DbCommand aComm, JW_SublinkRpt aModel, params string[] aColumns);
        #endregion

        #region 处理where语法
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);
        /// <summary>
        /// The three Contain overloads differ only in the list's element type: string, long or int.
        /// </summary>
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        /// <summary>
        /// The string value is given as is, with no separate escape or pattern argument.
        /// </summary>
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);
        /// <summary>
        /// Only the column and an ESqlOrder are taken; the order of several sorts follows their
        /// order in the list passed to GetSelectCommand.
        /// </summary>
        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(string aColumnName);
        SqlColumn[] GetColumns(params string[] aColumnName);
        #endregion
    }
}

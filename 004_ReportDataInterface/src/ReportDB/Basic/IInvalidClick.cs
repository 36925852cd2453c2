/*
 * Declares the database contract for MInvalidClick records. Command members take a DbConnection
 * and return a DbCommand, while factory members produce the conditions, sorts, groups and columns
 * those commands take. Delete and update each come in a SqlWhere-list form and an Int64-key form,
 * and there is no restore command. The only members here that take an MInvalidClick are the two
 * SetParameter overloads.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data.Common;

using Pro.Common;

using Report.DataInterface.Basic;
using Report.Model.Common;
using Report.Model.ReportDB;
using Report.Model.SQL.Enum;
using Report.Model.SQL.Model;

#endregion

namespace Report.DataInterface.ReportDB.Basic
{
    /// <summary>
    /// Extending IBasic adds the members of IBasic to what an implementer must provide.
    /// </summary>
    public interface IInvalidClick : IBasic
    {
        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        /// <summary>
        /// This is the key-based delete: a single Int64 replaces the SqlWhere list of the overload
        /// above.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, Int64 aUuid);
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params String[] aColumns);
        /// <summary>
        /// Column names arrive as params, so calling with none passes an empty array rather than
        /// null.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, Int64 aUuid, params String[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <summary>
        /// This returns an Int64 for the named column rather than a DbCommand.
        /// </summary>
        Int64 GetMax(DbConnection aConn, String aColumn);

        void SetParameter(DbCommand aComm, MInvalidClick aModel);
        void SetParameter(DbCommand aComm, MInvalidClick aModel, params String[] aColumns);

        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, String aColumnName, Object aValue);
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, String aColumnName, Object aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<String> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int64> aValue);
        SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int32> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<String> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int64> aValue);
        SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, String aColumnName, List<Int32> aValue);
        SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, String aColumnName, String aValue);
        SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, String aColumnName, String aValue);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, String aLeft, String aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Int64 aLeft, Int64 aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Int32 aLeft, Int32 aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Double aLeft, Double aRight);
        /// <summary>
        /// GetWhereNotExists takes a column name and a String tag, while GetWhereCustom below takes
        /// only a tag and no column.
        /// </summary>
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, String aColumnName, String aTag);
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, String aTag);
        SqlSort GetSort(String aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(String aColumnName);
        /// <summary>
        /// The returned SqlColumn array fits the params SqlColumn[] parameter of GetSelectCommand
        /// and GetSelectSingleCommand.
        /// </summary>
        SqlColumn[] GetColumns(params String[] aColumnName);

        /// <summary>
        /// This adds a BaseReportFileFilter and an Int64 ID list in front of the arguments
        /// GetSelectCommand takes.
        /// </summary>
        DbCommand GetSelectSingleCommand(DbConnection aConn, BaseReportFileFilter fileFilter, List<Int64> IDs, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}

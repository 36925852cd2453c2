/*
 * Declares the database contract for MGroup records. Command members take a DbConnection and
 * return a DbCommand for the caller to run, and factory members build the SqlWhere, SqlSort,
 * SqlGroup and SqlColumn values those commands accept. Conditions are built first, gathered into
 * lists and passed to a command member, and for writes an MGroup is bound through SetParameter.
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
    /// Extending IBasic means an implementer must also supply every member IBasic declares.
    /// </summary>
    public interface IGroup : IBasic
    {
        /// <summary>
        /// No MGroup is passed here, so row values cannot come from this call; SetParameter is the
        /// member that takes a DbCommand together with an MGroup.
        /// </summary>
        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        /// <summary>
        /// There are two delete forms: this one narrows rows by a SqlWhere list, and the next uses
        /// a single Int64 key.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        DbCommand GetDeleteCommand(DbConnection aConn, Int64 aUuid);
        /// <summary>
        /// The params column names pair with the SetParameter overload that takes the same kind of
        /// String array.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params String[] aColumns);
        DbCommand GetUpdateCommand(DbConnection aConn, Int64 aUuid, params String[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
        DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);

        /// <summary>
        /// This returns an Int64, not a DbCommand, so the call itself works against the connection
        /// for the named column.
        /// </summary>
        Int64 GetMax(DbConnection aConn, String aColumn);

        void SetParameter(DbCommand aComm, MGroup aModel);
        void SetParameter(DbCommand aComm, MGroup aModel, params String[] aColumns);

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
        /// <summary>
        /// Five overloads cover DateTime, String, Int64, Int32 and Double, and both bounds of one
        /// call share a type.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, DateTime aLeft, DateTime aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, String aLeft, String aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Int64 aLeft, Int64 aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Int32 aLeft, Int32 aRight);
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, String aColumnName, Double aLeft, Double aRight);
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, String aColumnName, String aTag);
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, String aTag);
        SqlSort GetSort(String aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(String aColumnName);
        SqlColumn[] GetColumns(params String[] aColumnName);

        DbCommand GetSelectSingleCommand(DbConnection aConn, BaseReportFileFilter fileFilter, List<Int64> IDs, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}

/*
 * Declares the database contract for MIdeaRpt records, with the same build-command-then-bind shape
 * as the other record types but a smaller command set: there is no Int64-key delete or update and
 * no restore command. Filters, sorts, groups and column lists come from the factory members and
 * feed GetSelectCommand, GetDeleteCommand and GetUpdateCommand.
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
    /// Extending IBasic adds whatever IBasic declares to this contract.
    /// </summary>
    public interface IIdeaRpt : IBasic
    {
        DbCommand GetInsertCommand(DbConnection aConn);
        DbCommand GetReplaceCommand(DbConnection aConn);
        /// <summary>
        /// Delete and update here take only SqlWhere lists, so changing or removing a row by key
        /// needs a condition such as one from GetWhereEqual.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params String[] aColumns);
        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <summary>
        /// GetMax yields an Int64 directly for the named column instead of a command.
        /// </summary>
        Int64 GetMax(DbConnection aConn, String aColumn);

        void SetParameter(DbCommand aComm, MIdeaRpt aModel);
        /// <summary>
        /// The params overload takes column names alongside the model, in the same form as the
        /// params list of GetUpdateCommand.
        /// </summary>
        void SetParameter(DbCommand aComm, MIdeaRpt aModel, params String[] aColumns);

        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, String aColumnName, Object aValue);
        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, String aColumnName, Object aValue);
        /// <summary>
        /// Three Contain overloads, and three NotContain overloads below, accept String, Int64 or
        /// Int32 lists; other element types have no overload.
        /// </summary>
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
        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, String aColumnName, String aTag);
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, String aTag);
        SqlSort GetSort(String aColumnName, ESqlOrder aOrder);
        SqlGroup GetGroup(String aColumnName);
        SqlColumn[] GetColumns(params String[] aColumnName);

        /// <summary>
        /// Unlike GetSelectCommand, this takes a BaseReportFileFilter and a list of Int64 IDs ahead
        /// of the usual where, sort, group and column arguments.
        /// </summary>
        DbCommand GetSelectSingleCommand(DbConnection aConn, BaseReportFileFilter fileFilter, List<Int64> IDs, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}

/*
 * Declares a data-access contract, extending IBasic, whose members create DbCommand objects for a
 * given DbConnection, fill them from a JW_SeniorAndroid model, and build the SqlWhere, SqlSort,
 * SqlGroup and SqlColumn values those commands take. The builder methods feed the command methods:
 * a caller builds lists of SqlWhere, SqlSort and SqlGroup from them and passes those lists, plus a
 * SqlColumn array from GetColumns, into the select, update, delete and restore methods. Because
 * SetParameter receives an existing command, a command must be obtained before it is filled.
 */
using System.Collections.Generic;
using System.Data.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.Basic;

namespace Editor.DalInterface.EditorDB
{
    public interface ISeniorAndroid : IBasic
    {
        /// <summary>
        /// Insert and replace take no model, so the model's values must reach the returned command
        /// some other way, such as SetParameter.
        /// </summary>
        DbCommand GetInsertCommand(DbConnection aConn);

        DbCommand GetReplaceCommand(DbConnection aConn);

        /// <summary>
        /// Delete, update and restore each come in two overloads: one filtered by a list of
        /// SqlWhere conditions and one by a single long identifier.
        /// </summary>
        DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere);

        DbCommand GetDeleteCommand(DbConnection aConn, long aUuid);

        /// <summary>
        /// The trailing params array lets a caller name the columns inline.
        /// </summary>
        DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns);

        DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns);

        DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere);

        DbCommand GetRestoreCommand(DbConnection aConn, long aUuid);

        /// <summary>
        /// Copy and delete-readd take the same six long identifiers in the same order, so a caller
        /// can pass one set of arguments to either method.
        /// </summary>
        DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);

        DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID);

        /// <summary>
        /// One overload takes a list of indexes and the other takes a single index.
        /// </summary>
        DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs);

        DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex);

        DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID, long aPlanID, long aGroupID);

        DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid);

        /// <summary>
        /// Returns a long for a column chosen at run time by name.
        /// </summary>
        long GetMax(DbConnection aConn, string aColumn);

        void SetParameter(DbCommand aComm, JW_SeniorAndroid aModel);

        /// <summary>
        /// This overload adds a params column list, matching the column list given to
        /// GetUpdateCommand.
        /// </summary>
        void SetParameter(DbCommand aComm, JW_SeniorAndroid aModel, params string[] aColumns);

        /// <summary>
        /// Every where builder takes an ESqlConnectionSign first and returns one SqlWhere to add to
        /// the lists the command methods accept.
        /// </summary>
        SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue);

        /// <summary>
        /// The Contain and NotContain overloads differ only in the list's element type (string,
        /// long or int). NotContain also has a form that takes a string tag.
        /// </summary>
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
        /// BetweenAnd is overloaded for DateTime, string, long, int and double bounds, each given
        /// as a left value and a right value.
        /// </summary>
        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, System.DateTime aLeft, System.DateTime aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight);

        SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight);

        SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag);

        /// <summary>
        /// Takes no column name, only a connection sign and a string.
        /// </summary>
        SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag);

        SqlSort GetSort(string aColumnName, ESqlOrder aOrder);

        SqlGroup GetGroup(string aColumnName);

        /// <summary>
        /// Turns column names into the SqlColumn array that the select methods accept as their
        /// params argument.
        /// </summary>
        SqlColumn[] GetColumns(params string[] aColumnName);

        /// <summary>
        /// Both validation commands are keyed by a single parent identifier.
        /// </summary>
        DbCommand GetRepeatValidCommand(DbConnection aConn, long aParentUUID);

        DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID);

        DbCommand GetSelectUnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);

        /// <summary>
        /// Differs from GetSelectCommand by two DateTime bounds placed before the usual where,
        /// sort, group and column arguments.
        /// </summary>
        DbCommand GetSelectFullCommand(DbConnection aConn, System.DateTime aStartDate, System.DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns);
    }
}

/*
 * Declares the shared data-access contract that the table interfaces inherit. The execute helpers
 * come in pairs: one form takes a connection, SQL text and any number of parameters, and the other
 * takes a prepared DbCommand. Both forms return the same result kinds: an affected-row count, a
 * single value, a reader, a DataTable or a DataSet. The builders for where, sort, group and column
 * pieces take an explicit table name.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Report.Model;
using Report.Model.Common;
using Report.Model.SQL.Model;
using Report.Model.SQL.Enum;

namespace Report.DataInterface.Basic
{
    public interface IBasic
    {
        int ExecuteNonQuery(DbConnection aConn, string aSqlText, params DbParameter[] aParameters);

        int ExecuteNonQuery(DbCommand aComm);

        object ExecuteScalar(DbConnection aConn, string aSqlText, params DbParameter[] aParameters);

        object ExecuteScalar(DbCommand aComm);

        DbDataReader ExecuteReader(DbConnection aConn, string aSqlText, params DbParameter[] aParameters);

        DbDataReader ExecuteReader(DbCommand aComm);

        DataTable GetDataTable(DbConnection aConn, string aSqlText, params DbParameter[] aParameters);

        DataTable GetDataTable(DbCommand aComm);

        DataSet GetDataSet(DbConnection aConn, string aSqlText, params DbParameter[] aParameters);

        DataSet GetDataSet(DbCommand aComm);

        void SetParameter(DbCommand aComm, string aName, object aValue);

        /// <summary>
        /// aValueIsColumn defaults to false and aTag is optional, so a plain comparison needs only
        /// the first five arguments.
        /// </summary>
        SqlWhere GetWhere(string aTableName, string aColumnName, ESqlConnectionSign aConnectionSign, ESqlSearchSign aSearchSign, object aValue, bool aValueIsColumn = false, string aTag = "");

        SqlSort GetSort(string aTableName, string aColumnName, ESqlOrder aOrder);

        SqlGroup GetGroup(string aTableName, string aColumnName);

        SqlColumn GetColumn(string aTableName, string aColumnName);

        DbCommand GetCustomCommand(DbConnection aConn, string aSqlText, List<DbParameter> aParameters);
    }
}

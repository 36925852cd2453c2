using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;
using Editor.DalInterface.Basic;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.Basic
{
    /// <summary>
    /// What every D* class shares: running commands, parameters, and the builders of where, sort,
    /// group and column models. Commands run on the connection the caller hands in.
    /// </summary>
    public partial class DBasic : IBasic
    {
        /// <summary> The table of a D* class: DGroup works on JW_Group. </summary>
        protected virtual string Table => "JW_" + GetType().Name.Substring(1);

        public int ExecuteNonQuery(DbConnection aConn, string aSqlText, params DbParameter[] aParameters)
        {
            using (DbCommand comm = GetCustomCommand(aConn, aSqlText, aParameters.ToList())) return ExecuteNonQuery(comm);
        }

        public int ExecuteNonQuery(DbCommand aComm)
        {
            return aComm.ExecuteNonQuery();
        }

        public object ExecuteScalar(DbConnection aConn, string aSqlText, params DbParameter[] aParameters)
        {
            using (DbCommand comm = GetCustomCommand(aConn, aSqlText, aParameters.ToList())) return ExecuteScalar(comm);
        }

        public object ExecuteScalar(DbCommand aComm)
        {
            return aComm.ExecuteScalar();
        }

        /// <summary> The reader holds the command's connection; the caller closes the reader. </summary>
        public DbDataReader ExecuteReader(DbConnection aConn, string aSqlText, params DbParameter[] aParameters)
        {
            return ExecuteReader(GetCustomCommand(aConn, aSqlText, aParameters.ToList()));
        }

        public DbDataReader ExecuteReader(DbCommand aComm)
        {
            return aComm.ExecuteReader();
        }

        public DataTable GetDataTable(DbConnection aConn, string aSqlText, params DbParameter[] aParameters)
        {
            using (DbCommand comm = GetCustomCommand(aConn, aSqlText, aParameters.ToList())) return GetDataTable(comm);
        }

        public DataTable GetDataTable(DbCommand aComm)
        {
            DataTable table = new DataTable();
            using (DbDataReader reader = aComm.ExecuteReader()) table.Load(reader);
            return table;
        }

        public DataSet GetDataSet(DbConnection aConn, string aSqlText, params DbParameter[] aParameters)
        {
            using (DbCommand comm = GetCustomCommand(aConn, aSqlText, aParameters.ToList())) return GetDataSet(comm);
        }

        public DataSet GetDataSet(DbCommand aComm)
        {
            DataSet set = new DataSet();
            using (DbDataReader reader = aComm.ExecuteReader())
            {
                while (!reader.IsClosed)
                {
                    DataTable table = new DataTable();
                    table.Load(reader);
                    set.Tables.Add(table);
                }
            }
            return set;
        }

        /// <summary>
        /// Sets the value of @aName ("UUID", "@UUID"), adding the parameter when the command has none
        /// of that name. Every other name the command's text holds gets a parameter too, NULL until set.
        /// </summary>
        public void SetParameter(DbCommand aComm, string aName, object aValue)
        {
            AddUnset(aComm);
            SetValue(aComm, aName, aValue);
        }

        /// <summary> Gives every name the command's text holds and the command does not a parameter, NULL. </summary>
        private static void AddUnset(DbCommand aComm)
        {
            foreach (Match m in Regex.Matches(aComm.CommandText, @"(?<![\w@:$])[@:$]([A-Za-z_]\w*)"))
            {
                if (IndexOf(aComm, m.Groups[1].Value) < 0) aComm.Parameters.Add(new SQLiteParameter(m.Value, DBNull.Value));
            }
        }

        /// <summary> Sets the value of @aName, adding the parameter when the command has none of that name. </summary>
        private static void SetValue(DbCommand aComm, string aName, object aValue)
        {
            string name = aName.TrimStart('@', ':', '$');
            int index = IndexOf(aComm, name);
            if (index >= 0) aComm.Parameters[index].Value = ToDbValue(aValue);
            else aComm.Parameters.Add(new SQLiteParameter("@" + name, ToDbValue(aValue)));
        }

        private static int IndexOf(DbCommand aComm, string aName)
        {
            for (int i = 0; i < aComm.Parameters.Count; i++)
            {
                if (string.Equals(aComm.Parameters[i].ParameterName.TrimStart('@', ':', '$'), aName, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }

        /// <summary> The stored form of a value: enums as their number, null as DBNull. </summary>
        public static object ToDbValue(object aValue)
        {
            if (aValue == null) return DBNull.Value;
            if (aValue is Enum) return Convert.ToInt64(aValue);
            return aValue;
        }

        public SqlWhere GetWhere(string aTableName, string aColumnName, ESqlConnectionSign aConnectionSign, ESqlSearchSign aSearchSign, object aValue, bool aValueIsColumn = false, string aTag = "")
        {
            return new SqlWhere { TableName = aTableName, ColumnName = aColumnName, Connection = aConnectionSign, Search = aSearchSign, Value = aValue, ValueIsColumn = aValueIsColumn, Tag = aTag };
        }

        public SqlSort GetSort(string aTableName, string aColumnName, ESqlOrder aOrder)
        {
            return new SqlSort { TableName = aTableName, ColumnName = aColumnName, Order = aOrder };
        }

        public SqlGroup GetGroup(string aTableName, string aColumnName)
        {
            return new SqlGroup { TableName = aTableName, ColumnName = aColumnName };
        }

        public SqlColumn GetColumn(string aTableName, string aColumnName)
        {
            return new SqlColumn { TableName = aTableName, ColumnName = aColumnName };
        }

        public virtual DbCommand GetCustomCommand(DbConnection aConn, string aSqlText, List<DbParameter> aParameters)
        {
            DbCommand comm = new SQLiteCommand { Connection = (SQLiteConnection)aConn, CommandText = aSqlText };
            if (aParameters != null) comm.Parameters.AddRange(aParameters.ToArray());
            return comm;
        }

        #region builders of the table contracts (the D* table's own columns)

        public SqlWhere GetWhereEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue) => Where(aConnectionSign, aColumnName, ESqlSearchSign.Equal, aValue);
        public SqlWhere GetWhereNotEqual(ESqlConnectionSign aConnectionSign, string aColumnName, object aValue) => Where(aConnectionSign, aColumnName, ESqlSearchSign.NotEqual, aValue);
        public SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue) => Where(aConnectionSign, aColumnName, ESqlSearchSign.In, aValue);
        public SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue) => Where(aConnectionSign, aColumnName, ESqlSearchSign.In, aValue);
        public SqlWhere GetWhereContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue) => Where(aConnectionSign, aColumnName, ESqlSearchSign.In, aValue);
        public SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<string> aValue) => Where(aConnectionSign, aColumnName, ESqlSearchSign.NotIn, aValue);
        public SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<long> aValue) => Where(aConnectionSign, aColumnName, ESqlSearchSign.NotIn, aValue);
        public SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, List<int> aValue) => Where(aConnectionSign, aColumnName, ESqlSearchSign.NotIn, aValue);
        /// <summary> Not in the rows of a sub-select given as text. </summary>
        public SqlWhere GetWhereNotContain(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag) => GetWhere(Table, aColumnName, aConnectionSign, ESqlSearchSign.NotIn, null, false, aTag);
        public SqlWhere GetWhereLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue) => Where(aConnectionSign, aColumnName, ESqlSearchSign.Like, aValue);
        public SqlWhere GetWhereNotLike(ESqlConnectionSign aConnectionSign, string aColumnName, string aValue) => Where(aConnectionSign, aColumnName, ESqlSearchSign.NotLike, aValue);
        /// <summary> Whole days: from aLeft's midnight to the last moment of aRight's day, on the table's day column where it has one. </summary>
        public SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, DateTime aLeft, DateTime aRight) => Where(aConnectionSign, DayColumn ?? aColumnName, ESqlSearchSign.Between, Days(aLeft, aRight));
        public SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, string aLeft, string aRight) => Where(aConnectionSign, aColumnName, ESqlSearchSign.Between, new object[] { aLeft, aRight });
        public SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, long aLeft, long aRight) => Where(aConnectionSign, aColumnName, ESqlSearchSign.Between, new object[] { aLeft, aRight });
        public SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, int aLeft, int aRight) => Where(aConnectionSign, aColumnName, ESqlSearchSign.Between, new object[] { aLeft, aRight });
        public SqlWhere GetWhereBetweenAnd(ESqlConnectionSign aConnectionSign, string aColumnName, double aLeft, double aRight) => Where(aConnectionSign, aColumnName, ESqlSearchSign.Between, new object[] { aLeft, aRight });
        public SqlWhere GetWhereNotExists(ESqlConnectionSign aConnectionSign, string aColumnName, string aTag) => GetWhere(Table, aColumnName, aConnectionSign, ESqlSearchSign.NotExists, null, false, aTag);
        public SqlWhere GetWhereCustom(ESqlConnectionSign aConnectionSign, string aTag) => GetWhere(Table, null, aConnectionSign, ESqlSearchSign.Custom, null, false, aTag);
        public SqlSort GetSort(string aColumnName, ESqlOrder aOrder) => GetSort(Table, aColumnName, aOrder);
        public SqlGroup GetGroup(string aColumnName) => GetGroup(Table, aColumnName);
        public SqlColumn[] GetColumns(params string[] aColumnName) => aColumnName.Select(c => GetColumn(Table, c)).ToArray();

        /// <summary> The column that holds a row's day, which every filter between dates means (the report tables' Date); null where the caller names it. </summary>
        protected virtual string DayColumn => null;

        protected static object[] Days(DateTime aLeft, DateTime aRight) => new object[] { aLeft.Date, aRight.Date.AddDays(1).AddTicks(-1) };

        private SqlWhere Where(ESqlConnectionSign aSign, string aColumnName, ESqlSearchSign aSearch, object aValue) => GetWhere(Table, aColumnName, aSign, aSearch, aValue);

        #endregion

        /// <summary> The largest value of a column of the table, 0 when it has no rows. </summary>
        public long GetMax(DbConnection aConn, string aColumn)
        {
            object max = ExecuteScalar(aConn, "SELECT MAX(" + aColumn + ") FROM " + Table);
            return max == null || max is DBNull ? 0 : Convert.ToInt64(max);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.Basic
{
    /// <summary>
    /// Commands the D* classes build alike, over the table's own columns (UUID, PlanUUID, GroupUUID,
    /// LocalStatus…). Values go in as parameters.
    /// </summary>
    public partial class DBasic
    {
        /// <summary> A command over aSql with the parameters named in pairs (name, value). </summary>
        protected DbCommand Command(DbConnection aConn, string aSql, params object[] aNameValues)
        {
            DbCommand comm = GetCustomCommand(aConn, aSql, null);
            for (int i = 0; i + 1 < aNameValues.Length; i += 2) SetParameter(comm, (string)aNameValues[i], aNameValues[i + 1]);
            return comm;
        }

        private DbCommand Command(DbConnection aConn, StringBuilder aSql, List<SQLiteParameter> aParameters)
        {
            DbCommand comm = GetCustomCommand(aConn, aSql.ToString(), null);
            comm.Parameters.AddRange(aParameters.ToArray());
            return comm;
        }

        private static string Columns(string aTable, SqlColumn[] aColumns)
        {
            if (aColumns == null || aColumns.Length == 0) return aTable + ".*";
            return string.Join(",", aColumns.Select(c => string.IsNullOrEmpty(c.TableName) ? c.ColumnName : c.TableName + "." + c.ColumnName));
        }

        /// <summary> The columns of an entity: its public properties. </summary>
        protected static string[] ColumnsOf(Type aEntity)
        {
            return aEntity.GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => p.Name).ToArray();
        }

        protected DbCommand InsertCommand(DbConnection aConn, string aVerb, params string[] aColumns)
        {
            return Command(aConn, aVerb + " INTO " + Table + "(" + string.Join(",", aColumns) + ") VALUES(@" + string.Join(",@", aColumns) + ")");
        }

        protected DbCommand DeleteCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder sql = new StringBuilder("DELETE FROM " + Table + " ");
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            SqlWhereHelper.AppendWhere(sql, aWhere, parameters);
            return Command(aConn, sql, parameters);
        }

        protected DbCommand DeleteCommand(DbConnection aConn, long aUuid)
        {
            return Command(aConn, "DELETE FROM " + Table + " WHERE UUID=@UUID", "UUID", aUuid);
        }

        /// <summary> Moves the row aSUUID under new parents as the new row aUUID: a copy, then the source deleted. </summary>
        protected DbCommand DeleteReAddCommand(DbConnection aConn, long aSUUID, long aUUID, params object[] aNameValues)
        {
            DbCommand comm = CopyCommand(aConn, aSUUID, aUUID, aNameValues);
            comm.CommandText += " DELETE FROM " + Table + " WHERE UUID=@SUUID;";
            return comm;
        }

        protected DbCommand SelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, SqlColumn[] aColumns)
        {
            return SelectCommand(aConn, Columns(Table, aColumns), Table, aWhere, aSorts, aGroups);
        }

        private DbCommand SelectCommand(DbConnection aConn, string aColumns, string aFrom, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups)
        {
            StringBuilder sql = new StringBuilder("SELECT " + aColumns + " FROM " + aFrom + " ");
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            SqlWhereHelper.AppendWhere(sql, aWhere, parameters);
            SqlWhereHelper.AppendGroup(sql, aGroups);
            SqlWhereHelper.AppendSort(sql, aSorts);
            return Command(aConn, sql, parameters);
        }

        /// <summary> Sets each named column from the parameter of its name, which the caller fills. </summary>
        protected DbCommand UpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns)
        {
            StringBuilder sql = new StringBuilder("UPDATE " + Table + " SET " + string.Join(",", aColumns.Select(c => c + "=@" + c)));
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            SqlWhereHelper.AppendWhere(sql, aWhere, parameters);
            return Command(aConn, sql, parameters);
        }

        protected DbCommand UpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns)
        {
            return UpdateCommand(aConn, new List<SqlWhere> { GetWhereEqual(Domain.SQL.Enum.ESqlConnectionSign.And, "UUID", aUuid) }, aColumns);
        }

        /// <summary> Brings rows marked deleted back as modified. </summary>
        protected DbCommand RestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder sql = new StringBuilder("UPDATE " + Table + " SET LocalStatus=@Restored WHERE LocalStatus=@Deleted ");
            List<SQLiteParameter> parameters = new List<SQLiteParameter>
            {
                new SQLiteParameter("@Restored", (long)EditLocalStatus.Modified), new SQLiteParameter("@Deleted", (long)EditLocalStatus.Deleted)
            };
            SqlWhereHelper.AppendWhere(sql, aWhere, parameters);
            return Command(aConn, sql, parameters);
        }

        protected DbCommand RestoreCommand(DbConnection aConn, long aUuid)
        {
            return RestoreCommand(aConn, new List<SqlWhere> { GetWhereEqual(Domain.SQL.Enum.ESqlConnectionSign.And, "UUID", aUuid) });
        }

        /// <summary> After an upload adds the row: stores the ids the platform gave it and marks it unchanged. </summary>
        protected DbCommand UploadAddCommand(DbConnection aConn, long aUuid, params object[] aNameValues)
        {
            string sets = string.Concat(Enumerable.Range(0, aNameValues.Length / 2).Select(i => aNameValues[2 * i] + "=@" + aNameValues[2 * i] + ","));
            List<object> values = new List<object>(aNameValues) { "UUID", aUuid, "LocalStatus", EditLocalStatus.Normal };
            return Command(aConn, "UPDATE " + Table + " SET " + sets + "LocalStatus=@LocalStatus WHERE UUID=@UUID", values.ToArray());
        }

        /// <summary> After an upload changes the row: marks it unchanged. </summary>
        protected DbCommand UploadUpdateCommand(DbConnection aConn, long aUuid)
        {
            return UploadAddCommand(aConn, aUuid);
        }

        /// <summary> IsDefault 1 for the rows given by UUID, 0 for all others. </summary>
        protected DbCommand DefaultTagCommand(DbConnection aConn, List<long> aIndexs)
        {
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            StringBuilder sql = new StringBuilder("UPDATE " + Table + " SET IsDefault=CASE WHEN ");
            sql.Append(aIndexs.Count == 0 ? "0" : "UUID IN (" + string.Join(",", aIndexs.Select((v, i) => "@d" + i)) + ")").Append(" THEN 1 ELSE 0 END");
            parameters.AddRange(aIndexs.Select((v, i) => new SQLiteParameter("@d" + i, v)));
            return Command(aConn, sql, parameters);
        }

        /// <summary>
        /// Copies the row aSUUID as a new, locally added row aUUID without an online id, with the
        /// columns given in pairs (PlanUUID, …) set to their new values.
        /// </summary>
        protected DbCommand CopyCommand(DbConnection aConn, long aSUUID, long aUUID, params object[] aNameValues)
        {
            string sets = string.Concat(Enumerable.Range(0, aNameValues.Length / 2).Select(i => "," + aNameValues[2 * i] + "=@" + aNameValues[2 * i]));
            List<object> values = new List<object>(aNameValues) { "SUUID", aSUUID, "UUID", aUUID, "ID", 0L, "LocalStatus", EditLocalStatus.Added };
            return Command(aConn, "DROP TABLE IF EXISTS temp.JW_Copy; CREATE TEMP TABLE JW_Copy AS SELECT * FROM " + Table + " WHERE UUID=@SUUID;"
                + " UPDATE temp.JW_Copy SET UUID=@UUID,ID=@ID,LocalStatus=@LocalStatus" + sets + ";"
                + " INSERT INTO " + Table + " SELECT * FROM temp.JW_Copy; DROP TABLE temp.JW_Copy;", values.ToArray());
        }

        /// <summary> The rows of one parent (aParentColumn) that are not deleted; @Name and @UUID are left to the caller. </summary>
        protected DbCommand RepeatValidCommand(DbConnection aConn, string aParentColumn, long aParentUUID, string aNameColumn)
        {
            return Command(aConn, "SELECT * FROM " + Table + " WHERE " + aParentColumn + "=@Parent AND LocalStatus<>@Deleted AND " + aNameColumn + "=@Name AND UUID<>@UUID",
                "Parent", aParentUUID, "Deleted", EditLocalStatus.Deleted);
        }

        /// <summary> The rows with the names of their plan (PlanName) and group (GroupName) where they have them. </summary>
        public DbCommand UnionCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, SqlColumn[] aColumns)
        {
            return SelectCommand(aConn, Columns(Table, aColumns) + Names(), Joined(), aWhere, aSorts, aGroups);
        }

        private bool InGroup => Table != JW_Plan.TableName && Table != JW_Group.TableName && Table != JW_Account.TableName;

        private string Names()
        {
            return (Table == JW_Group.TableName || InGroup ? "," + JW_Plan.TableName + ".Name AS PlanName" : "") + (InGroup ? "," + JW_Group.TableName + ".Name AS GroupName" : "");
        }

        private string Joined()
        {
            return Table + (Table == JW_Group.TableName || InGroup ? " LEFT JOIN " + JW_Plan.TableName + " ON " + Table + ".PlanUUID=" + JW_Plan.TableName + ".UUID" : "")
                + (InGroup ? " LEFT JOIN " + JW_Group.TableName + " ON " + Table + ".GroupUUID=" + JW_Group.TableName + ".UUID" : "");
        }

        /// <summary> The union rows with their report sums (impressions, clicks, cost; click rate and cost per click) between two dates. </summary>
        public DbCommand FullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, SqlColumn[] aColumns)
        {
            string report = "(SELECT UUID,SUM(Impression) AS Impression,SUM(Click) AS Click,SUM(Cost) AS Cost FROM " + Table + "Rpt WHERE Date BETWEEN @Start AND @End GROUP BY UUID) R";
            DbCommand comm = SelectCommand(aConn, Columns(Table, aColumns) + Names() + ","
                + "IFNULL(R.Impression,0) AS Impression,IFNULL(R.Click,0) AS Click,IFNULL(R.Cost,0) AS Cost,IFNULL(R.Click*1.0/R.Impression,0) AS Ctr,IFNULL(R.Cost/R.Click,0) AS Cpc", Joined() + " LEFT JOIN " + report + " ON " + Table + ".UUID=R.UUID", aWhere, aSorts, aGroups);
            SetParameter(comm, "Start", aStartDate.Date);
            SetParameter(comm, "End", aEndDate.Date);
            return comm;
        }

        /// <summary>
        /// Fills the named columns from the model's properties of the same name; with none named, every
        /// parameter the command's text names and the command does not hold yet (a name the model
        /// lacks gets NULL).
        /// </summary>
        protected void SetModel(DbCommand aComm, object aModel, params string[] aColumns)
        {
            IEnumerable<string> names = aColumns != null && aColumns.Length > 0 ? aColumns
                : Regex.Matches(aComm.CommandText, @"[@:$](\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct()
                    .Where(n => IndexOf(aComm, n) < 0).ToList();
            AddUnset(aComm);
            foreach (string name in names)
            {
                PropertyInfo property = aModel.GetType().GetProperty(name.TrimStart('@'), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                SetValue(aComm, name, property?.GetValue(aModel));
            }
        }
    }
}

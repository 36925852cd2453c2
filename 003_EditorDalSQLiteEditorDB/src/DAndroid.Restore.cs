/*
 * Builds, without running them, SQLite UPDATE commands that undo a soft delete in the Android
 * table. Each command sets isDeleted and commitId to 0. It also copies commitUuid and updateTime
 * from whichever row of the table has the largest commitId. One overload picks the rows with a
 * caller-supplied list of SqlWhere conditions, and the other picks them by a single uuid. The
 * caller gets a command bound to the given connection, and running it yields the id of every row
 * it changed.
 */
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Editor.Domain;
using System.Data.SQLite;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB {
    public partial class DAndroid : DBasic, IAndroid {
        /// <summary>
        /// 还原时的描述语句
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) {
            StringBuilder lsbCommandText = new StringBuilder();
            List<SQLiteParameter> lsbParameters = new List<SQLiteParameter>();  // 参数SQLiteParameter
            lsbCommandText.Append("UPDATE " + JW_Android.TableName + " SET ");
            lsbCommandText.Append("isDeleted=0");
            lsbCommandText.Append(",commitId=0");
            lsbCommandText.Append(",commitUuid=");
            lsbCommandText.Append("(");
            lsbCommandText.Append("SELECT commitUuid");
            lsbCommandText.Append(" FROM " + JW_Android.TableName);
            // The subquery is not tied to the row being updated, so every restored row gets the
            // commitUuid of the single row with the highest commitId in the whole table. If
            // several rows share that commitId, LIMIT 1 does not fix which one supplies the value.
            lsbCommandText.Append(" ORDER BY commitId DESC ");
            lsbCommandText.Append("LIMIT 1");
            lsbCommandText.Append(")");
            lsbCommandText.Append(",updateTime=");
            lsbCommandText.Append("(");
            lsbCommandText.Append("SELECT updateTime");
            lsbCommandText.Append(" FROM " + JW_Android.TableName);
            // Uses the same ordering as the commitUuid subquery, so both values come from the same
            // top-commitId row when that row is unique.
            lsbCommandText.Append(" ORDER BY commitId DESC ");
            lsbCommandText.Append("LIMIT 1");
            lsbCommandText.Append("),");
            // Drops the comma appended just before, so the text ends with "...LIMIT 1)" and the
            // WHERE clause follows the last assignment directly.
            lsbCommandText.Remove(lsbCommandText.Length - 1, 1);
            // The helper gets the shared parameter list, so any values it binds for the conditions
            // go with this command.
            Basic.SqlWhereHelper.AppendWhere(lsbCommandText, aWhere, lsbParameters);
            // RETURNING makes execution produce one id per updated row, so the command is read
            // like a query. An empty result means no row matched.
            lsbCommandText.Append(" RETURNING " + PId);   // 返回字段

            lsbParameters.Add(new SQLiteParameter {
                ParameterName = "isDeleted",
                Value = 0
            });
            lsbParameters.Add(new SQLiteParameter {
                ParameterName = "commitId",
                Value = 0
            });
            lsbParameters.Add(new SQLiteParameter {
                ParameterName = "commitUuid",
                Value = String.Empty
            });
            lsbParameters.Add(new SQLiteParameter {
                ParameterName = "updateTime",
                Value = MyTools.CurrentDateTime()
            });
            // Only the connection is set here, and no transaction is attached.
            DbCommand lResultCommand = new SQLiteCommand();
            lResultCommand.Connection = aConn;
            lResultCommand.CommandText = lsbCommandText.ToString();
            lResultCommand.Parameters.AddRange(lsbParameters.ToArray());
            return lResultCommand;
        }

        /// <summary>
        /// 还原时的描述语句
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) {
            StringBuilder lsbCommandText = new StringBuilder();
            List<SQLiteParameter> lsbParameters = new List<SQLiteParameter>();  // 参数SQLiteParameter
            lsbCommandText.Append("UPDATE " + JW_Android.TableName + " SET ");
            lsbCommandText.Append("isDeleted=0");
            lsbCommandText.Append(",commitId=0");
            lsbCommandText.Append(",commitUuid=");
            lsbCommandText.Append("(");
            lsbCommandText.Append("SELECT commitUuid");
            lsbCommandText.Append(" FROM " + JW_Android.TableName);
            lsbCommandText.Append(" ORDER BY commitId DESC ");
            lsbCommandText.Append("LIMIT 1");
            lsbCommandText.Append(")");
            lsbCommandText.Append(",updateTime=");
            lsbCommandText.Append("(");
            lsbCommandText.Append("SELECT updateTime");
            lsbCommandText.Append(" FROM " + JW_Android.TableName);
            lsbCommandText.Append(" ORDER BY commitId DESC ");
            lsbCommandText.Append("LIMIT 1");
            lsbCommandText.Append("),");
            lsbCommandText.Remove(lsbCommandText.Length - 1, 1);
            // Limits the update to rows whose uuid column equals aUuid, which is bound through the
            // parameter added below.
            lsbCommandText.Append(" WHERE " + PUuid + "=@" + PUuid);
            lsbCommandText.Append(" RETURNING " + PId);   // 返回字段

            lsbParameters.Add(new SQLiteParameter {
                ParameterName = "isDeleted",
                Value = 0
            });
            lsbParameters.Add(new SQLiteParameter {
                ParameterName = "commitId",
                Value = 0
            });
            lsbParameters.Add(new SQLiteParameter {
                ParameterName = "commitUuid",
                Value = String.Empty
            });
            lsbParameters.Add(new SQLiteParameter {
                ParameterName = "updateTime",
                Value = MyTools.CurrentDateTime()
            });
            // Named after PUuid so it matches the @PUuid placeholder in the WHERE clause.
            lsbParameters.Add(new SQLiteParameter {
                ParameterName = PUuid,
                Value = aUuid
            });
            DbCommand lResultCommand = new SQLiteCommand();
            lResultCommand.Connection = aConn;
            lResultCommand.CommandText = lsbCommandText.ToString();
            lResultCommand.Parameters.AddRange(lsbParameters.ToArray());
            return lResultCommand;
        }
    }
}

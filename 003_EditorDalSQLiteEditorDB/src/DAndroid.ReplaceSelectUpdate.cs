/*
 * Builds, but does not run, the SQLite commands that write and read the JW_Android table: a
 * whole-row REPLACE, a filtered SELECT and two UPDATE forms. Each method assembles the SQL text in
 * a StringBuilder, attaches aConn and returns a new command that the caller must execute and
 * dispose. Filter, grouping and sort clauses, with their parameters, come from
 * Basic.SqlWhereHelper. Values for the @column placeholders in REPLACE and SET lists are never
 * bound here, so the caller must add them before running the command.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using System.Runtime.CompilerServices;
using Editor.DalSQLite.Basic;
using Editor.Domain.SQL.Model;
using System.Data.SQLite;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DAndroid : DBasic, IAndroid
    {
        #region AUTO
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetReplaceCommand(DbConnection aConn)
        {
                StringBuilder aSb = new StringBuilder();

                aSb.Append("REPLACE INTO " + JW_Android.TableName + " (");
                aSb.Append("uuid,userid,track,legends,king,auctions,auctionsinternal,destinations,contact,global,candidate,start,details,users,userid2,loyalty,invite,");
                aSb.Append("pc,c,pass,suggest,recovery,ip,addtime)");
                aSb.Append(" VALUES (");
                aSb.Append("@uuid,@userid,@track,@legends,@king,@auctions,@auctionsinternal,@destinations,@contact,@global,@candidate,@start,@details,@users,@userid2,@loyalty,@invite,");
                aSb.Append("@pc,@c,@pass,@suggest,@recovery,@ip,@addtime)");

			DbCommand aCmd = new SQLiteCommand();
            aCmd.Connection = aConn;
            aCmd.CommandText = aSb.ToString();
    
            return aCmd;
        }

        /// <param name="aWhere">若此項為null呼叫此函式等於呼叫SELECT * FROM JW_Android</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
                StringBuilder aSb = new StringBuilder();
                var aParams = new List<SQLiteParameter>();

                aSb.Append("SELECT ");
                // A null or empty column list selects every column of the table.
                if (aColumns == null || aColumns.Length == 0)
                {
                    aSb.Append(JW_Android.TableName + ".* ");
                }
                else
                {
                    foreach (var aColumn in aColumns)
                    {
                        if (string.IsNullOrEmpty(aColumn.TableName))
                        {
                            aSb.Append(aColumn.ColumnName + ",");
                        }
                        else
                        {
                            aSb.Append(aColumn.TableName + "." + aColumn.ColumnName + ",");
                        }
                    }
                    aSb.Remove(aSb.Length - 1, 1); //移除最後面的 ,符號
                }

                // The always-true "1 = 1" keeps the WHERE clause valid when the helpers add no
                // conditions.
                aSb.Append(" FROM " + JW_Android.TableName + " WHERE 1 = 1 ");

                Basic.SqlWhereHelper.AppendWhere(aSb, aWhere, aParams);
                Basic.SqlWhereHelper.AppendGroup(aSb, aGroups);
                Basic.SqlWhereHelper.AppendSort(aSb, aSorts);
                // The result is capped at 10000 rows whatever the filter matches.
                aSb.Append("LIMIT 10000");

                DbCommand aCmd = new SQLiteCommand();
                aCmd.Connection = aConn;
                aCmd.CommandText = aSb.ToString();
                aCmd.Parameters.AddRange(aParams.ToArray());

            return aCmd;
        }
        #endregion


        #region additional
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns)
        {
                // With no columns there is nothing to SET, so an empty-text command is returned.
                // The cast throws if aConn is not a SQLiteConnection.
                if (aColumns == null || aColumns.Length == 0)
                {
                    return new SQLiteCommand()
                    {
                        Connection = (SQLiteConnection)aConn,
                        CommandText = ""
                    };
                }

                StringBuilder aSb = new StringBuilder();
                var aParams = new List<SQLiteParameter>();

                aSb.Append("UPDATE " + JW_Android.TableName + " SET ");
                foreach (var aColumn in aColumns)
                {
                    // Column names go into the SQL text as given, and each becomes a parameter of
                    // the same name. For example, {"ip","pass"} gives "SET ip = @ip,pass = @pass"
                    // after the trailing comma is removed, and the caller binds @ip and @pass.
                    aSb.Append(aColumn + " = @" + aColumn + ",");
                }
                aSb.Remove(aSb.Length - 1, 1);

                Basic.SqlWhereHelper.AppendWhere(aSb, aWhere, aParams);

                // Only one matching row is changed, even if the filter matches several.
                aSb.Append(" LIMIT 1");

                DbCommand aCmd = new SQLiteCommand();
                aCmd.Connection = aConn;
                aCmd.CommandText = aSb.ToString();
                aCmd.Parameters.AddRange(aParams.ToArray());

            return aCmd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns)
        {
                if (aColumns == null || aColumns.Length == 0)
                {
                    return new SQLiteCommand()
                    {
                        Connection = (SQLiteConnection)aConn,
                        CommandText = ""
                    };
                }

                StringBuilder aSb = new StringBuilder();
                var aParams = new List<SQLiteParameter>();

                aSb.Append("UPDATE " + JW_Android.TableName + " SET ");
                foreach (var aColumn in aColumns)
                {
                    aSb.Append(aColumn + " = @" + aColumn + ",");
                }
                aSb.Remove(aSb.Length - 1, 1);

                // The key parameter is named @uuidWhere, not @uuid, so it cannot clash with a
                // @uuid placeholder when "uuid" is itself one of the columns being set.
                aSb.Append(" WHERE uuid = @uuidWhere");
                aParams.Add(new SQLiteParameter() { ParameterName = "@uuidWhere", Value = aUuid });


                DbCommand aCmd = new SQLiteCommand();
                aCmd.Connection = aConn;
                aCmd.CommandText = aSb.ToString();
                aCmd.Parameters.AddRange(aParams.ToArray());

            return aCmd;
        }
        #endregion

    }
}

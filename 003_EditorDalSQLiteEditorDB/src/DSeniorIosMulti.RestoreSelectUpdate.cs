/*
 * Builds SQLite commands for the JW_SeniorIosMulti table: a select, an update filtered by
 * conditions or by UUID, and a restore that undoes a logical delete. Each method writes SQL text
 * into a StringBuilder, collects SQLiteParameters in a list and returns a command bound to the
 * given connection without executing it. Where, group and sort clauses come from
 * Basic.SqlWhereHelper, which appends clause text to the same builder and puts its parameters into
 * the same list. The caller runs the returned command and disposes of it.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL;
using Editor.Domain.SQL.Model;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorIosMulti : Basic.DBasic, ISeniorIosMulti
    {
        /// <summary>
        /// 生成执行查询指令command
        /// </summary>
        /// <param name="aConn">DbConnection</param>
        /// <param name="aWhere">条件</param>
        /// <param name="aSorts">排序</param>
        /// <param name="aGroups">分组</param>
        /// <param name="aColumns">返回字段</param>
        /// <returns>DbCommand</returns>
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            // The builder and parameter list are handed to the helper calls below, so condition
            // values end up on the same command as the SQL text that names them.
            var lBuilder = new StringBuilder();
            var lDatas = new List<SQLiteParameter>();


            lBuilder.Append("SELECT ");
            // A null or empty column list selects every column, qualified by the table name, as in
            // "SELECT <TableName>.* ".
            if (aColumns == null || aColumns.Length == 0)
            {
                lBuilder.Append(JW_SeniorIosMulti.TableName + ".* ");
            }
            else
            {
                // Each column is qualified only when it has a table name, so columns a and b with
                // table T set only on a give "SELECT T.a,b".
                foreach (var item in aColumns)
                {
                    if (string.IsNullOrEmpty(item.TableName))
                        lBuilder.Append(item.ColumnName + ",");
                    else
                        lBuilder.Append(item.TableName + "." + item.ColumnName + ",");
                }
                // The loop ran at least once in this branch, so the last character is always the
                // trailing comma, and removing it leaves a valid column list.
                lBuilder.Remove(lBuilder.Length - 1, 1);
            }
            lBuilder.Append(" FROM " + JW_SeniorIosMulti.TableName + " ");
            Basic.SqlWhereHelper.AppendWhere(lBuilder, aWhere, lDatas);
            // Group is appended before sort, so GROUP BY precedes ORDER BY in the text, as SQLite
            // requires.
            Basic.SqlWhereHelper.AppendGroup(lBuilder, aGroups);
            Basic.SqlWhereHelper.AppendSort(lBuilder, aSorts);
            lBuilder.Append(" ;");

            // The command is only prepared here and the connection is not opened.
            var lCmd = (DbCommand)new SQLiteCommand();
            lCmd.Connection = aConn;
            lCmd.CommandText = lBuilder.ToString();
            lCmd.Parameters.AddRange(lDatas.ToArray());
            return lCmd;
        }

        /// <summary>
        /// 生成bat指令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">where</param>
        /// <param name="aColumns">表达式</param>
        /// <returns>DbCommand</returns>
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns)
        {
            // With no columns the method returns a command with empty text instead of null, and
            // the cast makes aConn a SQLiteConnection or throws.
            if (aColumns == null || aColumns.Length == 0)
            {
                var lOnCmd1 = new SQLiteCommand();
                lOnCmd1.Connection = (SQLiteConnection)aConn;
                lOnCmd1.CommandText = "";
                return lOnCmd1;
            }
            // Only the where parameters go into this list.
            var lBuilder = new StringBuilder();
            var lDatas = new List<SQLiteParameter>();

            lBuilder.Append(" UPDATE " + JW_SeniorIosMulti.TableName
                + " SET ");
            foreach (var item in aColumns)
            {
                // Each column gets a placeholder named after itself, so a and b give "a = @a ,b =
                // @b ,". No value is added for these placeholders, so the caller must add a
                // parameter for each column before executing.
                lBuilder.Append(item + " = @" + item + " ,");
            }
            // This removes the final comma and leaves a space before the appended WHERE.
            lBuilder.Remove(lBuilder.Length - 1, 1);
            Basic.SqlWhereHelper.AppendWhere(lBuilder, aWhere, lDatas);
            lBuilder.Append(" ;");

            var lCmd = (DbCommand)new SQLiteCommand();
            lCmd.Connection = aConn;
            lCmd.CommandText = lBuilder.ToString();
            lCmd.Parameters.AddRange(lDatas.ToArray());
            return lCmd;
        }

        /// <summary>
        /// 生成bat指令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aUuid">主键</param>
        /// <param name="aColumns">表达式</param>
        /// <returns>DbCommand</returns>
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns)
        {
            // This is the same empty-column rule as the condition-based overload: empty command
            // text, and the connection must be a SQLiteConnection.
            if (aColumns == null || aColumns.Length == 0)
            {
                var lOnCmd1 = new SQLiteCommand();
                lOnCmd1.Connection = (SQLiteConnection)aConn;
                lOnCmd1.CommandText = "";
                return lOnCmd1;
            }
            // The SET text is built as in the other overload, so the caller must again supply a
            // parameter for each named column.
            var lBuilder = new StringBuilder();
            var lDatas = new List<SQLiteParameter>();

            lBuilder.Append(" UPDATE " + JW_SeniorIosMulti.TableName
                + " SET ");
            foreach (var item in aColumns)
            {
                lBuilder.Append(item + " = @" + item + " ,");
            }
            lBuilder.Remove(lBuilder.Length - 1, 1);
            // A fixed primary-key condition replaces the helper, so the only parameter this method
            // adds is UUID.
            lBuilder.Append(" WHERE UUID = @UUID ;");//where

            lDatas.Add(new SQLiteParameter()
            {
                ParameterName = "UUID",
                Value = aUuid
            });

            var lCmd = (DbCommand)new SQLiteCommand();
            lCmd.Connection = aConn;
            lCmd.CommandText = lBuilder.ToString();
            lCmd.Parameters.AddRange(lDatas.ToArray());
            return lCmd;
        }

        /// <summary>
        /// 生成逻辑恢复删除command
        /// </summary>
        /// <param name="aConn">DbConnection</param>
        /// <param name="aWhere">条件</param>
        /// <returns>DbCommand</returns>
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            // The restore text sets six columns. SOnSync, SOnLocalEdit, SServerId and SCreateTime
            // take parameters, while SOnDelete and SDelTimeIos are written as literals.
            var lBuilder = new StringBuilder();
            var lDatas = new List<SQLiteParameter>();

            // After this update, the matched rows have both flags set to 0, an empty server id, a
            // new creation time from MyTools.CurrentDateTime, SOnDelete 0 and an empty
            // SDelTimeIos.
            lBuilder.Append(" UPDATE " + JW_SeniorIosMulti.TableName + " SET  ");
            //SOnSync
            lBuilder.Append("SOnSync = @SOnSync,");
            //SOnLocalEdit
            lBuilder.Append("SOnLocalEdit = @SOnLocalEdit,");
            //SServerId
            lBuilder.Append("SServerId = @SServerId,");
            //SCreateTime
            lBuilder.Append("SCreateTime = @SCreateTime,");
            //SOnDelete
            lBuilder.Append("SOnDelete = 0,");
            //SDelTimeIos
            lBuilder.Append("SDelTimeIos = '',");//全恢复
            // This removes the comma after the last literal assignment, before the helper appends
            // the where text.
            lBuilder.Remove(lBuilder.Length - 1, 1);
            //where    
            Basic.SqlWhereHelper.AppendWhere(lBuilder, aWhere, lDatas);
            // The four SET parameters are added after AppendWhere has filled lDatas, so the list
            // holds the condition parameters first, then the SET ones.
            lBuilder.Append(" ;");

            //SOnSync
            lDatas.Add(new SQLiteParameter()
            {
                ParameterName = "SOnSync",
                Value = 0
            });
            //SOnLocalEdit
            lDatas.Add(new SQLiteParameter()
            {
                ParameterName = "SOnLocalEdit",
                Value = 0
            });
            //SServerId
            lDatas.Add(new SQLiteParameter()
            {
                ParameterName = "SServerId",
                Value = string.Empty
            });
            //SCreateTime
            lDatas.Add(new SQLiteParameter()
            {
                ParameterName = "SCreateTime",
                Value = MyTools.CurrentDateTime()
            });

            // Every matched row gets the same SCreateTime, because the time is read once while the
            // command is built, not when it runs.
            var lCmd = (DbCommand)new SQLiteCommand();
            lCmd.Connection = aConn;
            lCmd.CommandText = lBuilder.ToString();
            lCmd.Parameters.AddRange(lDatas.ToArray());
            return lCmd;
        }

        /// <summary>
        /// 生成逻辑恢复删除command
        /// </summary>
        /// <param name="aConn">DbConnection</param>
        /// <param name="aUuid">一条记录语句</param>
        /// <returns>DbCommand</returns>
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid)
        {
            // This sets the same six columns as the condition-based restore, but limits the update
            // to the one row whose UUID equals aUuid.
            var lBuilder = new StringBuilder();
            var lDatas = new List<SQLiteParameter>();

            lBuilder.Append(" UPDATE " + JW_SeniorIosMulti.TableName + " SET ");
            //SOnSync
            lBuilder.Append("SOnSync = @SOnSync,");
            //SOnLocalEdit
            lBuilder.Append("SOnLocalEdit = @SOnLocalEdit,");
            //SServerId
            lBuilder.Append("SServerId = @SServerId,");
            //SCreateTime
            lBuilder.Append("SCreateTime = @SCreateTime,");
            //SOnDelete
            lBuilder.Append("SOnDelete = 0,");
            //SDelTimeIos
            lBuilder.Append("SDelTimeIos = '',");
            // This removes the comma after SDelTimeIos = '' so the WHERE clause can follow.
            lBuilder.Remove(lBuilder.Length - 1, 1);
            //where    
            lBuilder.Append(" WHERE UUID = @UUID ");
            lBuilder.Append(";");

            //SOnSync
            lDatas.Add(new SQLiteParameter()
            {
                ParameterName = "SOnSync",
                Value = 0
            });
            //SOnLocalEdit
            lDatas.Add(new SQLiteParameter()
            {
                ParameterName = "SOnLocalEdit",
                Value = 0
            });
            //SServerId
            lDatas.Add(new SQLiteParameter()
            {
                ParameterName = "SServerId",
                Value = string.Empty
            });
            //SCreateTime
            lDatas.Add(new SQLiteParameter()
            {
                ParameterName = "SCreateTime",
                Value = MyTools.CurrentDateTime()
            });
            //UUID
            lDatas.Add(new SQLiteParameter()
            {
                ParameterName = "UUID",
                Value = aUuid
            });

            // The command carries five parameters here: the four SET values and UUID.
            var lCmd = (DbCommand)new SQLiteCommand();
            lCmd.Connection = aConn;
            lCmd.CommandText = lBuilder.ToString();
            lCmd.Parameters.AddRange(lDatas.ToArray());
            return lCmd;
        }
    }
}

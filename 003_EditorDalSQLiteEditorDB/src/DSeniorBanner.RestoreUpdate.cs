/*
 * Builds, without executing, SQLite update commands for the JW_SeniorBanner table on a
 * caller-supplied connection, filtered either by a list of SqlWhere conditions or by a single
 * uuid. Update commands set each named column from a parameter of the same name, which the caller
 * must add afterwards. Restore commands set deleteflg to 0, bump versionno and stamp updatetime.
 * Each statement is assembled in a StringBuilder, has its trailing comma trimmed and
 * ConstSQL.v_Version appended, then gets its parameters attached and is returned for the caller to
 * run.
 */
using Editor.Domain.SQL.Model;
using Editor.DalInterface.EditorDB;
using System.Collections.Generic;
using Editor.Domain;
using Pro.Common;
using System.Text;
using System.Runtime.CompilerServices;
using System.Data.Common;
using System.Data.SQLite;
using Editor.Domain.EditorDB;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBanner : DBasic, ISeniorBanner
    {
        /// <summary>
        /// 获取指定条件的更新语句
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aWhere">更新条件</param>
        /// <param name="aColumns">更新的列</param>
        /// <returns>返回数据需要</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns)
        {
            // With no columns, a bare "update ... set" would be invalid SQL, so a harmless select
            // 0 command on the same connection is returned instead; the cast means aConn must be a
            // SQLiteConnection.
            if (aColumns==null || aColumns.Length==0)
            {
                return new SQLiteCommand { Connection = (SQLiteConnection)aConn, CommandText = @"select 0" };
            }

            StringBuilder sSql = new StringBuilder();
            List<SQLiteParameter> lstPms = new List<SQLiteParameter>();

            sSql.Append(@"update " + JW_SeniorBanner.TableName + @" set ");

            // Each column is bound to a parameter of its own name, e.g. {"title","sort"} gives
            // "set title=@title,sort=@sort,"; only where-clause parameters are added in this
            // method, so the caller must add @title and @sort before executing.
            foreach (var column in aColumns)
            {
                sSql.Append(column + @"=@" + column + @",");
            }

            // Drops the comma after the last assignment, turning "sort=@sort," into "sort=@sort".
            sSql.Remove(sSql.Length - 1, 1);

            // The helper receives both the builder and lstPms, so any parameters it creates for
            // the conditions end up on the command.
            Basic.SqlWhereHelper.AppendWhere(sSql, aWhere, lstPms);

            // Appended after the where clause, so it always ends the statement.
            sSql.Append(ConstSQL.v_Version);

            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = sSql.ToString();
            cmd.Parameters.AddRange(lstPms.ToArray());
            return cmd;
        }

        /// <summary>
        /// 获取指定条件的更新语句
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aUuid">uuid</param>
        /// <param name="aColumns">更新的列</param>
        /// <returns>返回数据需要</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns)
        {
            // Same empty-column guard as the condition-based overload.
            if (aColumns == null || aColumns.Length == 0)
            {
                return new SQLiteCommand { Connection = (SQLiteConnection)aConn, CommandText = @"select 0" };
            }

            StringBuilder sSql = new StringBuilder();
            List<SQLiteParameter> lstPms = new List<SQLiteParameter>();

            sSql.Append(@"update " + JW_SeniorBanner.TableName + @" set ");

            foreach (var column in aColumns)
            {
                sSql.Append(column + @"=@" + column + @",");
            }

            sSql.Remove(sSql.Length - 1, 1);

            // Unlike the list overload, the filter is fixed to uuid, and its p_Uuid parameter is
            // added below; the column parameters are still the caller's job.
            sSql.Append(@" where uuid=@p_Uuid");

            sSql.Append(ConstSQL.v_Version);

            lstPms.Add(new SQLiteParameter { ParameterName = @"p_Uuid", Value = aUuid });

            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = sSql.ToString();
            cmd.Parameters.AddRange(lstPms.ToArray());
            return cmd;
        }
        /// <summary>
        /// 获取单表复原的命令
        /// </summary>
        /// <param name="aConn">链接</param>
        /// <param name="aWhere">更新条件</param>
        /// <returns>返回数据需要</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder sSql = new StringBuilder();
            List<SQLiteParameter> lstPms = new List<SQLiteParameter>();

            sSql.Append(@"update " + JW_SeniorBanner.TableName + @" set ");

            // versionno is incremented in SQL rather than bound, so each restore raises the stored
            // value by one, e.g. 4 becomes 5.
            sSql.Append("versionno=versionno+1,");
            sSql.Append("deleteflg=@p_deleteflg,");

            sSql.Append("updatetime=@p_updatetime,");

            // Removes the comma after the updatetime assignment, the last one in the set list.
            sSql.Remove(sSql.Length - 1, 1);

            // Conditions and their parameters come from the helper exactly as in the
            // condition-based update overload.
            Basic.SqlWhereHelper.AppendWhere(sSql, aWhere, lstPms);

            sSql.Append(ConstSQL.v_Version);

            lstPms.Add(new SQLiteParameter { ParameterName = @"p_versionno", Value = 0 });
            // Binds deleteflg to 0, which is the value a restore writes.
            lstPms.Add(new SQLiteParameter { ParameterName = @"p_deleteflg", Value = 0 });
            lstPms.Add(new SQLiteParameter { ParameterName = @"p_operatorid", Value = string.Empty });
            // The time is taken when the command is built, not when it runs, so a command held
            // before executing records the earlier time.
            lstPms.Add(new SQLiteParameter { ParameterName = @"p_updatetime", Value = MyTools.CurrentDateTime() });

            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = sSql.ToString();
            cmd.Parameters.AddRange(lstPms.ToArray());
            return cmd;
        }
        /// <summary>
        /// 获取单表复原的命令
        /// </summary>
        /// <param name="aConn">链接</param>
        /// <param name="aUuid">uuid</param>
        /// <returns>返回数据需要</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid)
        {
            StringBuilder sSql = new StringBuilder();
            List<SQLiteParameter> lstPms = new List<SQLiteParameter>();

            sSql.Append(@"update " + JW_SeniorBanner.TableName + @" set ");

            sSql.Append("versionno=versionno+1,");
            sSql.Append("deleteflg=@p_deleteflg,");

            sSql.Append("updatetime=@p_updatetime,");

            sSql.Remove(sSql.Length - 1, 1);

            // Matches rows by Uuid; the parameter for it is appended last in the list below.
            sSql.Append(@" where Uuid = @p_Uuid");

            sSql.Append(ConstSQL.v_Version);

            lstPms.Add(new SQLiteParameter { ParameterName = @"p_versionno", Value = 0 });
            lstPms.Add(new SQLiteParameter { ParameterName = @"p_deleteflg", Value = 0 });
            lstPms.Add(new SQLiteParameter { ParameterName = @"p_operatorid", Value = string.Empty });
            // Same build-time stamp as in the condition-based restore.
            lstPms.Add(new SQLiteParameter { ParameterName = @"p_updatetime", Value = MyTools.CurrentDateTime() });
            lstPms.Add(new SQLiteParameter { ParameterName = @"p_Uuid", Value = aUuid });

            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = sSql.ToString();
            cmd.Parameters.AddRange(lstPms.ToArray());
            return cmd;
        }
    }
}

/*
 * Builds, without running, SQLite DELETE commands for the SeniorGolden table behind this
 * data-access class. One overload takes a list of SqlWhere conditions and lets a shared helper
 * write the clause and its parameters. The other deletes by Uuid alone. Both return a command
 * already bound to the caller's connection, so the caller executes it.
 */
using System.Collections.Generic;
using System.Text;
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.Domain.EditorDB;
using System.Runtime.CompilerServices;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorGolden : Editor.DalSQLite.Basic.DBasic, ISeniorGolden, IBasic
    {
        private readonly string gName;

        /// <summary>
        /// 获得 < 高级 - 优美句子 - 单词会话(SeniorGolden) > 删除命令
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aWhere">Where表达式</param>
        /// <returns>删除命令</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere)
        {
            System.Text.StringBuilder zSql = new System.Text.StringBuilder();
            zSql.Append(@"DELETE FROM " + JW_SeniorGolden.TableName + @" ");
            List<System.Data.SQLite.SQLiteParameter> zParams = new List<System.Data.SQLite.SQLiteParameter>();
            Basic.SqlWhereHelper.AppendWhere(zSql, aWhere, zParams);
            zSql.Append(@" ");

            // The command is only created and configured here; executing it is left to the caller.
            System.Data.Common.DbCommand zCmd = new System.Data.SQLite.SQLiteCommand();
            zCmd.Connection = aConn;
            zCmd.CommandText = zSql.ToString();
            // Values travel as parameters rather than being joined into the SQL text.
            zCmd.Parameters.AddRange(zParams.ToArray());
            return zCmd;
        }

        /// <summary>
        /// 获得 < 高级 - 优美句子 - 单词会话(SeniorGolden) > 删除命令
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aUuid">Uuid</param>
        /// <returns>删除命令</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, long aUuid)
        {
            System.Text.StringBuilder zSql = new System.Text.StringBuilder();
            zSql.Append(@"DELETE FROM " + JW_SeniorGolden.TableName + @" ");
            List<System.Data.SQLite.SQLiteParameter> zParams = new List<System.Data.SQLite.SQLiteParameter>();
            zSql.Append(@"WHERE ");
            // For example, aUuid 42 gives "DELETE FROM <table> WHERE Uuid = @Uuid" with @Uuid
            // bound to 42. The placeholder name must match the ParameterName on the next line.
            zSql.Append(@"Uuid = @Uuid");
            zParams.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = "@Uuid", Value = aUuid });

            System.Data.Common.DbCommand zCmd = new System.Data.SQLite.SQLiteCommand();
            zCmd.Connection = aConn;
            zCmd.CommandText = zSql.ToString();
            zCmd.Parameters.AddRange(zParams.ToArray());
            return zCmd;
        }

    }
}

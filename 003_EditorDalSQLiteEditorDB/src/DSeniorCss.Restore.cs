/*
 * Builds, without running them, parameterized SQLite UPDATE commands on the senior-css table that
 * set IsActive and IsDeleted to 0, clear ModifiedBy and stamp ModifiedTime. One overload picks
 * rows through a list of SqlWhere conditions. The other picks rows whose cssStatement equals the
 * Statement of the statement row with a given Uuid. Each returns the command bound to the caller's
 * connection, and executing it is left to the caller.
 */
namespace Editor.DalSQLite.EditorDB
{
    using Editor.DalInterface.EditorDB;
    using Editor.Domain.EditorDB;
    using Editor.Domain.SQL.Model;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Text;
    using System.Data.Common;
    using System.Runtime.CompilerServices;
    using Editor.DalSQLite.Basic;

    public partial class DSeniorCss : DBasic, ISeniorCss
    {
        /// <summary>
        ///     创建还原命令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">条件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder builder = new StringBuilder();
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            builder.Append("update " + JW_SeniorCss.TableName + "  SET ");
            builder.Append("IsActive = @IsActive,");
            builder.Append("IsDeleted = @IsDeleted,");
            builder.Append("ModifiedBy = @ModifiedBy,");
            builder.Append("ModifiedTime = @ModifiedTime,");
            // Drops the trailing comma of the last SET item. This must happen before the WHERE
            // text is appended, or the SQL would read "@ModifiedTime, WHERE" and fail to parse.
            builder.Remove(builder.Length - 1, 1);
            // The helper gets both the builder and the parameter list, so the condition parameters
            // join the same list that the fixed SET parameters are added to below.
            Basic.SqlWhereHelper.AppendWhere(builder, aWhere, list);
            builder.Append("; ");
            list.Add(new SQLiteParameter() { ParameterName = "@IsActive", Value = 0});
            list.Add(new SQLiteParameter() { ParameterName = "@IsDeleted", Value = 0});
            list.Add(new SQLiteParameter() { ParameterName = "@ModifiedBy", Value = string.Empty});
            // The timestamp is taken when the command is built, not when it runs.
            list.Add(new SQLiteParameter() { ParameterName = "@ModifiedTime", Value = Pro.Common.MyTools.CurrentDateTime()});
            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = builder.ToString();
            // Each parameter name must match a placeholder in the text, or that placeholder stays
            // unbound.
            cmd.Parameters.AddRange(list.ToArray());
            return cmd;
        }

        /// <summary>
        ///     创建恢复命令(仅恢复本身，不包含节点才删除的响应式布局属性的恢复)
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aUuid">唯一标识</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid)
        {
            StringBuilder builder = new StringBuilder();
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            builder.Append("update " + JW_SeniorCss.TableName + "  SET ");
            builder.Append("IsActive = @IsActive,");
            builder.Append("IsDeleted = @IsDeleted,");
            builder.Append("ModifiedBy = @ModifiedBy,");
            builder.Append("ModifiedTime = @ModifiedTime,");
            builder.Remove(builder.Length - 1, 1);
            // If no statement row has this Uuid, the subquery yields NULL, and cssStatement = NULL
            // matches nothing, so no row is updated.
            builder.Append(" WHERE cssStatement=(SELECT s.Statement FROM "
                + JW_Statement.TableName + " AS s WHERE s.Uuid = @Uuid)");
            builder.Append("; ");
            list.Add(new SQLiteParameter() { ParameterName = "@IsActive", Value = 0 });
            list.Add(new SQLiteParameter() { ParameterName = "@IsDeleted", Value = 0 });
            list.Add(new SQLiteParameter() { ParameterName = "@ModifiedBy", Value = string.Empty });
            list.Add(new SQLiteParameter() { ParameterName = "@ModifiedTime", Value = Pro.Common.MyTools.CurrentDateTime() });
            list.Add(new SQLiteParameter() { ParameterName = "@Uuid", Value = aUuid});
            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = builder.ToString();
            cmd.Parameters.AddRange(list.ToArray());
            return cmd;
        }
    }
}

/*
 * Builds SQLite update commands that restore soft-deleted JW_SeniorIos rows by setting IsDelete
 * from 1 back to 0. Each overload writes an UPDATE whose target UUids come from a subquery that
 * selects only rows still marked IsDelete 1. The first overload narrows that subquery with
 * caller-supplied conditions, and the second narrows it to one UUid and also stamps the modify
 * time. Both only return a command bound to the given connection, so running it is up to the
 * caller.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Text;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorIos : DBasic, ISeniorIos
    {
        /// <summary>
        /// Restores every deleted row that also meets the aWhere conditions, and changes only the
        /// IsDelete column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder lBuilder = new StringBuilder();
            List<SQLiteParameter> lParameters = new List<SQLiteParameter>();
            lBuilder.Append("Update ");
            lBuilder.Append(JW_SeniorIos.TableName);
            lBuilder.Append(" set ");
            lBuilder.Append(JW_SeniorIos.FieldIsdelete);
            lBuilder.Append(" =@IsDelete ");
            lBuilder.Append(" where ");
            lBuilder.Append(JW_SeniorIos.FieldUUid);
            lBuilder.Append(" in( ");
            lBuilder.Append(" select ");
            lBuilder.Append(JW_SeniorIos.FieldUUid);
            lBuilder.Append(" from ");
            lBuilder.Append(JW_SeniorIos.TableName);
            lBuilder.Append(" where ");
            lBuilder.Append(JW_SeniorIos.FieldIsdelete);
            lBuilder.Append(" =@OldIsdelete ");
            // Drops the trailing space after @OldIsdelete, so whatever AppendWhere writes follows
            // the subquery's first condition directly.
            lBuilder.Remove(lBuilder.Length - 1, 1);
            // Receives both the builder and the parameter list, so its conditions land inside the
            // subquery before the closing parenthesis and any parameters it creates go out with
            // the command.
            Basic.SqlWhereHelper.AppendWhere(lBuilder, aWhere, lParameters);
            lBuilder.Append(" ) ");
            // A value of 0 is what the outer update writes, so matched rows count as not deleted
            // again.
            lParameters.Add(new SQLiteParameter //还原的IsDelete参数
            {
                ParameterName = "@IsDelete",
                Value = 0
            });
            // A value of 1 limits the subquery to rows that are currently deleted, so rows already
            // active are left untouched.
            lParameters.Add(new SQLiteParameter //还原的OldIsdelete参数
            {
                ParameterName = "@OldIsdelete",
                Value = 1
            });
            lParameters.Add(new SQLiteParameter //还原的Remark参数
            {
                ParameterName = "@Remark",
                Value = string.Empty
            });
            lParameters.Add(new SQLiteParameter //还原的modifytime参数
            {
                ParameterName = "@modifytime",
                Value = MyTools.CurrentDateTime()
            });
            // The command is bound to aConn but is not executed here.
            DbCommand lCommand = new SQLiteCommand();
            lCommand.Connection = aConn;
            lCommand.CommandText = lBuilder.ToString();
            lCommand.Parameters.AddRange(lParameters.ToArray());
            return lCommand;
        }

        /// <summary>
        /// Restores a single row by UUid and also refreshes its modify time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid)
        {
            StringBuilder lBuilder = new StringBuilder();
            List<SQLiteParameter> lParameters = new List<SQLiteParameter>();
            lBuilder.Append("Update ");
            lBuilder.Append(JW_SeniorIos.TableName);
            lBuilder.Append(" set ");
            lBuilder.Append(JW_SeniorIos.FieldIsdelete);
            // The trailing comma, with no space before it, lets the ModifyTime assignment follow
            // as a second column in the same SET list.
            lBuilder.Append(" =@IsDelete,");
            lBuilder.Append(JW_SeniorIos.FieldModifyTime);
            lBuilder.Append(" =@ModifyTime ");
            lBuilder.Append(" where ");
            lBuilder.Append(JW_SeniorIos.FieldUUid);
            lBuilder.Append(" in( ");
            lBuilder.Append("Select ");
            lBuilder.Append(JW_SeniorIos.FieldUUid);
            lBuilder.Append(" from ");
            lBuilder.Append(JW_SeniorIos.TableName);
            lBuilder.Append(" where ");
            lBuilder.Append(JW_SeniorIos.FieldIsdelete);
            lBuilder.Append(" =@OldIsDelete ");
            lBuilder.Append(" and ");
            lBuilder.Append(";");
            // Removes the ";" appended just above, leaving the " and " in place so the UUid test
            // becomes the subquery's second condition.
            lBuilder.Remove(lBuilder.Length - 1, 1);
            // For example, with aUuid 42 the subquery returns 42 only if that row has IsDelete 1;
            // if it does not, the update changes zero rows.
            lBuilder.Append(JW_SeniorIos.FieldUUid + " =@UUid ");
            lBuilder.Append(" ) ");
            lParameters.Add(new SQLiteParameter //isdelete
            {
                ParameterName = "@IsDelete",
                Value = 0
            });
            lParameters.Add(new SQLiteParameter //oldisdelete
            {
                ParameterName = "@OldIsDelete",
                Value = 1
            });
            lParameters.Add(new SQLiteParameter //remark
            {
                ParameterName = "@Remark",
                Value = string.Empty
            });
            // The name matches @ModifyTime in the SET clause, so the restored row gets the current
            // time.
            lParameters.Add(new SQLiteParameter //modifytime
            {
                ParameterName = "@ModifyTime",
                Value = MyTools.CurrentDateTime()
            });
            // Binds the caller's UUid to @UUid in the subquery.
            lParameters.Add(new SQLiteParameter //uuid
            {
                ParameterName = "@UUid",
                Value = aUuid
            });
            // Built as an SQLiteCommand but returned as DbCommand, the same as the first overload.
            DbCommand lCommand = new SQLiteCommand();
            lCommand.Connection = aConn;
            lCommand.CommandText = lBuilder.ToString();
            lCommand.Parameters.AddRange(lParameters.ToArray());
            return lCommand;
        }
    }
}

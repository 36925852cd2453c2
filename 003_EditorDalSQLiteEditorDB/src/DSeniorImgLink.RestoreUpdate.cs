/*
 * Builds SQLite commands for the senior image link table without running them: an update of chosen
 * columns for one row keyed by _uuid, and two restore commands that copy rows from the archive
 * table back into the live table. Each method casts the given connection to SQLiteConnection,
 * assembles the SQL in a StringBuilder, collects parameters in a list and returns the command to
 * the caller. The two restore overloads share the same insert-select text and differ only in the
 * final filter: a list of SqlWhere conditions or one archived _uuid.
 */
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Runtime.CompilerServices;
using Editor.Domain.EditorDB;
using System.Data.SQLite;
using Editor.Domain.SQL.Model;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorImgLink : DBasic, ISeniorImgLink 
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) 
        {
            {
                // With no columns there is nothing to set, so this returns a command whose query
                // yields no rows instead of null, and callers can run it unchanged.
                if (aColumns == null || aColumns.Length == 0)
                {
                    return new SQLiteCommand() {Connection = (SQLiteConnection) aConn, CommandText = @"select null limit 0"};
                }
                var strBuilder = new StringBuilder();
                var paramList = new List<SQLiteParameter>();
                strBuilder.Append("update " + JW_SeniorImgLink.TableName + " set ");
                foreach (var column in aColumns)
                {
                    strBuilder.Append(column + "=@" + column + ",");
                }
                // Every column leaves a trailing comma, so the last one is dropped; for columns a
                // and b the text becomes "update <table> set a=@a,b=@b where _uuid=@_uuid ".
                strBuilder.Remove(strBuilder.Length - 1, 1);
                strBuilder.Append(" where _uuid=@_uuid ");
                paramList.Add(new SQLiteParameter() {ParameterName = "@_uuid", Value = aUuid});
                var cmd = new SQLiteCommand();
                cmd.Connection = (SQLiteConnection) aConn;
                cmd.CommandText = strBuilder.ToString();
                cmd.Parameters.AddRange(paramList.ToArray());
                return cmd;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            {
                var strBuilder = new StringBuilder();
                var paramList = new List<SQLiteParameter>();
                // This copies archived rows into the live table, but only rows whose id is not
                // already live and whose remark matches no live row. Rows that fail
                // either test are skipped rather than raising a conflict.
                strBuilder.Append(@"insert into " + JW_SeniorImgLink.TableName + @"	
(
_imageStatus,_imageUpdatedStatus,_imageUpdateStatement,_imageUpdateDate
)
select 
_imageStatus,_imageUpdatedStatus,_imageUpdateStatement,_imageUpdateDate
from " + JW_SeniorImgLink.TableArchiveName +
                        @" where " +
                        @"	
	not exists(select 1 from " + JW_SeniorImgLink.TableName + @" where " + JW_SeniorImgLink.TableArchiveName +
                        @"." + JW_SeniorImgLink._uuidColumnName + "=" + JW_SeniorImgLink.TableName + @"." + JW_SeniorImgLink._uuidColumnName + @")
	and not exists (select 1 from " + JW_SeniorImgLink.TableName + @" where " + JW_SeniorImgLink.TableName +
                        @"." + JW_SeniorImgLink._remarkColumnName + "=" + JW_SeniorImgLink.TableArchiveName +
                        @"." + JW_SeniorImgLink._remarkColumnName + ")");
                strBuilder.Append(@"
	and 
	(
");
                // Drops the last character of the appended line break so the filter text follows
                // the open parenthesis.
                strBuilder.Remove(strBuilder.Length - 1, 1);
                // Whatever AppendWhere writes from aWhere sits inside the parenthesised group, so
                // it is ANDed with both not-exists tests and an or inside it cannot widen them.
                Basic.SqlWhereHelper.AppendWhere(strBuilder, aWhere, paramList);
                strBuilder.Append(@"
	)");
                // Four values are bound under the image column names: 0, 0, empty text and the
                // time from MyTools.CurrentDateTime, taken when the command is built rather than
                // when it runs.
                paramList.Add(new SQLiteParameter() {ParameterName = "@_imageStatus", Value = 0});
                paramList.Add(new SQLiteParameter() {ParameterName = "@_imageUpdatedStatus", Value = 0});
                paramList.Add(new SQLiteParameter() {ParameterName = "@_imageUpdateStatement", Value = string.Empty});
                paramList.Add(new SQLiteParameter() {ParameterName = "@_imageUpdateDate", Value = MyTools.CurrentDateTime()});
                var cmd = new SQLiteCommand();
                cmd.Connection = (SQLiteConnection) aConn;
                cmd.CommandText = strBuilder.ToString();
                cmd.Parameters.AddRange(paramList.ToArray());
                return cmd;
            }
        }

        /// <summary>
        /// Restores only archived rows whose _uuid equals aUuid; if that _uuid is already live, the
        /// first not-exists test excludes it and nothing is inserted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid)
        {
            {
                var strBuilder = new StringBuilder();
                var paramList = new List<SQLiteParameter>();
                strBuilder.Append(@"insert into " + JW_SeniorImgLink.TableName + @"	
(
_imageStatus,_imageUpdatedStatus,_imageUpdateStatement,_imageUpdateDate
)
select 
_imageStatus,_imageUpdatedStatus,_imageUpdateStatement,_imageUpdateDate
from " + JW_SeniorImgLink.TableArchiveName +
                        @" where " +
                        @"	
	not exists(select 1 from " + JW_SeniorImgLink.TableName + @" where " + JW_SeniorImgLink.TableArchiveName +
                        @"." + JW_SeniorImgLink._uuidColumnName + "=" + JW_SeniorImgLink.TableName + @"." + JW_SeniorImgLink._uuidColumnName + @")
	and not exists (select 1 from " + JW_SeniorImgLink.TableName + @" where " + JW_SeniorImgLink.TableName +
                        @"." + JW_SeniorImgLink._remarkColumnName + "=" + JW_SeniorImgLink.TableArchiveName +
                        @"." + JW_SeniorImgLink._remarkColumnName + ")");
                strBuilder.Append(@"
	and  (
");
                strBuilder.Remove(strBuilder.Length - 1, 1);
                // Qualified with the archive table name so the comparison reads the archived row's
                // _uuid, not a live row's column.
                strBuilder.Append(JW_SeniorImgLink.TableArchiveName + @"." + JW_SeniorImgLink._uuidColumnName + @"=@_uuid");
                strBuilder.Append(@"
	)");
                paramList.Add(new SQLiteParameter() {ParameterName = "@_imageStatus", Value = 0});
                paramList.Add(new SQLiteParameter() {ParameterName = "@_imageUpdatedStatus", Value = 0});
                paramList.Add(new SQLiteParameter() {ParameterName = "@_imageUpdateStatement", Value = string.Empty});
                paramList.Add(new SQLiteParameter() {ParameterName = "@_imageUpdateDate", Value = MyTools.CurrentDateTime()});
                // SQLite matches named parameters by name, so adding @_uuid after the image values
                // does not change which value the placeholder receives.
                paramList.Add(new SQLiteParameter() {ParameterName = "@_uuid", Value = aUuid});
                var cmd = new SQLiteCommand();
                cmd.Connection = (SQLiteConnection) aConn;
                cmd.CommandText = strBuilder.ToString();
                cmd.Parameters.AddRange(paramList.ToArray());
                return cmd;
            }
        }
    }
}

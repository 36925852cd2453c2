/*
 * Builds SQLite UPDATE commands for the SeniorAndroid table without executing them: one sets
 * chosen columns of a single row, and two "restore" variants reset sync and modification fields.
 * The restore variants select rows either by a SqlWhere list or by Uuid. Each method assembles SQL
 * text and parameters in a StringBuilder and a parameter list, attaches both to a new
 * SQLiteCommand on the given connection, and returns it to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Data.Common;
using System.Data.SQLite;
using Pro.Common;
using Editor.Domain.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorAndroid : DBasic, ISeniorAndroid, IBasic
    {
        /// <summary>
        /// 创建用于更新的SQLiteCommand命令(仅更新aColumns字段)
        /// </summary>
        /// <param name="aConn">SQLiteConnection连接</param>
        /// <param name="aUuid">必须的字段条件(uuid)</param>
        /// <param name="aColumns">需要更新的字段</param>
        /// <returns>SQLiteCommand命令</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns)
        {
            // With a null or empty column list, the command only sets EtagUpdate for the matching
            // Uuid. The cast throws InvalidCastException if aConn is not an SQLiteConnection.
            if (aColumns == null || aColumns.Length <= 0) return new SQLiteCommand
            {
                Connection = (SQLiteConnection)aConn,
                CommandText = "UPDATE " + JW_SeniorAndroid.TableName + " SET EtagUpdate=@EtagUpdate WHERE Uuid=@Uuid"
            };
            var sb = new StringBuilder();
            var ls = new List<SQLiteParameter>();
            sb.Append("UPDATE " + JW_SeniorAndroid.TableName + " SET ");

            // Each name is concatenated straight into the SQL, so it must be a real column
            // identifier. For example, {"Flag","CDN1"} yields "Flag=@Flag,CDN1=@CDN1,".
            foreach (var item in aColumns)
            {
                sb.Append(item + "=@" + item + ",");
            }
            // Because aColumns is non-empty here, the last character is always the trailing comma.
            // The example becomes "UPDATE T SET Flag=@Flag,CDN1=@CDN1,EtagUpdate=@EtagUpdate WHERE
            // Uuid=@Uuid".
            sb.Remove(sb.Length - 1, 1);//去掉,
            sb.Append(",EtagUpdate=@EtagUpdate WHERE Uuid=@Uuid");

            // Only the @Uuid value is bound in this method.
            ls.Add(new SQLiteParameter { ParameterName = "@Uuid", Value = aUuid });
            var cmd = new SQLiteCommand
            {
                Connection = (SQLiteConnection)aConn,
                CommandText = sb.ToString()
            };
            cmd.Parameters.AddRange(ls.ToArray());
            return cmd;
        }

        /// <summary>
        /// Resets the sync state of every row matched by aWhere and stamps ModifiedOn with the
        /// current time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            var sb = new StringBuilder();
            var ls = new List<SQLiteParameter>();
            sb.Append("UPDATE " + JW_SeniorAndroid.TableName + " SET ");
            sb.Append("IsSynced=@IsSynced,EtagSrv=@EtagSrv,");
            sb.Append("ModifiedOn=@ModifiedOn,");
            sb.Append("EtagUpdate=@EtagUpdate,EtagClient=@EtagClient,");
            sb.Append("ModifiedCls=@ModifiedCls,ModifiedName=@ModifiedName,");
            sb.Append("IsDeleted=@IsDeleted,IsFinalSrv=@IsFinalSrv,LogState=@LogState,");
            sb.Append("Identify=@Identify,UUID_=@UUID_,RECID=@RECID,");
            sb.Append("ModifiedT=@ModifiedT,Flag=@Flag,SrvMax=@SrvMax,CDS1=@CDS1,CDS2=@CDS2,CDS3=@CDS3,CDS4=@CDS4,");
            sb.Append("CDN1=@CDN1,CDN2=@CDN2,DataSec1=@DataSec1,DataSec2=@DataSec2,");
            sb.Append("DataShort1=@DataShort1,DataShort2=@DataShort2 ");
            // The builder ends with the space after DataShort2, so Remove strips that space rather
            // than a comma. The appended ",EtagUpdate=@EtagUpdate " then continues the SET list
            // directly.
            sb.Remove(sb.Length - 1, 1);//去掉,
            sb.Append(",EtagUpdate=@EtagUpdate ");
            // AppendWhere writes the WHERE clause into the same sb and adds its filter parameters
            // to ls. That is why it runs after the SET list is closed and before the fixed values
            // are added.
            Basic.SqlWhereHelper.AppendWhere(sb, aWhere, ls);
            // The fixed restore values set IsSynced and EtagSrv to 0 and EtagUpdate to an empty
            // string. ModifiedOn is taken from MyTools.CurrentDateTime() when the command is
            // built, not when it runs.
            ls.Add(new SQLiteParameter { ParameterName = "@IsSynced", Value = 0 });
            ls.Add(new SQLiteParameter { ParameterName = "@EtagSrv", Value = 0 });
            ls.Add(new SQLiteParameter { ParameterName = "@EtagUpdate", Value = String.Empty });
            ls.Add(new SQLiteParameter { ParameterName = "@ModifiedOn", Value = MyTools.CurrentDateTime() });
            var cmd = new SQLiteCommand
            {
                Connection = (SQLiteConnection)aConn,
                CommandText = sb.ToString()
            };
            cmd.Parameters.AddRange(ls.ToArray());
            return cmd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid)
        {
            var sb = new StringBuilder();
            var ls = new List<SQLiteParameter>();
            sb.Append("UPDATE " + JW_SeniorAndroid.TableName + " SET ");
            sb.Append("IsSynced=@IsSynced,EtagSrv=@EtagSrv,");
            sb.Append("ModifiedOn=@ModifiedOn,");
            sb.Append("EtagUpdate=@EtagUpdate,EtagClient=@EtagClient,");
            sb.Append("ModifiedCls=@ModifiedCls,ModifiedName=@ModifiedName,");
            sb.Append("IsDeleted=@IsDeleted,IsFinalSrv=@IsFinalSrv,LogState=@LogState,");
            sb.Append("Identify=@Identify,UUID_=@UUID_,RECID=@RECID,");
            sb.Append("ModifiedT=@ModifiedT,Flag=@Flag,SrvMax=@SrvMax,CDS1=@CDS1,CDS2=@CDS2,CDS3=@CDS3,CDS4=@CDS4,");
            sb.Append("CDN1=@CDN1,CDN2=@CDN2,DataSec1=@DataSec1,DataSec2=@DataSec2,");
            sb.Append("DataShort1=@DataShort1,DataShort2=@DataShort2 ");
            sb.Remove(sb.Length - 1, 1);//去掉,
            sb.Append(",EtagUpdate=@EtagUpdate ");
            sb.Append("WHERE Uuid=@Uuid");
            ls.Add(new SQLiteParameter { ParameterName = "@IsSynced", Value = 0 });
            ls.Add(new SQLiteParameter { ParameterName = "@EtagSrv", Value = 0 });
            ls.Add(new SQLiteParameter { ParameterName = "@EtagUpdate", Value = String.Empty });
            ls.Add(new SQLiteParameter { ParameterName = "@ModifiedOn", Value = MyTools.CurrentDateTime() });
            // @Uuid is added to the same list, so all five values are bound together by the single
            // AddRange call below.
            ls.Add(new SQLiteParameter { ParameterName = "@Uuid", Value = aUuid });
            var cmd = new SQLiteCommand
            {
                Connection = (SQLiteConnection)aConn,
                CommandText = sb.ToString()
            };
            cmd.Parameters.AddRange(ls.ToArray());
            return cmd;
        }
    }
}

/*
 * Builds SQLite commands for the JW_Android table. Each command is bound to the caller's
 * connection and returned without being executed. Deletes match either a list of SqlWhere
 * conditions or a single Uuid, and every value is passed as a named parameter. The insert command
 * names fifteen columns with matching placeholders but carries no parameter values, so the caller
 * must supply them before running it.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DAndroid : DBasic, IAndroid, IBasic
    {
        readonly string ClassName = "JW_Android";

        #region 删除语句
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder sql = new StringBuilder();
            // The table name is joined into the text because SQL identifiers cannot be bound as
            // parameters; only values go through aParam.
            sql.Append(@" DELETE FROM " + JW_Android.TableName + @" ");
            List<SQLiteParameter> aParam = new List<SQLiteParameter>();

            // AppendWhere writes the condition text into sql and its parameters into aParam. That
            // is why aParam is created before this call and attached to the command afterwards.
            Basic.SqlWhereHelper.AppendWhere(sql, aWhere, aParam);

            sql.Append(@" ");

            DbCommand dbCommand = new SQLiteCommand();
            dbCommand.Connection = aConn;
            dbCommand.CommandText = sql.ToString();

            dbCommand.Parameters.AddRange(aParam.ToArray());

            return dbCommand;
        }

        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(@" DELETE FROM " + JW_Android.TableName + @" ");
            List<SQLiteParameter> aParam = new List<SQLiteParameter>();

            sql.Append(@" WHERE ");
            sql.Append(@" Uuid =@Uuid ");
            aParam.Add(new SQLiteParameter()
            {
                ParameterName = "@Uuid",
                Value = aUuid
            });

            DbCommand dbCommand = new SQLiteCommand();
            dbCommand.Connection = aConn;
            dbCommand.CommandText = sql.ToString();

            dbCommand.Parameters.AddRange(aParam.ToArray());

            return dbCommand;
        }
        #endregion

        #region 插入语句
        public DbCommand GetInsertCommand(DbConnection aConn)
        {
            StringBuilder sql;
            {
                sql = new StringBuilder();
                // INSERT OR REPLACE makes SQLite remove any existing row that clashes on a unique
                // or primary key and then write this one, so the same command both adds and
                // overwrites.
                sql.Append(@" INSERT OR REPLACE INTO " + JW_Android.TableName + @" ( ");

                sql.Append(@" Uuid ");
                sql.Append(@" ,CreateTime ");
                sql.Append(@" ,UpdateTime ");
                sql.Append(@" ,Al_IsAllowCustomLocation ");
                sql.Append(@" ,Al_IsDebug ");
                sql.Append(@" ,Al_IsIgnoreNotOriginalMarkerInfo ");
                sql.Append(@" ,Al_IsIngoreSSLCert ");
                sql.Append(@" ,Al_IsOpenGpsDialog ");
                sql.Append(@" ,Al_IsSmoothingCorrectPath ");
                sql.Append(@" ,Push_Baidu_AppKey ");
                sql.Append(@" ,Push_Baidu_AppVersion ");
                sql.Append(@" ,Push_Common_Alias ");
                sql.Append(@" ,Push_Common_PushSounder ");
                sql.Append(@" ,Push_Xinge_AccessId ");
                sql.Append(@" ,Push_Xinge_AppVersion ");

                sql.Append(@" ) ");

                sql.Append(@" VALUES ");

                sql.Append(@" ( ");

                // These placeholders follow the column list above one for one and in the same
                // order, so a column added there needs its @name added here too.
                sql.Append(@" @Uuid ");
                sql.Append(@" ,@CreateTime ");
                sql.Append(@" ,@UpdateTime ");
                sql.Append(@" ,@Al_IsAllowCustomLocation ");
                sql.Append(@" ,@Al_IsDebug ");
                sql.Append(@" ,@Al_IsIgnoreNotOriginalMarkerInfo ");
                sql.Append(@" ,@Al_IsIngoreSSLCert ");
                sql.Append(@" ,@Al_IsOpenGpsDialog ");
                sql.Append(@" ,@Al_IsSmoothingCorrectPath ");
                sql.Append(@" ,@Push_Baidu_AppKey ");
                sql.Append(@" ,@Push_Baidu_AppVersion ");
                sql.Append(@" ,@Push_Common_Alias ");
                sql.Append(@" ,@Push_Common_PushSounder ");
                sql.Append(@" ,@Push_Xinge_AccessId ");
                sql.Append(@" ,@Push_Xinge_AppVersion ");

                sql.Append(@" ) ");

            }

            // No parameters are attached here. Before executing, the caller must add one parameter
            // for each @name in the VALUES list.
            DbCommand dbCommand = new SQLiteCommand();
            dbCommand.Connection = aConn;
            dbCommand.CommandText = sql.ToString();

            return dbCommand;
        }
        #endregion
    }
}

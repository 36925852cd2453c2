/*
 * Builds SQLite commands for the JW_SeniorBanner table: a delete by arbitrary conditions, a delete
 * by uuid, and an insert covering 25 columns. Each method assembles the SQL text in a
 * StringBuilder and returns a SQLiteCommand bound to the caller's connection without executing it.
 * Column names and parameter placeholders both come from the JW_SeniorBanner.Key enum names, so a
 * placeholder "@X" always pairs with column X. The delete commands carry their parameter values,
 * while the insert command is returned with placeholders only.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common; //DbConnection, DbCommand
using Editor.DalSQLite.Basic; //DBasic
using Editor.DalInterface.EditorDB; //ISeniorBanner
using Editor.Domain.EditorDB; //JW_SeniorBanner
using System.Data.SQLite;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBanner : DBasic, ISeniorBanner
    {
        private readonly string pName;

        /// <summary>
        /// 构造删除语句（根据条件）
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteCommand(DbConnection aConn,List<SqlWhere> aWhere)
        {
            StringBuilder tStrSql = new StringBuilder();
            // The WHERE keyword is written before any condition exists; everything after it is
            // produced by SqlWhereHelper.AppendWhere on the next lines.
            tStrSql.Append("DELETE FROM " + JW_SeniorBanner.TableName + " WHERE ");

            // Collects the SQLite parameters that AppendWhere creates for the conditions, so the
            // values travel as parameters alongside the SQL text.
            List<SQLiteParameter> tParms = new List<SQLiteParameter>();
            // AppendWhere writes into the same builder and list passed here, so the condition text
            // and its parameters stay in step when both are attached below.
            Basic.SqlWhereHelper.AppendWhere(tStrSql, aWhere, tParms);
            tStrSql.Append(";");

            // The concrete type is SQLiteCommand, returned through the DbCommand base type; the
            // connection is only assigned, not opened, and running and disposing the command is
            // left to the caller.
            DbCommand tCmd = new SQLiteCommand();
            tCmd.Connection = aConn;
            tCmd.CommandText = tStrSql.ToString();
            // Attaches every parameter AppendWhere produced; the names used in the SQL text and in
            // this collection come from the same helper call.
            tCmd.Parameters.AddRange(tParms.ToArray());
            return tCmd;
        }

        /// <summary>
        /// 构造删除语句（根据编码唯一主键）
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid)
        {
            StringBuilder tStrSql = new StringBuilder();
            tStrSql.Append("DELETE FROM " + JW_SeniorBanner.TableName + " WHERE ");

            List<SQLiteParameter> tParms = new List<SQLiteParameter>();
            // Produces text such as "uuid=@uuid" from the enum name, so the column and placeholder
            // names cannot drift apart.
            tStrSql.Append(JW_SeniorBanner.Key.uuid.ToString() + "=@" + JW_SeniorBanner.Key.uuid.ToString());
            tStrSql.Append(";");
            // The parameter name is built the same way as the placeholder above; if the two
            // differed, the placeholder would not be bound to aUuid.
            tParms.Add(new SQLiteParameter() { ParameterName = "@" + JW_SeniorBanner.Key.uuid.ToString(), Value = aUuid });

            DbCommand tCmd = new SQLiteCommand();
            tCmd.Connection = aConn;
            tCmd.CommandText = tStrSql.ToString();
            tCmd.Parameters.AddRange(tParms.ToArray());
            return tCmd;
        }

        /// <summary>
        /// 增加数据
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DbCommand GetInsertCommand(DbConnection aConn)
        {
            StringBuilder tStrSql;

            tStrSql = new StringBuilder();
            // Columns are listed in a fixed order, giving for example "INSERT INTO
            // <table>(ID,JNDMC,EPG_ID,..." through UPDATE_TIME.
            tStrSql.Append("INSERT INTO " + JW_SeniorBanner.TableName + "(");
            tStrSql.Append(JW_SeniorBanner.Key.ID.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.JNDMC.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_ID.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_ID_TYPE.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_NAME.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_SUBTITLE.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_ABSTRACT.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_CHANNEL_ID.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_START_TIME.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_END_TIME.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_FREQUENCY.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_SQKG.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_WEEKDAYS.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.EPG_FILE_PATH.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.FREQUENCY.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.MHEG_IP.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.POSION_TYPE.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.IS_MHEG.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.SX.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.IS_RELOAD.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.STATUS_FLG.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.CREATE_USER.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.UPDATE_USER.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.CREATE_TIME.ToString());
            tStrSql.Append("," + JW_SeniorBanner.Key.UPDATE_TIME.ToString());

            tStrSql.Append(")");
            // The VALUES list must match the column list above in both count (25) and order,
            // because SQLite pairs values with columns by position; each placeholder is "@" plus
            // the same enum name.
            tStrSql.Append(" VALUES (");
            tStrSql.Append("@" + JW_SeniorBanner.Key.ID.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.JNDMC.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_ID.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_ID_TYPE.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_NAME.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_SUBTITLE.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_ABSTRACT.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_CHANNEL_ID.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_START_TIME.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_END_TIME.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_FREQUENCY.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_SQKG.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_WEEKDAYS.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.EPG_FILE_PATH.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.FREQUENCY.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.MHEG_IP.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.POSION_TYPE.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.IS_MHEG.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.SX.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.IS_RELOAD.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.STATUS_FLG.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.CREATE_USER.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.UPDATE_USER.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.CREATE_TIME.ToString());
            tStrSql.Append(",@" + JW_SeniorBanner.Key.UPDATE_TIME.ToString());

            // The closing ");" ends the VALUES list and the statement together.
            tStrSql.Append(");");

            DbCommand tCmd = new SQLiteCommand();
            tCmd.Connection = aConn;
            tCmd.CommandText = tStrSql.ToString();
            // Unlike the delete commands, no parameters are attached here: the Parameters
            // collection stays empty and the values for the 25 placeholders are not set by this
            // method.
            return tCmd;
        }
    }
}

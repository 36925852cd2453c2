using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 高级样式数据访问类
    /// </summary>
    public partial class DSeniorCss : DBasic, ISeniorCss
    {
        #region Property
        private readonly string TableName = JW_SeniorCss.TableName;
        #endregion
        #region 删除
        /// <summary>
        /// 获取一个对象删除的命令
        /// </summary>
        /// <param name="aWhere">删除条件</param>
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder tSql = new StringBuilder();
            // Starting with WHERE 1=1 lets each appended condition begin with AND; if nothing is
            // appended, the statement deletes every row in the table.
            tSql.Append(" DELETE FROM " + JW_SeniorCss.TableName + " WHERE 1=1 ");
            List<SQLiteParameter> tPars = new List<SQLiteParameter>();
            // The helper receives the SQL builder and the parameter list together, so any
            // condition text it writes and the parameters that text refers to are added as one
            // step.
            Basic.SqlWhereHelper.AppendWhere(tSql, aWhere, tPars);
            tSql.Append(";");
            SQLiteCommand tCmd = new SQLiteCommand();
            // The cast throws InvalidCastException unless aConn is a SQLiteConnection; the command
            // is only built here, and the caller executes and disposes it.
            tCmd.Connection = (SQLiteConnection)aConn;
            tCmd.CommandText = tSql.ToString();
            tCmd.Parameters.AddRange(tPars.ToArray());
            return tCmd;
        }
        /// <summary>
        /// 获取一个对象删除的命令
        /// </summary>
        /// <param name="aUuid">删除条件</param>
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid)
        {
            // Same shape as the list-based overload, but with a single fixed condition that
            // matches one Uuid.
            StringBuilder tSql = new StringBuilder();
            tSql.Append(" DELETE FROM " + JW_SeniorCss.TableName + " WHERE 1=1 ");
            List<SQLiteParameter> tPars = new List<SQLiteParameter>();
            tSql.Append(" AND [Uuid]=@Uuid ");
            tSql.Append(";");
            // The parameter name must equal the @Uuid placeholder in the SQL; binding the value
            // instead of concatenating it keeps the long out of the statement text.
            tPars.Add(new SQLiteParameter { ParameterName = "@Uuid", Value = aUuid });
            SQLiteCommand tCmd = new SQLiteCommand();
            tCmd.Connection = (SQLiteConnection)aConn;
            tCmd.CommandText = tSql.ToString();
            tCmd.Parameters.AddRange(tPars.ToArray());
            return tCmd;
        }
        #endregion
        #region 插入
        /// <summary>
        /// 获取一个对象插入的命令
        /// </summary>
        public DbCommand GetInsertCommand(DbConnection aConn)
        {
            // Builds an insert of 21 columns: Uuid plus SmallStyle01 through SmallStyle20, each
            // paired by position with a same-named placeholder in the VALUES list, so adding or
            // removing a column means editing both lists at the same spot.
            StringBuilder tSql = new StringBuilder();
            tSql.Append(" INSERT INTO " + JW_SeniorCss.TableName + "(");
            tSql.Append(" [Uuid] ");
            tSql.Append(",[SmallStyle01] ");
            tSql.Append(",[SmallStyle02] ");
            tSql.Append(",[SmallStyle03] ");
            tSql.Append(",[SmallStyle04] ");
            tSql.Append(",[SmallStyle05] ");
            tSql.Append(",[SmallStyle06] ");
            tSql.Append(",[SmallStyle07] ");
            tSql.Append(",[SmallStyle08] ");
            tSql.Append(",[SmallStyle09] ");
            tSql.Append(",[SmallStyle10] ");
            tSql.Append(",[SmallStyle11] ");
            tSql.Append(",[SmallStyle12] ");
            tSql.Append(",[SmallStyle13] ");
            tSql.Append(",[SmallStyle14] ");
            tSql.Append(",[SmallStyle15] ");
            tSql.Append(",[SmallStyle16] ");
            tSql.Append(",[SmallStyle17] ");
            tSql.Append(",[SmallStyle18] ");
            tSql.Append(",[SmallStyle19] ");
            tSql.Append(",[SmallStyle20] ");
            tSql.Append(")VALUES( ");
            tSql.Append(" @Uuid  ");
            tSql.Append(",@SmallStyle01  ");
            tSql.Append(",@SmallStyle02  ");
            tSql.Append(",@SmallStyle03  ");
            tSql.Append(",@SmallStyle04  ");
            tSql.Append(",@SmallStyle05  ");
            tSql.Append(",@SmallStyle06  ");
            tSql.Append(",@SmallStyle07  ");
            tSql.Append(",@SmallStyle08  ");
            tSql.Append(",@SmallStyle09  ");
            tSql.Append(",@SmallStyle10  ");
            tSql.Append(",@SmallStyle11  ");
            tSql.Append(",@SmallStyle12  ");
            tSql.Append(",@SmallStyle13  ");
            tSql.Append(",@SmallStyle14  ");
            tSql.Append(",@SmallStyle15  ");
            tSql.Append(",@SmallStyle16  ");
            tSql.Append(",@SmallStyle17  ");
            tSql.Append(",@SmallStyle18  ");
            tSql.Append(",@SmallStyle19  ");
            tSql.Append(",@SmallStyle20  ");
            tSql.Append(")");
            // Unlike the delete commands, no parameters are attached here; before executing, the
            // caller must add @Uuid and all twenty @SmallStyle values to the command, or SQLite
            // binds the missing ones as NULL.
            SQLiteCommand tCmd = new SQLiteCommand();
            tCmd.Connection = (SQLiteConnection)aConn;
            tCmd.CommandText = tSql.ToString();
            return tCmd;
        }
        #endregion
    }
}

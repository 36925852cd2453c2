/*
 * Builds, but does not run, SQLite commands for one table: a delete filtered by a list of
 * conditions, a delete of a single row by Uuid, and an insert with one named placeholder per
 * column. Each method assembles the SQL text in a StringBuilder and returns a new SQLiteCommand
 * bound to the given connection. Table and Uuid column names come from the JW alias, while the
 * insert's column names are written out literally.
 */
namespace Editor.DalSQLite.EditorDB
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Text;
    using Editor.DalInterface.EditorDB;
    using Editor.DalSQLite.Basic;
    using Editor.Domain.SQL.Model;
    using JW = Editor.Domain.EditorDB.JW_SeniorIos;

    public partial class DSeniorIos : DBasic, ISeniorIos
    {
        private readonly string dataText;

        /// <summary>
        /// 获取Delete命令
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aWhere">条件</param>
        /// <returns>命令</returns>
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            // 定义命令
            // 先求出sql语句
            StringBuilder sql = new StringBuilder(); // sql语句
            // The always-true "1=1" gives a valid WHERE clause before any condition is added. If
            // AppendWhere adds nothing, this statement matches every row in the table.
            sql.Append("Delete From " + JW.TableName + " Where 1=1 ");

            // 拼字符串，有多少个字段就有多少个参数
            List<SQLiteParameter> listPara = new List<SQLiteParameter>();

            // 生成条件拼接(下一行)
            Basic.SqlWhereHelper.AppendWhere(sql, aWhere, listPara);
            // The semicolon is appended only after all conditions, so it stays at the very end of
            // the statement.
            sql.Append(";");

            // Delete
            DbCommand deleteCommand = new SQLiteCommand();
            deleteCommand.Connection = aConn;
            deleteCommand.CommandText = sql.ToString();
            // The values travel as parameters rather than being spliced into the SQL text.
            deleteCommand.Parameters.AddRange(listPara.ToArray());

            return deleteCommand;
        }

        /// <summary>
        /// 获取Delete命令, Delete单行SeniorIos
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aUuid">uid</param>
        /// <returns>命令</returns>
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid)
        {
            // 定义命令
            // 先求出sql语句
            StringBuilder sql = new StringBuilder(); // sql语句
            sql.Append("Delete From " + JW.TableName + " Where 1=1 ");

            // 拼字符串，有多少个字段就有多少个参数
            List<SQLiteParameter> listPara = new List<SQLiteParameter>();

            // Because of the "1=1" prefix, this single condition can start with "And" and still
            // form a valid clause.
            sql.Append("And ");
            sql.Append(JW.Uuid);
            sql.Append(" = @" + JW.Uuid);
            // The uuid is bound as a parameter whose name equals the placeholder written just
            // above. The resulting statement deletes only rows whose Uuid equals aUuid.
            listPara.Add(new SQLiteParameter()
            {
                ParameterName = "@" + JW.Uuid,
                Value = aUuid
            });

            // Delete
            DbCommand deleteCommand = new SQLiteCommand();
            deleteCommand.Connection = aConn;
            deleteCommand.CommandText = sql.ToString();
            deleteCommand.Parameters.AddRange(listPara.ToArray());

            return deleteCommand;
        }

        // 插入新数据
        public DbCommand GetInsertCommand(DbConnection aConn)
        {
#pragma warning disable
            StringBuilder sql = new StringBuilder();//sql语句
#pragma warning restore
            sql.Append("Insert Into " + JW.TableName + "(");

            // 拼字符串,有多少个字段就有多少个参数
            sql.Append("Uuid,");
            sql.Append("AccountName,");
            sql.Append("CompanyName,");
            sql.Append("TaskName,");
            sql.Append("Id,");
            sql.Append("BundleId,");
            sql.Append("BundleName,");
            sql.Append("BundleVersion,");
            sql.Append("Developer,");
            sql.Append("IconUrl,");
            sql.Append("Info,");
            sql.Append("DownloadUrl,");
            sql.Append("UriScheme,");
            sql.Append("BundleSize,");
            sql.Append("LastUpdate,");
            sql.Append("MinimumOSVersion,");
            sql.Append("SupportedDeviceNum,");
            sql.Append("IphonePicUrl,");
            sql.Append("IphonePicNum,");
            sql.Append("IpadPicUrl,");
            sql.Append("IpadPicNum,");
            sql.Append("Ranking,");
            sql.Append("AddTime,");
            sql.Append("ModifyTime,");
            sql.Append("Remark,");
            sql.Append("DataAccountId,");
            sql.Append("DataCompanyId");
            
            sql.Append(") Values (");

            // 拼字符串,有多少个字段就有多少个参数
            sql.Append("@Uuid,");
            sql.Append("@AccountName,");
            sql.Append("@CompanyName,");
            sql.Append("@TaskName,");
            sql.Append("@Id,");
            sql.Append("@BundleId,");
            sql.Append("@BundleName,");
            sql.Append("@BundleVersion,");
            sql.Append("@Developer,");
            sql.Append("@IconUrl,");
            sql.Append("@Info,");
            sql.Append("@DownloadUrl,");
            sql.Append("@UriScheme,");
            sql.Append("@BundleSize,");
            sql.Append("@LastUpdate,");
            sql.Append("@MinimumOSVersion,");
            sql.Append("@SupportedDeviceNum,");
            sql.Append("@IphonePicUrl,");
            sql.Append("@IphonePicNum,");
            sql.Append("@IpadPicUrl,");
            sql.Append("@IpadPicNum,");
            sql.Append("@Ranking,");
            sql.Append("@AddTime,");
            sql.Append("@ModifyTime,");
            sql.Append("@Remark,");
            sql.Append("@DataAccountId,");
            sql.Append("@DataCompanyId");
            
            sql.Append(");");

            // 定义命令
            DbCommand insertCommand = new SQLiteCommand();
            // Unlike the delete commands, no parameters are attached here. A value for each of the
            // 27 @ placeholders must be added to the returned command's Parameters.
            insertCommand.Connection = aConn;
            insertCommand.CommandText = sql.ToString();

            // 返回
            return insertCommand;
        }
    }
}

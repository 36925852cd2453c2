/*
 * Builds the SQLite INSERT command for the senior booth table, which adds one row each time the
 * command is executed. The statement lists 32 bracket-quoted columns and then, in the same order,
 * 32 named placeholders. Each placeholder is formed by putting ":" in front of the same
 * column-name constant, so each parameter is bound by name and each value lands in its column by
 * position. The returned command carries only the connection and the SQL text. Parameter values
 * are attached elsewhere before the command is executed.
 */
namespace Editor.DalSQLite.EditorDB
{
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Text;
    using System.Runtime.CompilerServices;
    using Editor.DalInterface.EditorDB;
    using Editor.DalSQLite.Basic;
    using Editor.Domain.EditorDB;

    /// <summary>
    /// 精品展台数据访问实现（SQLite）
    /// </summary>
    public partial class DSeniorBooth : DBasic, ISeniorBooth
    {
        #region SQLite 增删改语句

        /// <summary>
        /// 获取新增
        /// </summary>
        /// <param name="aConn"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetInsertCommand(DbConnection aConn)
        {
            // The SQL is built in two halves that must stay in step. Every column in the column
            // list needs a matching placeholder at the same position in the VALUES list. A count
            // mismatch makes SQLite reject the statement, and a reordering stores values in the
            // wrong columns.
            StringBuilder lstr_SQL = new StringBuilder();

            // Square brackets quote each column name, so names that clash with SQL keywords still
            // parse. The last column closes the list with ")" instead of a comma.
            lstr_SQL.Append("INSERT INTO " + JW_SeniorBooth.TableName + "(");
            lstr_SQL.Append("[" + JW_SeniorBooth.IFLAG + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ISORTNO + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IBOOTHNAME + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IBOOTHCODE + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IINTERFACEFILE + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ISHOWTYPE + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IURL + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IIPOINT + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IPORT + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IPORTNO + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IDELFLAG + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IUSERID + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ILOGIN + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IPASSWORD + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ISIGTEMPLIB + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IPEOPLETHR + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ITUKEPHOTOTHR + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IUSEDATE + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IREGDATE + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ILOGINSTART + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ILOGINEND + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IIDLEBEGIN + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IIDLEEND + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ILOGINSTE + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ILOGINSTMO + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ILOGINSTT + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ILOGINSTW + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ILOGINSTTh + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ILOGINSTF + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ILOGINSTS + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.IISUSEORG + "],");
            lstr_SQL.Append("[" + JW_SeniorBooth.ITFCONFIG + "])");
            // Each placeholder is ":" plus the column constant, so a column named X gets the
            // placeholder ":X". The parameter added for that field must use the same name to bind.
            lstr_SQL.Append(" VALUES(");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IFLAG + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ISORTNO + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IBOOTHNAME + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IBOOTHCODE + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IINTERFACEFILE + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ISHOWTYPE + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IURL + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IIPOINT + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IPORT + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IPORTNO + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IDELFLAG + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IUSERID + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ILOGIN + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IPASSWORD + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ISIGTEMPLIB + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IPEOPLETHR + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ITUKEPHOTOTHR + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IUSEDATE + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IREGDATE + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ILOGINSTART + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ILOGINEND + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IIDLEBEGIN + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IIDLEEND + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ILOGINSTE + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ILOGINSTMO + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ILOGINSTT + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ILOGINSTW + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ILOGINSTTh + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ILOGINSTF + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.ILOGINSTS + ",");
            lstr_SQL.Append(" :" + JW_SeniorBooth.IISUSEORG + ",");
            // This closing parenthesis ends the VALUES list. Adding a column means editing both
            // lists and moving the ")" in each to the new last entry.
            lstr_SQL.Append(" :" + JW_SeniorBooth.ITFCONFIG + ")");

            // No parameters and no transaction are set here. The caller owns the returned command,
            // fills its parameters before executing it, and is responsible for disposing it.
            DbCommand lcom_Cmd = new SQLiteCommand();
            lcom_Cmd.Connection = aConn;
            lcom_Cmd.CommandText = lstr_SQL.ToString();
            return lcom_Cmd;
        }

        #endregion
    }
}

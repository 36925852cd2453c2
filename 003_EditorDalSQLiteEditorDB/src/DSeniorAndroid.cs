/*
 * Builds SQLite commands for the senior-android table: a delete filtered by a list of where
 * conditions, a delete by uuid, and an insert-or-replace over a fixed list of 44 columns. Each
 * method builds the SQL text in a StringBuilder, creates a new SQLiteCommand on the caller's
 * connection and returns it without opening, executing or disposing anything. The two delete
 * commands come back with their parameters attached. The insert command holds only named
 * placeholders, so the caller must add a parameter for each one before executing it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Data.Common;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Editor.DalSQLite.Basic;
using System.Runtime.CompilerServices;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorAndroid : DBasic, ISeniorAndroid
    {

        private readonly string colSeq;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder builder = new StringBuilder();
            // The trailing space keeps the table name apart from whatever the where helper appends
            // next.
            builder.Append("DELETE FROM " + JW_SeniorAndroid.TableName + " ");
            List<SQLiteParameter> paraList = new List<SQLiteParameter>();
            // The helper gets the same builder and parameter list, so any parameters it adds to
            // paraList are attached to the command below. What it writes for an empty or null
            // aWhere is decided inside the helper.
            Basic.SqlWhereHelper.AppendWhere(builder, aWhere, paraList);
            builder.Append(";");
            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = builder.ToString();
            // Parameters are added after the text is final; each name must match a placeholder
            // that the helper wrote.
            cmd.Parameters.AddRange(paraList.ToArray());
            return cmd;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid)
        {
            StringBuilder builder = new StringBuilder();
            // Unlike the list-based overload, the filter is fixed to a single equality on the uuid
            // column.
            builder.Append("DELETE FROM " + JW_SeniorAndroid.TableName + " ");
            List<SQLiteParameter> paraList = new List<SQLiteParameter>();
            builder.Append(" where ");
            // The column constant is used both as the column name and as the placeholder name. For
            // aUuid = 42 the text becomes "DELETE FROM <table>  where <uuid> = :<uuid>;" with a
            // doubled space, which SQLite accepts, and 42 is bound through the parameter, not
            // spliced into the string.
            builder.Append(JW_SeniorAndroid.uuid + " = :" + JW_SeniorAndroid.uuid);
            builder.Append(";");
            // Named like the placeholder without its colon prefix so the value binds to ":<uuid>"
            // in the text.
            paraList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.uuid, Value = aUuid });
            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = builder.ToString();
            cmd.Parameters.AddRange(paraList.ToArray());
            return cmd;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetInsertCommand(DbConnection aConn)
        {
                StringBuilder builder = new StringBuilder();
                // OR REPLACE makes SQLite delete any existing row that conflicts on a primary key
                // or unique constraint before inserting. Saving a record whose key already exists
                // therefore overwrites it instead of failing.
                builder.Append("INSERT OR REPLACE INTO " + JW_SeniorAndroid.TableName + " ");
                builder.Append("(");
            // Column names are literal strings, not JW_SeniorAndroid constants. Changing a column
            // means editing this list and the matching placeholder in the VALUES list, keeping
            // both the same order and count.
            builder.Append("DALNAME");
            builder.Append(",");
            builder.Append("TABLENAME");
            builder.Append(",");
builder.Append("MARK");
builder.Append(",");
builder.Append("GUIDE");
builder.Append(",");
builder.Append("WORKTICKET");
builder.Append(",");
builder.Append("GFXI");
builder.Append(",");
builder.Append("DJZ");
builder.Append(",");
builder.Append("DJHZ");
builder.Append(",");
builder.Append("SPZ");
builder.Append(",");
builder.Append("SPHZ");
builder.Append(",");
builder.Append("CKZ");
builder.Append(",");
builder.Append("CKHZ");
builder.Append(",");
builder.Append("KSJ");
builder.Append(",");
builder.Append("KSJHZ");
builder.Append(",");
builder.Append("HSR");
builder.Append(",");
builder.Append("HSRHZ");
builder.Append(",");
builder.Append("SPRQ");
builder.Append(",");
builder.Append("SYS");
builder.Append(",");
builder.Append("QTYY");
builder.Append(",");
builder.Append("JTYY");
builder.Append(",");
builder.Append("TQYYSPZ");
builder.Append(",");
builder.Append("TQYYSPHZ");
builder.Append(",");
builder.Append("TQYYSPNR");
builder.Append(",");
builder.Append("TQYYHFZ");
builder.Append(",");
builder.Append("TQYYHFHZ");
builder.Append(",");
builder.Append("TQYYHFNR");
builder.Append(",");
builder.Append("VERSION");
builder.Append(",");
builder.Append("LONGITUDE");
builder.Append(",");
builder.Append("LATITUDE");
builder.Append(",");
builder.Append("UUID");
builder.Append(",");
builder.Append("CHECKD");
builder.Append(",");
builder.Append("CLOSED");
builder.Append(",");
builder.Append("SID");
builder.Append(",");
builder.Append("AID");
builder.Append(",");
builder.Append("QTR");
builder.Append(",");
builder.Append("QTJL");
builder.Append(",");
builder.Append("ZJYJ");
builder.Append(",");
builder.Append("ZJR");
builder.Append(",");
builder.Append("YJRQ");
builder.Append(",");
builder.Append("JJCSSJ");
builder.Append(",");
builder.Append("JJCSHZ");
builder.Append(",");
builder.Append("ZJTH");
builder.Append(",");
builder.Append("ZJTX");
builder.Append(",");
// The last column has no trailing comma; adding a column after it needs a comma before the new
// name.
builder.Append("TQYYCDJG");
builder.Append(" ");
            builder.Append(") ");

                builder.Append("VALUES");
                builder.Append("(");
            // Placeholders repeat the column names with a colon prefix, so parameters added later
            // must use these exact names.
            builder.Append(":DALNAME");
            builder.Append(",");
            builder.Append(":TABLENAME");
            builder.Append(",");
builder.Append(":MARK");
builder.Append(",");
builder.Append(":GUIDE");
builder.Append(",");
builder.Append(":WORKTICKET");
builder.Append(",");
builder.Append(":GFXI");
builder.Append(",");
builder.Append(":DJZ");
builder.Append(",");
builder.Append(":DJHZ");
builder.Append(",");
builder.Append(":SPZ");
builder.Append(",");
builder.Append(":SPHZ");
builder.Append(",");
builder.Append(":CKZ");
builder.Append(",");
builder.Append(":CKHZ");
builder.Append(",");
builder.Append(":KSJ");
builder.Append(",");
builder.Append(":KSJHZ");
builder.Append(",");
builder.Append(":HSR");
builder.Append(",");
builder.Append(":HSRHZ");
builder.Append(",");
builder.Append(":SPRQ");
builder.Append(",");
builder.Append(":SYS");
builder.Append(",");
builder.Append(":QTYY");
builder.Append(",");
builder.Append(":JTYY");
builder.Append(",");
builder.Append(":TQYYSPZ");
builder.Append(",");
builder.Append(":TQYYSPHZ");
builder.Append(",");
builder.Append(":TQYYSPNR");
builder.Append(",");
builder.Append(":TQYYHFZ");
builder.Append(",");
builder.Append(":TQYYHFHZ");
builder.Append(",");
builder.Append(":TQYYHFNR");
builder.Append(",");
builder.Append(":VERSION");
builder.Append(",");
builder.Append(":LONGITUDE");
builder.Append(",");
builder.Append(":LATITUDE");
builder.Append(",");
builder.Append(":UUID");
builder.Append(",");
builder.Append(":CHECKD");
builder.Append(",");
builder.Append(":CLOSED");
builder.Append(",");
builder.Append(":SID");
builder.Append(",");
builder.Append(":AID");
builder.Append(",");
builder.Append(":QTR");
builder.Append(",");
builder.Append(":QTJL");
builder.Append(",");
builder.Append(":ZJYJ");
builder.Append(",");
builder.Append(":ZJR");
builder.Append(",");
builder.Append(":YJRQ");
builder.Append(",");
builder.Append(":JJCSSJ");
builder.Append(",");
builder.Append(":JJCSHZ");
builder.Append(",");
builder.Append(":ZJTH");
builder.Append(",");
builder.Append(":ZJTX");
builder.Append(",");
// Must stay the last placeholder to line up with TQYYCDJG as the last column.
builder.Append(":TQYYCDJG");
builder.Append(" ");
                builder.Append("); ");

                DbCommand cmd = new SQLiteCommand();
                cmd.Connection = aConn;
                cmd.CommandText = builder.ToString();
                // The command has no parameters at this point; callers reuse it by filling
                // Parameters with one value per placeholder before each execution.
                return cmd;
    }
    }
}

/*
 * Builds the SQL text of a parameterized insert into the JW_SeniorBooking table and wraps it in a
 * SQLite command on the given connection, without opening, executing or binding anything. The
 * statement names 47 columns and then 47 placeholders, each placeholder being "@" followed by the
 * same column name constant, in the same order. GetReplaceCommand is one part of the partial
 * DSeniorBooking class; the returned command only carries text, so the caller must add a parameter
 * for every placeholder before executing it. For two columns A and B in table T the same pattern
 * would give "insert into T(A,B) values (@A,@B);".
 */
using System.Text;
using Editor.DalInterface.Basic;
using System.Data.Common;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBooking : DBasic, ISeniorBooking
    {
        /// <summary>
        /// Returns a new, unexecuted command whose CommandText is the finished insert statement;
        /// the caller owns the command and decides when to run and dispose it. A new StringBuilder
        /// and command are made on every call, so no state is shared between calls.
        /// </summary>
        public DbCommand GetReplaceCommand(DbConnection aConn)
        {
            // The whole statement is assembled in one builder and read out once with ToString.
            StringBuilder ReplaceStringBuilder = new StringBuilder(); //创建sql

            // 插入记录
            ReplaceStringBuilder.Append("insert into " + Editor.Domain.EditorDB.JW_SeniorBooking.TableName + "(");
            // Each column name is appended with a trailing comma, which separates it from the next
            // name; only the last column is written without one, so the list closes cleanly before
            // ") values (".
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.IssueDate + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.IssueOrg + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.FirshName + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.ShouJi + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyShortName + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.VesselChineseName + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.VesselFlag + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.VesselChinesePort + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.DocNoENG + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.StarePortChina + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.DateCommenceLoad + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.LastPort + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.ProductNameENG + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.ExpectingArPort + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.CustomerORzwOrder + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.Sales + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.StatusPayment + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.StatusFinanical + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.HaiKouPaper + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.ZJXF + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.DocNoCHN + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.Memo + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.Destination + ',');
            // Every column name is taken from a constant on the JW_SeniorBooking domain class, so
            // the text here follows whatever names that class declares, including their exact
            // spelling and case.
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.shipping + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.Books + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.ShipName + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.InsuranceBunker + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.InsuranceHull + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.InsuranceP_I + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.InsuranceFuel + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyFullName + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyPhone + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyFax + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyAddress + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyContact + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.VesselEngName + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.ShipOwner + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.DeadWeight + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.RevToSendFaxOffice + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.HaiKouPaperSS + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.vesselIMO + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.PSIDeclared + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.PSIidentified + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.ResponsibleCompany + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.Rejecttime + ',');
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.AuditTime + ',');
            // This last column has no comma because the column list is closed by the next append;
            // adding a column after it means putting a comma here and writing the new name last.
            ReplaceStringBuilder.Append(Editor.Domain.EditorDB.JW_SeniorBooking.RegionSecondName);

            // SQL insert matches values to columns by position, so the placeholder list below must
            // keep exactly the same count and order as the column list above; inserting or moving
            // an entry in only one list shifts every later value into the wrong column.
            ReplaceStringBuilder.Append(") values (");
            // Placeholders are named "@" plus the column name, so a caller can build each
            // parameter name from the same constant used for the column. For example, a column
            // constant IssueDate gives the placeholder @IssueDate.
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.IssueDate + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.IssueOrg + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.FirshName + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.ShouJi + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyShortName + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.VesselChineseName + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.VesselFlag + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.VesselChinesePort + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.DocNoENG + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.StarePortChina + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.DateCommenceLoad + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.LastPort + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.ProductNameENG + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.ExpectingArPort + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.CustomerORzwOrder + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.Sales + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.StatusPayment + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.StatusFinanical + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.HaiKouPaper + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.ZJXF + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.DocNoCHN + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.Memo + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.Destination + ',');
            // Placeholders reuse each constant as written, so their case matches the column list
            // one to one; parameter names the caller adds must be spelled the same way to be
            // bound.
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.shipping + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.Books + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.ShipName + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.InsuranceBunker + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.InsuranceHull + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.InsuranceP_I + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.InsuranceFuel + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyFullName + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyPhone + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyFax + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyAddress + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.B3CompanyContact + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.VesselEngName + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.ShipOwner + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.DeadWeight + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.RevToSendFaxOffice + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.HaiKouPaperSS + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.vesselIMO + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.PSIDeclared + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.PSIidentified + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.ResponsibleCompany + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.Rejecttime + ',');
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.AuditTime + ',');
            // As in the column list, the final placeholder carries no comma so that the closing
            // parenthesis follows it directly.
            ReplaceStringBuilder.Append("@" + Editor.Domain.EditorDB.JW_SeniorBooking.RegionSecondName);

            // The statement ends with a semicolon after the value list; nothing else is appended,
            // so the command holds this single insert only.
            ReplaceStringBuilder.Append(");");

            // The command is created as a System.Data.SQLite SQLiteCommand whatever DbConnection
            // type is passed in, so aConn is expected to be a SQLite connection for this class.
            DbCommand aCmd = new System.Data.SQLite.SQLiteCommand();
            // Only the connection is attached; no transaction and no parameters are set here, so
            // both come from the caller before execution.
            aCmd.Connection = aConn;
            // The text is a plain "insert into", so how a conflicting row is handled is decided by
            // the table's own constraints and not by this statement.
            aCmd.CommandText = ReplaceStringBuilder.ToString();
            // The command is returned without executing it, so nothing is written to the database
            // until the caller runs it.
            return aCmd;
        }
    }
}

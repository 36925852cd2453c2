/*
 * Builds a SQLite REPLACE INTO command for the booth table. The table name comes from
 * JW_SeniorBooth.TableName, followed by a fixed column list and a VALUES clause of named
 * placeholders in the same order. The returned command has its connection and text set, but no
 * parameter values. The caller must add a value for each @name before executing it, and owns
 * running and disposing the command.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using Editor.Domain.EditorDB;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using System.Runtime.CompilerServices;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBooth : DBasic, ISeniorBooth
    {
        #region ISeniorBooth 成员

        /// <summary>
        /// Hides the DBasic member of the same name with "new", so the base version is still
        /// reached through a DBasic-typed reference. NoInlining keeps the JIT from inlining this
        /// method into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new DbCommand GetReplaceCommand(DbConnection aConn)
        {        
            // 构造 Replace 语句
            StringBuilder lSQLSelect = new StringBuilder();
            // In SQLite, REPLACE INTO deletes any existing row that conflicts on a PRIMARY KEY or
            // UNIQUE constraint and then inserts the new row. Columns left out of the list
            // therefore get their defaults rather than keeping their old values.
            lSQLSelect.Append("REPLACE INTO " + JW_SeniorBooth.TableName + " (");
            lSQLSelect.Append("Guid,");
            lSQLSelect.Append("CreateBy,");
            lSQLSelect.Append("CreateOn,");
            lSQLSelect.Append("Creator,");
            lSQLSelect.Append("ModifyBy,");
            lSQLSelect.Append("ModifyOn,");
            lSQLSelect.Append("Modifier,");
            lSQLSelect.Append("Appendices,");
            lSQLSelect.Append("ShowOrder,");
            lSQLSelect.Append("Tag0,");
            lSQLSelect.Append("Tag1,");
            lSQLSelect.Append("Tag2,");
            lSQLSelect.Append("Tag3,");
            lSQLSelect.Append("Tag4,");
            lSQLSelect.Append("Tag5,");
            lSQLSelect.Append("Tag6,");
            lSQLSelect.Append("Tag7,");
            lSQLSelect.Append("Memo,");
            lSQLSelect.Append("Description,");
            lSQLSelect.Append("Name,");
            lSQLSelect.Append("Caption,");
            lSQLSelect.Append("AccountBookID,");
            lSQLSelect.Append("TenantID,");
            lSQLSelect.Append("ParentID,");
            lSQLSelect.Append("StockCode,");
            lSQLSelect.Append("StockName,");
            lSQLSelect.Append("BoothArea,");
            lSQLSelect.Append("UsingArea,");
            lSQLSelect.Append("Status,");
            lSQLSelect.Append("BoothMerchandise,");
            lSQLSelect.Append("Season,");
            lSQLSelect.Append("YearMonth,");
            lSQLSelect.Append("ExhibitionHall,");
            lSQLSelect.Append("StockType,");
            lSQLSelect.Append("MathArea,");
            lSQLSelect.Append("ExchangeGoods,");
            lSQLSelect.Append("BoothCategory,");
            lSQLSelect.Append("Rental,");
            lSQLSelect.Append("Adjustment,");
            lSQLSelect.Append("RealPayment,");
            lSQLSelect.Append("GvnPowerOfAtttorney,");
            lSQLSelect.Append("ProxyPayment,");
            lSQLSelect.Append("BankAccount,");
            lSQLSelect.Append("BankName,");
            lSQLSelect.Append("ContactName,");
            lSQLSelect.Append("Telephone,");
            lSQLSelect.Append("MobilePhone,");
            lSQLSelect.Append("Email,");
            lSQLSelect.Append("Mark,");
            lSQLSelect.Append("InvoiceDividing,");
            lSQLSelect.Append("ProducingArea,");
            lSQLSelect.Append("Recieve,");
            lSQLSelect.Append("ReceiveCode,");
            lSQLSelect.Append("Supply,");
            lSQLSelect.Append("SupplyCode,");
            lSQLSelect.Append("Thefirst,");
            lSQLSelect.Append("ThreeCode,");
            lSQLSelect.Append("WorkArea,");
            lSQLSelect.Append("Reseller,");
            lSQLSelect.Append("Verification,");
            lSQLSelect.Append("VerificationCode,");
            lSQLSelect.Append("Control,");
            lSQLSelect.Append("ControlCode,");
            // The last column has no trailing comma. Adding a column means appending a comma here
            // and adding the matching placeholder at the same position in VALUES.
            lSQLSelect.Append("HasAgreement ");
            lSQLSelect.Append(" ) ");
            // Placeholders match the columns in order and count. Each @name must later be bound as
            // a parameter, or execution fails for that name. Column names must match the table's
            // schema spelling exactly, including forms such as GvnPowerOfAtttorney and Recieve.
            lSQLSelect.Append("VALUES ( @Guid ,@CreateBy ,@CreateOn ,@Creator ,@ModifyBy ,@ModifyOn ,@Modifier ,@Appendices ,@ShowOrder ,@Tag0 ,@Tag1 ,@Tag2 ,@Tag3 ,@Tag4 ,@Tag5 ,@Tag6 ,@Tag7 ,@Memo ,@Description ,@Name ,@Caption ,@AccountBookID ,@TenantID ,@ParentID ,@StockCode ,@StockName ,@BoothArea ,@UsingArea ,@Status ,@BoothMerchandise ,@Season ,@YearMonth ,@ExhibitionHall ,@StockType ,@MathArea ,@ExchangeGoods ,@BoothCategory ,@Rental ,@Adjustment ,@RealPayment ,@GvnPowerOfAtttorney ,@ProxyPayment ,@BankAccount ,@BankName ,@ContactName ,@Telephone ,@MobilePhone ,@Email ,@Mark ,@InvoiceDividing ,@ProducingArea ,@Recieve ,@ReceiveCode ,@Supply ,@SupplyCode ,@Thefirst ,@ThreeCode ,@WorkArea ,@Reseller ,@Verification ,@VerificationCode ,@Control ,@ControlCode ,@HasAgreement );");
 
            // 创建命令
            DbCommand lCommand = new SQLiteCommand();
            // The connection is only attached here, not opened. No transaction is set on the
            // command.
            lCommand.Connection = aConn;
            // The builder is turned into text only once, after every clause has been appended.
            lCommand.CommandText = lSQLSelect.ToString();
            return lCommand;
        }

        #endregion
    }
}

/*
 * Builds a parameterized SQLite REPLACE INTO statement for the JW_SeniorDetail table and returns
 * it as an unexecuted command bound to the caller's connection. GetReplaceCommand appends 152
 * column names and then 152 matching @-named placeholders, in the same order, into one
 * StringBuilder. No parameter values are added here. Before running the command, the caller must
 * fill its Parameters collection with one value per placeholder. In SQLite, REPLACE INTO first
 * deletes any existing row that clashes on a unique or primary key and then inserts the new row,
 * so the same command serves both inserting and overwriting a record.
 */
using System.Linq;
using System.Text;

using System.Data.Common;
using System.Data.SQLite;

using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorDetail : DBasic, ISeniorDetail
    {
        /// <summary>
        /// The attribute stops the JIT from inlining this method, so it always runs as its own
        /// stack frame. The method only assembles SQL text and sets a connection; it touches
        /// neither the database nor the DSeniorDetail instance, so calling it has no side effects
        /// beyond allocating the command.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public DbCommand GetReplaceCommand(DbConnection aConn)
        {
            // Fragments are joined with no separator, so each fragment must carry its own comma or
            // parenthesis; the final text is one line of SQL with no spaces between the items.
            var com = new StringBuilder();

            // The table name is joined in as plain text because SQL parameters can stand only for
            // values, never for identifiers such as table names. The opening parenthesis starts
            // the column list that the values list must mirror.
            com.Append("Replace into " + JW_SeniorDetail.TableName + "(");
            // SQLite pairs columns with values by position, not by name, so this list and the
            // placeholder list must stay in exactly the same order. For example, swapping FSiteId
            // and FTargetId here but not in the values list would store each value in the other's
            // column without any error. Dropping a column from one list only gives 151 columns
            // against 152 values, and SQLite rejects the statement.
            com.Append( "FID," );
            com.Append( "FSiteId," );
            com.Append( "FTargetId," );
            com.Append( "FPellay," );
            com.Append( "FProjectId," );
            com.Append( "FProjectName," );
            com.Append( "FOrgId," );
            com.Append( "FOrgName," );
            com.Append( "FOrgBankId," );
            com.Append( "FDesWorkUnit," );
            com.Append( "FDesWorkType," );
            com.Append( "FDesManageBuss," );
            com.Append( "FDesReginPost," );
            com.Append( "FDesRegArea1," );
            com.Append( "FDesRegArea2," );
            com.Append( "FDesRegArea3," );
            com.Append( "FDesRegArea4," );
            com.Append( "FDesRegArea5," );
            com.Append( "FDesRegDate1," );
            com.Append( "FDesRegDeclareType," );
            com.Append( "FDesRegFarRepFire," );
            com.Append( "FDesRegFarRepId," );
            com.Append( "FDesRegLogoutReason," );
            com.Append( "FDesRegReceiptNote," );
            com.Append( "FDesRegRepAcme," );
            com.Append( "FDesRegRepDate," );
            com.Append( "FDesRegRepName," );
            com.Append( "FDesRegRepType," );
            com.Append( "FDesRegStatus," );
            com.Append( "FDesRegTheReg," );
            com.Append( "FDesLoginDate1," );
            com.Append( "FDesLoginLevel," );
            com.Append( "FDesLoginLevelDate," );
            com.Append( "FDesLoginLevelEndDate," );
            com.Append( "FDesLoginLevelNote," );
            com.Append( "FDesLoginLevelOffice," );
            com.Append( "FDesLoginLevelOrgan," );
            com.Append( "FDesLoginLevelUnit," );
            com.Append( "FDesLoginReginPost," );
            com.Append( "FDesLoginRegMoney," );
            com.Append( "FDesLoginNote," );
            com.Append( "FDesLoginOrigin," );
            com.Append( "FDesLoginRegArea1," );
            com.Append( "FDesLoginRegArea2," );
            com.Append( "FDesLoginRegArea3," );
            com.Append( "FDesLoginRegArea4," );
            com.Append( "FDesLoginRegArea5," );
            com.Append( "FDesLoginStandby1," );
            com.Append( "FDesLoginTheLogin," );
            com.Append( "FDesManageAddress," );
            com.Append( "FDesManageArea1," );
            com.Append( "FDesManageArea2," );
            com.Append( "FDesManageArea3," );
            com.Append( "FDesManageArea4," );
            com.Append( "FDesManageArea5," );
            com.Append( "FDesManageBussArea," );
            com.Append( "FDesManageCoding," );
            // SQLite matches column names without regard to case, so the lowercase letter here
            // still names the same column. The placeholder further down uses this same spelling,
            // so a parameter added for it should match that spelling.
            com.Append( "FDesmanageDate1," );
            com.Append( "FDesManageEnterprise," );
            com.Append( "FDesManageIdentity," );
            com.Append( "FDesManagePowerNature," );
            com.Append( "FDesManageProLicense," );
            com.Append( "FDesManageProNature," );
            com.Append( "FDesManageproPower," );
            com.Append( "FDesManageProType," );
            com.Append( "FDesManageReginCapital," );
            com.Append( "FDesManageorganCode," );
            com.Append( "FDesManageSkillLevel," );
            com.Append( "FDesManageTelphone," );
            com.Append( "FDesManageFire," );
            com.Append( "FDesManageValidity," );
            com.Append( "FDesLogLevelBut," );
            com.Append( "FDesLogButDate," );
            com.Append( "FDesLogBarrier," );
            com.Append( "FDesLogLevelEndDate," );
            com.Append( "FDesLogLevelOffice," );
            com.Append( "FDesLogLevelOrgan," );
            com.Append( "FDesLogLevelUnit," );
            com.Append( "FDesLogLevelButNote," );
            com.Append( "FDesLogReginPost," );
            // These two premium columns sit inside the FDesLog group. Any position works as long
            // as the placeholders for them take the same position in the values list, which they
            // do.
            com.Append( "FPremiumTotalno," );
            com.Append( "FPremiumTotal," );
            com.Append( "FDesLogOrigin," );
            com.Append( "FDesLogRegArea1," );
            com.Append( "FDesLogRegArea2," );
            
            // The blank source line above adds nothing to the SQL; the appended strings continue
            // directly, and the column order carries on unbroken.
            com.Append( "FDesLogRegArea3," );
            com.Append( "FDesLogRegArea4," );
            com.Append( "FDesLogRegArea5," );
            com.Append( "FDesLogStandby1," );
            com.Append( "FDesLogTheLogin," );
            com.Append( "FDesLogLevelBegDate," );
            com.Append( "FDesLogLevelButOffice," );
            com.Append( "FDesLogLevelButOrgan," );
            com.Append( "FDesLogLevelButUnit," );
            // A new group of columns begins here. When adding or removing a column anywhere in the
            // list, make the matching change at the same position among the placeholders;
            // otherwise every later value shifts into the wrong column.
            com.Append( "FDesModRegArea1," );
            com.Append( "FDesModRegArea2," );
            com.Append( "FDesModRegArea3," );
            com.Append( "FDesModRegArea4," );
            com.Append( "FDesModRegArea5," );
            com.Append( "FDesModDate1," );
            com.Append( "FDesModItem," );
            com.Append( "FDesModLevelNote," );
            com.Append( "FDesModONote," );
            com.Append( "FDesModReginMode," );
            com.Append( "FDesPreLevel," );
            com.Append( "FDesPreLevelDate," );
            com.Append( "FDesPreLevelEndDate," );
            com.Append( "FDesPreLevelOrgan," );
            com.Append( "FDesPreLevelUnit," );
            com.Append( "FDesPreNote," );
            com.Append( "FDesPreReginPost," );
            com.Append( "FDesPreRegArea1," );
            com.Append( "FDesPreRegArea2," );
            com.Append( "FDesPreRegArea3," );
            com.Append( "FDesPreRegArea4," );
            com.Append( "FDesPreRegArea5," );
            com.Append( "FDesPreStandby1," );
            com.Append( "FDesPreTheRepair," );
            com.Append( "FDesRepReason," );
            com.Append( "FDesRepReasonDate," );
            com.Append( "FDesRepMode," );
            com.Append( "FDesRepReginPost," );
            com.Append( "FDesRepRegArea1," );
            com.Append( "FDesRepRegArea2," );
            com.Append( "FDesRepRegArea3," );
            com.Append( "FDesRepRegArea4," );
            com.Append( "FDesRepRegArea5," );
            com.Append( "FDesRepStandby1," );
            com.Append( "FDesRepTheId," );
            // Column types come from the table definition, not from this text. The value a caller
            // binds to each placeholder is handed to SQLite as given and stored according to
            // SQLite's type affinity for that column.
            com.Append( "FDesSafeMoney," );
            com.Append( "FDesSafeLocation," );
            com.Append( "FDesSafetyTitle," );
            com.Append( "FDesSafetyType," );
            com.Append( "FDesTheNote," );
            com.Append( "FDesUseArea," );
            com.Append( "FDesUseBuss," );
            com.Append( "FDesUseDate1," );
            com.Append( "FDesUseDeclarType," );
            com.Append( "FDesUseStandbyMoney," );
            com.Append( "FDesUseContract," );
            com.Append( "FDesUseDate2," );
            com.Append( "FDesUseDate3," );
            com.Append( "FDesUseDate4," );
            com.Append( "FDesUseEquipment," );
            com.Append( "FDesUseEqLocation," );
            com.Append( "FDesUseEquMode," );
            com.Append( "FDesUseFee," );
            com.Append( "FDesUseName," );
            com.Append( "FDesUseNote," );
            com.Append( "FDesUsePremium," );
            com.Append( "FDesUseTheUse," );
            // The last column has no trailing comma, because a comma right before the closing
            // parenthesis is a syntax error. Adding a column after this one means adding a comma
            // to this fragment too.
            com.Append( "FDesUseUnit" );
            // This fragment closes the column list and opens the values list in a single append,
            // so the two lists are joined without any gap.
            com.Append( ") values (" );
            // Each @name is a named placeholder, filled by a parameter of the same name in the
            // command's Parameters collection. Binding by name means the caller may add parameters
            // in any order, but the placeholder's position still decides which column receives the
            // value.
            com.Append( "@FID," );
            com.Append( "@FSiteId," );
            com.Append( "@FTargetId," );
            com.Append( "@FPellay," );
            com.Append( "@FProjectId," );
            com.Append( "@FProjectName," );
            com.Append( "@FOrgId," );
            com.Append( "@FOrgName," );
            com.Append( "@FOrgBankId," );
            com.Append( "@FDesWorkUnit," );
            com.Append( "@FDesWorkType," );
            com.Append( "@FDesManageBuss," );
            com.Append( "@FDesReginPost," );
            com.Append( "@FDesRegArea1," );
            com.Append( "@FDesRegArea2," );
            com.Append( "@FDesRegArea3," );
            com.Append( "@FDesRegArea4," );
            com.Append( "@FDesRegArea5," );
            com.Append( "@FDesRegDate1," );
            com.Append( "@FDesRegDeclareType," );
            com.Append( "@FDesRegFarRepFire," );
            com.Append( "@FDesRegFarRepId," );
            com.Append( "@FDesRegLogoutReason," );
            com.Append( "@FDesRegReceiptNote," );
            com.Append( "@FDesRegRepAcme," );
            com.Append( "@FDesRegRepDate," );
            com.Append( "@FDesRegRepName," );
            com.Append( "@FDesRegRepType," );
            com.Append( "@FDesRegStatus," );
            com.Append( "@FDesRegTheReg," );
            com.Append( "@FDesLoginDate1," );
            com.Append( "@FDesLoginLevel," );
            com.Append( "@FDesLoginLevelDate," );
            com.Append( "@FDesLoginLevelEndDate," );
            com.Append( "@FDesLoginLevelNote," );
            com.Append( "@FDesLoginLevelOffice," );
            com.Append( "@FDesLoginLevelOrgan," );
            com.Append( "@FDesLoginLevelUnit," );
            com.Append( "@FDesLoginReginPost," );
            com.Append( "@FDesLoginRegMoney," );
            com.Append( "@FDesLoginNote," );
            com.Append( "@FDesLoginOrigin," );
            com.Append( "@FDesLoginRegArea1," );
            com.Append( "@FDesLoginRegArea2," );
            com.Append( "@FDesLoginRegArea3," );
            com.Append( "@FDesLoginRegArea4," );
            com.Append( "@FDesLoginRegArea5," );
            com.Append( "@FDesLoginStandby1," );
            com.Append( "@FDesLoginTheLogin," );
            com.Append( "@FDesManageAddress," );
            com.Append( "@FDesManageArea1," );
            com.Append( "@FDesManageArea2," );
            com.Append( "@FDesManageArea3," );
            com.Append( "@FDesManageArea4," );
            com.Append( "@FDesManageArea5," );
            com.Append( "@FDesManageBussArea," );
            com.Append( "@FDesManageCoding," );
            // This placeholder keeps the same lowercase spelling as its column, so the whole
            // statement refers to this field by one consistent name.
            com.Append( "@FDesmanageDate1," );
            com.Append( "@FDesManageEnterprise," );
            com.Append( "@FDesManageIdentity," );
            com.Append( "@FDesManagePowerNature," );
            com.Append( "@FDesManageProLicense," );
            com.Append( "@FDesManageProNature," );
            com.Append( "@FDesManageproPower," );
            com.Append( "@FDesManageProType," );
            com.Append( "@FDesManageReginCapital," );
            com.Append( "@FDesManageorganCode," );
            com.Append( "@FDesManageSkillLevel," );
            com.Append( "@FDesManageTelphone," );
            com.Append( "@FDesManageFire," );
            com.Append( "@FDesManageValidity," );
            com.Append( "@FDesLogLevelBut," );
            com.Append( "@FDesLogButDate," );
            com.Append( "@FDesLogBarrier," );
            com.Append( "@FDesLogLevelEndDate," );
            com.Append( "@FDesLogLevelOffice," );
            com.Append( "@FDesLogLevelOrgan," );
            com.Append( "@FDesLogLevelUnit," );
            com.Append( "@FDesLogLevelButNote," );
            com.Append( "@FDesLogReginPost," );
            // These two premium placeholders take the same position as their columns above, which
            // keeps the pairing of columns and values intact.
            com.Append( "@FPremiumTotalno," );
            com.Append( "@FPremiumTotal," );
            com.Append( "@FDesLogOrigin," );
            com.Append( "@FDesLogRegArea1," );
            com.Append( "@FDesLogRegArea2," );
            com.Append( "@FDesLogRegArea3," );
            com.Append( "@FDesLogRegArea4," );
            com.Append( "@FDesLogRegArea5," );
            com.Append( "@FDesLogStandby1," );
            com.Append( "@FDesLogTheLogin," );
            // This list runs on without the blank gap that appears in the column list. Counting
            // the entries here against the column list is the quickest way to confirm that both
            // still hold 152 items.
            com.Append( "@FDesLogLevelBegDate," );
            com.Append( "@FDesLogLevelButOffice," );
            com.Append( "@FDesLogLevelButOrgan," );
            com.Append( "@FDesLogLevelButUnit," );
            com.Append( "@FDesModRegArea1," );
            com.Append( "@FDesModRegArea2," );
            com.Append( "@FDesModRegArea3," );
            com.Append( "@FDesModRegArea4," );
            com.Append( "@FDesModRegArea5," );
            com.Append( "@FDesModDate1," );
            com.Append( "@FDesModItem," );
            com.Append( "@FDesModLevelNote," );
            com.Append( "@FDesModONote," );
            com.Append( "@FDesModReginMode," );
            com.Append( "@FDesPreLevel," );
            com.Append( "@FDesPreLevelDate," );
            com.Append( "@FDesPreLevelEndDate," );
            com.Append( "@FDesPreLevelOrgan," );
            com.Append( "@FDesPreLevelUnit," );
            com.Append( "@FDesPreNote," );
            com.Append( "@FDesPreReginPost," );
            com.Append( "@FDesPreRegArea1," );
            com.Append( "@FDesPreRegArea2," );
            com.Append( "@FDesPreRegArea3," );
            com.Append( "@FDesPreRegArea4," );
            com.Append( "@FDesPreRegArea5," );
            com.Append( "@FDesPreStandby1," );
            com.Append( "@FDesPreTheRepair," );
            com.Append( "@FDesRepReason," );
            com.Append( "@FDesRepReasonDate," );
            com.Append( "@FDesRepMode," );
            com.Append( "@FDesRepReginPost," );
            com.Append( "@FDesRepRegArea1," );
            com.Append( "@FDesRepRegArea2," );
            com.Append( "@FDesRepRegArea3," );
            com.Append( "@FDesRepRegArea4," );
            com.Append( "@FDesRepRegArea5," );
            com.Append( "@FDesRepStandby1," );
            com.Append( "@FDesRepTheId," );
            com.Append( "@FDesSafeMoney," );
            com.Append( "@FDesSafeLocation," );
            com.Append( "@FDesSafetyTitle," );
            com.Append( "@FDesSafetyType," );
            com.Append( "@FDesTheNote," );
            com.Append( "@FDesUseArea," );
            com.Append( "@FDesUseBuss," );
            com.Append( "@FDesUseDate1," );
            com.Append( "@FDesUseDeclarType," );
            com.Append( "@FDesUseStandbyMoney," );
            com.Append( "@FDesUseContract," );
            com.Append( "@FDesUseDate2," );
            com.Append( "@FDesUseDate3," );
            com.Append( "@FDesUseDate4," );
            com.Append( "@FDesUseEquipment," );
            com.Append( "@FDesUseEqLocation," );
            com.Append( "@FDesUseEquMode," );
            com.Append( "@FDesUseFee," );
            com.Append( "@FDesUseName," );
            com.Append( "@FDesUseNote," );
            com.Append( "@FDesUsePremium," );
            com.Append( "@FDesUseTheUse," );
            // Like the last column, the last placeholder has no trailing comma, and the two must
            // change together when the statement grows.
            com.Append( "@FDesUseUnit" );
            // This closes the values list and completes the statement; nothing follows it, so no
            // WHERE or other clause limits which rows REPLACE can overwrite.
            com.Append( ")" );

            // The command is built as a SQLiteCommand but returned through the provider-neutral
            // DbCommand type, so callers can add parameters with CreateParameter and run it
            // without referring to SQLite types.
            DbCommand command = new SQLiteCommand();
            // The connection is assigned but not opened. The caller owns the connection, must open
            // it before running the command, and disposes both the command and the connection when
            // done.
            command.Connection = aConn;
            // The StringBuilder is turned into a string at this point, so the command text is
            // fixed. A transaction, if one is needed, must also be set on the command by the
            // caller.
            command.CommandText = com.ToString();
             // The command is returned with an empty Parameters collection. Each of the 152
             // placeholders still needs a value before ExecuteNonQuery is called.
             return command;
        }
 	}
}

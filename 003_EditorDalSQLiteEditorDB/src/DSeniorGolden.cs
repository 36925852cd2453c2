/*
 * Builds a parameterized SQLite INSERT command for the JW_SeniorGolden table, as part of the
 * DSeniorGolden partial class. The single method writes the table name and column list into a
 * StringBuilder, taking every identifier from the JW_SeniorGolden name constants. It then writes a
 * VALUES list of colon-prefixed named placeholders, taken from a second set of constants and kept
 * in the same order as the columns. The text is set on a new System.Data.SQLite command bound to
 * the caller's connection, which is returned without parameters and without being opened or run.
 */
using System.Linq;
using System.Text;
using Pro.Common;
using Editor.DalInterface;
using Editor.DalInterface.EditorDB;
using Editor.DalInterface.Basic;
using Editor.Domain.EditorDB;
using Editor.DalSQLite.Basic;
using System.Data.Common;
namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorGolden : DBasic, ISeniorGolden
    {
        //组合SQL语句Insert 执行命令
        public DbCommand GetInsertCommand(DbConnection aConn)
        {
            // The statement is assembled piece by piece so that every identifier comes from the
            // JW_SeniorGolden constants. A change to a column name there is picked up here without
            // editing this method.
            StringBuilder SB = new StringBuilder();
            
            // Opens the column list. If the table name were T and the first column A, the text
            // after the next append would read "Insert Into T( A,". The space after the
            // parenthesis is harmless to SQL.
            SB.Append("Insert Into " + JW_SeniorGolden.TableName + "( ");
            // Every column entry ends with a comma except the last, which closes the list with
            // ")". To append a column after the current last one, that entry's ")" must become ","
            // or the statement will not parse.
            SB.Append(JW_SeniorGolden.S_SeniorGoldenID + ",");
            SB.Append(JW_SeniorGolden.N_SeniorCode + ",");
            SB.Append(JW_SeniorGolden.S_SeniorNum + ",");
            
            SB.Append(JW_SeniorGolden.S_Name + ",");
            SB.Append(JW_SeniorGolden.S_CertTypeCode + ",");
            SB.Append(JW_SeniorGolden.S_CertNum + ",");
            
            SB.Append(JW_SeniorGolden.S_InputPerson + ",");
            SB.Append(JW_SeniorGolden.S_BriMen + ",");
            SB.Append(JW_SeniorGolden.S_Sex + ",");

            SB.Append(JW_SeniorGolden.S_Nation + ",");
            SB.Append(JW_SeniorGolden.S_BirDate + ",");
            SB.Append(JW_SeniorGolden.S_OracleCode + ",");
            
            SB.Append(JW_SeniorGolden.S_TelCode + ",");
            SB.Append(JW_SeniorGolden.S_DomicileCode + ",");
            SB.Append(JW_SeniorGolden.S_AssistPerCode + ",");
            
            SB.Append(JW_SeniorGolden.S_ListenAuth + ",");
            SB.Append(JW_SeniorGolden.S_IsTeam + ",");
            SB.Append(JW_SeniorGolden.S_IsSolo + ",");

            SB.Append(JW_SeniorGolden.S_IsGv + ",");
            SB.Append(JW_SeniorGolden.S_IsNPO + ",");
            SB.Append(JW_SeniorGolden.S_IsVideoDiscernment + ",");

            SB.Append(JW_SeniorGolden.S_IsOutCharge + ",");
            // The type prefix of a constant changes nothing here. B_, N_, D_, S_ and A_ entries
            // are all appended the same way: the constant's text followed by a comma.
            SB.Append(JW_SeniorGolden.B_IsLastSolo + ",");
            SB.Append(JW_SeniorGolden.N_ArchivesCode + ",");

            SB.Append(JW_SeniorGolden.N_ArchivesApplyCode + ",");
            SB.Append(JW_SeniorGolden.S_HandOrgCode + ",");
            SB.Append(JW_SeniorGolden.S_SeniorTypeCode + ",");

            SB.Append(JW_SeniorGolden.S_IsOnlyLPR + ",");
            SB.Append(JW_SeniorGolden.D_InserviceDate + ",");
            SB.Append(JW_SeniorGolden.S_HandleDepartment + ",");

            SB.Append(JW_SeniorGolden.S_IsCommonUsage + ",");
            SB.Append(JW_SeniorGolden.S_CheckState + ",");
            SB.Append(JW_SeniorGolden.N_StateKeep + ",");

            SB.Append(JW_SeniorGolden.S_TempOrgName + ",");
            SB.Append(JW_SeniorGolden.S_TempOrgCount + ",");
            SB.Append(JW_SeniorGolden.S_TempOrgAreaCode + ",");

            SB.Append(JW_SeniorGolden.S_TempOrgAreaName + ",");
            SB.Append(JW_SeniorGolden.S_TempOrgUnitName + ",");
            SB.Append(JW_SeniorGolden.S_TempOrgBusiness + ",");

            SB.Append(JW_SeniorGolden.S_TempOrgPersonName + ",");
            SB.Append(JW_SeniorGolden.S_TempOrgTel + ",");
            SB.Append(JW_SeniorGolden.B_TempOrgIsOut + ",");

            SB.Append(JW_SeniorGolden.S_OrgMobilephone + ",");
            SB.Append(JW_SeniorGolden.S_HandoverUnit + ",");
            SB.Append(JW_SeniorGolden.S_HandoverPerson + ",");

            SB.Append(JW_SeniorGolden.S_HandoverTel + ",");
            SB.Append(JW_SeniorGolden.B_IsDriverLicense + ",");
            SB.Append(JW_SeniorGolden.S_CarLicenceA + ",");

            SB.Append(JW_SeniorGolden.S_CarLicenceB + ",");
            SB.Append(JW_SeniorGolden.S_CarLicenceC + ",");
            SB.Append(JW_SeniorGolden.S_CarLicenceD + ",");

            SB.Append(JW_SeniorGolden.S_CarLicenceE + ",");
            SB.Append(JW_SeniorGolden.S_CarLicenceF + ",");
            SB.Append(JW_SeniorGolden.S_CarLicenceG + ",");

            SB.Append(JW_SeniorGolden.S_SafetyCheckCode + ",");
            SB.Append(JW_SeniorGolden.S_CheckReason + ",");
            SB.Append(JW_SeniorGolden.B_GuardianIdentity + ",");

            SB.Append(JW_SeniorGolden.S_GuardianNation + ",");
            SB.Append(JW_SeniorGolden.S_GuardianName + ",");
            SB.Append(JW_SeniorGolden.N_GuardianAge + ",");

            SB.Append(JW_SeniorGolden.S_GuardianCertType + ",");
            SB.Append(JW_SeniorGolden.S_GuardianCertNum + ",");
            SB.Append(JW_SeniorGolden.S_GuardianAddr + ",");

            SB.Append(JW_SeniorGolden.S_GuardianLinkTel + ",");
            SB.Append(JW_SeniorGolden.S_OldNationName + ",");
            // D_OldEndDate and D_OldEndDate2 are two separate constants. The placeholder list
            // repeats the split, with D_OldEndDate32 at this position and D_OldEndDate232 at the
            // position matching D_OldEndDate2.
            SB.Append(JW_SeniorGolden.D_OldEndDate + ",");

            SB.Append(JW_SeniorGolden.S_OldOrgan + ",");
            SB.Append(JW_SeniorGolden.D_OldBeginDate + ",");
            SB.Append(JW_SeniorGolden.D_OldEndDate2 + ",");

            SB.Append(JW_SeniorGolden.B_OldRegWhy + ",");
            SB.Append(JW_SeniorGolden.D_CopEndDate + ",");
            SB.Append(JW_SeniorGolden.S_CopOrgan + ",");

            SB.Append(JW_SeniorGolden.D_CopBeginDate + ",");
            SB.Append(JW_SeniorGolden.S_CopCountry + ",");
            SB.Append(JW_SeniorGolden.S_CopCertType + ",");

            SB.Append(JW_SeniorGolden.S_CopCertNum + ",");
            SB.Append(JW_SeniorGolden.S_CopName + ",");
            SB.Append(JW_SeniorGolden.S_CopAddr + ",");

            SB.Append(JW_SeniorGolden.S_CopLinkTel + ",");
            SB.Append(JW_SeniorGolden.S_RecomOrgName + ",");
            SB.Append(JW_SeniorGolden.S_RecomPersonName + ",");

            // S_HandoverTel2 sits among the recommender columns rather than beside S_HandoverTel.
            // What matters is that its placeholder, S_HandoverTel232, holds the same position in
            // the VALUES list, which it does.
            SB.Append(JW_SeniorGolden.S_HandoverTel2 + ",");
            SB.Append(JW_SeniorGolden.S_RecomPersonRel + ",");
            SB.Append(JW_SeniorGolden.S_AppContactmMethod + ",");

            SB.Append(JW_SeniorGolden.S_AppHandleObl + ",");
            SB.Append(JW_SeniorGolden.S_RecomPersonTel + ",");
            SB.Append(JW_SeniorGolden.S_RespContactmMethod + ",");

            SB.Append(JW_SeniorGolden.S_RespHandleObl + ",");
            SB.Append(JW_SeniorGolden.S_IsForceBreak + ",");
            SB.Append(JW_SeniorGolden.S_BreakTime + ",");

            // This group has two entries instead of three. The blank-line grouping is only visual
            // and has no bearing on how columns pair with values.
            SB.Append(JW_SeniorGolden.S_BreakRecNum + ",");
            SB.Append(JW_SeniorGolden.S_BreakReason + ",");

            SB.Append(JW_SeniorGolden.B_IsBrokenLaw + ",");
            SB.Append(JW_SeniorGolden.S_IllegalBehavior + ",");
            SB.Append(JW_SeniorGolden.S_IllegalLawItem + ",");

            SB.Append(JW_SeniorGolden.S_IllegalType + ",");
            SB.Append(JW_SeniorGolden.B_IsReward + ",");
            SB.Append(JW_SeniorGolden.S_InfoType + ",");

            SB.Append(JW_SeniorGolden.S_DeedDesc + ",");
            SB.Append(JW_SeniorGolden.S_DDesc + ",");
            SB.Append(JW_SeniorGolden.S_RewNature + ",");

            SB.Append(JW_SeniorGolden.S_AreaOrgName + ",");
            SB.Append(JW_SeniorGolden.S_AreaRecName + ",");
            SB.Append(JW_SeniorGolden.D_AreaRecTime + ",");

            SB.Append(JW_SeniorGolden.S_AreaProcState + ",");
            SB.Append(JW_SeniorGolden.S_AreaProcRemarks + ",");
            SB.Append(JW_SeniorGolden.S_OrgName + ",");

            SB.Append(JW_SeniorGolden.S_RecName + ",");
            SB.Append(JW_SeniorGolden.D_RecTime + ",");
            SB.Append(JW_SeniorGolden.S_ProcState + ",");

            SB.Append(JW_SeniorGolden.S_ProcRemarks + ",");
            SB.Append(JW_SeniorGolden.S_MojOrgName + ",");
            SB.Append(JW_SeniorGolden.S_MojRecName + ",");

            SB.Append(JW_SeniorGolden.D_MojRecTime + ",");
            SB.Append(JW_SeniorGolden.S_MojProcState + ",");
            SB.Append(JW_SeniorGolden.S_MojProcRemarks + ",");
            SB.Append(JW_SeniorGolden.S_AccLevelCode + ",");
            SB.Append(JW_SeniorGolden.S_GoldenType + ",");
            // Only the name of A_Photo enters the SQL text. Whatever data the column holds travels
            // through the bound parameter, so the size of that data does not affect this string.
            SB.Append(JW_SeniorGolden.A_Photo + ",");
            SB.Append(JW_SeniorGolden.N_InputOrganCode + ",");
            SB.Append(JW_SeniorGolden.N_Organ + ",");
            SB.Append(JW_SeniorGolden.S_Creater + ",");

            // D_CreateTime and D_UpdateTime are ordinary columns in this statement. The SQL
            // generates no timestamp, so these columns get only whatever the bound parameters
            // supply.
            SB.Append(JW_SeniorGolden.D_CreateTime + ",");
            SB.Append(JW_SeniorGolden.S_UpdateUser + ",");

            SB.Append(JW_SeniorGolden.D_UpdateTime + ",");
            SB.Append(JW_SeniorGolden.S_Remark + ",");
            SB.Append(JW_SeniorGolden.S_Xzlb + ",");
            SB.Append(JW_SeniorGolden.B_CheckStop + ",");
            // B_Del is inserted like any other column. Nothing in this statement sets or filters
            // it; the bound value alone decides what is stored.
            SB.Append(JW_SeniorGolden.B_Del + ",");
            SB.Append(JW_SeniorGolden.S_Id_No + ",");

            SB.Append(JW_SeniorGolden.S_IsProcess + ",");
            SB.Append(JW_SeniorGolden.S_BackReason + ",");
            SB.Append(JW_SeniorGolden.S_SeeReason + ",");
            // S_Comments is the last column and closes the list. The number of columns must equal
            // the number of placeholders in the VALUES list, or SQLite rejects the statement when
            // it is prepared, reporting how many values it found for how many columns.
            SB.Append(JW_SeniorGolden.S_Comments + ")");

            // Starts the VALUES clause right after the column list. The leading space keeps it
            // apart from the closing parenthesis.
            SB.Append(" Values(");
            // Each value is written as ":" followed by a name from the placeholder constants,
            // which SQLite reads as a named parameter. Continuing the example, if
            // S_SeniorGoldenID32 held P this would append ":P,". Position, not name, decides which
            // column a value fills: the first placeholder goes to the first column, and so on.
            SB.Append(":" + JW_SeniorGolden.S_SeniorGoldenID32 + ",");
            SB.Append(":" + JW_SeniorGolden.N_SeniorCode32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_SeniorNum32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_Name32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CertTypeCode32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CertNum32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_InputPerson32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_BriMen32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_Sex32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_Nation32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_BirDate32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_OracleCode32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_TelCode32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_DomicileCode32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_AssistPerCode32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_ListenAuth32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_IsTeam32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_IsSolo32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_IsGv32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_IsNPO32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_IsVideoDiscernment32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_IsOutCharge32 + ",");
            // B_IsLastSolo32 sits at the same position as B_IsLastSolo in the column list. Every
            // entry in this list keeps that one-to-one positional match.
            SB.Append(":" + JW_SeniorGolden.B_IsLastSolo32 + ",");
            SB.Append(":" + JW_SeniorGolden.N_ArchivesCode32 + ",");

            SB.Append(":" + JW_SeniorGolden.N_ArchivesApplyCode32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_HandOrgCode32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_SeniorTypeCode32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_IsOnlyLPR32 + ",");
            SB.Append(":" + JW_SeniorGolden.D_InserviceDate32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_HandleDepartment32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_IsCommonUsage32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CheckState32 + ",");
            SB.Append(":" + JW_SeniorGolden.N_StateKeep32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_TempOrgName32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_TempOrgCount32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_TempOrgAreaCode32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_TempOrgAreaName32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_TempOrgUnitName32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_TempOrgBusiness32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_TempOrgPersonName32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_TempOrgTel32 + ",");
            SB.Append(":" + JW_SeniorGolden.B_TempOrgIsOut32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_OrgMobilephone32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_HandoverUnit32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_HandoverPerson32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_HandoverTel32 + ",");
            SB.Append(":" + JW_SeniorGolden.B_IsDriverLicense32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CarLicenceA32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_CarLicenceB32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CarLicenceC32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CarLicenceD32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_CarLicenceE32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CarLicenceF32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CarLicenceG32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_SafetyCheckCode32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CheckReason32 + ",");
            SB.Append(":" + JW_SeniorGolden.B_GuardianIdentity32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_GuardianNation32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_GuardianName32 + ",");
            SB.Append(":" + JW_SeniorGolden.N_GuardianAge32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_GuardianCertType32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_GuardianCertNum32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_GuardianAddr32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_GuardianLinkTel32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_OldNationName32 + ",");
            SB.Append(":" + JW_SeniorGolden.D_OldEndDate32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_OldOrgan32 + ",");
            SB.Append(":" + JW_SeniorGolden.D_OldBeginDate32 + ",");
            // D_OldEndDate232 is the placeholder paired with D_OldEndDate2 in the column list. It
            // is a different constant from D_OldEndDate32, two entries earlier.
            SB.Append(":" + JW_SeniorGolden.D_OldEndDate232 + ",");

            SB.Append(":" + JW_SeniorGolden.B_OldRegWhy32 + ",");
            SB.Append(":" + JW_SeniorGolden.D_CopEndDate32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CopOrgan32 + ",");

            SB.Append(":" + JW_SeniorGolden.D_CopBeginDate32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CopCountry32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CopCertType32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_CopCertNum32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CopName32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_CopAddr32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_CopLinkTel32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_RecomOrgName32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_RecomPersonName32 + ",");

            // This mirrors where S_HandoverTel2 sits in the column list. Moving either entry
            // without the other would shift every later value into the wrong column without any
            // error.
            SB.Append(":" + JW_SeniorGolden.S_HandoverTel232 + ",");
            SB.Append(":" + JW_SeniorGolden.S_RecomPersonRel32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_AppContactmMethod32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_AppHandleObl32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_RecomPersonTel32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_RespContactmMethod32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_RespHandleObl32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_IsForceBreak32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_BreakTime32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_BreakRecNum32 + ",");
            // Also a two-entry group, matching the columns at the same position.
            SB.Append(":" + JW_SeniorGolden.S_BreakReason32 + ",");

            SB.Append(":" + JW_SeniorGolden.B_IsBrokenLaw32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_IllegalBehavior32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_IllegalLawItem32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_IllegalType32 + ",");
            SB.Append(":" + JW_SeniorGolden.B_IsReward32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_InfoType32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_DeedDesc32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_DDesc32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_RewNature32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_AreaOrgName32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_AreaRecName32 + ",");
            SB.Append(":" + JW_SeniorGolden.D_AreaRecTime32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_AreaProcState32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_AreaProcRemarks32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_OrgName32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_RecName32 + ",");
            SB.Append(":" + JW_SeniorGolden.D_RecTime32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_ProcState32 + ",");

            SB.Append(":" + JW_SeniorGolden.S_ProcRemarks32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_MojOrgName32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_MojRecName32 + ",");

            SB.Append(":" + JW_SeniorGolden.D_MojRecTime32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_MojProcState32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_MojProcRemarks32 + ",");

            // From here on the placeholders have no blank-line grouping. The order still follows
            // the column list entry for entry, through S_Comments32.
            SB.Append(":" + JW_SeniorGolden.S_AccLevelCode32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_GoldenType32 + ",");
            SB.Append(":" + JW_SeniorGolden.A_Photo32 + ",");
            SB.Append(":" + JW_SeniorGolden.N_InputOrganCode32 + ",");
            SB.Append(":" + JW_SeniorGolden.N_Organ32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_Creater32 + ",");
            SB.Append(":" + JW_SeniorGolden.D_CreateTime32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_UpdateUser32 + ",");
            SB.Append(":" + JW_SeniorGolden.D_UpdateTime32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_Remark32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_Xzlb32 + ",");
            SB.Append(":" + JW_SeniorGolden.B_CheckStop32 + ",");
            SB.Append(":" + JW_SeniorGolden.B_Del32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_Id_No32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_IsProcess32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_BackReason32 + ",");
            SB.Append(":" + JW_SeniorGolden.S_SeeReason32 + ",");
            // Closes the VALUES list, just as the column list ends with ")" instead of ",". In
            // SQLite, placeholders with the same name bind to the same parameter value. Each of
            // these constants therefore has to be distinct for the columns to receive separate
            // values.
            SB.Append(":" + JW_SeniorGolden.S_Comments32 + ")");


            
            

            //Command对象
            DbCommand Command = new System.Data.SQLite.SQLiteCommand();
            // The command is attached to aConn as given. The method neither checks nor opens the
            // connection, so its state at execution time is up to the caller. The caller also owns
            // disposing the returned command.
            Command.Connection = aConn;
            // The SQL text is produced once, after both lists are complete, so the command always
            // carries the full statement.
            Command.CommandText = SB.ToString();
            // The returned command has its text and connection set, but its Parameters collection
            // is empty and no transaction is assigned. For the columns to get values, parameters
            // named to match the placeholders have to be added to it before it runs.
            return Command;
        }
    }
}

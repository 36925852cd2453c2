/*
 * Builds two SQLite commands against the JW_Android table without running them.
 * GetDeleteReAddCommand returns one command that inserts an element row and then folds matching
 * top-level rows under it. GetDefaultTagCommand returns one command that runs two updates over a
 * list of element UUIDs supplied by the caller. Each method puts its SQL text and parameters on a
 * new SQLiteCommand bound to the given connection and returns it, so the caller executes it,
 * chooses any transaction and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pro.Common;
using Editor.DalSQLite.Basic;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using System.Data.Common;
using System.Data.SQLite;

namespace Editor.DalSQLite.EditorDB
{
    //Table:JW_Android
    public partial class DAndroid : DBasic, IAndroid
    {
        /// <summary>
        /// Inserts a row with UUID aUUID, then re-parents older rows that describe the same
        /// element, all in one command text whose statements are separated by semicolons.
        /// </summary>
        public System.Data.Common.DbCommand GetDeleteReAddCommand(System.Data.Common.DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID,
                                                         long aUUID)
        {
            StringBuilder sql = new StringBuilder();
            List<SQLiteParameter> ioParameterList = new List<SQLiteParameter>();

            // The insert must come first: the update's subquery excludes @UUID by value, so the
            // new row is never folded under itself.
            sql.Append(" Insert Into  " + JW_Android.TableName + " (");
            sql.Append("    [SUUID]      ");
            sql.Append("   ,[UUID]      ");
            sql.Append("   ,[FatherUUID]      ");
            sql.Append("   ,[Index]      ");
            sql.Append("   ,[Name]      ");
            sql.Append("   ,[Value]      ");
            sql.Append("   ,[Icon]      ");
            sql.Append("   ,[Flag]      ");
            sql.Append("   ,[Status]      ");
            sql.Append("   ,[Timestamp]      ");
            sql.Append("   ,[CLine]      ");
            sql.Append("   ,[CScript]      ");
            sql.Append("   ,[CPlanUUID]      ");
            sql.Append("   ,[CPlanID]      ");
            sql.Append("   ,[CGroupUUID]      ");
            sql.Append("   ,[CGroupID]      ");
            sql.Append("   ,[CPlanLevelUUID]      ");
            sql.Append("   ,[CPlanLevelID]      ");
            sql.Append("   ,[CViewActivity]      ");
            sql.Append("   ,[XPath]      ");
            sql.Append("   ,[AID]      ");
            sql.Append("   ,[PlanHexing]      ");
            sql.Append("   ,[PathFlag]      ");
            sql.Append("   ,[ParentHashcode]      ");
            sql.Append("   ,[ResourceID]      ");
            sql.Append("   ,[IDIndex]      ");
            sql.Append("   ,[Hashcode]      ");
            sql.Append("   ,[ClassName]      ");
            sql.Append("   ,[Text]      ");
            sql.Append("   ,[TextType]      ");
            sql.Append("   ,[ReplaceText]      ");
            sql.Append("   ,[Location]      ");
            sql.Append("   ,[BIAction]      ");
            sql.Append("   ,[BIActionStatus]      ");
            sql.Append("   ,[IsScene]      ");
            sql.Append("   ,[AppType]      ");
            sql.Append("   ,[IsCSharp]      ");
            sql.Append("   ,[CSPath]      ");
            sql.Append("   ,[CSIndex]      ");
            sql.Append("   ,[CSBranch]      ");
            sql.Append("    ) Values (");
            sql.Append("    @SUUID      ");
            sql.Append("   ,@UUID      ");
            sql.Append("   ,@FatherUUID      ");
            sql.Append("   ,@Index      ");
            sql.Append("   ,@Name      ");
            sql.Append("   ,@Value      ");
            sql.Append("   ,@Icon      ");
            sql.Append("   ,@Flag      ");
            sql.Append("   ,@Status      ");
            sql.Append("   ,@Timestamp      ");
            sql.Append("   ,@CLine      ");
            sql.Append("   ,@CScript      ");
            sql.Append("   ,@CPlanUUID      ");
            sql.Append("   ,@CPlanID      ");
            sql.Append("   ,@CGroupUUID      ");
            sql.Append("   ,@CGroupID      ");
            sql.Append("   ,@CPlanLevelUUID      ");
            sql.Append("   ,@CPlanLevelID      ");
            sql.Append("   ,@CViewActivity      ");
            sql.Append("   ,@XPath      ");
            sql.Append("   ,@AID      ");
            sql.Append("   ,@PlanHexing      ");
            sql.Append("   ,@PathFlag      ");
            sql.Append("   ,@ParentHashcode      ");
            sql.Append("   ,@ResourceID      ");
            sql.Append("   ,@IDIndex      ");
            sql.Append("   ,@Hashcode      ");
            sql.Append("   ,@ClassName      ");
            sql.Append("   ,@Text      ");
            sql.Append("   ,@TextType      ");
            sql.Append("   ,@ReplaceText      ");
            sql.Append("   ,@Location      ");
            sql.Append("   ,@BIAction      ");
            sql.Append("   ,@BIActionStatus      ");
            sql.Append("   ,@IsScene      ");
            sql.Append("   ,@AppType      ");
            sql.Append("   ,@IsCSharp      ");
            sql.Append("   ,@CSPath      ");
            sql.Append("   ,@CSIndex      ");
            sql.Append("   ,@CSBranch      ");
            sql.Append("    ) ;");
            // Takes every row of the same SUUID, plan, group, AppType and Hashcode whose
            // FatherUUID is 0, sets its Status to 3 and makes the new row its parent. For example,
            // with aUUID 50, two earlier matching top-level rows 12 and 31 each end with
            // FatherUUID 50 and Status 3. aSUUID is a long and is written into the text directly
            // rather than bound.
            sql.Append(" Update " + JW_Android.TableName + " Set Status=3, FatherUUID=@UUID Where UUID In (Select UUID From " + JW_Android.TableName + " Where UUID<>@UUID And FatherUUID=0 And CPlanUUID=@CPlanUUID And CPlanID=@CPlanID And CGroupUUID=@CGroupUUID And CGroupID=@CGroupID And AppType=@AppType And Hashcode=@Hashcode And SUUID=" + aSUUID);
            sql.Append(") ");
            ioParameterList.Add(new SQLiteParameter() { ParameterName = "UUID", Value = aUUID });
            // The new row gets FatherUUID 0, the same top-level marker the update searches for, so
            // the next re-add for this element will fold this row in turn.
            ioParameterList.Add(new SQLiteParameter() { ParameterName = "FatherUUID", Value = 0L });
            ioParameterList.Add(new SQLiteParameter() { ParameterName = "CPlanUUID", Value = aPlanUUID });
            ioParameterList.Add(new SQLiteParameter() { ParameterName = "CPlanID", Value = aPlanID });
            ioParameterList.Add(new SQLiteParameter() { ParameterName = "CGroupUUID", Value = aGroupUUID });
            ioParameterList.Add(new SQLiteParameter() { ParameterName = "CGroupID", Value = aGroupID });
            // One binding feeds both the inserted AppType and the update's AppType filter, so only
            // rows with AppType 1 are re-parented.
            ioParameterList.Add(new SQLiteParameter() { ParameterName = "AppType", Value = 1 });
            ioParameterList.Add(new SQLiteParameter() { ParameterName = "IsCSharp", Value = 1 });
            // The timestamp comes from the moment the command is built, not from when it is
            // executed.
            ioParameterList.Add(new SQLiteParameter() { ParameterName = "Timestamp", Value = MyTools.CurrentDateTime() });
            // The command is handed back without being executed or disposed; the caller owns it
            // from here.
            DbCommand objPanel = new SQLiteCommand();
            objPanel.Connection = aConn;
            objPanel.CommandText = sql.ToString();
            objPanel.Parameters.AddRange(ioParameterList.ToArray());
            return objPanel;
        }

        /// <summary>
        /// Runs two updates restricted to the UUIDs in aIndexs. Each UUID gets its own bound
        /// parameter, so the list's length sets the parameter count.
        /// </summary>
        public System.Data.Common.DbCommand GetDefaultTagCommand(System.Data.Common.DbConnection aConn, List<long> aIndexs)
        {
            StringBuilder sql = new StringBuilder();
            List<SQLiteParameter> ioParameterList = new List<SQLiteParameter>();

            // For three UUIDs this yields "@LIndexs0,@LIndexs1,@LIndexs2". An empty list yields
            // "In ()", which SQLite accepts as matching no rows.
            string lIndexs = String.Join(",", aIndexs.Select((v, i) => "@LIndexs" + i));
            // Status is written into the text as the literal 0 rather than bound. CSBranch is set
            // to 1 on the same rows.
            sql.Append("            UPDATE "+ JW_Android.TableName +" SET Status="+ 0 +", CSBranch=1 ");
            sql.Append("            WHERE UUID In ("+ lIndexs +")" );
            sql.Append("            AND IsCSharp=0 ");
            // Only rows with IsCSharp 0 whose ClassName ends in "Button" and whose Text equals
            // 30001 are changed; LIKE with a leading % matches any prefix.
            sql.Append("            AND ClassName Like '%Button' AND Text=30001; ");

            // Runs after the first update in the same command, so its Status test sees the values
            // the first statement left. A row the first statement set to Status 0 cannot match the
            // Status 2 filter.
            sql.Append("            UPDATE JW_Android SET IsCSharp=0 ");
            sql.Append("            WHERE [UUID] In (" + lIndexs + ") ");
            sql.Append("            AND [Status] In (2) ");
            sql.Append("            AND IsCSharp=0 ");

            // Each element UUID is bound to its own parameter; for example, 7, 8 and 9 bind to
            // @LIndexs0, @LIndexs1 and @LIndexs2.
            for (int i = 0; i < aIndexs.Count; i++)
                ioParameterList.Add(new SQLiteParameter() { ParameterName = "LIndexs" + i, Value = aIndexs[i] });
            // As in GetDeleteReAddCommand, the caller executes and disposes the returned command.
            DbCommand objPanel = new SQLiteCommand();
            objPanel.Connection = aConn;
            objPanel.CommandText = sql.ToString();
            objPanel.Parameters.AddRange(ioParameterList.ToArray());
            return objPanel;
        }

    }
}

/*
 * Builds, but does not run, an SQLite command that copies one existing senior-booking row into a
 * new row. The row is copied inside the database with a single insert-select, so no data passes
 * through C#. The caller supplies the source row's UUID, the new row's UUID, and the plan and
 * group keys it should belong to. Most columns are copied unchanged from the source row. A small
 * set of bookkeeping columns are replaced through parameters. The caller owns the returned command
 * and must execute and dispose it on the connection it passed in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pro.Common;
using System.Data.SQLite;
using System.Data.Common;
using Editor.Domain.EditorDB;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBooking : Basic.DBasic, DalInterface.EditorDB.ISeniorBooking
    {
        /// <summary>
        /// aSUUID picks the row to copy, aUUID becomes the copy's UUID, and the plan and group
        /// arguments overwrite the copy's SPlan and SGroup columns. The returned command has only
        /// its connection and text set, so any transaction the caller needs must be attached before
        /// executing.
        /// </summary>
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            // The SQL text is built up here, and the values are collected as named parameters
            // rather than placed in the string. Only the table name, a static member, is
            // concatenated into the text.
            StringBuilder sb = new StringBuilder();
            List<SQLiteParameter> ls_Parameter = new List<SQLiteParameter>();
            // This is the insert column list. The select list that follows must name the same
            // columns in exactly the same order, because SQLite matches them by position, not by
            // name. Adding, removing or reordering a column in one list without the other shifts
            // every later value into the wrong column.
            sb.Append(@"insert into " + JW_SeniorBooking.TableName + @" (");
            sb.Append(@"UUID"); sb.Append(@",");
            sb.Append(@"ValidFlag"); sb.Append(@",");
            sb.Append(@"SPlanUUID"); sb.Append(@",");
            sb.Append(@"SPlanID"); sb.Append(@",");
            sb.Append(@"SGroupUUID"); sb.Append(@",");
            sb.Append(@"SGroupID"); sb.Append(@",");
            sb.Append(@"SIsWri"); sb.Append(@",");
            sb.Append(@"IsDirty"); sb.Append(@",");
            sb.Append(@"CreateTS"); sb.Append(@",");
            sb.Append(@"StartDate"); sb.Append(@",");
            sb.Append(@"EndDate"); sb.Append(@",");
            sb.Append(@"IsTmpAdd"); sb.Append(@",");
            sb.Append(@"TmpAddUUID"); sb.Append(@",");
            sb.Append(@"SerialID"); sb.Append(@",");
            sb.Append(@"SCNWeek"); sb.Append(@",");
            sb.Append(@"SActivityType"); sb.Append(@",");
            sb.Append(@"SMeetingLen"); sb.Append(@",");
            sb.Append(@"SAssignRoom"); sb.Append(@",");
            sb.Append(@"SMtgSetupOK"); sb.Append(@",");
            sb.Append(@"SGrpAttendance"); sb.Append(@",");
            sb.Append(@"CNAMS"); sb.Append(@",");
            sb.Append(@"CNAMeetingTitle"); sb.Append(@",");
            sb.Append(@"CNASCNMeetingType"); sb.Append(@",");
            sb.Append(@"CNAINVDate"); sb.Append(@",");
            sb.Append(@"CNAConductor"); sb.Append(@",");
            sb.Append(@"CNARemarks"); sb.Append(@",");
            sb.Append(@"CMTALLSESS"); sb.Append(@",");
            sb.Append(@"CMTAssignSess"); sb.Append(@",");
            sb.Append(@"CMTAssignment"); sb.Append(@",");
            sb.Append(@"PLIsMeeting"); sb.Append(@",");
            sb.Append(@"PLPlanTitle"); sb.Append(@",");
            sb.Append(@"PLTimeText"); sb.Append(@",");
            sb.Append(@"JWMIsMain"); sb.Append(@",");
            sb.Append(@"JWMCBSStart"); sb.Append(@",");
            sb.Append(@"JWMCBSLen"); sb.Append(@",");
            sb.Append(@"JWMTreasure"); sb.Append(@",");
            sb.Append(@"JWMReader"); sb.Append(@",");
            sb.Append(@"JWMTreasureFIELD"); sb.Append(@",");
            sb.Append(@"JWMReaderFIELD"); sb.Append(@",");
            sb.Append(@"JWMMTreasureGEM"); sb.Append(@",");
            sb.Append(@"JWMMReaderGEM"); sb.Append(@",");
            sb.Append(@"JWMMEndSong"); sb.Append(@",");
            sb.Append(@"JWMMEndSet"); sb.Append(@",");
            sb.Append(@"JWMMSpeechTitle"); sb.Append(@",");
            sb.Append(@"JWMMSpeechLen"); sb.Append(@",");
            sb.Append(@"JWMMSpeaker"); sb.Append(@",");
            sb.Append(@"JWMMSpeechEnc"); sb.Append(@",");
            sb.Append(@"JWMMSpeechTime"); sb.Append(@",");
            sb.Append(@"JWMMBScriptor"); sb.Append(@",");
            sb.Append(@"JWMMChairman"); sb.Append(@",");
            sb.Append(@"JWMMChairmanMinister"); sb.Append(@",");
            sb.Append(@"JWMMPrayer"); sb.Append(@",");
            sb.Append(@"JWMMScriptureReading"); sb.Append(@",");
            sb.Append(@"JWMMMinSpeechOpening"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP1"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP2"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP3"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP4"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP5"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP6"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR1"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR2"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR3"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR4"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR5"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR6");
            // With insert-select, one row is inserted for each source row the where clause
            // matches. If aSUUID matches nothing, the command still succeeds and simply inserts
            // zero rows, so callers that need to detect this must check the affected-row count.
            sb.Append(@") select ");
            // The first nine select entries are parameters, so these columns take new values
            // instead of the source row's values.
            sb.Append(@"@UUID"); sb.Append(@",");
            sb.Append(@"@ValidFlag"); sb.Append(@",");
            sb.Append(@"@SPlanUUID"); sb.Append(@",");
            sb.Append(@"@SPlanID"); sb.Append(@",");
            sb.Append(@"@SGroupUUID"); sb.Append(@",");
            sb.Append(@"@SGroupID"); sb.Append(@",");
            sb.Append(@"@SIsWri"); sb.Append(@",");
            sb.Append(@"@IsDirty"); sb.Append(@",");
            sb.Append(@"@CreateTS"); sb.Append(@",");
            // From here on each entry is a bare column name, read from the matched source row. For
            // example, StartDate and EndDate of the copy equal those of the original.
            sb.Append(@"StartDate"); sb.Append(@",");
            sb.Append(@"EndDate"); sb.Append(@",");
            sb.Append(@"IsTmpAdd"); sb.Append(@",");
            sb.Append(@"TmpAddUUID"); sb.Append(@",");
            sb.Append(@"SerialID"); sb.Append(@",");
            sb.Append(@"SCNWeek"); sb.Append(@",");
            sb.Append(@"SActivityType"); sb.Append(@",");
            sb.Append(@"SMeetingLen"); sb.Append(@",");
            sb.Append(@"SAssignRoom"); sb.Append(@",");
            sb.Append(@"SMtgSetupOK"); sb.Append(@",");
            sb.Append(@"SGrpAttendance"); sb.Append(@",");
            sb.Append(@"CNAMS"); sb.Append(@",");
            sb.Append(@"CNAMeetingTitle"); sb.Append(@",");
            sb.Append(@"CNASCNMeetingType"); sb.Append(@",");
            sb.Append(@"CNAINVDate"); sb.Append(@",");
            sb.Append(@"CNAConductor"); sb.Append(@",");
            sb.Append(@"CNARemarks"); sb.Append(@",");
            sb.Append(@"CMTALLSESS"); sb.Append(@",");
            sb.Append(@"CMTAssignSess"); sb.Append(@",");
            sb.Append(@"CMTAssignment"); sb.Append(@",");
            sb.Append(@"PLIsMeeting"); sb.Append(@",");
            sb.Append(@"PLPlanTitle"); sb.Append(@",");
            sb.Append(@"PLTimeText"); sb.Append(@",");
            sb.Append(@"JWMIsMain"); sb.Append(@",");
            sb.Append(@"JWMCBSStart"); sb.Append(@",");
            sb.Append(@"JWMCBSLen"); sb.Append(@",");
            sb.Append(@"JWMTreasure"); sb.Append(@",");
            sb.Append(@"JWMReader"); sb.Append(@",");
            sb.Append(@"JWMTreasureFIELD"); sb.Append(@",");
            sb.Append(@"JWMReaderFIELD"); sb.Append(@",");
            sb.Append(@"JWMMTreasureGEM"); sb.Append(@",");
            sb.Append(@"JWMMReaderGEM"); sb.Append(@",");
            sb.Append(@"JWMMEndSong"); sb.Append(@",");
            sb.Append(@"JWMMEndSet"); sb.Append(@",");
            sb.Append(@"JWMMSpeechTitle"); sb.Append(@",");
            sb.Append(@"JWMMSpeechLen"); sb.Append(@",");
            sb.Append(@"JWMMSpeaker"); sb.Append(@",");
            sb.Append(@"JWMMSpeechEnc"); sb.Append(@",");
            sb.Append(@"JWMMSpeechTime"); sb.Append(@",");
            sb.Append(@"JWMMBScriptor"); sb.Append(@",");
            sb.Append(@"JWMMChairman"); sb.Append(@",");
            sb.Append(@"JWMMChairmanMinister"); sb.Append(@",");
            sb.Append(@"JWMMPrayer"); sb.Append(@",");
            sb.Append(@"JWMMScriptureReading"); sb.Append(@",");
            sb.Append(@"JWMMMinSpeechOpening"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP1"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP2"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP3"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP4"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP5"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVP6"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR1"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR2"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR3"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR4"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR5"); sb.Append(@",");
            sb.Append(@"JWMMApplyRVR6");

            // The where clause compares against @WHERE_SUUID, which is kept separate from @UUID.
            // This lets the source row's id and the copy's new id be bound independently.
            sb.Append(@" from " + JW_SeniorBooking.TableName + @" where " + JW_SeniorBooking.TableName + @".UUID=@WHERE_SUUID");
            // The statement is a single SQL statement, so executing the command inserts at most
            // one copy per matching source row.
            sb.Append(@";");
            // Parameters are bound by name, so the order they are added does not need to follow
            // the column order. For example, @IsDirty is added before @SIsWri, even though the SQL
            // lists SIsWri first.
            ls_Parameter.Add(new SQLiteParameter() { ParameterName = "@UUID", Value = aUUID });
            // The copy's ValidFlag is always 0, whatever the source row held.
            ls_Parameter.Add(new SQLiteParameter() { ParameterName = "@ValidFlag", Value = 0L });
            ls_Parameter.Add(new SQLiteParameter() { ParameterName = "@SPlanUUID", Value = aPlanUUID });
            ls_Parameter.Add(new SQLiteParameter() { ParameterName = "@SPlanID", Value = aPlanID });
            ls_Parameter.Add(new SQLiteParameter() { ParameterName = "@SGroupUUID", Value = aGroupUUID });
            ls_Parameter.Add(new SQLiteParameter() { ParameterName = "@SGroupID", Value = aGroupID });
            // IsDirty and SIsWri are bound as int while ValidFlag is bound as long. SQLite stores
            // all three in its INTEGER storage class, so the copy reads back the same way either
            // way.
            ls_Parameter.Add(new SQLiteParameter() { ParameterName = "@IsDirty", Value = 1 });
            ls_Parameter.Add(new SQLiteParameter() { ParameterName = "@SIsWri", Value = 1 });
            // The timestamp is captured when the command is built, not when it executes. A command
            // that is built and then run later records the build time.
            ls_Parameter.Add(new SQLiteParameter() { ParameterName = "@CreateTS", Value = MyTools.CurrentDateTime() });
            // This is the only value that selects which row is copied.
            ls_Parameter.Add(new SQLiteParameter() { ParameterName = "@WHERE_SUUID", Value = aSUUID });

            // A new SQLiteCommand is created on each call, so commands from separate calls share
            // no state.
            DbCommand lo_Command = new SQLiteCommand();
            lo_Command.Connection = aConn;
            lo_Command.CommandText = sb.ToString();
            // Every placeholder in the text has a matching entry here: nine for the new values
            // plus one for the where clause.
            lo_Command.Parameters.AddRange(ls_Parameter.ToArray());

            return lo_Command;
        }
    }
}

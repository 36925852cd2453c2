/*
 * Builds, without running it, a SQLite INSERT ... SELECT command that copies an article into the
 * senior booking table under a given plan and group. The SUUID column is read from the existing
 * row of the same table whose Id equals the given key. The plan, group, log id, type, status and
 * creation time come from bound parameters. The caller supplies the connection and must execute
 * the returned command itself.
 */
using Editor.DalSQLite.Basic;
using Editor.DalInterface.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Pro.Common;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using System.Runtime.CompilerServices;

namespace Editor.DalSQLite.EditorDB {
    public partial class DSeniorBooking : DBasic, ISeniorBooking {

        #region 生成返回Command的方法
        /// <summary>
        /// 將文章從組中複製到高級預狀態中
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetCopyCommand(DbConnection aConn,
                                        long aSUUID,
                                        long aPlanUUID, long aPlanID,
                                        long aGroupUUID, long aGroupID,
                                        long aUUID) {
            // The SQL text and its parameter list are built side by side, so every placeholder
            // named in the text needs a matching parameter added below before the command is
            // returned.
            DbCommand tempCommand;
            StringBuilder tempBuilder;
            List<SQLiteParameter> tempParamList;

            tempBuilder = new StringBuilder();
            tempParamList = new List<SQLiteParameter>();

            //----------------------------------------------------------
            tempBuilder.Append(@" 
INSERT INTO ");
            // The column list order must line up one-to-one with the SELECT list that follows, or
            // values land in the wrong columns.
            tempBuilder.Append(JW_SeniorBooking.TableName);
            tempBuilder.Append(@" ");
            tempBuilder.Append(@"
(");
            tempBuilder.Append(@" SUUID ");
            tempBuilder.Append(@", JW_LogID ");
            tempBuilder.Append(@", JW_PCode ");
            tempBuilder.Append(@", JW_PID ");
            tempBuilder.Append(@", JW_CCode ");
            tempBuilder.Append(@", JW_CID ");
            tempBuilder.Append(@", JW_PType ");
            tempBuilder.Append(@", JW_OnlineStatus ");
            tempBuilder.Append(@", JW_OriginalOnlineStatus ");
            tempBuilder.Append(@", JW_CreateTime ");
            tempBuilder.Append(@")");
            // Only SUUID is taken from the source row; every other inserted value is a parameter,
            // so each matched row gets identical plan, group and status values.
            tempBuilder.Append(@" 
SELECT SUUID ");

            // These placeholders follow the same order as the columns above, from JW_LogID through
            // JW_CreateTime.
            tempBuilder.Append(", @JW_LogID ");
            tempBuilder.Append(", @JW_PCode ");
            tempBuilder.Append(", @JW_PID ");
            tempBuilder.Append(", @JW_CCode ");
            tempBuilder.Append(", @JW_CID ");
            tempBuilder.Append(", @JW_PType ");
            tempBuilder.Append(", @JW_OnlineStatus ");
            tempBuilder.Append(", @JW_OriginalOnlineStatus ");
            tempBuilder.Append(", @JW_CreateTime ");

            // The log id of the new row is the aUUID argument, not a value read from the source
            // row.
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_LogID",
                Value = aUUID
            });
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_PCode",
                Value = aPlanUUID
            });
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_PID",
                Value = aPlanID
            });
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_PlanID",
                Value = aPlanID
            });
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_CCode",
                Value = aGroupUUID
            });
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_CID",
                Value = aGroupID
            });
            // New rows always start with type 0.
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_PType",
                Value = 0
            });
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_State",
                Value = 0
            });
            // The enum member is passed as the value; its stored form depends on how the provider
            // converts the enum.
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_OnlineStatus",
                Value = EOnlineStatus.OnlineAdd
            });
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_OriginalOnlineStatus",
                Value = 1
            });
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_Index",
                Value = 1
            });
            // The timestamp is taken when the command is built, so a command executed later still
            // carries the build time.
            tempParamList.Add(new SQLiteParameter() {
                ParameterName = "@JW_CreateTime",
                Value = MyTools.CurrentDateTime()
            });

            tempBuilder.Append(@"
FROM ");
            // The source rows come from the same table that receives the insert.
            tempBuilder.Append(JW_SeniorBooking.TableName);
            tempBuilder.Append(@" AS ");
            tempBuilder.Append(JW_SeniorBooking.TableName);
            tempBuilder.Append(@" WHERE ");
            tempBuilder.Append(@" Id='");
            // The long key is appended as decimal digits inside quotes, so a key of 42 yields
            // Id='42'. If no row matches, the SELECT is empty and nothing is inserted.
            tempBuilder.Append(aSUUID);
            tempBuilder.Append(@"' ");
            //----------------------------------------------------------
            tempCommand = new SQLiteCommand();
            // The connection is only attached here; opening it and running any transaction are
            // left to the caller.
            tempCommand.Connection = aConn;
            tempCommand.CommandText = tempBuilder.ToString();
            tempCommand.Parameters.AddRange(tempParamList.ToArray());

            // The caller owns the returned command and is responsible for executing and disposing
            // it.
            return tempCommand;
        }
        #endregion 生成返回Command的方法
    }
}

/*
 * Builds, but does not run, a SQLite command that copies one row of the JW_SeniorDetail table into
 * a new row. It uses a single INSERT … SELECT statement. The new key, plan, group, confirm count
 * and first-batch flag come from parameters. Every other listed column is copied unchanged from
 * the source row. The caller supplies the connection and decides when to execute the command and
 * dispose of it.
 */
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Pro.Common;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorDetail:DBasic,ISeniorDetail
    {/// <summary>
        /// 获取复制命令
        /// </summary>
        /// <param name="aSUUID">从那个重新复制</param>
        /// <param name="aUUID">新的复制出来</param>
        public DbCommand GetCopyCommand(DbConnection aConn,long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            // The SQL text is put together in this builder, and the matching parameters are
            // collected in a list. Both are attached to the command only at the end.
            StringBuilder tSqlBuilder = new StringBuilder();
            List<SQLiteParameter> colParsSQLite = new List<SQLiteParameter>();
            
            // The column list here and the select list below are matched by position, not by name.
            // Any column added, removed or reordered in one list must change at the same position
            // in the other, or values will land in the wrong columns.
            tSqlBuilder.Append("insert into " + JW_SeniorDetail.TableName + "(");
            tSqlBuilder.Append("UUID");
            tSqlBuilder.Append(",ConfirmCount");
            tSqlBuilder.Append(",PlanUUID");
            tSqlBuilder.Append(",PlanID");
            tSqlBuilder.Append(",GroupUUID");
            tSqlBuilder.Append(",GroupID");
            tSqlBuilder.Append(",ClothingUUID");
            tSqlBuilder.Append(",ClothingID");
            tSqlBuilder.Append(",ClosingClothingUUID");
            tSqlBuilder.Append(",ClosingClothingID");
            tSqlBuilder.Append(",ShoeState");
            tSqlBuilder.Append(",ClosingShoeUUID");
            tSqlBuilder.Append(",ClosingShoeID");
            tSqlBuilder.Append(",ClosingHatUUID");
            tSqlBuilder.Append(",ClosingHatID");
            tSqlBuilder.Append(",ClosingBagUUID");
            tSqlBuilder.Append(",ClosingBagID");
            tSqlBuilder.Append(",ClosingDecorationUUID");
            tSqlBuilder.Append(",ClosingDecorationID");
            tSqlBuilder.Append(",ClosingGlassesUUID");
            tSqlBuilder.Append(",ClosingGlassesID");
            tSqlBuilder.Append(",ClosingOtherPartsUUID");
            tSqlBuilder.Append(",ClosingOtherPartsID");
            tSqlBuilder.Append(",BelongHaircutyUUID");
            tSqlBuilder.Append(",BelongHaircutyID");
            tSqlBuilder.Append(",BelongDressUUID");
            tSqlBuilder.Append(",BelongDressID");
            tSqlBuilder.Append(",BelongMakeUpUUID");
            tSqlBuilder.Append(",BelongMakeUpID");
            tSqlBuilder.Append(",BelongManiCureUUID");
            tSqlBuilder.Append(",BelongManiCureID");
            tSqlBuilder.Append(",BelongHandUUID");
            tSqlBuilder.Append(",BelongHandID");
            tSqlBuilder.Append(",BelongCraftUUID");
            tSqlBuilder.Append(",BelongCraftID");
            tSqlBuilder.Append(",BelongModelingUUID");
            tSqlBuilder.Append(",BelongModelingID");
            tSqlBuilder.Append(",StandardDesc");
            tSqlBuilder.Append(",TotalDesc");

            // Hair, scenery and nail columns follow TotalDesc. The select list keeps them at the
            // same spot.
            tSqlBuilder.Append(",HairUUID");
            tSqlBuilder.Append(",HairID");
            tSqlBuilder.Append(",SceneryUUID");
            tSqlBuilder.Append(",SceneryID");
            tSqlBuilder.Append(",BelongNailUUID");
            tSqlBuilder.Append(",BelongNailID");

            // FirstBatch is the last column, so its parameter must also be the last select item.
            tSqlBuilder.Append(",FirstBatch");
            tSqlBuilder.Append(")");

            // Because the values come from a SELECT rather than a VALUES clause, one row is
            // inserted for each source row matched. If no row matches, nothing is inserted.
            tSqlBuilder.Append(" select ");
            tSqlBuilder.Append("@UUID");
            // ConfirmCount comes from a parameter, so the copy starts with a reset count.
            tSqlBuilder.Append(",@ConfirmCount");
            // The plan and group keys are replaced with the caller's values, so the copy is
            // attached to the target plan and group instead of the source's.
            tSqlBuilder.Append(",@PlanUUID");
            tSqlBuilder.Append(",@PlanID");
            tSqlBuilder.Append(",@GroupUUID");
            tSqlBuilder.Append(",@GroupID");
            // From here on, each item names a column of the source row, so clothing, closing,
            // belong and description values are copied verbatim. For example, copying the row with
            // UUID 5 to new UUID 9 gives row 9 the same ClothingUUID as row 5.
            tSqlBuilder.Append(",ClothingUUID");
            tSqlBuilder.Append(",ClothingID");
            tSqlBuilder.Append(",ClosingClothingUUID");
            tSqlBuilder.Append(",ClosingClothingID");
            tSqlBuilder.Append(",ShoeState");
            tSqlBuilder.Append(",ClosingShoeUUID");
            tSqlBuilder.Append(",ClosingShoeID");
            tSqlBuilder.Append(",ClosingHatUUID");
            tSqlBuilder.Append(",ClosingHatID");
            tSqlBuilder.Append(",ClosingBagUUID");
            tSqlBuilder.Append(",ClosingBagID");
            tSqlBuilder.Append(",ClosingDecorationUUID");
            tSqlBuilder.Append(",ClosingDecorationID");
            tSqlBuilder.Append(",ClosingGlassesUUID");
            tSqlBuilder.Append(",ClosingGlassesID");
            tSqlBuilder.Append(",ClosingOtherPartsUUID");
            tSqlBuilder.Append(",ClosingOtherPartsID");
            tSqlBuilder.Append(",BelongHaircutyUUID");
            tSqlBuilder.Append(",BelongHaircutyID");
            tSqlBuilder.Append(",BelongDressUUID");
            tSqlBuilder.Append(",BelongDressID");
            tSqlBuilder.Append(",BelongMakeUpUUID");
            tSqlBuilder.Append(",BelongMakeUpID");
            tSqlBuilder.Append(",BelongManiCureUUID");
            tSqlBuilder.Append(",BelongManiCureID");
            tSqlBuilder.Append(",BelongHandUUID");
            tSqlBuilder.Append(",BelongHandID");
            tSqlBuilder.Append(",BelongCraftUUID");
            tSqlBuilder.Append(",BelongCraftID");
            tSqlBuilder.Append(",BelongModelingUUID");
            tSqlBuilder.Append(",BelongModelingID");
            tSqlBuilder.Append(",StandardDesc");
            tSqlBuilder.Append(",TotalDesc");

            // These six copied columns sit at the same position as in the column list above.
            tSqlBuilder.Append(",HairUUID");
            tSqlBuilder.Append(",HairID");
            tSqlBuilder.Append(",SceneryUUID");
            tSqlBuilder.Append(",SceneryID");
            tSqlBuilder.Append(",BelongNailUUID");
            tSqlBuilder.Append(",BelongNailID");


            // FirstBatch, like the new key, confirm count, plan and group, comes from a parameter
            // rather than from the source row.
            tSqlBuilder.Append(",@FirstBatch");
            // The source row is chosen by its UUID through the @SUUID parameter. The new key @UUID
            // is never used for filtering.
            tSqlBuilder.Append(" from ");
            tSqlBuilder.Append(JW_SeniorDetail.TableName);
            tSqlBuilder.Append(" where ");
            tSqlBuilder.Append(JW_SeniorDetail.TableName);
            tSqlBuilder.Append(".UUID=@SUUID");

            // Supplies the new row's key, aUUID, and a ConfirmCount of 0 as a long.
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = nameof(JW_SeniorDetail.UUID), Value = aUUID });
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = JW_SeniorDetail.ConfirmCount, Value = 0L });
            // Plan and group values are bound exactly as passed. Neither is checked against
            // existing rows.
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = nameof(JW_SeniorDetail.PlanUUID), Value = aPlanUUID });
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = nameof(JW_SeniorDetail.PlanID), Value = aPlanID });
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = nameof(JW_SeniorDetail.GroupUUID), Value = aGroupUUID });
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = nameof(JW_SeniorDetail.GroupID), Value = aGroupID });
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = JW_SeniorDetail.ClosingClothingUUID, Value = 0 });
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = JW_SeniorDetail.ClosingUnitID, Value = 0 });
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = JW_SeniorDetail.ShoeState, Value = EOnlineStatus.OnlineAdd });
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = JW_SeniorDetail.TypeID, Value = 1 });
            // FirstBatch is bound to 1, so every copy produced here is flagged as first batch
            // whatever the source row held.
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = JW_SeniorDetail.FirstBatch, Value = 1 });
            // The timestamp is taken when the command is built, not when it runs. A command
            // executed later carries the earlier time.
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = JW_SeniorDetail.UpdateTimeFlag, Value = Pro.Common.MyTools.CurrentDateTime() });
            // The source key is named with its "@" prefix written out, matching the placeholder in
            // the where clause.
            colParsSQLite.Add(new SQLiteParameter() { ParameterName = "@SUUID", Value = aSUUID });
            
            // The command is only given the connection. It does not open the connection or execute
            // anything.
            DbCommand dbCommand = new SQLiteCommand();
            dbCommand.Connection = aConn;
            dbCommand.CommandText = tSqlBuilder.ToString();
            dbCommand.Parameters.AddRange(colParsSQLite.ToArray());

            // Ownership passes to the caller, who must execute the command and dispose of it.
            return dbCommand;
        }
    }
}

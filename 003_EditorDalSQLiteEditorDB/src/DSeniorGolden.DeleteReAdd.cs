/*
 * Builds, but does not run, an SQLite insert-select command that copies one SeniorGolden row into
 * a new row of the same table. The source row is found by its software id and data id. The copy
 * keeps the software id and every data column from D2P to DD9T, takes a new UUID from constid(),
 * gets the plan and group ids the caller passes in, and is marked as added with the current time.
 * The caller owns the returned command and must execute it on the connection passed in. The
 * command holds no delete statement; it only inserts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using System.Data.SQLite;
using System.Data.Common;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorGolden : DBasic, ISeniorGolden
    {
        #region ISeniorGolden 成员

        /// <summary>
        /// 得到，删除后重新添加数据命令。
        /// </summary>
        /// <param name="aConn">数据连接。</param>
        /// <param name="aSUUID">软件UUID。</param>
        /// <param name="aUUID">数据UUID。</param>
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            // The insert column list and the select list below are matched by position only, so
            // any column added, removed or moved in one list must be mirrored at the same place in
            // the other.
            StringBuilder lSqlText = new StringBuilder();
            // Holds the values bound to the @-placeholders: @7 picks the source row and the others
            // fill the fixed columns of the new row.
            List<SQLiteParameter> lPL = new List<SQLiteParameter>();

            // Insert column list: 9 identity and tree columns first, then 59 data columns, then
            // IsAdd and CreateTime, 70 in all.
            lSqlText.Append("insert into " + JW_SeniorGolden.TableName + "(");
            lSqlText.Append(JW_SeniorGolden.FN_T_SUUID + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_UUID + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_LastModifyUUID + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_PlanUUID + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_PlanID + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_GroupUUID + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_GroupID + ",");
            // ChildIndex and SubCount take the fixed values from @14 and @15, not the source row's
            // values.
            lSqlText.Append(JW_SeniorGolden.FN_T_ChildIndex + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_SubCount + ",");            
            // From here to DD9T the names must appear in the same order as in the select list
            // further down, since each is copied straight across from the source row.
            lSqlText.Append(JW_SeniorGolden.FN_T_D2P + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PBD + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PTD + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3P7Y + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3P9N + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PAD + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PGZT + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3P1DCY + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PLDCZDS + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PZDZL + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PMQ + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D4D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D4E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D4T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D5D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D5E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D5T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D6D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D6E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D6T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D7D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D7E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D7T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D8D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D8E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D8T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D9D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D9E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D9T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DED + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DET + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DGD + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DGE + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DGT + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD2D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD2E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD2T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD3D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD3E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD3T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD4D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD4E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD4T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD5D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD5E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD5T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD6D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD6E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD6T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD7D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD7E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD7T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD8D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD8E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD8T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD9D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD9E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD9T + ",");
            // IsAdd is filled with the literal 1 in the select list, so every copied row is marked
            // as added.
            lSqlText.Append(JW_SeniorGolden.FN_T_IsAdd + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_CreateTime);
            lSqlText.Append(") ");
            // The select reads from the same table, so the new row is built from an existing one;
            // if no row matches the filter, the insert adds nothing and raises no error.
            lSqlText.Append(" select ");
            // Position by position this fills SUUID from the source row, UUID from constid(),
            // LastModifyUUID from @8 (0), PlanUUID from @9, PlanID from @10, GroupUUID from @11,
            // GroupID from @12, ChildIndex from @14 and SubCount from @15. constid() is not a core
            // SQLite function, so it must be available on the connection when the command runs, or
            // execution fails.
            lSqlText.Append(JW_SeniorGolden.FN_T_SUUID + ",constid(),@8,@9,@10,@11,@12,@14,@15,");
            lSqlText.Append(JW_SeniorGolden.FN_T_D2P + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PBD + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PTD + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3P7Y + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3P9N + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PAD + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PGZT + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3P1DCY + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PLDCZDS + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PZDZL + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D3PMQ + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D4D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D4E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D4T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D5D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D5E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D5T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D6D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D6E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D6T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D7D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D7E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D7T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D8D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D8E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D8T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D9D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D9E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_D9T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DED + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DET + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DGD + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DGE + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DGT + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD2D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD2E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD2T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD3D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD3E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD3T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD4D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD4E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD4T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD5D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD5E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD5T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD6D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD6E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD6T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD7D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD7E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD7T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD8D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD8E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD8T + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD9D + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD9E + ",");
            lSqlText.Append(JW_SeniorGolden.FN_T_DD9T + ",");
            // The literal 1 fills IsAdd and @16 fills CreateTime, closing the select list so its
            // 70 entries line up with the 70 columns above.
            lSqlText.Append("1,@16 ");
            // aSUUID is written into the text as a number rather than bound as a parameter; being
            // a long, it renders as plain digits, so 42 gives "...SUUID=42".
            lSqlText.Append("from " + JW_SeniorGolden.TableName + " where " + JW_SeniorGolden.TableName + "." + JW_SeniorGolden.FN_T_SUUID + "=" + aSUUID);
            // Together with the SUUID test, the UUID filter picks the source rows; if several rows
            // share both ids, each one is copied.
            lSqlText.Append(" and " + JW_SeniorGolden.FN_T_UUID + "=@7");
           
            // @7 is the source row's UUID, used only for the filter; the new row gets its UUID
            // from constid() instead.
            lPL.Add(new SQLiteParameter() { ParameterName = "7", Value = aUUID });
            // 0L makes the copy's LastModifyUUID zero, typed as a 64-bit integer like the other id
            // values.
            lPL.Add(new SQLiteParameter() { ParameterName = "8", Value = 0L });
            lPL.Add(new SQLiteParameter() { ParameterName = "9", Value = aPlanUUID });
            lPL.Add(new SQLiteParameter() { ParameterName = "10", Value = aPlanID });
            lPL.Add(new SQLiteParameter() { ParameterName = "11", Value = aGroupUUID });
            lPL.Add(new SQLiteParameter() { ParameterName = "12", Value = aGroupID });
            // (int)1 is used for ChildIndex and SubCount, so the copy starts at index 1 with a
            // count of 1.
            lPL.Add(new SQLiteParameter() { ParameterName = "14", Value = (int)1 });
            lPL.Add(new SQLiteParameter() { ParameterName = "15", Value = (int)1 });
            // CreateTime is the time at which the command is built, not when it is executed, so a
            // command held back before running carries that earlier time.
            lPL.Add(new SQLiteParameter() { ParameterName = "16", Value = Pro.Common.MyTools.CurrentDateTime() });
            // The command is bound to aConn but not opened or executed here; the connection's
            // state is left to the caller.
            DbCommand lCM = new SQLiteCommand();
            lCM.Connection = aConn;
            lCM.CommandText = lSqlText.ToString();
            // The parameters are added in one call after the text is complete, so the command
            // carries exactly the nine values listed above.
            lCM.Parameters.AddRange(lPL.ToArray());
            return lCM;
        }
        #endregion
    }
}

/*
 * Builds a SQLite command that copies one group-table row into a new row in a single INSERT ...
 * SELECT statement. The source row is picked by its SUUID. Geometry, style, link, remark,
 * extension and most audit columns are copied from that row, while identity, plan membership,
 * state flags and modifier details come from bound parameters. The method only prepares the
 * command, so running it and deciding its transaction are left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data.SQLite;

using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;

using Editor.DalSQLite.Basic;

using Editor.DalInterface;
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;

using Pro.Common;
using System.Runtime.CompilerServices;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DGroup : DBasic, IGroup, IBasic
    {
        #region copy

        /// <summary>
        /// The new row gets aUUID, the plan given by aPlanUUID and aPlanID, and an ID of 0. If no
        /// row has SUUID equal to aSUUID, running the command inserts nothing. If several rows
        /// share that SUUID, each one is copied, and every copy gets the same aUUID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aUUID)
        {
            StringBuilder sb = new StringBuilder();
            List<SQLiteParameter> sqlparaList = new List<SQLiteParameter>();

            // Values are matched to columns by position, not by name. Each entry in this column
            // list must line up with the entry at the same place in the SELECT list below, so
            // adding, removing or reordering a column means changing both lists the same way.
            sb.Append("INSERT INTO " + JW_Group.TableName + "(");
            sb.Append("SUUID");    
            sb.Append(",UUID");
            sb.Append(",ID");
            sb.Append(",PlanUUID");
            sb.Append(",PlanID");
            sb.Append(",Status");
            sb.Append(",Saved");
            sb.Append(",Modified");
            sb.Append(",Version");
            sb.Append(",Visible");
            sb.Append(",Locked");
            sb.Append(",UpdatedOn");
            sb.Append(",Name");
            sb.Append(",HTMLColor");
            sb.Append(",ParseColor");
            sb.Append(",FillARGBColor");
            sb.Append(",FillOpacity");
            sb.Append(",BorderARGBColor");
            sb.Append(",BorderWidth");
            sb.Append(",BorderOpacity");
            sb.Append(",GroupXY");
            sb.Append(",GroupWH");
            sb.Append(",GroupSetLinkRelation");
            sb.Append(",PointType");
            sb.Append(",PointXY");
            sb.Append(",PointWH");
            sb.Append(",PointSetLinkRelation");
            sb.Append(",LineXY");
            sb.Append(",LineType");
            sb.Append(",LineWH");
            sb.Append(",LineSetLinkRelation");
            sb.Append(",AreaXY");
            sb.Append(",AreaType");
            sb.Append(",AreaWH");
            sb.Append(",AreaSetLinkRelation");
            sb.Append(",AirspaceGroupType");
            sb.Append(",AirspaceWH");
            sb.Append(",Airspace3DWH");
            sb.Append(",AirspaceSetLinkRelation");
            sb.Append(",SymbolXY");
            sb.Append(",SymbolDirection");
            sb.Append(",SymbolWH");
            sb.Append(",SymbolSetLinkRelation");
            sb.Append(",RadioGroupID");
            sb.Append(",Remark");
            sb.Append(",ExDefine0");
            sb.Append(",ExDefine1");
            sb.Append(",ExDefine2");
            sb.Append(",ExDefine3");
            sb.Append(",ExDefine4");
            sb.Append(",ExDefine5");
            sb.Append(",ExDefine6");
            sb.Append(",ExDefine7");
            sb.Append(",ExDefine8");
            sb.Append(",ExDefine9");
            sb.Append(",ExpirationTime");
            sb.Append(",CreateUser");
            sb.Append(",CreateUnit");
            sb.Append(",CreateUserUUID");
            sb.Append(",CreateUnitUUID");
            sb.Append(",CreateTime");
            sb.Append(",CheckUser");
            sb.Append(",ReviewUser");
            sb.Append(",RatifyUser");
            sb.Append(",ModifyUser");
            sb.Append(",ModifyUnit");
            sb.Append(",ModifyUserUUID");
            sb.Append(",ModifyUnitUUID");
            sb.Append(",ModifyTime");
            sb.Append(",SetIndex");
            sb.Append(",LinkTime");
            sb.Append(",LinkRTime");
            sb.Append(",RToleranceTime");
            sb.Append(",MToleranceTime");
            sb.Append(",AllFuncCount");
            sb.Append(",DoneFuncCount");
            sb.Append(",GroupIsPoint");
            sb.Append(")");

            // The first selected value is the source row's own SUUID, so the copy keeps the same
            // SUUID as the row it came from.
            sb.Append(" SELECT SUUID");


            // The columns from UUID through UpdatedOn are filled from parameters and not from the
            // source row.
            sb.Append(",@UUID"); // UUID
            sb.Append(",@ID");
            sb.Append(",@PlanUUID");
            sb.Append(",@PlanID"); // PlanID
            // This placeholder fills the Status column in the insert list, even though its name is
            // different.
            sb.Append(",@OnlineStatus "); // status
            sb.Append(",@Saved"); // Saved
            sb.Append(",@Modified"); // Modified
            sb.Append(",@Version"); // Version
            sb.Append(",@Visible"); // Visible
            sb.Append(",@Locked"); // Locked
            sb.Append(",@UpdatedOn");

            // From here on, unquoted names are columns read from the source row, so those values
            // are carried over unchanged.
            sb.Append(",Name ");

            sb.Append(",HTMLColor ");
            sb.Append(",ParseColor ");
            sb.Append(",FillARGBColor ");
            sb.Append(",FillOpacity ");
            sb.Append(",BorderARGBColor ");
            sb.Append(",BorderWidth ");
            sb.Append(",BorderOpacity ");

            sb.Append(",GroupXY , GroupWH , GroupSetLinkRelation , PointType ");
            sb.Append(",PointXY , PointWH , PointSetLinkRelation , LineXY , LineType ");
            sb.Append(",LineWH , LineSetLinkRelation , AreaXY , AreaType ");
            sb.Append(",AreaWH , AreaSetLinkRelation , AirspaceGroupType  ");
            sb.Append(",AirspaceWH , Airspace3DWH , AirspaceSetLinkRelation , SymbolXY ");
            sb.Append(",SymbolDirection , SymbolWH , SymbolSetLinkRelation ");
            sb.Append(" ,RadioGroupID ");
            sb.Append(",Remark ");
            sb.Append(",ExDefine0");
            sb.Append(",ExDefine1");sb.Append(",ExDefine2");sb.Append(",ExDefine3");sb.Append(",ExDefine4");
            sb.Append(",ExDefine5");sb.Append(",ExDefine6");sb.Append(",ExDefine7");sb.Append(",ExDefine8");
            sb.Append(",ExDefine9");sb.Append(",ExpirationTime ");
            // Creator names and CreateTime are copied, but the two creator UUID columns are given
            // literal values instead of the source values.
            sb.Append(" ,CreateUser,CreateUnit,'' ,'' ,CreateTime ");
            // The check, review and ratify users are copied, while the four modifier fields and
            // ModifyTime are taken from parameters.
            sb.Append(" ,CheckUser ,ReviewUser ,RatifyUser ,@ModifyUser ");
            sb.Append(" , @ModifyUnit,@ModifyUserUUID,@ModifyUnitUUID ");
            sb.Append(" , @ModifyTime,SetIndex ,LinkTime ,LinkRTime,RToleranceTime,MToleranceTime ");
            sb.Append(",AllFuncCount,DoneFuncCount,GroupIsPoint");
            // aSUUID is a long, so it is written straight into the SQL text instead of being bound
            // as a parameter.
            sb.Append(" FROM " + JW_Group.TableName + "  WHERE SUUID = " + aSUUID);
            sb.Append(" ");

            // Parameters are matched by name, so the order of this list does not need to follow
            // their order in the SQL.
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@UUID", Value = aUUID });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@ID", Value = 0L });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@PlanUUID", Value = aPlanUUID });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@PlanID", Value = aPlanID });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@OnlineStatus", Value = EOnlineStatus.OnlineAdd });
            // New copies start as not saved, not modified, at version 0, visible and locked.
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@Saved", Value = 0 });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@Modified", Value = 0 });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@Version", Value = 0 });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@Visible", Value = 1 });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@Locked", Value = 1 });
            // UpdatedOn and ModifyTime each call CurrentDateTime separately, so the two timestamps
            // can differ slightly.
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@UpdatedOn", Value = MyTools.CurrentDateTime() });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@ModifyUser", Value = "" });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@ModifyUnit", Value = "" });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@ModifyUserUUID", Value = "" });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@ModifyUnitUUID", Value = "" });
            sqlparaList.Add(new SQLiteParameter() { ParameterName = "@ModifyTime", Value = MyTools.CurrentDateTime() });

            // The command is returned without being run. No transaction is set on it, so a caller
            // that needs one must assign it before running the command, and the caller owns both
            // the command and the connection.
            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = sb.ToString();
            cmd.Parameters.AddRange(sqlparaList.ToArray());

            return cmd;
        }
        #endregion
    }
}

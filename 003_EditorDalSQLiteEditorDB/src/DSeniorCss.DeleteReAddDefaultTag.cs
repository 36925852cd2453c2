/*
 * Builds two SQLite commands for the senior style table and returns them without running them; the
 * caller supplies the connection and executes the command. The first method deletes one row by
 * UUID, then inserts a default-style row (Type 1) for a group with most style columns set to zero.
 * That insert happens only when the group has no Type 1 row yet and the row given by aSUUID
 * exists. The second method copies chosen Type 0 rows whose SSUUID is 0 into new Type 2 rows with
 * fixed display values.
 */
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 高级cs样式 数据层
    /// </summary>
    public partial class DSeniorCss : Editor.DalSQLite.Basic.DBasic, ISeniorCss
    {
        #region 数据库查询
        /// <summary>
        /// SQL 生成命令语句 删除CSSUUID 和 重写添加除了CSSUUID 其他信息
        /// 如果：不是所给的CSSUUID 归属下的数据集将不能被删除，而且执行后不会添加任何信息
        /// 因为随带CSSUUID 及所属ID UUID， 添加中涉及到 先查询高级样式中是否存在该分组下的数据，如果存在将不添加任何信息
        /// </summary>
        /// <param name="aSUUID">高级样式UUID</param>
        /// <param name="aPlanUUID">预案UUID</param>
        /// <param name="aPlanID">预案ID</param>
        /// <param name="aGroupUUID">分组UUID</param>
        /// <param name="aGroupID">分组ID</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, Int64 aSUUID, Int64 aPlanUUID, Int64 aPlanID,
            Int64 aGroupUUID, Int64 aGroupID, Int64 aUUID)
        {
            StringBuilder SQL = null; ;
            List<SQLiteParameter> vParameterList = null;
            SQL = new StringBuilder();
            vParameterList = new List<SQLiteParameter>();
            //生成SQL语句:先删除，然后再添加（不相同的CSSUUID）
            SQL.Append("DELETE FROM " + JW_SeniorCss.TableName + " WHERE UUID = @uuid;");
            // INSERT ... SELECT with a WHERE clause and no FROM adds either one row or none. No
            // error is raised when the conditions fail.
            SQL.Append(" INSERT INTO " + JW_SeniorCss.TableName + " (");
            SQL.Append("UUID,");
            SQL.Append("SSUUID,");
            SQL.Append("PlanUUID,");
            SQL.Append("PlanID,");
            SQL.Append("GroupUUID,");
            SQL.Append("GroupID,");
            SQL.Append("Type,");
            SQL.Append(" Red,");
            SQL.Append(" Green,");
            SQL.Append(" Blue,");
            SQL.Append(" KeepOut,");
            SQL.Append(" Width,");
            SQL.Append(" Symbol,");
            SQL.Append(" LatticeShape,");
            SQL.Append(" Size,");
            SQL.Append(" SymbolIndex,");
            SQL.Append(" VectShape,");
            SQL.Append(" BasinColor,");
            SQL.Append(" FontColor,");
            SQL.Append(" FontSize,");
            SQL.Append(" FontName,");
            SQL.Append(" FontIndex,");
            SQL.Append(" FontStyle,");
            SQL.Append(" Column,");
            SQL.Append(" Angle_X,");
            SQL.Append(" Angle_Y,");
            SQL.Append(" StyleVersion,");
            SQL.Append(" Version,");
            SQL.Append(" Timestamp,");
            SQL.Append(" Status");
            SQL.Append(")SELECT ");
            SQL.Append("@uuid,");
            SQL.Append("@ssuuid,");
            SQL.Append("@planuuid,");
            SQL.Append("@planid,");
            SQL.Append("@groupuuid,");
            SQL.Append("@groupid,");
            SQL.Append("@type,");
            // These 19 zeros fill Red through Angle_Y in column order. The value list must stay
            // aligned with the 30 names above: 6 id columns, Type, 19 zeros, StyleVersion,
            // Version, Timestamp and Status.
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("0,");
            SQL.Append("@styleversion,");
            SQL.Append("@version,");
            SQL.Append("0,");
            SQL.Append("0");
            // Both guards must hold: the group must have no row of the fixed default type yet, and
            // the row named by aSUUID must exist.
            SQL.Append(" WHERE NOT EXISTS (SELECT 1 FROM " + JW_SeniorCss.TableName + " WHERE GroupUUID = @groupuuid AND Type = @type) AND EXISTS (SELECT 1 FROM " + JW_SeniorCss.TableName + " WHERE UUID = @suuid");
            SQL.Append(");");

            vParameterList.Add(new SQLiteParameter() { ParameterName = "uuid", Value = aUUID });
            // SSUUID is always written as 0 for the default row, whatever aSUUID is. aSUUID is
            // used only in the existence check.
            vParameterList.Add(new SQLiteParameter() { ParameterName = "ssuuid", Value = 0L });
            vParameterList.Add(new SQLiteParameter() { ParameterName = "planuuid", Value = aPlanUUID });
            vParameterList.Add(new SQLiteParameter() { ParameterName = "planid", Value = aPlanID });
            vParameterList.Add(new SQLiteParameter() { ParameterName = "groupuuid", Value = aGroupUUID });
            vParameterList.Add(new SQLiteParameter() { ParameterName = "groupid", Value = aGroupID });
            // This one value feeds both the inserted Type column and the group check, so the check
            // always looks for the same type that gets written.
            vParameterList.Add(new SQLiteParameter() { ParameterName = "type", Value = 1 });//1:默认的,这个要固定，指代为默认样式
            vParameterList.Add(new SQLiteParameter() { ParameterName = "styleversion", Value = 1 });
            vParameterList.Add(new SQLiteParameter() { ParameterName = "version", Value = MyTools.CurrentDateTime() });
            vParameterList.Add(new SQLiteParameter() { ParameterName = "suuid", Value = aSUUID });
            //命令对象
            DbCommand vCmd = new SQLiteCommand();
            // The connection is attached but not opened, and the command is not executed. Opening,
            // executing and disposing are left to the caller.
            vCmd.Connection = aConn;
            vCmd.CommandText = SQL.ToString();
            vCmd.Parameters.AddRange(vParameterList.ToArray());
            return vCmd;
        }


        /// <summary>
        /// 获取生成命令语句
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<Int64> aIndexs)
        {
            StringBuilder SQL = null;
            List<SQLiteParameter> vParameterList = null;
            SQL = new StringBuilder();
            vParameterList = new List<SQLiteParameter>();
            // The target columns are the same 30, in the same order, as in GetDeleteReAddCommand.
            // The SELECT below must produce its values in this order.
            SQL.Append("INSERT INTO " + JW_SeniorCss.TableName + " (UUID,SSUUID,PlanUUID,PlanID,GroupUUID,GroupID,Type,");
            SQL.Append("Red,Green,Blue,KeepOut,Width,Symbol,LatticeShape,Size,SymbolIndex,VectShape,BasinColor,FontColor,");
            SQL.Append("FontSize,FontName,FontIndex,FontStyle,Column,Angle_X,Angle_Y,StyleVersion,Version,Timestamp,Status) ");
            // Each source row gives one new row whose UUID is its unindex plus 300000, so unindex
            // 12 becomes 300012. Type is fixed at 2, and colour, width and font size get constant
            // values. SSUUID, plan and group ids, SymbolIndex, font fields, Version, Timestamp and
            // Status are copied from the source row. Only rows with SSUUID 0 and Type 0 are read,
            // and the condition 1 < 2 is always true.
            SQL.Append(@" SELECT	ab.unindex + 300000 AS uuid,
                            ab.ssuuid,
                            ab.planuuid,
                            ab.planid,
                            ab.groupuuid,
                            ab.groupid,
                            2 AS Type,
                            255 AS Red,
                            255 AS Green,
                            255 AS Blue,
                            0 AS KeepOut,
                            1 AS Width,
                            0 AS Symbol,
                            0 AS LatticeShape,
                            0 AS Size,
                            ab.SymbolIndex,
                            0 AS VectShape,
                            255 AS BasinColor,
                            0 AS FontColor,
                            7 AS FontSize,
                            ab.FontName,
                            ab.FontIndex,
                            ab.FontStyle,
                            0 AS Column,
                            0 AS Angle_X,
                            0 AS Angle_Y,
                            0 AS StyleVersion,
                            ab.Version, ab.Timestamp, ab.Status
                             FROM (
                            SELECT  unindex, symbolindex, SSUUID, PlanUUID, PlanID, GroupUUID, GroupID, FontName, FontIndex, FontStyle, Version, Timestamp, Status
                            FROM " + JW_SeniorCss.TableName + " WHERE 1 < 2 AND SSUUID= 0 AND Type = 0 AND instr(',' || @uuid || ',', ',' || unindex || ',') > 0 ) AS ab ");
            // The ids are joined into one text parameter such as "5,12". Both sides are wrapped in
            // commas, so instr matches whole values only: 12 matches because ",12," is inside
            // ",5,12,", but 1 does not. An empty list gives ",,", which matches no row, so nothing
            // is inserted. Repeated ids still select each source row once.
            vParameterList.Add(new SQLiteParameter() { ParameterName = "uuid", Value = string.Join(",", aIndexs) });
            //命令对象
            DbCommand vCmd = new SQLiteCommand();
            // As with the other method, the caller owns opening the connection and running the
            // command.
            vCmd.Connection = aConn;
            vCmd.CommandText = SQL.ToString();
            vCmd.Parameters.AddRange(vParameterList.ToArray());
            return vCmd;
        }

        #endregion
    }
}

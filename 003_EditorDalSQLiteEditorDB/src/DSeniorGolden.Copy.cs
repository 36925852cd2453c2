/*
 * Builds, but does not run, an INSERT ... SELECT command that duplicates the senior golden row
 * whose UUID is the source UUID. The copy is placed under the given plan and group and gets a new
 * UUID. It keeps the source's content columns and modifier fields, and starts with an online-add
 * status and version 1 on both client and server. The caller runs the returned command on the
 * connection it passed in.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;
using Editor.DalInterface;
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Editor.Domain;
using Editor.Domain.EditorDB;
using Editor.Domain.CommEnum;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorGolden : DBasic, ISeniorGolden
    {
        #region 拷贝
        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="aConn">连接</param>
        /// <param name="aSUUID">源UUID号</param>
        /// <param name="aPlanUUID">计划UUID号</param>
        /// <param name="aPlanID">计划ID序号</param>
        /// <param name="aGroupUUID">分组UUID号</param>
        /// <param name="aGroupID">分组ID号</param>
        /// <param name="aUUID">拷贝后UUID号</param>
        /// <returns></returns>
        public DbCommand GetCopyCommand(DbConnection aConn, Int64 aSUUID, Int64 aPlanUUID, Int64 aPlanID, Int64 aGroupUUID, Int64 aGroupID, Int64 aUUID)
        {
            // Only the table name is joined into the SQL text; every caller-supplied value is sent
            // as a parameter.
            StringBuilder Sql = new StringBuilder();
            List<SQLiteParameter> Pars = new List<SQLiteParameter>();

            Sql.Append(" INSERT INTO " + JW_SeniorGolden.TableName + " (");
            Sql.Append(" UUID,");
            Sql.Append(" SCode,");
            Sql.Append(" AscBeiID,");
            Sql.Append(" PicPath,");
            Sql.Append(" Remark,");
            Sql.Append(" PlanUUID,");
            Sql.Append(" PlanID,");
            Sql.Append(" GroupUUID,");
            Sql.Append(" GroupID,");
            Sql.Append(" ViewTop,");
            Sql.Append(" IsLock,");
            Sql.Append(" MUserID,");
            Sql.Append(" MDateTime,");
            Sql.Append(" OnlineStatus,");
            Sql.Append(" ClientVersion,");
            Sql.Append(" ServerVersion) ");
            Sql.Append(" SELECT ");
            // ROW_NUMBER starts at 1, so 1 is subtracted and the copy gets @UUID. For example, passing
            // 500 stores 500. If several rows shared the source UUID, they would get 500, 501 and
            // so on, in UUID order.
            Sql.Append(" @UUID + ROW_NUMBER() OVER (ORDER BY " + JW_SeniorGolden.TableName + ".UUID) - 1 AS UUID,");
            // SCode, AscBeiID, PicPath and Remark come from the source row unchanged, so the copy
            // shows the same content as the original.
            Sql.Append(" SCode,");
            Sql.Append(" AscBeiID,");
            Sql.Append(" PicPath,");
            Sql.Append(" Remark,");
            // The copy takes the target plan and group identifiers from the arguments, in place of
            // the source's, which moves it under the new parent.
            Sql.Append(" @PlanUUID AS PlanUUID,");
            Sql.Append(" @PlanID AS PlanID,");
            Sql.Append(" @GroupUUID AS GroupUUID,");
            Sql.Append(" @GroupID AS GroupID,");
            Sql.Append(" ViewTop,");
            Sql.Append(" IsLock,");
            Sql.Append(" MUserID,");
            // The table name qualifies the column, so the copy keeps the source row's modification
            // time.
            Sql.Append(JW_SeniorGolden.TableName + ".MDateTime,");
            Sql.Append(" @OnlineStatus AS OnlineStatus,");
            Sql.Append(" @ClientVersion AS ClientVersion,");
            Sql.Append(" @ServerVersion AS ServerVersion");
            // If no row has the source UUID, the SELECT is empty and the command inserts zero rows
            // without raising an error.
            Sql.Append(" FROM " + JW_SeniorGolden.TableName + " WHERE " + JW_SeniorGolden.TableName + ".UUID = @SUUID ");

            Pars.Add(new SQLiteParameter { ParameterName = "UUID", Value = aUUID });
            Pars.Add(new SQLiteParameter { ParameterName = "ID", Value = 0L });
            Pars.Add(new SQLiteParameter { ParameterName = "SUUID", Value = aSUUID });
            Pars.Add(new SQLiteParameter { ParameterName = "PlanUUID", Value = aPlanUUID });
            Pars.Add(new SQLiteParameter { ParameterName = "PlanID", Value = aPlanID });
            Pars.Add(new SQLiteParameter { ParameterName = "GroupUUID", Value = aGroupUUID });
            Pars.Add(new SQLiteParameter { ParameterName = "GroupID", Value = aGroupID });
            Pars.Add(new SQLiteParameter { ParameterName = "DeleteStatus", Value = 0 });
            Pars.Add(new SQLiteParameter { ParameterName = "LockStatus", Value = 0 });
            // The copy is marked as a new online addition, and both versions restart at 1, as for
            // a freshly created record rather than an edited one.
            Pars.Add(new SQLiteParameter { ParameterName = "OnlineStatus", Value = EOnlineStatus.OnlineAdd });
            Pars.Add(new SQLiteParameter { ParameterName = "ClientVersion", Value = 1 });
            Pars.Add(new SQLiteParameter { ParameterName = "ServerVersion", Value = 1 });
            Pars.Add(new SQLiteParameter { ParameterName = "MDateTime", Value = MyTools.CurrentDateTime() });

            // The command is returned unexecuted and bound to the caller's connection. Running it
            // and disposing of it are left to the caller.
            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = Sql.ToString();
            cmd.Parameters.AddRange(Pars.ToArray());

            return cmd;
        }
        #endregion
    }
}

/*
 * Builds, but does not run, one SQLite command that first inserts a row marked deleted into the
 * senior detail table and then deletes every row whose SUUID equals aSUUID. The inserted row takes
 * the UUID, plan and group values passed in, with SUUID 0, version 1, IsDelete 1 and the current
 * time. The caller executes the returned command on the connection it passed, and both statements
 * then run in order in that one execution.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;

using Pro.Common;

using Editor.Domain.EditorDB;
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// D专家明细  数据访问类
    /// </summary>
    public partial class DSeniorDetail : DBasic, ISeniorDetail, IBasic
    {
        #region 删除专家明细

        /// <summary>
        /// 获得删除专家明细,后续操作为Add的命令
        /// </summary>
        /// <param name="aSUUID">专家用户UUID[锁定]</param>
        /// <param name="aConn"></param>
        /// <param name="aUUID">UUID</param>
        /// <returns></returns>
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            // Both statements go into one command text, so they execute together in the order
            // appended.
            StringBuilder sbCmdText = new StringBuilder();
            List<SQLiteParameter> lstSQLp = new List<SQLiteParameter>();

            sbCmdText.Append(" INSERT INTO " + JW_SeniorDetail.TableName + "(");
            sbCmdText.Append("UUID,");                  //索引UUID[组成]
            sbCmdText.Append("SUUID,");                 //专家用户UUID[组成]
            sbCmdText.Append("PlanUUID,");              //计划项目UUID[组成]
            sbCmdText.Append("PlanID,");                //计划项目ID(不维护,便于查询)
            sbCmdText.Append("GroupUUID,");             //专题UUID[组成]
            sbCmdText.Append("GroupID,");               //专题ID(不维护,便于查询)
            sbCmdText.Append("VersionNumber,");         //版本号-自动维护[组成]
            sbCmdText.Append("IsDelete,");              //记录删除标识  0 正常 1 已删除[组成]
            sbCmdText.Append("ModifyTime ");           //修改时间 
            sbCmdText.Append(") ");
            sbCmdText.Append(" VALUES ");
            sbCmdText.Append("(");
            sbCmdText.Append("@UUID,");
            sbCmdText.Append("@SUUID,");
            sbCmdText.Append("@PlanUUID,");
            sbCmdText.Append("@PlanID,");
            sbCmdText.Append("@GroupUUID,");
            sbCmdText.Append("@GroupID,");
            sbCmdText.Append("@VersionNumber,");
            sbCmdText.Append("@IsDelete,");
            sbCmdText.Append("@ModifyTime ");
            sbCmdText.Append(");");
            // aSUUID is a long concatenated into the text rather than bound, so it renders as
            // plain digits with an optional minus sign. The DELETE runs after the INSERT in the
            // same command.
            sbCmdText.Append(" DELETE FROM " + JW_SeniorDetail.TableName + " WHERE " + JW_SeniorDetail.TableName + ".SUUID=" + aSUUID);
            sbCmdText.Append(";");

            lstSQLp.Add(new SQLiteParameter { ParameterName = "UUID", Value = aUUID });                                   //索引UUID[组成]                
            // SUUID is fixed at 0 instead of aSUUID, so the new row does not match the DELETE. If
            // aSUUID is 0, though, the second statement removes the row just inserted.
            lstSQLp.Add(new SQLiteParameter { ParameterName = "SUUID", Value = 0L });                                   //专家用户UUID[组成]                
            lstSQLp.Add(new SQLiteParameter { ParameterName = "PlanUUID", Value = aPlanUUID });                          //计划项目UUID[组成]                
            lstSQLp.Add(new SQLiteParameter { ParameterName = "PlanID", Value = aPlanID });                                //计划项目ID(不维护,便于查询)                
            lstSQLp.Add(new SQLiteParameter { ParameterName = "GroupUUID", Value = aGroupUUID });                          //专题UUID[组成]                
            lstSQLp.Add(new SQLiteParameter { ParameterName = "GroupID", Value = aGroupID });                              //专题ID(不维护,便于查询) 
            // The new row starts at version 1, whatever versions the deleted rows had.
            lstSQLp.Add(new SQLiteParameter { ParameterName = "VersionNumber", Value = 1 });                             //版本号-自动维护[组成]
            lstSQLp.Add(new SQLiteParameter { ParameterName = "IsDelete", Value = 1 });                                   //记录删除标识  0 正常 1 已删除[组成]
            // The time is taken when the command is built, not when it is executed.
            lstSQLp.Add(new SQLiteParameter { ParameterName = "ModifyTime", Value = MyTools.CurrentDateTime() });          //修改时间        

            // The connection is only assigned here. It is not opened and no transaction is set, so
            // the caller must open it, and a transaction is needed for the two statements to
            // succeed or fail together.
            DbCommand dbCommand = new SQLiteCommand();
            dbCommand.Connection = aConn;
            dbCommand.CommandText = sbCmdText.ToString();
            dbCommand.Parameters.AddRange(lstSQLp.ToArray());

            return dbCommand;
        }

        #endregion
    }
}

/*
 * Builds, without running it, a SQLite INSERT ... SELECT command that copies one existing senior
 * banner row, found by its UUID, into a new row of the same table. The new row gets a fresh key
 * and the caller's plan and group values. Status, SysState and Created are reset to fixed values
 * and the current time, and every other column is copied from the source row. The caller supplies
 * the connection and must execute the returned command itself; this method neither opens the
 * connection nor runs the statement.
 */
using Editor.Domain;
using Editor.Domain.EditorDB;
using Editor.Domain.CommEnum;
using Editor.DalInterface.EditorDB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;
using Pro.Common;
using Editor.DalInterface;
using System.Data.Common;
using Editor.DalSQLite.Basic;
namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBanner : DBasic, ISeniorBanner
    {
        #region 扩展方法

        /// <summary>
        /// 获取 复制 Command
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            // The SQL text and its parameters are collected separately and joined into the command
            // only at the end.
            StringBuilder strSql = new StringBuilder();
            List<SQLiteParameter> lstPara = new List<SQLiteParameter>();
            // The target column list must line up one-for-one, by position, with the select list
            // built below. Adding, removing or reordering a column in one list without the other
            // shifts every later value into the wrong column.
            strSql.Append("insert into " + JW_SeniorBanner.TableName + " (");
            // The first target column receives @UUID, the new row's key, so its value is never
            // copied from the source row.
            strSql.Append(JW_SeniorBanner.SUUID + ",");
            // nameof appends the property's own identifier as the column name, whereas most other
            // entries append the member's value.
            strSql.Append(nameof(JW_SeniorBanner.PlanUUID) + ",");
            strSql.Append(nameof(JW_SeniorBanner.PlanID) + ",");
            strSql.Append(nameof(JW_SeniorBanner.GroupUUID) + ",");
            strSql.Append(nameof(JW_SeniorBanner.GroupID) + ",");
            // From here to MaskBit each column is copied unchanged from the source row, because
            // the same name appears at the matching position in the select list.
            strSql.Append(JW_SeniorBanner.DefaultValue + ",");
            strSql.Append(JW_SeniorBanner.DictionaryEntry + ",");
            strSql.Append(JW_SeniorBanner.Alias + ",");
            strSql.Append(JW_SeniorBanner.DataSource + ",");
            strSql.Append(JW_SeniorBanner.Dimension + ",");
            strSql.Append(JW_SeniorBanner.Width + ",");
            strSql.Append(JW_SeniorBanner.Height + ",");
            strSql.Append(JW_SeniorBanner.FileUUID + ",");
            strSql.Append(JW_SeniorBanner.InitFileName + ",");
            strSql.Append(JW_SeniorBanner.InitFilePath + ",");
            strSql.Append(JW_SeniorBanner.InitFileExt + ",");
            strSql.Append(JW_SeniorBanner.InitFileSize + ",");
            strSql.Append(JW_SeniorBanner.FileName + ",");
            strSql.Append(JW_SeniorBanner.FilePath + ",");
            strSql.Append(JW_SeniorBanner.FileExt + ",");
            strSql.Append(JW_SeniorBanner.FileSize + ",");
            strSql.Append(JW_SeniorBanner.Scale + ",");
            strSql.Append(JW_SeniorBanner.ScaleText + ",");
            strSql.Append(JW_SeniorBanner.StartX + ",");
            strSql.Append(JW_SeniorBanner.StartY + ",");
            strSql.Append(JW_SeniorBanner.EndX + ",");
            strSql.Append(JW_SeniorBanner.EndY + ",");
            strSql.Append(JW_SeniorBanner.TextEntry + ",");
            strSql.Append(nameof(JW_SeniorBanner.Title) + ",");
            strSql.Append(JW_SeniorBanner.SubTitle + ",");
            strSql.Append(JW_SeniorBanner.Expatiation + ",");
            strSql.Append(JW_SeniorBanner.AttachUUID + ",");
            strSql.Append(JW_SeniorBanner.AttachInitFileName + ",");
            strSql.Append(JW_SeniorBanner.AttachInitFilePath + ",");
            strSql.Append(JW_SeniorBanner.AttachInitFileExt + ",");
            strSql.Append(JW_SeniorBanner.AttachInitFileSize + ",");
            strSql.Append(JW_SeniorBanner.AttachFileName + ",");
            strSql.Append(JW_SeniorBanner.AttachFilePath + ",");
            strSql.Append(JW_SeniorBanner.AttachFileExt + ",");
            strSql.Append(JW_SeniorBanner.AttachFileSize + ",");
            strSql.Append(JW_SeniorBanner.CheckSum + ",");
            strSql.Append(JW_SeniorBanner.RefFeffect + ",");
            strSql.Append(JW_SeniorBanner.BoundAssembly + ",");
            strSql.Append(JW_SeniorBanner.ClassName + ",");
            strSql.Append(JW_SeniorBanner.Method + ",");
            strSql.Append(JW_SeniorBanner.Para + ",");
            strSql.Append(JW_SeniorBanner.OpenType + ",");
            strSql.Append(JW_SeniorBanner.OpenParaType + ",");
            strSql.Append(JW_SeniorBanner.OpenData + ",");
            strSql.Append(JW_SeniorBanner.TextStyleKey + ",");
            strSql.Append(JW_SeniorBanner.BorderStyleKey + ",");
            strSql.Append(JW_SeniorBanner.LinkStyleKey + ",");
            strSql.Append(JW_SeniorBanner.Type + ",");
            strSql.Append(JW_SeniorBanner.Mask + ",");
            strSql.Append(JW_SeniorBanner.MaskBit + ",");
            // After the four plan and group columns, Status, SysState and Created are the only
            // columns that are reset rather than copied.
            strSql.Append(JW_SeniorBanner.Status + ",");
            strSql.Append(JW_SeniorBanner.SysState + ",");
            strSql.Append(JW_SeniorBanner.Created + ")");
            // Using SELECT instead of VALUES makes the insert read its data from the source row.
            // If no row has UUID equal to @SUUID, the select yields nothing and the statement
            // inserts zero rows without error.
            strSql.Append(" select ");
            // Example: with aSUUID 10 and aUUID 20, the row whose UUID is 10 is read, and a new
            // row is written with 20 in its first column and the plan and group arguments in the
            // next four.
            strSql.Append("@UUID,");
            strSql.Append("@PlanUUID,");
            strSql.Append("@PlanID,");
            strSql.Append("@GroupUUID,");
            strSql.Append("@GroupID,");
            // Bare column names here are read from the row matched by the where clause, giving the
            // copy the source's values.
            strSql.Append(JW_SeniorBanner.DefaultValue + ",");
            strSql.Append(JW_SeniorBanner.DictionaryEntry + ",");
            strSql.Append(JW_SeniorBanner.Alias + ",");
            strSql.Append(JW_SeniorBanner.DataSource + ",");
            strSql.Append(JW_SeniorBanner.Dimension + ",");
            strSql.Append(JW_SeniorBanner.Width + ",");
            strSql.Append(JW_SeniorBanner.Height + ",");
            strSql.Append(JW_SeniorBanner.FileUUID + ",");
            strSql.Append(JW_SeniorBanner.InitFileName + ",");
            strSql.Append(JW_SeniorBanner.InitFilePath + ",");
            strSql.Append(JW_SeniorBanner.InitFileExt + ",");
            strSql.Append(JW_SeniorBanner.InitFileSize + ",");
            strSql.Append(JW_SeniorBanner.FileName + ",");
            strSql.Append(JW_SeniorBanner.FilePath + ",");
            strSql.Append(JW_SeniorBanner.FileExt + ",");
            strSql.Append(JW_SeniorBanner.FileSize + ",");
            strSql.Append(JW_SeniorBanner.Scale + ",");
            strSql.Append(JW_SeniorBanner.ScaleText + ",");
            strSql.Append(JW_SeniorBanner.StartX + ",");
            strSql.Append(JW_SeniorBanner.StartY + ",");
            strSql.Append(JW_SeniorBanner.EndX + ",");
            strSql.Append(JW_SeniorBanner.EndY + ",");
            strSql.Append(JW_SeniorBanner.TextEntry + ",");
            strSql.Append(nameof(JW_SeniorBanner.Title) + ",");
            strSql.Append(JW_SeniorBanner.SubTitle + ",");
            strSql.Append(JW_SeniorBanner.Expatiation + ",");
            strSql.Append(JW_SeniorBanner.AttachUUID + ",");
            strSql.Append(JW_SeniorBanner.AttachInitFileName + ",");
            strSql.Append(JW_SeniorBanner.AttachInitFilePath + ",");
            strSql.Append(JW_SeniorBanner.AttachInitFileExt + ",");
            strSql.Append(JW_SeniorBanner.AttachInitFileSize + ",");
            strSql.Append(JW_SeniorBanner.AttachFileName + ",");
            strSql.Append(JW_SeniorBanner.AttachFilePath + ",");
            strSql.Append(JW_SeniorBanner.AttachFileExt + ",");
            strSql.Append(JW_SeniorBanner.AttachFileSize + ",");
            strSql.Append(JW_SeniorBanner.CheckSum + ",");
            strSql.Append(JW_SeniorBanner.RefFeffect + ",");
            strSql.Append(JW_SeniorBanner.BoundAssembly + ",");
            strSql.Append(JW_SeniorBanner.ClassName + ",");
            strSql.Append(JW_SeniorBanner.Method + ",");
            strSql.Append(JW_SeniorBanner.Para + ",");
            strSql.Append(JW_SeniorBanner.OpenType + ",");
            strSql.Append(JW_SeniorBanner.OpenParaType + ",");
            strSql.Append(JW_SeniorBanner.OpenData + ",");
            strSql.Append(JW_SeniorBanner.TextStyleKey + ",");
            strSql.Append(JW_SeniorBanner.BorderStyleKey + ",");
            strSql.Append(JW_SeniorBanner.LinkStyleKey + ",");
            strSql.Append(JW_SeniorBanner.Type + ",");
            strSql.Append(JW_SeniorBanner.Mask + ",");
            strSql.Append(JW_SeniorBanner.MaskBit + ",");
            strSql.Append("@Status" + ",");
            strSql.Append("@SysState" + ",");
            // The source row is looked up by its UUID column, qualified with the table name, while
            // the new key goes into the first listed target column.
            strSql.Append("@Created" + " from " + JW_SeniorBanner.TableName + " where " + JW_SeniorBanner.TableName + ".UUID = @SUUID");

            // Parameters are matched by name, so the order of this list does not have to follow
            // the SQL text.
            lstPara.Add(new SQLiteParameter() { ParameterName = "@UUID", Value = aUUID });
            lstPara.Add(new SQLiteParameter() { ParameterName = "@AttachUUID", Value = 0L });
            lstPara.Add(new SQLiteParameter() { ParameterName = "@PlanUUID", Value = aPlanUUID });
            lstPara.Add(new SQLiteParameter() { ParameterName = "@PlanID", Value = aPlanID });
            lstPara.Add(new SQLiteParameter() { ParameterName = "@GroupUUID", Value = aGroupUUID });
            lstPara.Add(new SQLiteParameter() { ParameterName = "@GroupID", Value = aGroupID });
            lstPara.Add(new SQLiteParameter() { ParameterName = "@OpenData", Value = 0 });
            lstPara.Add(new SQLiteParameter() { ParameterName = "@Title", Value = 0 });
            // Every copy starts with the Normal online status and SysState 1, whatever the source
            // row held.
            lstPara.Add(new SQLiteParameter() { ParameterName = "@Status", Value = EOnlineStatus.Normal });
            lstPara.Add(new SQLiteParameter() { ParameterName = "@SysState", Value = 1 });
            lstPara.Add(new SQLiteParameter() { ParameterName = "@MaskBit", Value = 1 });
            // The creation time is taken when the command is built, not when it is executed, so a
            // command kept for later records the earlier time.
            lstPara.Add(new SQLiteParameter() { ParameterName = "@Created", Value = MyTools.CurrentDateTime() });
            lstPara.Add(new SQLiteParameter() { ParameterName = "@SUUID", Value = aSUUID });

            // The command is bound to the caller's connection but not executed. No transaction is
            // set here, so a caller that copies several rows together must attach one itself if it
            // needs one.
            DbCommand tCommand = new SQLiteCommand();
            tCommand.Connection = aConn;
            tCommand.CommandText = strSql.ToString();
            // Parameters are added in one batch after the text is final.
            tCommand.Parameters.AddRange(lstPara.ToArray());
            // The caller owns the returned command and is responsible for executing and disposing
            // it.
            return tCommand;
        }

        #endregion 扩展方法
    }
}

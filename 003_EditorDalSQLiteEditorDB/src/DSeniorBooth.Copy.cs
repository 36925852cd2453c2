/*
 * Builds, without running it, a SQLite INSERT ... SELECT command that copies one SeniorBooth row
 * into a new row under a given plan and group. The source row is picked by aSUUID. Its geometry,
 * BOM and I-prefixed link columns are read straight from that row. The new row's keys, parent
 * links and status are bound as parameters. The caller supplies an open connection, then executes
 * and disposes of the returned command.
 */
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.Data.Common;
using System.Data.SQLite;

using Pro.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBooth : DBasic, ISeniorBooth
    {
        #region 拷贝
        /// <summary>
        /// NoInlining stops the JIT from inlining this method. The method assembles the statement
        /// and its parameters into a SQLiteCommand on aConn and returns it without executing it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            StringBuilder sbSql = null;
            List<SQLiteParameter> lsParameters = null;
            sbSql = new StringBuilder();
            lsParameters = new List<SQLiteParameter>();
            // The target column list below and the SELECT list after it must hold the same 28
            // columns in the same order. Any column added, removed or moved in one list must be
            // mirrored in the other, or values land in the wrong columns.
            sbSql.Append("INSERT INTO ");
            sbSql.Append(JW_SeniorBooth.TableName);
            sbSql.Append(" (");
            sbSql.Append(JW_SeniorBooth.__UUID + ",");
            sbSql.Append(JW_SeniorBooth.__GUID + ",");
            sbSql.Append(JW_SeniorBooth.__PUUID + ",");
            sbSql.Append(JW_SeniorBooth.__PID + ",");
            sbSql.Append(JW_SeniorBooth.__SUUID + ",");
            sbSql.Append(JW_SeniorBooth.__SID + ",");
            sbSql.Append(JW_SeniorBooth.__NAME + ",");
            sbSql.Append(JW_SeniorBooth.__SBTYPE + ",");
            sbSql.Append(JW_SeniorBooth.__SBTIS + ",");
            sbSql.Append(JW_SeniorBooth.__SBTFS + ",");
            sbSql.Append(JW_SeniorBooth.__BOMDATA + ",");
            sbSql.Append(JW_SeniorBooth.__BOMIMGPATH + ",");
            sbSql.Append(JW_SeniorBooth.__POSX + ",");
            sbSql.Append(JW_SeniorBooth.__POSY + ",");
            sbSql.Append(JW_SeniorBooth.__POSZ + ",");
            sbSql.Append(JW_SeniorBooth.__ANGLEX + ",");
            sbSql.Append(JW_SeniorBooth.__ANGLEY + ",");
            sbSql.Append(JW_SeniorBooth.__ANGLEZ + ",");
            sbSql.Append(JW_SeniorBooth.__LENGTH + ",");
            sbSql.Append(JW_SeniorBooth.__WIDTH + ",");
            sbSql.Append(JW_SeniorBooth.__HEIGHT + ",");
            sbSql.Append(JW_SeniorBooth.__ONLINESTATUS + ",");
            sbSql.Append(JW_SeniorBooth.__ORDERDIR + ",");
            sbSql.Append(JW_SeniorBooth.__IGUID + ",");
            sbSql.Append(JW_SeniorBooth.__IUUID + ",");
            sbSql.Append(JW_SeniorBooth.__IPUUID + ",");
            sbSql.Append(JW_SeniorBooth.__IPID + ",");
            sbSql.Append(JW_SeniorBooth.__CREATETIME);

            // Entries with an "@" prefix take bound parameter values. Bare column names take the
            // value from the source row, so the SELECT both copies and overrides fields in one
            // statement.
            sbSql.Append(") SELECT ");
            sbSql.Append("@" + JW_SeniorBooth.__UUID + ",");
            sbSql.Append("@" + JW_SeniorBooth.__GUID + ",");
            sbSql.Append("@" + JW_SeniorBooth.__PUUID + ",");
            sbSql.Append("@" + JW_SeniorBooth.__PID + ",");
            sbSql.Append("@" + JW_SeniorBooth.__SUUID + ",");
            sbSql.Append("@" + JW_SeniorBooth.__SID + ",");
            sbSql.Append("@" + JW_SeniorBooth.__NAME + ",");
            sbSql.Append("@" + JW_SeniorBooth.__SBTYPE + ",");
            // SBTIS through HEIGHT are copied unchanged from the source row. So the copy keeps the
            // original's shape data, BOM data, position, angles and size.
            sbSql.Append(JW_SeniorBooth.__SBTIS + ",");
            sbSql.Append(JW_SeniorBooth.__SBTFS + ",");
            sbSql.Append(JW_SeniorBooth.__BOMDATA + ",");
            sbSql.Append(JW_SeniorBooth.__BOMIMGPATH + ",");
            sbSql.Append(JW_SeniorBooth.__POSX + ",");
            sbSql.Append(JW_SeniorBooth.__POSY + ",");
            sbSql.Append(JW_SeniorBooth.__POSZ + ",");
            sbSql.Append(JW_SeniorBooth.__ANGLEX + ",");
            sbSql.Append(JW_SeniorBooth.__ANGLEY + ",");
            sbSql.Append(JW_SeniorBooth.__ANGLEZ + ",");
            sbSql.Append(JW_SeniorBooth.__LENGTH + ",");
            sbSql.Append(JW_SeniorBooth.__WIDTH + ",");
            sbSql.Append(JW_SeniorBooth.__HEIGHT + ",");
            sbSql.Append("@" + JW_SeniorBooth.__ONLINESTATUS + ",");
            sbSql.Append("@" + JW_SeniorBooth.__ORDERDIR + ",");
            // IGUID, IUUID and IPUUID are copied from the source, while IPID is overridden with
            // the parameter value 1.
            sbSql.Append(JW_SeniorBooth.__IGUID + ",");
            sbSql.Append(JW_SeniorBooth.__IUUID + ",");
            sbSql.Append(JW_SeniorBooth.__IPUUID + ",");
            sbSql.Append("@" + JW_SeniorBooth.__IPID + ",");
            sbSql.Append("@" + JW_SeniorBooth.__CREATETIME);
            // aSUUID is a long, so it is written into the text as a plain number rather than a
            // parameter. If no row has that UUID, the SELECT yields nothing and the INSERT adds no
            // row.
            sbSql.Append(" FROM " + JW_SeniorBooth.TableName + " WHERE " + JW_SeniorBooth.TableName + "." + JW_SeniorBooth.__UUID + " = " + aSUUID);
            sbSql.Append(";");

            // Each parameter name here matches an "@" name in the SELECT. A name bound here but
            // never used in the SQL, or the reverse, would break the binding.
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__UUID, Value = aUUID });
            // The copy gets GUID 0, NAME 0 and SBTYPE 0 instead of the source's values.
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__GUID, Value = 0L });
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__PUUID, Value = aPlanUUID });
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__PID, Value = aPlanID });
            // The SUUID column receives the target group's UUID (aGroupUUID). This is separate
            // from aSUUID, which only selects the source row.
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__SUUID, Value = aGroupUUID });
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__SID, Value = aGroupID });
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__NAME, Value = 0 });
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__SBTYPE, Value = 0 });
            // Every copy is marked OnlineAdd, with ORDERDIR 1 and IPID 1.
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__ONLINESTATUS, Value = EOnlineStatus.OnlineAdd});
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__ORDERDIR, Value = 1 });
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__IPID, Value = 1 });
            lsParameters.Add(new SQLiteParameter() { ParameterName = JW_SeniorBooth.__CREATETIME, Value = MyTools.CurrentDateTime() });

            // No transaction is set on the command, so the caller controls any transaction it must
            // join.
            DbCommand command = new SQLiteCommand();
            command.Connection = aConn;
            command.CommandText = sbSql.ToString();
            command.Parameters.AddRange(lsParameters.ToArray());
            return command;
        }
        #endregion
    }
}

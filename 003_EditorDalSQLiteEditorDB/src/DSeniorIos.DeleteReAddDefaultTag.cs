/*
 * Builds SQLite commands for the JW_SeniorIos table without running them: one inserts a new row
 * tied to a plan and group when a source row exists, the other resets check type and label digits
 * for a set of IndexIDs. Each method writes SQL into a StringBuilder, collects named
 * SQLiteParameter values, and attaches both to a new SQLiteCommand on the caller's connection.
 * Opening, running and disposing the returned command are left to the caller.
 */
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorIos : Basic.DBasic, ISeniorIos
    {
        /// <summary>
        /// 根据计划重建设备U单元命令
        /// </summary>
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
        {
            StringBuilder sb = new StringBuilder();
            List<SQLiteParameter> _paramters = new List<SQLiteParameter>();

            // INSERT ... SELECT adds one row for each existing row whose UUID equals aSUUID, so if
            // no such row exists nothing is inserted; every inserted value comes from a parameter,
            // not from TB1's columns.
            sb.Append("INSERT INTO " + JW_SeniorIos.TableName);
            sb.Append(" ( UUID ");
            sb.Append(" , ID ");
            sb.Append(" , PlanUUID ");
            sb.Append(" , PlanID ");
            sb.Append(" , GroupUUID ");
            sb.Append(" , GroupID ");
            sb.Append(" , IndexID ");
            sb.Append(" , CreateTime ");
            sb.Append(" ) ");
            sb.Append(" SELECT ");
            sb.Append(" @UUID ");
            sb.Append("  , ");
            sb.Append(" @ID ");
            sb.Append("  , ");
            sb.Append(" @PlanUUID ");
            sb.Append(" , @PlanID ");
            sb.Append(" , @GroupUUID ");
            sb.Append(" , @GroupID ");
            sb.Append(" , @IndexID ");
            sb.Append(" , @CreateTime ");
            sb.Append(" FROM ");
            // aSUUID is a long, so its decimal text goes straight into the SQL; for example, 42
            // gives UUID = 42.
            sb.Append("(SELECT * FROM " + JW_SeniorIos.TableName + " WHERE " + JW_SeniorIos.TableName + ".UUID = " + aSUUID.ToString());
            sb.Append(") TB1 ");

            _paramters.Add(new SQLiteParameter() { ParameterName = "@UUID", Value = aUUID });
            // ID is always inserted as 0 and IndexID as 1, whatever the source row holds.
            _paramters.Add(new SQLiteParameter() { ParameterName = "@ID", Value = 0L });
            _paramters.Add(new SQLiteParameter() { ParameterName = "@PlanUUID", Value = aPlanUUID });
            _paramters.Add(new SQLiteParameter() { ParameterName = "@PlanID", Value = aPlanID });
            _paramters.Add(new SQLiteParameter() { ParameterName = "@GroupUUID", Value = aGroupUUID });
            _paramters.Add(new SQLiteParameter() { ParameterName = "@GroupID", Value = aGroupID });
            //CheckType
            _paramters.Add(new SQLiteParameter() { ParameterName = "@IndexID", Value = 1 });
            //SubUnitIndex
            _paramters.Add(new SQLiteParameter() { ParameterName = "@SubUnitIndex", Value = 1 });
            // CreateTime is read once, when the command is built, so a command run later still
            // carries the build time.
            _paramters.Add(new SQLiteParameter() { ParameterName = "@CreateTime", Value = Pro.Common.MyTools.CurrentDateTime() });


            // The command is only bound to aConn here; it is not opened or executed.
            DbCommand _temp = new SQLiteCommand();
            _temp.Connection = aConn;
            _temp.CommandText = sb.ToString();
            _temp.Parameters.AddRange(_paramters.ToArray());

            return _temp;
        }

        /// <summary>
        /// 获取默认标签命令
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs)
        {
            StringBuilder sb = new StringBuilder();
            List<SQLiteParameter> _paramters = new List<SQLiteParameter>();

            // CheckType is written as the integer value of the Nornal enum member, placed into the
            // SQL text. Replace turns every '0' character in PartCountLabel into '1', so "1010"
            // becomes "1111".
            sb.Append("UPDATE " + JW_SeniorIos.TableName + " SET CheckType = " + (int)JW_SeniorIos.CheckTypes.Nornal);
            //包含：PartCountLabel = TB1.LabelCount
            sb.Append(" , PartCountLabel = Replace(PartCountLabel ,'0','1')");
            //IndexLabel
            sb.Append(" WHERE ");
            // The subquery returns only listed IndexIDs that already exist in the table, so every
            // row whose IndexID is in aIndexs is updated. Its ORDER BY does not change which rows
            // match.
            sb.Append(" IndexID in ");
            sb.Append("(");
            sb.Append("SELECT TB1.IndexID FROM (");
            sb.Append(" SELECT SIOS.IndexID ");
            sb.Append(" FROM " + JW_SeniorIos.TableName + " SIOS");
            sb.Append(" WHERE SIOS.IndexID in ");
            sb.Append("(" + string.Join(",", aIndexs.Select((_, i) => "@Indexs" + i)) + ")");
            sb.Append(" ORDER BY SIOS.IndexID ");

            sb.Append(") TB1)");


            // Each id is bound as its own parameter, so [3, 5, 7] becomes @Indexs0, @Indexs1, @Indexs2. An
            // empty list gives an empty IN list.
            for (int i = 0; i < aIndexs.Count; i++)
                _paramters.Add(new SQLiteParameter() { ParameterName = "@Indexs" + i, Value = aIndexs[i] });

            // As with the insert command, the caller's connection is attached but the update is
            // not run here.
            DbCommand _temp = new SQLiteCommand();
            _temp.Connection = aConn;
            _temp.CommandText = sb.ToString();
            _temp.Parameters.AddRange(_paramters.ToArray());

            return _temp;
        }
    }
}

/*
 * Builds SQLite commands over the JW_Group table without running them. One command replaces a
 * single entry by deleting it and inserting a fresh default row under the same UUID. The other two
 * select a plan's BASIC 1 rows together with its BASIC 2 rows that have child rows in the same
 * plan. Each method appends SQL text to a StringBuilder, collects SQLiteParameter objects
 * alongside it, and returns a SQLiteCommand bound to the caller's connection. The tag queries only
 * read rows whose SUUID is 0.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorDB;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DGroup: DBasic, Editor.DalInterface.EditorDB.IGroup
    {
        /// <summary>
        /// Returns one command holding three statements, run in order: delete the row for aSUUID
        /// and aUUID, insert a new row under the same UUID, then select that UUID's row for aSUUID.
        /// aSUUID is written into the text as a number, while the other values travel as
        /// parameters.
        /// </summary>
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aUUID)
        {
            StringBuilder sb = new StringBuilder();
            List<SQLiteParameter> Ps = new List<SQLiteParameter>();

            // The delete comes before the insert in the same command text, so the old entry is
            // removed before its replacement is written.
            sb.Append(@"DELETE FROM " + JW_Group.TableName + @" WHERE [SUUID] = ");
            sb.Append(aSUUID);
            sb.Append(@" AND [UUID] = @UUID; ");

            sb.Append(@"INSERT INTO ");
            sb.Append(@"[" + JW_Group.TableName + @"] (UUID,INDEX_,PLANUUID,PLANID,PARENTID,BASIC,USERDEFINETAG,PARKORSCRAP,MATERIALPARKORSCRAP,DATETIME)");
            sb.Append(@" VALUES (");
            sb.Append(@"@UUID,"); Ps.Add(new SQLiteParameter { ParameterName = "@UUID", Value = aUUID });
            // The new row gets fixed values: INDEX_ 0, PARENTID 1 and BASIC 1. BASIC 1 is the
            // value the tag queries below return without any child check.
            sb.Append("@INDEX,"); Ps.Add(new SQLiteParameter { ParameterName = "@INDEX", Value = 0L });
            sb.Append("@PLANUUID,"); Ps.Add(new SQLiteParameter { ParameterName = "@PLANUUID", Value = aPlanUUID });
            sb.Append("@PLANID,"); Ps.Add(new SQLiteParameter { ParameterName = "@PLANID", Value = aPlanID });
            sb.Append(@"@PARENTID,"); Ps.Add(new SQLiteParameter { ParameterName = "@PARENTID", Value = 1 });
            sb.Append(@"@BASIC,"); Ps.Add(new SQLiteParameter { ParameterName = "@BASIC", Value = 1 });
            // The method is given no tag or park/scrap values, so the re-added entry has none.
            sb.Append(@"@USERDEFINETAG,"); Ps.Add(new SQLiteParameter { ParameterName = "@USERDEFINETAG", Value = System.DBNull.Value });
            sb.Append(@"@PARKORSCRAP,"); Ps.Add(new SQLiteParameter { ParameterName = "@PARKORSCRAP", Value = System.DBNull.Value });
            sb.Append(@"@MATERIALPARKORSCRAP,"); Ps.Add(new SQLiteParameter { ParameterName = "@MATERIALPARKORSCRAP", Value = System.DBNull.Value });
            // @DATETIME appears here and in the SELECT, but its parameter is only added after the
            // SELECT text. Named parameters are matched by name, so the late Add still binds both
            // uses.
            sb.Append(@"@DATETIME); ");

            sb.Append(@"SELECT ");
            sb.Append(@"UUID,");
            sb.Append(@"INDEX_,");
            sb.Append(@"PLANUUID,");
            sb.Append(@"PLANID,");
            sb.Append(@"PARENTID,");
            sb.Append(@"BASIC,");
            sb.Append(@"USERDEFINETAG,");
            sb.Append(@"PARKORSCRAP,");
            sb.Append(@"MATERIALPARKORSCRAP,");
            // The last column reads the @DATETIME parameter rather than the stored DATETIME
            // column, so it returns the same time value the INSERT was given.
            sb.Append(@"@DATETIME");
            sb.Append(@" FROM [" + JW_Group.TableName + @"] WHERE [SUUID] = ");
            sb.Append(aSUUID);
            sb.Append(@" AND [UUID] = @UUID");
            // CurrentDateTime is read when the command is built, not when it runs, and that single
            // value serves both the INSERT and the SELECT.
            Ps.Add(new SQLiteParameter { ParameterName = "@DATETIME", Value = Pro.Common.MyTools.CurrentDateTime() });

            // The command is returned unexecuted with the caller's connection attached; opening
            // that connection and running the command stay with the caller.
            DbCommand ret = new SQLiteCommand();
            ret.Connection = aConn;
            ret.CommandText = sb.ToString();
            ret.Parameters.AddRange(Ps.ToArray());

            return ret;
        }
        /// <summary>
        /// For every plan id in aIndexs, selects the SUUID 0 rows with BASIC 1, plus the SUUID 0
        /// rows with BASIC 2 that have at least one SUUID 0 child, meaning a row whose PARENTID is
        /// their UUID and whose PLANID equals theirs. The ids are joined with commas straight into
        /// the text, e.g. {5, 7} gives IN (5,7) in each IN list.
        /// </summary>
        public DbCommand GetDefaultTagCommand(DbConnection aConn, List<long> aIndexs)
        {
            StringBuilder sb = new StringBuilder();
            List<SQLiteParameter> Ps = new List<SQLiteParameter>();

            // The outer select qualifies only UUID with the table name, because the joined T0 also
            // exposes UUID and SUUID; the other columns exist only in the table.
            sb.Append(@"SELECT " + JW_Group.TableName + @".[UUID],[INDEX_],[PLANUUID],[PLANID],[PARENTID],[BASIC],[USERDEFINETAG],[PARKORSCRAP],[MATERIALPARKORSCRAP],[DATETIME] FROM " + JW_Group.TableName);
            sb.Append(@" INNER JOIN (");
            sb.Append(@" SELECT [" + JW_Group.TableName + @"].[UUID],[" + JW_Group.TableName + @"].[SUUID] FROM [" + JW_Group.TableName + @"]");
            sb.Append(@" INNER JOIN (");
            // T counts SUUID 0 rows per PARENTID and PLANID, restricted to parents that are BASIC
            // 2 rows of the requested plans.
            sb.Append(@" select ");
            sb.Append(@" [PARENTID], ");
            sb.Append(@" [PLANID], ");
            sb.Append(@" count(1) as cnt "); 
            sb.Append(@" from [" + JW_Group.TableName + @"] where ");
            sb.Append(@" [SUUID]=0 and ");
            sb.Append(@" [PARENTID] in (");
            sb.Append(@" SELECT [UUID] FROM [" + JW_Group.TableName + @"] WHERE [SUUID] = ");
            sb.Append(0);
            sb.Append(@" AND [BASIC] = 2 and [PLANID] IN (");
            sb.Append(string.Join(",", aIndexs));
            // Joining T on both PARENTID and PLANID keeps a parent only when its children carry
            // the parent's own PLANID. For example, parent UUID 10 in plan 5 with two children in
            // plan 5 gives a T row (10, 5, 2) and is kept, while children only in plan 7 would not
            // match it.
            sb.Append(@") ) group by [PARENTID], [PLANID]) AS [T] ON [T].[PARENTID] = [" + JW_Group.TableName + @"].[UUID] AND [T].[PLANID] = [" + JW_Group.TableName + @"].[PLANID]");
            sb.Append(@" WHERE [" + JW_Group.TableName + @"].[SUUID] = ");
            sb.Append(0);
            sb.Append(@" AND [" + JW_Group.TableName + @"].[BASIC] = 2 and [" + JW_Group.TableName + @"].[PLANID] IN (");
            sb.Append(string.Join(",", aIndexs));
            sb.Append(@")  AND [T].[CNT] >= 1 ");
            // T0 yields only UUID and SUUID, so it is joined back to the table to fetch the full
            // column list for the chosen parents.
            sb.Append(@") [T0] ON [" + JW_Group.TableName + @"].[UUID] = [T0].[UUID] AND [" + JW_Group.TableName + @"].[SUUID] = [T0].[SUUID]");

            Ps.Add(new SQLiteParameter { ParameterName = "@PLANID", Value = string.Join(",", aIndexs) });
            // UNION ALL keeps duplicates, but the two halves cannot overlap, since one requires
            // BASIC 2 and the other BASIC 1.
            sb.Append(@" UNION ALL");

            // Second half returns every SUUID 0, BASIC 1 row of the listed plans, with no child
            // check.
            sb.Append(@" SELECT [UUID],[INDEX_],[PLANUUID],[PLANID],[PARENTID],[BASIC],[USERDEFINETAG],[PARKORSCRAP],[MATERIALPARKORSCRAP],[DATETIME] FROM " + JW_Group.TableName);
            sb.Append(@" WHERE [SUUID] = ");
            sb.Append(0);
            sb.Append(@" and [BASIC] = ");
            sb.Append(1);
            sb.Append(@" and [PLANID] IN (");
            sb.Append(string.Join(",", aIndexs));
            sb.Append(@")");

            DbCommand ret = new SQLiteCommand();
            ret.Connection = aConn;
            ret.CommandText = sb.ToString();
            ret.Parameters.AddRange(Ps.ToArray());

            return ret;
        }
        public DbCommand GetDefaultTagCommand(DbConnection aConn, long aIndex)
        {
            StringBuilder sb = new StringBuilder();
            List<SQLiteParameter> Ps = new List<SQLiteParameter>();

            sb.Append(@"SELECT ");
            sb.Append(@"[" + JW_Group.TableName + @"].[UUID]");
            sb.Append(@",[INDEX_]");
            sb.Append(@",[PLANUUID]");
            sb.Append(@",[PLANID]");
            sb.Append(@",[PARENTID]");
            sb.Append(@",[BASIC]");
            sb.Append(@",[USERDEFINETAG]");
            sb.Append(@",[PARKORSCRAP]");
            sb.Append(@",[MATERIALPARKORSCRAP]");
            sb.Append(@",[DATETIME] ");

            sb.Append(@"FROM ");
            sb.Append(@"[" + JW_Group.TableName + @"] ");

            sb.Append(@"INNER JOIN ");
            sb.Append(@"    (");
            sb.Append(@"     SELECT [" + JW_Group.TableName + @"].[UUID] "); 
            sb.Append(@", [" + JW_Group.TableName + @"].[SUUID] "); 
            sb.Append(@"  FROM ");
            sb.Append(@"[" + JW_Group.TableName+ @"] ");
            sb.Append(@"INNER JOIN ");
            sb.Append(@"        (");
            sb.Append(@"        SELECT ");
            sb.Append(@"        [PARENTID] ");
            sb.Append(@"        , [PLANID] ");
            sb.Append(@"        , COUNT(1) AS cnt ");
            sb.Append(@"    FROM ");
            sb.Append(@"[" + JW_Group.TableName + @"] ");
            sb.Append(@"         WHERE ");
            sb.Append(@"            [SUUID] = ");
            sb.Append(0);
            sb.Append(@"            AND [PARENTID] IN (");
            sb.Append(@"                SELECT [UUID] ");
            sb.Append(@"FROM ");
            sb.Append(@"[" + JW_Group.TableName + @"] ");
            sb.Append(@"                WHERE ");
            sb.Append(@"                [SUUID] = ");
            sb.Append(0); 
            sb.Append(@"                    AND [BASIC] = 2");
            sb.Append(@"                    AND [PLANID] = @planid ");
            // The @planid parameter is added once yet referenced three times: in the parent
            // subquery, in the T0 filter and in the BASIC 1 select. SQLite binds every occurrence
            // of a named parameter to the same value.
            Ps.Add(new SQLiteParameter { ParameterName = "@planid", Value = aIndex });
            sb.Append(@"                    "); 
            sb.Append(@"                    )");
            sb.Append(@"        GROUP BY ");
            sb.Append(@"            [PARENTID] ");
            sb.Append(@"            , [PLANID]");
            sb.Append(@"        ) AS [T] ");
            sb.Append(@"    ON ");
            sb.Append(@"        [T].[PARENTID] = [" + JW_Group.TableName + @"].[UUID] ");
            sb.Append(@"        AND [T].[PLANID] = [" + JW_Group.TableName + @"].[PLANID] ");
            sb.Append(@"WHERE ");
            sb.Append(@"            [" + JW_Group.TableName + @"].[SUUID] = ");
            sb.Append(0);
            sb.Append(@"            AND [" + JW_Group.TableName + @"].[BASIC] = 2 ");
            sb.Append(@"            AND [" + JW_Group.TableName + @"].[PLANID] = @planid ");
            // T0 closes here; each row it holds is a BASIC 2 parent in plan @planid with at least
            // one counted child in that same plan.
            sb.Append(@"             AND [T].[cnt] >= 1) [T0] ");
            sb.Append(@"        ON [" + JW_Group.TableName + @"].[UUID] = [T0].[UUID] ");
            sb.Append(@"        AND [" + JW_Group.TableName + @"].[SUUID]  = [T0].[SUUID]   ");
            sb.Append(@"      ");
            sb.Append(@"UNION ALL ");
            sb.Append(@"");

            sb.Append(@"SELECT ");
            sb.Append(@"[UUID]");
            sb.Append(@",[INDEX_]");
            sb.Append(@",[PLANUUID]");
            sb.Append(@",[PLANID]");
            sb.Append(@",[PARENTID]");
            sb.Append(@",[BASIC]");
            sb.Append(@",[USERDEFINETAG]");
            sb.Append(@",[PARKORSCRAP]");
            sb.Append(@",[MATERIALPARKORSCRAP]");
            sb.Append(@",[DATETIME] ");
            sb.Append(@"FROM ");
            sb.Append(@"" + JW_Group.TableName + @" ");
         
            sb.Append(@"WHERE ");
            sb.Append(@" [SUUID] = ");
            sb.Append(0);
            sb.Append(@" AND [BASIC] = ");
            sb.Append(1);
            // This filter reuses @planid, so both halves of the union always cover the same single
            // plan.
            sb.Append(@" AND [PLANID] = @planid ");

            DbCommand ret = new SQLiteCommand();
            ret.Connection = aConn;
            ret.CommandText = sb.ToString();
            ret.Parameters.AddRange(Ps.ToArray());

            return ret;
        }
    }
}

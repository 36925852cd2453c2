/*
 * Builds SQLite select commands for the link table without running them. Each link row is joined
 * to its plan row (PX, PY) and its group row (NAME, CODE) through LEFT JOINs, so links with no
 * match still appear. GetSelectFullCommand adds a grouped subquery over the link report table,
 * limited to a PLAN_DT range. Both methods write the SELECT list, FROM and joins first. They then
 * pass the builder to SqlWhereHelper for WHERE, GROUP BY and ORDER BY, and one parameter list
 * collected along the way becomes the command's parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Pro.Common;
namespace Editor.DalSQLite.EditorDB
{
	/// <summary>
	/// 数据操作类：<see cref="SeniorImgLink"/> 即时图形连杆表
	/// </summary>
	public partial class DSeniorImgLink : DBasic, ISeniorImgLink
	{
        /// <summary>
        /// Sets the inherited EyDq06Jbd to the link table's name, so every instance carries it from
        /// creation.
        /// </summary>
        public DSeniorImgLink()
        {
            EyDq06Jbd = JW_SeniorImgLink.TableName;
        }

        /// <summary>
        /// 联合查询合并命令
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aWhere">查询条件</param>
        /// <param name="aSorts">多个字段的排序,一个字段可以使用两次以上</param>
        /// <param name="aGroups">多个字段的分组</param>
        /// <param name="aColumns">传递空,得到表中的所有字段</param>
        /// <returns></returns>
        public DbCommand GetSelectUnionCommand(DbConnection aConn,List<SqlWhere> aWhere
            ,List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
                    
            StringBuilder s = new StringBuilder();
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            
            // 轨迹当前计划,需要加入规划坐标
            s.Append("SELECT ");
            // A null or empty column list selects every link column through table.*. Both branches
            // end their text with a comma, because the plan and group columns are always appended
            // after the caller's list.
            if (aColumns == null || aColumns.Length == 0)
            {
                s.Append(" " + JW_SeniorImgLink.TableName + ".*,");
            }
            else
            {
                foreach (SqlColumn c in aColumns)
                {
                    // A column without a table name is appended raw and unbracketed, so expression
                    // or alias text passes through as written. With a table name it is qualified
                    // and bracketed: TableName T and ColumnName ID give " T.[ID],".
                    if (string.IsNullOrEmpty(c.TableName))
                        s.Append(c.ColumnName + ",");
                    else
                        s.Append(" " + c.TableName + ".[" + c.ColumnName + "],");
                }
            }
            // These four joined columns always follow the caller's columns; when a LEFT JOIN finds
            // no matching row they come back as NULL.
            s.Append("    " + JW_Plan.TableName + ".PX ");
            s.Append(",");
            s.Append("    " + JW_Plan.TableName + ".PY ");
            s.Append(",");
            s.Append("    " + JW_Group.TableName + ".NAME ");
            s.Append(",");
            s.Append("    " + JW_Group.TableName + ".CODE ");
            s.Append(" ");
            s.Append(" FROM " + JW_SeniorImgLink.TableName + " ");
            s.Append(" LEFT Join " + JW_Plan.TableName + " ");
            // Links point to a plan through P_UUID and to a group through G_UUID, each matched
            // against that table's UUID.
            s.Append(" ON " + JW_SeniorImgLink.TableName + ".P_UUID" + "=" + JW_Plan.TableName + ".UUID");
            s.Append(" LEFT JOIN " + JW_Group.TableName + " ");
            s.Append(" ON  " + JW_SeniorImgLink.TableName + ".G_UUID" + "=" + JW_Group.TableName + ".UUID");
            
            // WHERE, then GROUP BY, then ORDER BY clauses are appended in that order; ps collects
            // the parameters that ManageWhere produces.
            Basic.SqlWhereHelper.AppendWhere(s, aWhere, ps);
            Basic.SqlWhereHelper.AppendGroup(s, aGroups);
            Basic.SqlWhereHelper.AppendSort(s, aSorts);
            
            // 加分号
            // 关联语句自动加 ; 
            s.Append(" ; ");

            // The command is returned unexecuted on the caller's connection. The caller must open
            // that connection before executing, and owns the command's disposal.
            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = s.ToString();
            cmd.Parameters.AddRange(ps.ToArray());
            
            return cmd;
        }

        /// <summary>
        /// 联合查询指定时间段的数据
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aStartDate">开始时间</param>
        /// <param name="aEndDate">结束时间</param>
        /// <param name="aWhere">查询条件,需要排除本身时间字段</param>
        /// <param name="aSorts">多个字段的排序,一个字段可以使用两次以上</param>
        /// <param name="aGroups">多个字段的分组</param>
        /// <param name="aColumns">传递空,得到表中的所有字段</param>
        public DbCommand GetSelectFullCommand(DbConnection aConn, DateTime aStartDate, DateTime aEndDate,
            List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns)
        {
            // This list is shared by the subquery and the outer query. Subquery parameters are
            // added first, matching their earlier position in the final SQL text.
            List<SQLiteParameter> ps = new List<SQLiteParameter>();

            // 时间轴表格的子查询
            StringBuilder sRpt = new StringBuilder();
            sRpt.Append("SELECT ");
            // These fragments are reused. UUID appears as R_UUID, PLAN_KEY and inside MAX, while
            // PV and PH each appear under both a PLAN_ and a TRAIL_ alias.
            string rptUuid = " " + JW_SeniorImgLinkRpt.TableName + ".UUID";
            string rptPv = " " + JW_SeniorImgLinkRpt.TableName + ".PV";
            string rptPh = " " + JW_SeniorImgLinkRpt.TableName + ".PH";
            sRpt.Append(rptUuid + " AS R_UUID");
            sRpt.Append(",");
            sRpt.Append(rptPv + " AS PLAN_PV");
            sRpt.Append(",");
            sRpt.Append(rptPh + " AS PLAN_PH");
            sRpt.Append(",");
            // MyTools.CtrMultiples is inserted as SQL text, not as a parameter, and is read as the
            // CTR_MULTIPLES column.
            sRpt.Append(rptUuid + " AS PLAN_KEY," + MyTools.CtrMultiples + " AS CTR_MULTIPLES," + rptPh + " AS TRAIL_PH");  //倍速字段
            sRpt.Append(",");
            sRpt.Append(rptPv + " AS TRAIL_PV,MAX(" + rptUuid + ") AS LAST_UUID");
            sRpt.Append(",");
            sRpt.Append("PLAN_DT");
            sRpt.Append(" ");
            sRpt.Append(" FROM " + JW_SeniorImgLinkRpt.TableName + " ");

            ISeniorImgLinkRpt rptDal = new DSeniorImgLinkRpt();
            List<SqlWhere> rptWhere = new List<SqlWhere>();
            // The report DAL builds the PLAN_DT range condition from the two dates. It is appended
            // through AppendWhere so its parameters land in ps.
            SqlWhere between = rptDal.GetWhereBetweenAnd(ESqlConnectionSign.And, "PLAN_DT", aStartDate, aEndDate);
            rptWhere.Add(between);
            List<SqlGroup> rptGroups = new List<SqlGroup>();
            SqlGroup rptGroup = new SqlGroup();
            // Grouping by the report UUID yields at most one R row per UUID, so the outer LEFT
            // JOIN on R_UUID cannot multiply link rows.
            rptGroup.ColumnName = "UUID";
            rptGroup.TableName = JW_SeniorImgLinkRpt.TableName;
            rptGroups.Add(rptGroup);
            Basic.SqlWhereHelper.AppendWhere(sRpt, rptWhere, ps);
            Basic.SqlWhereHelper.AppendGroup(sRpt, rptGroups);

            StringBuilder s = new StringBuilder();
            s.Append("SELECT ");
            if (aColumns == null || aColumns.Length == 0)
            {
                s.Append(" " + JW_SeniorImgLink.TableName + ".*,");
            }
            else
            {
                foreach (SqlColumn c in aColumns)
                {
                    if (string.IsNullOrEmpty(c.TableName))
                        s.Append(c.ColumnName + ",");
                    else
                        s.Append(" " + c.TableName + ".[" + c.ColumnName + "],");
                }
            }
            s.Append("    " + JW_Plan.TableName + ".PX ");
            s.Append(",");
            s.Append("    " + JW_Plan.TableName + ".PY ");
            s.Append(",");
            s.Append("    " + JW_Group.TableName + ".NAME ");
            s.Append(",");
            s.Append("    " + JW_Group.TableName + ".CODE ");
            s.Append(",");
            // IFNULL supplies defaults for links with no report row in the range. Such a link
            // reads PLAN_PV 0, PLAN_PH 0, CTR_MULTIPLES 1, TRAIL_PV 0 and TRAIL_PH 0.
            s.Append("IFNULL(R.PLAN_PV,0) AS PLAN_PV");
            s.Append(",");
            s.Append("IFNULL(R.PLAN_PH,0) AS PLAN_PH");
            s.Append(",");
            s.Append("IFNULL(R.CTR_MULTIPLES,1) AS CTR_MULTIPLES");  //倍速字段
            s.Append(",");
            s.Append("IFNULL(R.TRAIL_PV,0) AS TRAIL_PV");
            s.Append(",");
            s.Append("IFNULL(R.TRAIL_PH,0) AS TRAIL_PH");
            s.Append(" ");
            s.Append(" FROM " + JW_SeniorImgLink.TableName + " ");
            s.Append(" LEFT Join " + JW_Plan.TableName + " ");
            s.Append(" ON " + JW_SeniorImgLink.TableName + ".P_UUID" + "=" + JW_Plan.TableName + ".UUID");
            s.Append(" LEFT JOIN " + JW_Group.TableName + " ");
            s.Append(" ON  " + JW_SeniorImgLink.TableName + ".G_UUID" + "=" + JW_Group.TableName + ".UUID");
            // The finished subquery text is embedded as derived table R and matched to each link
            // by its UUID. It must be complete before this point, since its WHERE and GROUP BY
            // were already appended to sRpt.
            s.Append(" LEFT JOIN (" + sRpt.ToString() + ") R ");
            s.Append(" ON R.R_UUID=" + JW_SeniorImgLink.TableName + ".UUID ");

            // The caller's WHERE, GROUP BY and ORDER BY apply to the outer joined query, and their
            // parameters are added to ps after the PLAN_DT ones.
            Basic.SqlWhereHelper.AppendWhere(s, aWhere, ps);
            Basic.SqlWhereHelper.AppendGroup(s, aGroups);
            Basic.SqlWhereHelper.AppendSort(s, aSorts);

            s.Append(" ; ");

            // As with the union command, the command is returned unexecuted on the supplied
            // connection, carrying both the subquery and outer parameters.
            DbCommand cmd = new SQLiteCommand();
            cmd.Connection = aConn;
            cmd.CommandText = s.ToString();
            cmd.Parameters.AddRange(ps.ToArray());

            return cmd;
        }
        
        /// <summary>
        /// 获取取冲突合法的数据
        /// </summary>
        /// <param name="aConn"></param>
        /// <param name="aParentUUID">最高的父对象 UUID,一般为 IGpsTrail,无冲突时,返回 0</param>
        /// <returns></returns>
        public DbCommand GetConflictValidCommand(DbConnection aConn, long aParentUUID)
        {           
            return null;
        }
	}
}

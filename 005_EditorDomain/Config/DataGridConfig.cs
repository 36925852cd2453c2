/*
 * Builds one GridConfig per data kind through a single factory, so each grid shares the UUID index
 * column, an ascending UUID sort and the same report columns. The configs differ only in table
 * name and join columns. Plan joins nothing, Group joins the plan name only, and every later kind
 * joins the plan and group names. The configs are public static fields filled when the class first
 * initializes.
 */
using System.Collections.Generic;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.Domain.Config
{
    /// <summary>
    /// 表格配置 of each data kind. Rows are keyed by their local UUID (a row added here has no
    /// platform ID until uploaded) and listed in that order; the report
    /// columns are the sums read from the report tables, the union columns the names of the
    /// parents read by join.
    /// </summary>
    public static class DataGridConfig
    {
        /// <summary>
        /// This one array goes into every config by reference, so changing one of its elements
        /// changes the report columns of all grids at once.
        /// </summary>
        private static readonly string[] mReportColumns = { "Impression", "Click", "Cost", "Ctr", "Cpc" };

        /// <summary>
        /// aUnionColumns is params, so a call with no names, as for Plan, yields an empty array,
        /// not null.
        /// </summary>
        private static GridConfig Create(string aTableName, params string[] aUnionColumns)
        {
            // The index and the default sort both use the given table's UUID column; for Keyword,
            // the grid keys and orders its rows by JW_Keyword's UUID, ascending.
            return new GridConfig
            {
                IndexColumn = new SqlColumn { TableName = aTableName, ColumnName = "UUID" },
                DefaultSort = new List<SqlSort> { new SqlSort { TableName = aTableName, ColumnName = "UUID", Order = ESqlOrder.Asc } },
                ReportColumns = mReportColumns,
                UnionColumns = aUnionColumns
            };
        }

        /// <summary>
        /// Static field initializers run in text order, and mReportColumns is declared above these
        /// fields, so it is already set when each Create call reads it; moving it below them would
        /// hand null to every config.
        /// </summary>
        public static GridConfig Plan = Create(JW_Plan.TableName);
        public static GridConfig Group = Create(JW_Group.TableName, "PlanName");
        public static GridConfig Keyword = Create(JW_Keyword.TableName, "PlanName", "GroupName");
        public static GridConfig Idea = Create(JW_Idea.TableName, "PlanName", "GroupName");
        public static GridConfig Phone = Create(JW_Phone.TableName, "PlanName", "GroupName");
        public static GridConfig Highlight = Create(JW_Highlight.TableName, "PlanName", "GroupName");
        public static GridConfig Sublink = Create(JW_Sublink.TableName, "PlanName", "GroupName");
        public static GridConfig Android = Create(JW_Android.TableName, "PlanName", "GroupName");
        public static GridConfig Ios = Create(JW_Ios.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorGolden = Create(JW_SeniorGolden.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorBooth = Create(JW_SeniorBooth.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorBanner = Create(JW_SeniorBanner.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorCss = Create(JW_SeniorCss.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorHunter = Create(JW_SeniorHunter.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorImgLink = Create(JW_SeniorImgLink.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorAndroid = Create(JW_SeniorAndroid.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorAndroidMulti = Create(JW_SeniorAndroidMulti.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorIos = Create(JW_SeniorIos.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorIosMulti = Create(JW_SeniorIosMulti.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorDetail = Create(JW_SeniorDetail.TableName, "PlanName", "GroupName");
        public static GridConfig SeniorBooking = Create(JW_SeniorBooking.TableName, "PlanName", "GroupName");
    }
}

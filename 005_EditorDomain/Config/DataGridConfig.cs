using System.Collections.Generic;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.Domain.Config
{
    /// <summary>
    /// 表格配置 of each data kind. Rows are keyed by ID and listed in ID order; the report
    /// columns are the sums read from the report tables, the union columns the names of the
    /// parents read by join.
    /// </summary>
    public static class DataGridConfig
    {
        private static readonly string[] mReportColumns = { "Impression", "Click", "Cost", "Ctr", "Cpc" };

        private static GridConfig Create(string aTableName, params string[] aUnionColumns)
        {
            return new GridConfig
            {
                IndexColumn = new SqlColumn { TableName = aTableName, ColumnName = "ID" },
                DefaultSort = new List<SqlSort> { new SqlSort { TableName = aTableName, ColumnName = "ID", Order = ESqlOrder.Asc } },
                ReportColumns = mReportColumns,
                UnionColumns = aUnionColumns
            };
        }

        public static GridConfig Plan = Create("JW_Plan");
        public static GridConfig Group = Create("JW_Group", "PlanName");
        public static GridConfig Keyword = Create("JW_Keyword", "PlanName", "GroupName");
        public static GridConfig Idea = Create("JW_Idea", "PlanName", "GroupName");
        public static GridConfig Phone = Create("JW_Phone", "PlanName", "GroupName");
        public static GridConfig Highlight = Create("JW_Highlight", "PlanName", "GroupName");
        public static GridConfig Sublink = Create("JW_Sublink", "PlanName", "GroupName");
        public static GridConfig Android = Create("JW_Android", "PlanName", "GroupName");
        public static GridConfig Ios = Create("JW_Ios", "PlanName", "GroupName");
        public static GridConfig SeniorGolden = Create("JW_SeniorGolden", "PlanName", "GroupName");
        public static GridConfig SeniorBooth = Create("JW_SeniorBooth", "PlanName", "GroupName");
        public static GridConfig SeniorBanner = Create("JW_SeniorBanner", "PlanName", "GroupName");
        public static GridConfig SeniorCss = Create("JW_SeniorCss", "PlanName", "GroupName");
        public static GridConfig SeniorHunter = Create("JW_SeniorHunter", "PlanName", "GroupName");
        public static GridConfig SeniorImgLink = Create("JW_SeniorImgLink", "PlanName", "GroupName");
        public static GridConfig SeniorAndroid = Create("JW_SeniorAndroid", "PlanName", "GroupName");
        public static GridConfig SeniorAndroidMulti = Create("JW_SeniorAndroidMulti", "PlanName", "GroupName");
        public static GridConfig SeniorIos = Create("JW_SeniorIos", "PlanName", "GroupName");
        public static GridConfig SeniorIosMulti = Create("JW_SeniorIosMulti", "PlanName", "GroupName");
        public static GridConfig SeniorDetail = Create("JW_SeniorDetail", "PlanName", "GroupName");
        public static GridConfig SeniorBooking = Create("JW_SeniorBooking", "PlanName", "GroupName");
    }
}

using System.Collections.Generic;
using Editor.Domain.SQL.Model;

namespace Editor.Domain.Config
{
    /// <summary>
    /// 表格配置 of one data kind: the key column, the columns read, the default order, and the
    /// columns that come from the report tables (ReportColumns) or from joins (UnionColumns),
    /// which filters and sorts take without a table name. No GridShowColumns reads every column.
    /// </summary>
    public class GridConfig
    {
        public SqlColumn IndexColumn { get; set; }

        public List<SqlColumn> GridShowColumns { get; set; } = new List<SqlColumn>();

        public List<SqlSort> DefaultSort { get; set; } = new List<SqlSort>();

        public string[] ReportColumns { get; set; } = new string[0];

        public string[] UnionColumns { get; set; } = new string[0];
    }
}

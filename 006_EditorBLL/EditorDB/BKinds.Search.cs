using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Editor.Domain.Common;
using Editor.Domain.Common.Report;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorDB
{
    public abstract partial class BKind<TModel, TEntity, TKind>
    {
        /// <summary> The tree search as wheres on this table: text in the name, pause and online status equal. </summary>
        protected static List<SqlWhere> SearchWheres(TreeViewSearchTask aTask)
        {
            List<SqlWhere> tWheres = new List<SqlWhere>();
            foreach (var s in aTask.Search)
            {
                if (s.Value == null || s.Value as string == "") continue;
                if (s.Key == TreeViewSearchType.Text || s.Key == TreeViewSearchType.Name) tWheres.Add(D.GetWhereLike(ESqlConnectionSign.And, "Name", s.Value.ToString()));
                else if (s.Key == TreeViewSearchType.Pause || s.Key == TreeViewSearchType.OnlineStatus) tWheres.Add(D.GetWhereEqual(ESqlConnectionSign.And, s.Key.ToString(), s.Value));
            }
            return tWheres;
        }
    }

    public partial class BPlan
    {
        /// <summary> Rows of the given plans (for the plan grid, and the grids under plans). </summary>
        public static SqlWhere GetIndexSearchWhere(List<long> aUuids) { return D.GetWhereContain(ESqlConnectionSign.And, "PlanUUID", aUuids); }

        public static List<SqlWhere> GetPlanSearchWheres(TreeViewSearchTask aTask) { return SearchWheres(aTask); }

        /// <summary> The plan grid's command: the where on the plans of the tree (PlanUUID) picks the plans by their own UUID. </summary>
        public static new DbCommand GridSelectIndexCommand(DBKey aKey, GridReportFilter aReportFilter, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn aColumn)
        {
            List<SqlWhere> tWheres = aWheres?.Select(w => w.ColumnName != "PlanUUID" ? w : new SqlWhere
            {
                TableName = w.TableName, ColumnName = "UUID", Connection = w.Connection, Search = w.Search, Value = w.Value, ValueIsColumn = w.ValueIsColumn, Tag = w.Tag, Wheres = w.Wheres
            }).ToList();
            return BKind<MPlan, JW_Plan, BPlan>.GridSelectIndexCommand(aKey, aReportFilter, tWheres, aSorts, aColumn);
        }
    }

    public partial class BGroup
    {
        /// <summary> Rows of the given groups. </summary>
        public static SqlWhere GetIndexSearchWhere(List<long> aUuids) { return D.GetWhereContain(ESqlConnectionSign.And, "GroupUUID", aUuids); }

        public static List<SqlWhere> GetGroupSearchWheres(TreeViewSearchTask aTask) { return SearchWheres(aTask); }
    }
}

using System.Collections.Generic;
using Editor.Domain.Common;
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
    }

    public partial class BGroup
    {
        /// <summary> Rows of the given groups. </summary>
        public static SqlWhere GetIndexSearchWhere(List<long> aUuids) { return D.GetWhereContain(ESqlConnectionSign.And, "GroupUUID", aUuids); }

        public static List<SqlWhere> GetGroupSearchWheres(TreeViewSearchTask aTask) { return SearchWheres(aTask); }
    }
}

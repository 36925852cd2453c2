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

        /// <summary>
        /// The tree's wheres (plans' or groups' uuids, on no table) on this table: the column naming this
        /// table's own rows is its UUID, and each column is taken as this table's (so it holds where the
        /// grid's command joins the plans and groups).
        /// </summary>
        protected static List<SqlWhere> TreeWheres(List<SqlWhere> aWheres)
        {
            string tOwn = K.Level == 0 ? "PlanUUID" : K.Level == 1 ? "GroupUUID" : null;
            return aWheres?.Select(w => w.Wheres == null && (w.TableName != null || w.ColumnName != "PlanUUID" && w.ColumnName != "GroupUUID") ? w : new SqlWhere
            {
                TableName = w.Wheres != null ? w.TableName : Table, ColumnName = w.ColumnName == tOwn ? "UUID" : w.ColumnName,
                Connection = w.Connection, Search = w.Search, Value = w.Value, ValueIsColumn = w.ValueIsColumn, Tag = w.Tag, Wheres = TreeWheres(w.Wheres)
            }).ToList();
        }
    }

    public partial class BPlan
    {
        /// <summary> Rows of the given plans, on no table: each grid's command takes it on its own (TreeWheres). </summary>
        public static SqlWhere GetIndexSearchWhere(List<long> aUuids) { return new SqlWhere { ColumnName = "PlanUUID", Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In, Value = aUuids }; }

        public static List<SqlWhere> GetPlanSearchWheres(TreeViewSearchTask aTask) { return SearchWheres(aTask); }
    }

    public partial class BGroup
    {
        /// <summary> Rows of the given groups, on no table, as the plans' (TreeWheres). </summary>
        public static SqlWhere GetIndexSearchWhere(List<long> aUuids) { return new SqlWhere { ColumnName = "GroupUUID", Connection = ESqlConnectionSign.And, Search = ESqlSearchSign.In, Value = aUuids }; }

        public static List<SqlWhere> GetGroupSearchWheres(TreeViewSearchTask aTask) { return SearchWheres(aTask); }
    }
}

using System.Collections.Generic;
using System.Linq;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Report;
using Editor.Domain.EditorDB;
using Editor.Domain.Setting;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorDB
{
    public partial class BKeyword
    {
        /// <summary>
        /// Deletes the repeats among the keywords the grid's wheres select: of the keywords with
        /// the same text in one group (and the same match type when the setting asks), the first
        /// stays. The grid is shown again under the same wheres.
        /// </summary>
        public static AdvEditResult DelKeywordByFilter(TaskCommand aTask, DBKey aKey, GridReportFilter aFilter, List<SqlWhere> aSelectWhere, EDelRepeatKeywordType aType, DelRepeatKeywordSetting aSetting, ref List<SqlWhere> aWheres)
        {
            List<SqlWhere> tWheres = aSelectWhere ?? new List<SqlWhere>();
            aWheres = tWheres;
            bool tSameMode = aSetting != null && aSetting.IsSameMode;
            List<long> tRepeats = Read(aKey, c => GetList(c, tWheres))
                .Where(k => k.LocalStatus != EditLocalStatus.Deleted)
                .GroupBy(k => k.GroupUUID + "\n" + k.Word + "\n" + (tSameMode ? k.MatchType.ToString() : ""))
                .SelectMany(g => g.OrderBy(k => k.UUID).Skip(1)).Select(k => k.UUID).ToList();
            return EditRows(aTask, aKey, tRepeats, EditLocalStatus.Deleted, m => true);
        }
    }

    public partial class BGroup
    {
        public static void GetSameNegativeWord(DBKey aKey, List<long> aUuids, ref List<long> aNegative, ref List<long> aExactNegative) { SameNegative(aKey, aUuids, ref aNegative, ref aExactNegative); }
    }

    /// <summary> 001's area paste takes a clipboard without parent ids, as the plan paste does; it is the plan paste. </summary>
    public class BAllowArea : BPlan { }
}

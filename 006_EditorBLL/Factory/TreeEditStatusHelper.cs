using System;
using System.Collections.Generic;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.BLL.Factory
{
    /// <summary>
    /// The edit status a tree node shows: its own row's local status, or Modified when only rows
    /// under it changed; None (0) when nothing changed. The values are EditLocalStatus's numbers,
    /// as the tree styles them (1 added, 2 modified, 3 deleted).
    /// </summary>
    public static class TreeEditStatusHelper
    {
        public static ETagType GetTreeStatus(DBKey aKey, EDataType aType, long aUuid)
        {
            IKind tKind = Kinds.Of(aType);
            if (tKind == null) return ETagType.None;
            List<long> tUuids = new List<long> { aUuid };
            object tRow = tKind.Rows(aKey, "UUID", tUuids).FirstOrDefault();
            EditLocalStatus tStatus = tRow == null ? EditLocalStatus.Normal : Status(tRow);
            if (tStatus != EditLocalStatus.Normal) return (ETagType)(int)tStatus;
            string tParent = aType == EDataType.Plan ? "PlanUUID" : aType == EDataType.Group ? "GroupUUID" : null;
            if (tParent != null && Kinds.All.Where(k => k.Level > tKind.Level).Any(k => k.Rows(aKey, tParent, tUuids).Any(r => Status(r) != EditLocalStatus.Normal)))
                return (ETagType)(int)EditLocalStatus.Modified;
            return ETagType.None;
        }

        private static EditLocalStatus Status(object aRow)
        {
            return (EditLocalStatus)Convert.ToInt32(aRow.GetType().GetProperty("LocalStatus").GetValue(aRow));
        }
    }
}

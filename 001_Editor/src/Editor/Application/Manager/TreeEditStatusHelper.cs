using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;

namespace Editor.Application
{
    /// <summary> The edit state a plan or group of the tree carries (its plan_state / group_state); other nodes carry none. </summary>
    public static class TreeEditStatusHelper
    {
        public static ETagType GetTreeStatus(DBKey aKey, EDataType aType, long aUuid)
        {
            long lState = 0;
            if (aType == EDataType.Plan)
                lState = BPlan.GetByIndex(aKey, aUuid)?.plan_state ?? 0;
            else if (aType == EDataType.Group)
                lState = BGroup.GetByIndex(aKey, aUuid)?.group_state ?? 0;
            return (ETagType)lState;
        }
    }
}

/*
 * Sorts the lines of a batch edit into groups, which key the check result's lists of lines:
 * ignored lines, all plans, and plans, ideas and keywords with or without an ID, each with its
 * shown label.
 */
using Pro.Common;

namespace Editor.Domain.CommEnum
{
    /// <summary> 批量编辑数据的组织 </summary>
    public enum EBatchDataType
    {
        [AttachBinderData("无")]
        None,
        [AttachBinderData("忽略的行")]
        IgnoreAll,
        [AttachBinderData("计划")]
        PlanAll,
        [AttachBinderData("有ID的计划")]
        PlanIdAll,
        [AttachBinderData("有ID的创意")]
        PlanIdIdea,
        [AttachBinderData("有ID的关键词")]
        PlanIdKeyword,
        [AttachBinderData("无ID的计划")]
        PlanNoneId,
        [AttachBinderData("无ID的创意")]
        PlanNoneIdIdea,
        [AttachBinderData("无ID的关键词")]
        PlanNoneIdKeyword
    }
}

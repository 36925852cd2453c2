namespace Editor.Domain.CommEnum
{
    /// <summary> 批量编辑数据的组织 </summary>
    public enum EBatchDataType
    {
        None,
        IgnoreAll,
        PlanAll,
        PlanIdAll,
        PlanIdIdea,
        PlanIdKeyword,
        PlanNoneId,
        PlanNoneIdIdea,
        PlanNoneIdKeyword
    }
}

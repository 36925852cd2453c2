namespace Editor.Domain.CommEnum
{
    /// <summary> 预算类型 </summary>
    public enum EBudgetType
    {
        NoLimit,
        Day
    }
}

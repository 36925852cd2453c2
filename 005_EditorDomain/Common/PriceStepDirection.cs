namespace Editor.Domain.Common
{
    /// <summary> 调价方向 </summary>
    public enum PriceStepDirection
    {
        Raise,
        Reduce
    }
}

namespace Editor.Domain.Common
{
    /// <summary> 调价单位 </summary>
    public enum PriceUnit
    {
        Yuan,
        Percent
    }
}

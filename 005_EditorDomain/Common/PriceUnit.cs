namespace Editor.Domain.Common
{
    /// <summary> 调价单位 </summary>
    public enum PriceUnit
    {
        /// <summary> The fixed price: the edit's mode that names no unit sets the price to the value. </summary>
        Fixed,
        Yuan,
        Percent
    }
}

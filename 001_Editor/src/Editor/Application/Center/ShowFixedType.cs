namespace Editor.Application.Center
{
    /// <summary> Decimal places the header filter popup's number panel shows (its DecimalDigits). </summary>
    public enum ShowFixedType
    {
        NonFixed = 0,
        LeftUp = 2,
    }
}

namespace Editor.Domain.SQL.Enum
{
    /// <summary> The comparison of a condition. </summary>
    public enum ESqlSearchSign
    {
        Equal,
        NotEqual,
        Greater,
        Less,
        GreaterContains,
        LessContains,
        Like,
        NotLike,
        In,
        NotIn,
        Between,
        IsNull,
        IsNotNull,
        NotExists,
        Custom,
        /// <summary> A group of Wheres: no sign of its own. </summary>
        Unkown
    }
}

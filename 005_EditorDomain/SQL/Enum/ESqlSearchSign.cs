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
        /// <summary> Outside the two values of an array (a date's first and last moment). </summary>
        NotBETWEEN,
        IsNull,
        IsNotNull,
        NotExists,
        Custom,
        /// <summary> A bracketed group: the Wheres only, no condition of its own; an empty group adds nothing. </summary>
        Base
    }
}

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
        Base,
        /// <summary> 以…开始 / 以…结束: the text begins / ends with the value. </summary>
        开始,
        结束,
        /// <summary> 要靠前 / 要靠后: the value is to come first / last. </summary>
        Top,
        Bottom,
        // The header labels' other names of the signs above.
        isFULL = IsNull,
        isnTFULL = IsNotNull,
        SubOf = Like,
        LeftLike = 开始,
        IsTrue = Equal,
        IsFalse = NotEqual,
        /// <summary> 最大值 / 最小值: the value is at most / at least the given one. </summary>
        Max = LessContains,
        Min = GreaterContains
    }
}

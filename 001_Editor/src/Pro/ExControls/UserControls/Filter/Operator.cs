namespace Pro.ExControls.UserControls.Filter
{
    /// <summary>
    /// 枚举是哪一种类型的过滤
    /// </summary>
    public enum FilterSign
    {
        /// <summary>
        /// 无设置
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("无设置")]
        None = 0,
        /// <summary>
        /// 等于
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("等于")]
        Equal = 1,
        /// <summary>
        /// 属于
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("属于")]
        Contain = 2,
        /// <summary>
        /// 不属于
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("不属于")]
        NotContain = 3,
        /// <summary>
        /// 包含
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("包含")]
        Like = 4,
        /// <summary>
        /// 不包含
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("不包含")]
        NotLike = 5,
        /// <summary>
        /// 大于
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("大于")]
        Greater = 6,
        /// <summary>
        /// 小于
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("小于")]
        Lesser = 7,
        /// <summary>
        /// 大于等于
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("大于等于")]
        GreaterEqual = 8,
        /// <summary>
        /// 小于等于
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("小于等于")]
        LesserEqual = 9,
        /// <summary>
        /// 某值之间
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("某某之间")]
        BetweenAnd = 10,
        /// <summary>
        /// 不等于
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("不等于")]
        UnEqual = 11,
        /// <summary>
        /// 为空
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("为空")]
        IsNull = 12,
        /// <summary>
        /// 不为空
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("不为空")]
        NotNull = 13,
        /// <summary>
        /// 不存在
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("不存在")]
        NotExists = 14,
        /// <summary>
        /// Each attribute holds the label shown in the operator list. Values are explicit, so
        /// stored or compared numbers stay the same if members are reordered. Custom comes last at
        /// 15. BetweenAnd needs two values, and IsNull and NotNull need none, so the values list
        /// passed with FilterDelegate can hold zero, one or two items depending on the operator.
        /// The numbering follows the list order shown to the user.
        /// </summary>
        [Pro.Common.AttachBinderDataAttribute("自定义")]
        Custom = 15,
    }
    /// <summary>
    /// Marks how a filter is shown: not at all, as a label, or as text.
    /// </summary>
    public enum FilterType
    {
        None,
        FilterLabel,
        FilterText,

    }
}

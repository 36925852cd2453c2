namespace Pro.ExControls.UserControls.Filter
{
    /// <summary>
    /// 枚举筛选进行查询的条件
    /// </summary>
    public enum FilterEnum
    {
        /// <summary>
        /// 整数筛选
        /// </summary>
        DigitFilter = 0,
        /// <summary>
        /// 枚举筛选
        /// </summary>
        EnumFilter = 1,
        /// <summary>
        /// Values are explicit and contiguous from zero, so each kind keeps its number if members
        /// are reordered.
        /// </summary>
        TextFilter = 2,
        RadioFilter = 3,
        DateFilter = 4,
        QualityFilter = 5,
        TipFilter = 6,
        EditStateFilter = 7,
        /// <summary>
        /// The columns a header filter names (its name is the filter's column).
        /// </summary>
        OnOff, IsPause, Name, IdeaWords, EditTime, RCost, RClick, RImpression, RCtr, RCpc, Editor, Account, CampID,
        RegionID, GroupID, CriID, AdID, Remark, EditState
    }
}

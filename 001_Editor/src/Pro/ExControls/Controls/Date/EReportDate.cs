/*
 * Lists report date ranges from None to UserSelf, numbered zero through eight.
 */
namespace Pro.ExControls.Controls.Date
{
    public enum EReportDate
    {
        None,
        Today,
        Yestoday,
        ThreeDays,
        SevenDays,
        ThirtyDays,
        PreWeek,
        PreMonth,
        UserSelf
    }
}

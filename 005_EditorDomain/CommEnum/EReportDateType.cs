/*
 * Report dates: today, yesterday, or the last seven days.
 */
namespace Editor.Domain.CommEnum
{
    /// <summary> 报表日期 </summary>
    public enum EReportDateType
    {
        ToDay,
        BeforeDay1,
        BeforeDay7
    }
}

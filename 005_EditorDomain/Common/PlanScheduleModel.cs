/*
 * Holds one day's schedule: a weekday number, a start and an end hour, and an hour array.
 */
namespace Editor.Domain.Common
{
    /// <summary> 一天的推广时段 </summary>
    public class PlanScheduleModel
    {
        public int weekDay { get; set; }

        public int startHour { get; set; }

        public int endHour { get; set; }

        public int[] allHour { get; set; }
    }
}

using System.Linq;

namespace Editor.Domain.Config
{
    /// <summary>
    /// 默认值: the hash codes of the preset schedules (all week, workdays, weekend) as a plan
    /// stores them, the JSON list of PlanScheduleModel, days 0 (Monday) to 6, all 24 hours.
    /// </summary>
    public static class DafaultValueConfig
    {
        public static readonly int ScheduleAllHashCode = ScheduleJson(0, 1, 2, 3, 4, 5, 6).GetHashCode();

        public static readonly int ScheduleWorkDayHashCode = ScheduleJson(0, 1, 2, 3, 4).GetHashCode();

        public static readonly int ScheduleWeekendHashCode = ScheduleJson(5, 6).GetHashCode();

        private static string ScheduleJson(params int[] aDays)
        {
            return "[" + string.Join(",", aDays.Select(d => "{\"weekDay\":" + d + ",\"startHour\":0,\"endHour\":24,\"allHour\":null}")) + "]";
        }
    }
}

/*
 * Carries a schedule edit the same way the region edit carries regions: an edit type, day
 * schedules for replacing, and day schedules to add and delete.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 推广时段编辑 </summary>
    public class ScheduleEditModel
    {
        public PlanEditType EditType { get; set; }

        public List<PlanScheduleModel> ReplaceSchedule { get; set; }

        public List<PlanScheduleModel> CommonScheduleAdd { get; set; }

        public List<PlanScheduleModel> CommonScheduleDelete { get; set; }
    }
}

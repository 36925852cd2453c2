namespace Editor.Domain.Common.Batch
{
    /// <summary> An ignored line of the batch text (Line from 1) and why. </summary>
    public class BatchEditCheckView_Ignore
    {
        public int Line { get; set; }
        public string Message { get; set; }
    }

    /// <summary> A row of the check page's lists: its line in the batch text (from 1) and its cells as they will be stored. </summary>
    public class BatchEditCheckView_Plan
    {
        public int Line { get; set; }
        public string PlanName { get; set; }
    }

    public class BatchEditCheckView_Group : BatchEditCheckView_Plan
    {
        public string GroupName { get; set; }
        public string Price { get; set; }
        public string AdPlatformOS { get; set; }
        public string Pause { get; set; }
    }

    public class BatchEditCheckView_Keyword : BatchEditCheckView_Plan
    {
        public string GroupName { get; set; }
        public string Word { get; set; }
        public string MatchType { get; set; }
        public string Price { get; set; }
        public string VisitUrl { get; set; }
        public string Pause { get; set; }
    }

    public class BatchEditCheckView_Idea : BatchEditCheckView_Plan
    {
        public string GroupName { get; set; }
        public string Title { get; set; }
        public string Desc1 { get; set; }
        public string VisitUrl { get; set; }
        public string ShowUrl { get; set; }
        public string Pause { get; set; }
    }
}

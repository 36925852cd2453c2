namespace Editor.Application.MainWindow
{
    /// <summary>
    /// What the navigate bar shows: the account, plan and group of the current selection.
    /// </summary>
    public class NavigateBarModel
    {
        public string AccountName { get; set; }
        public long AccountUUID { get; set; }
        public string PlanName { get; set; }
        public long PlanUUID { get; set; }
        public string GroupName { get; set; }
        public long GroupUUID { get; set; }
    }
}

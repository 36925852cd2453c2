namespace Editor.Application.Operate.Add
{
    /// <summary> The texts of an idea being added, as its preview shows them. </summary>
    public class IdeaPreviewModel
    {
        public string Title { get; set; }
        public string Desc1 { get; set; }
        public string VisitUrl { get; set; }
        public string ShowUrl { get; set; }
    }
}

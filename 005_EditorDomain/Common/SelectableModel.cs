namespace Editor.Domain.Common
{
    /// <summary>
    /// A row the grids show with a check box: ProSelected tells the grid when code (select all,
    /// select from the tree) checks or unchecks it.
    /// </summary>
    public class SelectableModel : NotifyModel
    {
        private bool mProSelected;

        public bool ProSelected
        {
            get { return mProSelected; }
            set { Set(ref mProSelected, value); }
        }
    }
}

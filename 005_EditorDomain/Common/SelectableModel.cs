using System.ComponentModel;

namespace Editor.Domain.Common
{
    /// <summary>
    /// A row the grids show with a check box: ProSelected tells the grid when code (select all,
    /// select from the tree) checks or unchecks it.
    /// </summary>
    public class SelectableModel : INotifyPropertyChanged
    {
        private bool mProSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ProSelected
        {
            get { return mProSelected; }
            set
            {
                if (mProSelected == value)
                    return;
                mProSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ProSelected)));
            }
        }
    }
}

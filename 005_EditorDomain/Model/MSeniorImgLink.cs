using System.ComponentModel;

namespace Editor.Domain.EditorDB
{
    /// <summary> 高级图片和超链: a JW_SeniorImgLink row as the grids and edit panels hold it. </summary>
    public class MSeniorImgLink : JW_SeniorImgLink, INotifyPropertyChanged
    {
        private bool mProSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> Checked in the grid; setting it from code updates the check box. </summary>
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

        /// <summary> Its parents' names and report figures, as the grid shows them (GridLoadData fills it). </summary>
        public MGridRow Grid { get; set; }
    }
}

using System.ComponentModel;

namespace Editor.Domain.EditorDB
{
    /// <summary> 高级订单型预约: a JW_SeniorBooking row as the grids and edit panels hold it. </summary>
    public class MSeniorBooking : JW_SeniorBooking, INotifyPropertyChanged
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

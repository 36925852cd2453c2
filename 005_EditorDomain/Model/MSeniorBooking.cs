using Editor.Domain.CommEnum;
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

        // The fields the editor's panels and grids read and write.
        public long ConflictsStatus { get; set; }
        public string DescText { get; set; }
        public EPause Pause { get; set; }
        public string PicImg { get; set; }
        public long RepeatStatus { get; set; }
        public string ShowUrl { get; set; }
        public string SubpathH11 { get; set; }
        public string SubpathH12 { get; set; }
        public string SubpathH13 { get; set; }
        public string SubpathPrice1 { get; set; }
        public string SubpathPrice2 { get; set; }
        public string SubpathPrice3 { get; set; }
        public string SubpathUrl1 { get; set; }
        public string SubpathUrl2 { get; set; }
        public string SubpathUrl3 { get; set; }
        public string TargetUrl { get; set; }
    }
}

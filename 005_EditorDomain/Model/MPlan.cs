using Editor.Domain.CommEnum;
using System.ComponentModel;

namespace Editor.Domain.EditorDB
{
    /// <summary> 推广计划: a JW_Plan row as the grids and edit panels hold it. </summary>
    public class MPlan : JW_Plan, INotifyPropertyChanged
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
        public double Budget { get; set; }
        public long ConflictsStatus { get; set; }
        public string ExactNegative { get; set; }
        public string ExcludeIps { get; set; }
        public string Negative { get; set; }
        public EPause Pause { get; set; }
        public string Regions { get; set; }
        public long RepeatStatus { get; set; }
        public string Schedule { get; set; }
        public EShowProb ShowProb { get; set; }
    }
}

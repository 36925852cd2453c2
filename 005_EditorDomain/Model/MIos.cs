using Editor.Domain.CommEnum;
using System.ComponentModel;

namespace Editor.Domain.EditorDB
{
    /// <summary> 应用推广(iOS): a JW_Ios row as the grids and edit panels hold it. </summary>
    public class MIos : JW_Ios, INotifyPropertyChanged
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
        public string AppLibRelations { get; set; }
        public string AppnameH1 { get; set; }
        public long ConflictsStatus { get; set; }
        public string IosdownloadUrl { get; set; }
        public EPause Pause { get; set; }
        public string PicImg { get; set; }
        public long RepeatStatus { get; set; }
    }
}

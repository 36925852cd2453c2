using Editor.Domain.CommEnum;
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

        // The fields the editor's panels and grids read and write.
        public long ConflictsStatus { get; set; }
        public string DescText { get; set; }
        public EPause Pause { get; set; }
        public string PicImg { get; set; }
        public long RepeatStatus { get; set; }
        public string ShowUrl { get; set; }
        public string SubpathText1 { get; set; }
        public string SubpathText2 { get; set; }
        public string SubpathUrl1 { get; set; }
        public string SubpathUrl2 { get; set; }
        public string TargetUrl { get; set; }
        public string Title { get; set; }
    }
}

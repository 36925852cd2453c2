using Editor.Domain.CommEnum;
using System.ComponentModel;

namespace Editor.Domain.EditorDB
{
    /// <summary> 高级应用分包(安卓): a JW_SeniorAndroidMulti row as the grids and edit panels hold it. </summary>
    public class MSeniorAndroidMulti : JW_SeniorAndroidMulti, INotifyPropertyChanged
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
        public string AndroiddownloadUrl1 { get; set; }
        public string AndroiddownloadUrl2 { get; set; }
        public string AndroiddownloadUrl3 { get; set; }
        public string AppLibRelations { get; set; }
        public string Appname1H1 { get; set; }
        public string Appname2H1 { get; set; }
        public string Appname3H1 { get; set; }
        public long ConflictsStatus { get; set; }
        public EPause Pause { get; set; }
        public string Pic1Img { get; set; }
        public string Pic2Img { get; set; }
        public string Pic3Img { get; set; }
        public long RepeatStatus { get; set; }
        public string ShowUrl { get; set; }
        public string TargetUrl { get; set; }
    }
}

using System.ComponentModel;

namespace Editor.Domain.EditorDB
{
    /// <summary> 应用推广(安卓): a JW_Android row as the grids and edit panels hold it. </summary>
    public class MAndroid : JW_Android, INotifyPropertyChanged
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

        /// <summary> The column each field of the edit panel is saved in. </summary>
        public static class DBProperty
        {
            public const string Pause = "Pause";

            public const string AppnameH1 = "AppnameH1";

            public const string PicImg = "PicImg";

            public const string AndroiddownloadUrl = "AndroiddownloadUrl";

            public const string AndroiddetailUrl = "AndroiddetailUrl";
        }
    }
}

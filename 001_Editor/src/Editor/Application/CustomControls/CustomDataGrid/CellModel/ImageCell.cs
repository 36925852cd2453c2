using System.ComponentModel;

namespace CustomDataGridImpl
{
    /// <summary>
    /// The base of the grid's image cells: the tip shown with the image, with change notification.
    /// </summary>
    public class ImageCell : INotifyPropertyChanged
    {
        private string mSourceTip;

        public string SourceTip
        {
            get
            {
                return this.mSourceTip;
            }
            set
            {
                this.mSourceTip = value;
                OnpropertyChanged("SourceTip");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnpropertyChanged(string aName)
        {
            PropertyChangedEventHandler lHandler = PropertyChanged;
            if (lHandler != null)
            {
                lHandler(this, new PropertyChangedEventArgs(aName));
            }
        }
    }
}

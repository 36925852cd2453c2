/*
 * One integer cell of ScheduleData's grid. Setting Value raises PropertyChanged("Value") every
 * time, so a binding on the cell refreshes without the grid being replaced.
 */
using System.ComponentModel;

namespace Editor.Application.CustomControls.CustomScheduleSelector
{
    public class ScheduleValue : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        int _value;
        public int Value
        {
            get { return _value; }
            set { _value = value; OnPropertyChanged("Value"); }
        }
    }
}

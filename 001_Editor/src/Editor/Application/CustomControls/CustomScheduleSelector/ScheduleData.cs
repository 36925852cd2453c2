/*
 * Holds one schedule for data binding: a two-dimensional grid of ScheduleValue cells plus one flag
 * per weekday. Every setter stores the value and then raises PropertyChanged with the property's
 * name, so bound controls refresh. It raises even when the new value equals the old one. Replacing
 * ScheduleArray reports only the array itself; a change inside one cell is announced by that
 * ScheduleValue's own event.
 */
using System.ComponentModel;

namespace Editor.Application.CustomControls.CustomScheduleSelector
{
    public class ScheduleData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName) {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }        

        private ScheduleValue[,] mScheduleArray;
        public ScheduleValue[,] ScheduleArray
        {
            get { return mScheduleArray; }
            set { mScheduleArray = value; OnPropertyChanged("ScheduleArray"); }
        }

        private bool _mondey;
        public bool Monday
        {
            get { return _mondey; }
            // The literal "Monday" must match the property name, or bindings to Monday will not
            // update; the same holds for each weekday setter.
            set { _mondey = value; OnPropertyChanged("Monday"); }
        }

        private bool _tuesday;
        public bool Tuesday
        {
            get { return _tuesday; }
            set { _tuesday = value; OnPropertyChanged("Tuesday"); }
        }

        private bool _wednesday;
        public bool Wednesday
        {
            get { return _wednesday; }
            set { _wednesday = value; OnPropertyChanged("Wednesday"); }
        }

        private bool _thursday;
        public bool Thursday
        {
            get { return _thursday; }
            set { _thursday = value; OnPropertyChanged("Thursday"); }
        }

        private bool _friday;
        public bool Friday
        {
            get { return _friday; }
            set { _friday = value; OnPropertyChanged("Friday"); }
        }

        private bool _saturday;
        public bool Saturday
        {
            get { return _saturday; }
            set { _saturday = value; OnPropertyChanged("Saturday"); }
        }

        private bool _sunday;
        public bool Sunday
        {
            get { return _sunday; }
            set { _sunday = value; OnPropertyChanged("Sunday"); }
        }

      
    }
}

/*
 * Three bindable data holders for a calendar view. MDate describes one day cell with its date,
 * display text and state flags. MWeek pairs a DayOfWeek with its header text. MWeekCollection
 * groups a list of MDate items with selection and disable flags. Each setter stores the value and
 * raises PropertyChanged with the property's name every time, even when the value is unchanged.
 */
using System;
using System.ComponentModel;

namespace Pro.ExControls.Controls.Date
{
    public class MWeekCollection : INotifyPropertyChanged
    {
        bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; NotifyPropertyChanged("IsSelected"); }
        }

        System.Collections.Generic.List<MDate> collection;
        /// <summary>
        /// Only replacing the whole list raises a notification. Adding items to the List or
        /// removing them tells bindings nothing.
        /// </summary>
        public System.Collections.Generic.List<MDate> Collection
        {
            get { return collection; }
            set { collection = value; NotifyPropertyChanged("Collection"); }
        }

        bool disable;
        public bool Disable
        {
            get { return disable; }
            set { disable = value; NotifyPropertyChanged("Disable"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name strings passed in must match the property names exactly, or bound targets will
        /// not refresh. When no handler is attached, nothing happens.
        /// </summary>
        void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class MWeek : INotifyPropertyChanged
    {
        string text;
        public string Text
        {
            get { return text; }
            set { text = value; NotifyPropertyChanged("Text"); }
        }

        DayOfWeek value;
        public DayOfWeek Value
        {
            get { return this.value; }
            // this.value refers to the field, because the bare value inside a setter is its
            // implicit parameter.
            set { this.value = value; NotifyPropertyChanged("Value"); }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class MDate : INotifyPropertyChanged
    {
        string text;
        public string Text
        {
            get { return text; }
            set { text = value; NotifyPropertyChanged("Text"); }
        }

        DateTime value;
        public DateTime Value
        {
            get { return this.value; }
            // The field and the setter parameter share the name value, so the field is reached
            // through this, as in MWeek.
            set { this.value = value; NotifyPropertyChanged("Value"); }
        }

        bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; NotifyPropertyChanged("IsSelected"); }
        }

        bool otherMonth;
        public bool OtherMonth
        {
            get { return otherMonth; }
            set { otherMonth = value; NotifyPropertyChanged("OtherMonth"); }
        }

        bool disable;
        public bool Disable
        {
            get { return disable; }
            set { disable = value; NotifyPropertyChanged("Disable"); }
        }

        bool isToday;
        public bool IsToday
        {
            get { return isToday; }
            set { isToday = value; NotifyPropertyChanged("IsToday"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same notification pattern as the other two classes. A misspelled name string leaves that
        /// binding stale without any error.
        /// </summary>
        void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

/*
 * Holds one selectable filter entry (check state, id, quality, display text and an arbitrary
 * value) for data binding. Each setter stores its value and then raises PropertyChanged with that
 * property's name, even when the new value equals the old one, so bound views refresh after every
 * assignment.
 */
using System.ComponentModel;

namespace Pro.ExControls.UserControls.Filter
{
    public class FilterItem : INotifyPropertyChanged
    {
        private bool _check;
        private long _id;
        private long _quality;
        private string _text;
        private object _value;

        public bool Check
        {
            get => _check;
            set
            {
                _check = value;
                OnPropertyChanged("Check");
            }
        }

        public long Id
        {
            get => _id;
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public long Quality
        {
            get => _quality;
            set
            {
                _quality = value;
                OnPropertyChanged("Quality");
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public object Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // With no subscribers the event is null, so the change is silently not reported
            // instead of throwing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}

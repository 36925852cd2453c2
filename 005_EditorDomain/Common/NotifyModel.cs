using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Editor.Domain.Common
{
    /// <summary> A row shown in a grid whose values change while it is shown (progress counts, checks). </summary>
    public class NotifyModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T aField, T aValue, [CallerMemberName] string aName = null)
        {
            if (EqualityComparer<T>.Default.Equals(aField, aValue))
                return;
            aField = aValue;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(aName));
        }
    }
}

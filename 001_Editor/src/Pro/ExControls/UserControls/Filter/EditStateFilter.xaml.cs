/*
 * Shows a checkable list of FilterItem entries in ListBox_Enum and returns the ones the user
 * ticked. The control binds its own collection on load, and assigning EnumSource swaps in a
 * caller's collection and rebinds at once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Pro.ExControls.UserControls.Filter;

namespace Pro.ExControls.UserControls.Filter
{
    /// <summary>
    /// EditStateFilter.xaml 的交互逻辑
    /// </summary>
    public partial class EditStateFilter : UserControl
    {
        private ObservableCollection<FilterItem> _EditStates;

        public EditStateFilter()
        {
            InitializeComponent();
            _EditStates = new ObservableCollection<FilterItem>();
            this.Loaded += EditStateFilter_Loaded;
        }

        private void EditStateFilter_Loaded(object sender, RoutedEventArgs e)
        {
             ListBox_Enum.ItemsSource = _EditStates;
        }
        public ObservableCollection<FilterItem> EnumSource
        {
            get { return _EditStates; }
            set { _EditStates = value; ListBox_Enum.ItemsSource = _EditStates;}  
        }

        public List<FilterItem> GetSelectedList()
        {
            List<FilterItem> filter = new List<FilterItem>();
            foreach (FilterItem item in _EditStates)
            {
                // Returns the same item objects held in the source, not copies, and an empty list
                // when none is checked.
                if (item.Check == true)
                    filter.Add(item);
            }
            return filter;
        }
    }
}

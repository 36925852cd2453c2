/*
 * Lists FilterItem entries in a ListBox and collects the ones whose Check flag is set. The control
 * starts with an empty collection that is bound on Loaded. Assigning EnumSource swaps the
 * collection and rebinds it at once, and GetSelectedList reads whichever collection is current.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ExControls.UserControls.Filter
{
    /// <summary>
    /// EnumFilter.xaml 的交互逻辑
    /// </summary>
    public partial class EnumFilter : UserControl
    {
        private ObservableCollection<FilterItem> m_enumSource;
        public EnumFilter()
        {
            InitializeComponent();
            m_enumSource = new ObservableCollection<FilterItem>() { };
            Loaded += (_, args) => {
                ListBox_Enum.ItemsSource = m_enumSource;
            };
        }

        public ObservableCollection<FilterItem> EnumSource {
            get {
                return m_enumSource;
            }
            set {
                m_enumSource = value;
                ListBox_Enum.ItemsSource = m_enumSource;
            }
        }

        /// <summary>
        /// Keeps source order: items A (checked), B and C (checked) give [A, C], and an empty
        /// source gives an empty list.
        /// </summary>
        public List<FilterItem> GetSelectedList() {
            List<FilterItem> lstSelected = new List<FilterItem>();
            foreach (var item in m_enumSource){
                if (item.Check) {
                    lstSelected.Add(item);
                }
            }
            return lstSelected;
        }
    }
}

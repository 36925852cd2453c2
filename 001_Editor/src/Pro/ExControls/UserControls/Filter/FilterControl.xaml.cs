/*
 * Shows active filter conditions as a row of labels: three fixed labels named FilterTemplate,
 * FilterText and FilterReport, plus a pool of header labels built in code. Every setter that
 * changes a label's content or visibility calls SetClearVisibility, which counts the visible
 * labels. It shows the clear button at two or more and hides the whole control at zero. Header
 * labels are addressed by a string tag, and FindLabelByTag hands out an untagged label as a free
 * slot. Close clicks on labels are re-raised as this control's public events.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pro.ExControls.UserControls.Filter
{
    /// <summary>
    /// FilterControl.xaml 的交互逻辑
    /// </summary>
    public partial class FilterControl : UserControl
    {
        /// <summary>
        /// Sets how many header labels InitSearchHeader builds; it defaults to 4, and changing it
        /// rebuilds the pool through OnHeaderCountPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty HeaderCountProperty;

        public int HeaderCount
        {
            get { return (int)GetValue(HeaderCountProperty); }
            set { SetValue(HeaderCountProperty, value); }
        }


        public StackPanel MainStackPanel { set; get; }

        /// <summary>
        /// Pool of header labels in creation order; a null Tag marks a label as free for
        /// FindLabelByTag to claim.
        /// </summary>
        public List<FilterLabel> HeaderList;

        public FilterControl()
        {
            // The list must exist before InitSearchHeader fills it, and InitializeComponent must
            // run first so that MyStackPanel exists.
            HeaderList = new List<FilterLabel>();
            InitializeComponent();
            FilterTemplate.Visibility = Visibility.Collapsed;
            FilterText.Visibility = Visibility.Collapsed;
            FilterReport.Visibility = Visibility.Collapsed;
            FilterClear.Visibility = Visibility.Collapsed;
            InitSearchHeader();
            // The control starts collapused and stays hidden until a setter makes some label
            // visible and SetClearVisibility shows it.
            Visibility = Visibility.Collapsed;
        }

        static FilterControl()
        {
            HeaderCountProperty =
                DependencyProperty.Register("HeaderCount", typeof(int), typeof(FilterControl),
                    new PropertyMetadata(4, OnHeaderCountPropertyChanged));
        }

        private static void OnBorderBrushPropertyChanged(DependencyObject obj,
    DependencyPropertyChangedEventArgs args)
        {
            FilterControl cl = (FilterControl)obj;
            // Mirrors the control's BorderBrush onto the inner aBorder element.
            cl.aBorder.BorderBrush = cl.BorderBrush;
        }

        private static void OnHeaderCountPropertyChanged(DependencyObject obj,
            DependencyPropertyChangedEventArgs args)
        {
            FilterControl cl = (FilterControl)obj;
            cl.InitSearchHeader();
        }

        private void InitSearchHeader()
        {
            HeaderList.Clear();
            // Each label starts collapsed with a placeholder header and no Tag, so every one of
            // them is a free slot.
            for (int i = 0; i < HeaderCount; i++)
            {
                FilterLabel leb = new FilterLabel();
                leb.VerticalAlignment = VerticalAlignment.Center;
                leb.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A4C5DA"));
                leb.ConditionCloseEvent += leb_ConditionCloseEvent;
                leb.FilterHeader = "xxxxxxxx";
                leb.Margin = new Thickness(0, 0, 15, 0);
                leb.Visibility = Visibility.Collapsed;
                // Inserting at index 0 puts each new label before the earlier ones and before the
                // panel's existing children, so the panel shows them in reverse of HeaderList.
                MyStackPanel.Children.Insert(0, leb);
                HeaderList.Add(leb);
            }
            MainStackPanel = MyStackPanel;

        }

        private void leb_ConditionCloseEvent(object sender, RoutedEventArgs e)
        {
            FilterLabel lab = sender as FilterLabel;
            // Subscribers receive the label's tag as the sender, not the label itself.
            if (FilterHeaderCloseEvent != null)
            {
                FilterHeaderCloseEvent(lab.Tag, e);
            }

            // Clearing the Tag returns the label to the free pool so that a later FindLabelByTag
            // call can reuse it.
            if (lab != null && lab.Tag != null)
            {
                if (FindLabelByTag(lab.Tag.ToString()) != null)
                {
                    lab.Tag = null;
                }
            }
        }

        /// <summary>
        /// These events re-raise close clicks from the individual labels; FilterHeaderCloseEvent
        /// passes the header's tag as the sender.
        /// </summary>
        public event RoutedEventHandler FilterTemplateCloseEvent;
        public event RoutedEventHandler FilterHeaderCloseEvent;
        public event RoutedEventHandler FilterTextCloseEvent;
        public event RoutedEventHandler FilterViewCloseEvent;
        public event RoutedEventHandler FilterReportCloseEvent;
        public event RoutedEventHandler FilterClearEvent;

        public string FilterTemplateContext
        {
            get { return FilterTemplate.FilterContext; }
            set { FilterTemplate.FilterContext = value; SetClearVisibility(); }
        }

        public bool FilterHeaderContext(string aIndexFlag, string aDesc)
        {
            // The lookup may claim a free label for this tag, and that happens even when aDesc is
            // empty and the method returns false.
            FilterLabel flb = FindLabelByTag(aIndexFlag);
            if (flb != null && !string.IsNullOrEmpty(aDesc))
            {
                flb.FilterContext = aDesc;
                SetClearVisibility();
                return true;
            }
            return false;
        }

        public string FilterTextContext
        {
            get { return FilterText.FilterContext; }
            set { FilterText.FilterContext = value; SetClearVisibility(); }
        }

        public string FilterReportContext
        {
            get { return FilterReport.FilterContext; }
            set { FilterReport.FilterContext = value; SetClearVisibility(); }
        }

        public Visibility FilterTemplateVisibility
        {
            get { return FilterTemplate.Visibility; }
            set { FilterTemplate.Visibility = value; SetClearVisibility(); }
        }
        public void FilterHeaderVisibility(Visibility visibility, string tag)
        {
            // For an unknown tag this claims a free label; if no free label is left, nothing
            // changes.
            FilterLabel flb = FindLabelByTag(tag);
            if (flb != null)
            {
                flb.Visibility = visibility;
                // Collapsing releases the tag, so that label can serve a different column later.
                if (flb.Visibility == Visibility.Collapsed)
                {
                    flb.Tag = null;
                }
                SetClearVisibility();
            }
        }

        public void FilterHeaderVisibilityAll(Visibility visibility)
        {
            foreach (FilterLabel lab in HeaderList)
            {
                lab.Visibility = visibility;
                if (lab.Visibility == Visibility.Collapsed)
                {
                    lab.Tag = null;
                }
            }
            SetClearVisibility();
        }

        public Visibility FilterTextVisibility
        {
            get { return FilterText.Visibility; }
            set { FilterText.Visibility = value; SetClearVisibility(); }
        }

        public Visibility FilterReportVisibility
        {
            get { return FilterReport.Visibility; }
            set { FilterReport.Visibility = value; SetClearVisibility(); }
        }

        bool _isExact = false;
        /// <summary>
        /// Switches only the FilterText label's prefix between the exact-match and fuzzy-match
        /// captions, and does not change any visibility.
        /// </summary>
        public bool IsExact
        {
            get { return _isExact; }
            set
            {
                _isExact = value;
                if (value)
                {
                    FilterText.FilterHeader = "精确匹配：";
                }
                else
                {
                    FilterText.FilterHeader = "模糊匹配：";
                }
            }
        }

        public void SetClearVisibility()
        {
            // Example: visible text plus one visible header gives 2, which shows the clear button;
            // the text alone gives 1, which hides the button but keeps the control shown.
            int visCount = 0;
            if (FilterTextVisibility == Visibility.Visible)
            {
                visCount++;
            }
            if (FilterTemplateVisibility == Visibility.Visible)
            {
                visCount++;
            }
            foreach (FilterLabel lab in HeaderList)
            {
                if (lab.Visibility == Visibility.Visible)
                {
                    visCount++;
                }
            }
            if (FilterReportVisibility == Visibility.Visible)
            {
                visCount++;
            }

            FilterClear.Visibility = visCount >= 2 ? Visibility.Visible : Visibility.Collapsed;
            Visibility = visCount > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public void AddFilterColumn(string header, string value)
        {
        }

        private void FilterTemplate_ConditionCloseEvent(object sender, RoutedEventArgs e)
        {
            if (FilterTemplateCloseEvent != null)
            {
                FilterTemplateCloseEvent(sender, e);
            }
        }



        private void Viewfield3_ConditionCloseEvent(object sender, RoutedEventArgs e)
        {
            // Takes the label from OriginalSource rather than sender, forwards its tag, then
            // collapses that label.
            FilterLabel lab = e.OriginalSource as FilterLabel;
            if (FilterHeaderCloseEvent != null)
            {
                FilterHeaderCloseEvent(lab.Tag, e);
            }
            (e.OriginalSource as FilterLabel).Visibility = Visibility.Collapsed;
        }
        private void FilterText_ConditionCloseEvent(object sender, RoutedEventArgs e)
        {
            if (FilterTextCloseEvent != null)
            {
                FilterTextCloseEvent(sender, e);
            }
        }
        /// <summary>
        /// Collapses the whole control only when no header, template, text or report label is
        /// visible; the clear button is left as it is.
        /// </summary>
        private void aBorder_Click(object sender, RoutedEventArgs e)
        {
            bool hideContainer = true;
            foreach (FilterLabel lab in HeaderList)
            {
                if (lab.Visibility == Visibility.Visible)
                {
                    hideContainer = false;
                    break;
                }
            }

            // Reads the elements' Visibility directly instead of the wrapper properties, which has
            // the same effect because those getters only return these values.
            if (hideContainer && FilterTemplate.Visibility == Visibility.Collapsed && FilterText.Visibility == Visibility.Collapsed && FilterReport.Visibility == Visibility.Collapsed)
            {
                Visibility = Visibility.Collapsed;
            }
        }
        private void FilterReport_ConditionCloseEvent(object sender, RoutedEventArgs e)
        {
            if (FilterReportCloseEvent != null)
            {
                FilterReportCloseEvent(sender, e);
            }
        }

        private void FilterClear_Click(object sender, RoutedEventArgs e)
        {
            if (FilterClearEvent != null)
            {
                FilterClearEvent(sender, e);
            }
        }

        /// <summary>
        /// Returns the label whose Tag string equals tag, or else claims a free label by writing
        /// tag into it, or returns null when the pool is full.
        /// </summary>
        private FilterLabel FindLabelByTag(string tag)
        {
            FilterLabel defaultLabel = null;
            FilterLabel findLabel = null;

            foreach (FilterLabel lab in HeaderList)
            {
                // An untagged label compares as the empty string, so an empty tag matches the
                // first free label directly.
                string tagValue = "";
                if (lab.Tag != null)
                {
                    tagValue = lab.Tag.ToString();
                }
                else
                {
                    // Keeps the last free label seen before a match. For Tags [null,"A",null,"B"]
                    // and tag "C", the third label is kept and receives "C".
                    defaultLabel = lab;
                }
                if (tagValue == tag)
                {
                    findLabel = lab;
                    break;
                }
            }

            if (findLabel == null)
            {
                if (defaultLabel != null)
                {
                    // Claiming the slot here is a side effect of the lookup, which callers rely on
                    // to bind a new column to a label.
                    defaultLabel.Tag = tag;
                    return defaultLabel;
                }
                return null;
            }
            else
            {
                return findLabel;
            }

        }
    }
}

/*
 * Shows a selected count and a total record count, each as a label, number and unit text held in
 * six labels. Each string property passes straight through to one label's Content, so there is no
 * formatting or parsing; the getters call ToString on the content, which throws when a label's
 * content is null.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Pro.ExControls.UserControls
{
    /// <summary>
    /// RecordCount.xaml 的交互逻辑
    /// </summary>
    public partial class RecordCount : UserControl
    {
        public RecordCount()
        {
            InitializeComponent();
        }

        public string SelectedLabelStr
        {
            get { return SelectedLabel.Content.ToString(); }
            set { SelectedLabel.Content = value; }
        }

        public string SelectedCountTextStr
        {
            get { return SelectedCountText.Content.ToString(); }
            set { SelectedCountText.Content = value; }
        }

        public string SelectedUnitLabelStr
        {
            get { return SelectedUnitLabel.Content.ToString(); }
            set { SelectedUnitLabel.Content = value; }
        }
        public string RecordLabelStr
        {
            get { return RecordLabel.Content.ToString(); }
            set { RecordLabel.Content = value; }
        }

        public string RecordCountTextStr
        {
            get { return RecordCountText.Content.ToString(); }
            set { RecordCountText.Content = value; }
        }

        public string RecordUnitLabelStr
        {
            get { return RecordUnitLabel.Content.ToString(); }
            set { RecordUnitLabel.Content = value; }
        }

        /// <summary>
        /// Sets the brush of the selected count only, leaving the other five labels unchanged.
        /// </summary>
        public Brush SelectedCountTextColor
        {
            get { return SelectedCountText.Foreground; }
            set { SelectedCountText.Foreground = value; }
        }
    }
}

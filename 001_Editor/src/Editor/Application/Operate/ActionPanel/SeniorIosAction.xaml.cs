namespace Editor.Application.Operate.ActionPanel
{
    public partial class SeniorIosAction
    {
        public SeniorIosAction()
        {
            // InitializeComponent must run first so comboBox_Search and RecordCount exist before
            // use.
            InitializeComponent();
            // The search box lists the same searches the helper binds.
            comboBox_Search.ItemsSource = Editor.Domain.Common.CommonDataSource.SeniorIosSearchSource;
        }
    }
}

namespace Editor.Application.Operate.ActionPanel
{
    public partial class SeniorIosAction
    {
        public SeniorIosAction()
        {
            // InitializeComponent must run first so comboBox_Search and RecordCount exist before
            // use.
            InitializeComponent();
            // Search box and record counter share ArticleSource, so both follow the same list.
            comboBox_Search.ItemsSource = Store2.StoreHelper.ArticleSource;
            RecordCount.SetSource(Store2.StoreHelper.ArticleSource);
        }
    }
}

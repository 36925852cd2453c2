/*
 * Small notice dialog whose three buttons all close it. Before closing, the go-to button calls the
 * account manager's GotoAccountManage delegate to open account management, but only if that
 * delegate has been assigned.
 */
namespace Editor.Application.NoticeWindow
{
    /// <summary>
    /// AccountEmpty.xaml 的交互逻辑
    /// </summary>
    public partial class AccountEmpty
    {
        public AccountEmpty()
        {
            InitializeComponent();
        }

        private void OnButtonOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void OnButtonCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void OnButtonGotoClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // 打开编辑器企业账号管理
            if (Editor.BLL.Factory.AccountManager.GotoAccountManage != null)
                Editor.BLL.Factory.AccountManager.GotoAccountManage();
            // Closes whether or not a handler was assigned.
            Close();
        }
    }
}

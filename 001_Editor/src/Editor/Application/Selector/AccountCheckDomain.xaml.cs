/*
 * A popup window lists the given domain strings, one per line, in a text editor, and closes when
 * its close button is clicked. The constructor builds the XAML component, wires the close handler,
 * then fills the editor; LoadDomain is public, so it can be called again later.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Pro.ExControls.Windows;
using Editor.Domain.Common;
using System.Text;

namespace Editor.Application.Selector
{
    /// <summary>
    /// 允许操作域名（用于账户）
    /// </summary>
    public partial class AccountCheckDomain : PopupWindow
    {

        #region 构造函数
        public AccountCheckDomain(List<string> aDomain)
        {
            InitializeComponent();
            Init();
            LoadDomain(aDomain);
        }
        #endregion

        #region 加载域名
        public void LoadDomain(List<string> aDomain)
        {
            try
            {
                InvokeHelper.Invoke(this.TextEditor_Domain, () =>
                {
                    StringBuilder sb = new StringBuilder();
                    // A null or empty list leaves whatever text the editor already holds
                    // unchanged.
                    if (aDomain != null && aDomain.Count > 0)
                    {
                        foreach (var item in aDomain)
                        {
                            // AppendLine adds a line break after every item, including the last,
                            // so ["a", "b"] yields two lines plus a trailing break.
                            sb.AppendLine(item);
                        }
                        this.TextEditor_Domain.Text = sb.ToString();
                    }

                }, DispatcherPriority.Normal);
            }
            catch (System.Exception ex)
            {
                // Exceptions from scheduling or filling the editor are logged and not rethrown.
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 初始化
        private void Init()
        {
            try
            {

                this.button_close.Click += Button_close_Click;

            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 点击关闭页面
        private void Button_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();

        }
        #endregion
    }
}

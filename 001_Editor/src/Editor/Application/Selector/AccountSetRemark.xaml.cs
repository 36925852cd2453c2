/*
 * Shows a popup for editing an account's remark text. The constructor puts the current remark in
 * the text box. OK stores the trimmed text in ReturnData, sets ReturnResult to true and closes.
 * Cancel closes with ReturnResult set to false.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace Editor.Application.Selector
{
    /// <summary>
    /// AccountSetRemark.xaml 的交互逻辑
    /// </summary>
    public partial class AccountSetRemark : Pro.ExControls.Windows.PopupWindow
    {
        /// <summary>
        /// Stays false unless OK is clicked, so closing the window from its frame also reads as a
        /// cancel.
        /// </summary>
        public Boolean ReturnResult = false;
        public String ReturnData = "";

        /// <summary>
        /// 账户名备注窗口
        /// </summary>
        /// <param name="aRemark">备注名称</param>
        public AccountSetRemark(String aRemark)
        {
            InitializeComponent();
            this.button_OK.Click += button_OK_Click;
            this.button_Cancel.Click += button_Cancel_Click;
            this.textBox_Remark.Text = aRemark;
        }

        private void button_Cancel_Click(Object a, RoutedEventArgs b)
        {
            try
            {
                this.ReturnResult = false;
                this.Close();
            }
            catch (Exception errs)
            {
                LogHelper.Log.Print.Error(errs);
            }
        }

        private void button_OK_Click(Object a, RoutedEventArgs b)
        {
            try
            {
                // Leading and trailing spaces are dropped, so a remark made only of spaces comes
                // back as an empty string.
                this.ReturnData = this.textBox_Remark.Text.Trim();
                this.ReturnResult = true;
                this.Close();
            }
            catch (Exception errs)
            {
                LogHelper.Log.Print.Error(errs);
            }
        }
    }
}

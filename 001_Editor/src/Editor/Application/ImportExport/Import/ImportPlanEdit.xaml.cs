/*
 * Runs a small popup that shows an old value next to an editable new value and hands the user's
 * choice back through two public fields. Save trims the new text, rejects an empty result with a
 * message and leaves the window open, otherwise stores the text and closes. Cancel clears the
 * result and closes. The caller reads ReturnResult and ReturnData once the window has closed.
 */
using Editor.Domain.Common;
using System;
using System.Windows;

namespace Editor.Application.ImportExport.Import
{
    /// <summary>
    /// ImportPlanEdit.xaml 的交互逻辑
    /// </summary>
    public partial class ImportPlanEdit : Pro.ExControls.Windows.PopupWindow
    {
        /// <summary>
        /// InitializeComponent has to run before Init, because Init writes to the named text boxes
        /// and buttons that it creates.
        /// </summary>
        public ImportPlanEdit(string aOld, string aNew)
        {
            InitializeComponent();
            Init(aOld, aNew);
        }

        void Init(string a, string b)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    textBox_Old.Text = a;
                    textBox_New.Text = b;

                    // The click handlers are attached only here, and Init is only called from the
                    // constructor, so each click is handled once.
                    this.button_Save.Click += Button_Save_Click;
                    this.button_Cancel.Click += Button_Cancel_Click;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ReturnData = null;
                this.ReturnResult = false;

                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trimming makes whitespace-only input count as empty: "   " becomes "" and is
                // rejected below.
                string now = this.textBox_New.Text.Trim();

                if (string.IsNullOrEmpty(now))
                {
                    Pro.ExControls.Windows.MessageDialog.Show(Obfuscator.Hidden.Text(103280));
                    return;
                }

                // The stored value is the trimmed text, not the raw box content.
                this.ReturnData = now;
                this.ReturnResult = true;

                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 备用

        /// <summary>
        /// Both fields are set only by the button handlers, so a window closed any other way leaves
        /// them at null and false, the same as Cancel.
        /// </summary>
        public string ReturnData;
        public bool ReturnResult;

        #endregion
    }
}

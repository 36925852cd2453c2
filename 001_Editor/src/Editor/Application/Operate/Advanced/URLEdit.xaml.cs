/*
 * Shows one reused popup in which the user picks a column range and one URL operation, then hands
 * the choice back through public fields. GetInstance creates the window once, owned by and
 * centered on the main window. ToShowDialog clears the previous result, reloads the range list
 * when the data type changes, and shows the window modally. Save turns the controls into a
 * URLEditModel through GetDataModel and sets ReturnResult to true, while Cancel clears both
 * results. Every exit path hides the window instead of closing it, so the same instance serves the
 * next call.
 */
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// URLEdit.xaml 的交互逻辑
    /// </summary>
    public partial class URLEdit : Pro.ExControls.Windows.PopupWindow
    {
        #region  成员变量

        /// <summary>
        /// Created on first use; because closing is cancelled and turned into Hide, this instance
        /// stays alive for the rest of the application.
        /// </summary>
        private static URLEdit _TheInstance = null;

        /// <summary>
        /// Data type whose range list is loaded into ComboBox_Range, compared in ToShowDialog so
        /// the same list is not reloaded.
        /// </summary>
        private EDataType _DataType;

        #endregion

        #region  构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        URLEdit()
        {
            InitializeComponent();
            // InitData works on the named controls created by InitializeComponent, so it has to
            // run after it.
            InitData();

        }

        #endregion

        #region 公开方法

        /// <summary>
        /// Returns the shared window and creates it on the first call only; the owner is taken from
        /// the main window current at that first call and is not updated later.
        /// </summary>
        public static URLEdit GetInstance()
        {
            if (_TheInstance == null)
            {
                _TheInstance = new URLEdit();
                _TheInstance.Owner = System.Windows.Application.Current.MainWindow;
                _TheInstance.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }
            return _TheInstance;
        }

        /// <summary>
        /// Model built by Save; set back to null by Cancel and at the start of each ToShowDialog.
        /// </summary>
        public URLEditModel ReturnData = null;

        /// <summary>
        /// True only after Save was clicked during the current showing; read together with
        /// ReturnData.
        /// </summary>
        public bool ReturnResult = false;

        public void ToShowDialog(EDataType aDataType)
        {
            try
            {
                // Reset first so a result from an earlier showing cannot carry over into this one.
                ReturnResult = false;
                ReturnData = null;

                // Example: showing for Keyword twice in a row loads KeywordURLEditSource once;
                // switching to Idea reloads the list and resets the selection to its first entry.
                if (_DataType != aDataType)
                {
                    _DataType = aDataType;
                    SetComboBoxRange(_DataType);
                }

                // Shown modally; any exception raised here or above is logged and swallowed, not
                // passed to the caller.
                InvokeHelper.Invoke(this, () =>
                {
                    ShowDialog();
                });
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// Reads the current controls into a new model. Coloums is the selected range item's Value
        /// when that is a List&lt;string&gt;, otherwise null. The checked radio button picks the
        /// operation and its trimmed text box, e.g. Append with " ?a=1 " gives URLString "?a=1";
        /// when none of the first three is checked it falls back to Delete with an empty string. On
        /// an exception the partly filled model is still returned.
        /// </summary>
        private URLEditModel GetDataModel()
        {
            URLEditModel dataModel = new URLEditModel();
            try
            {
                CommonControlItem item = null;
                List<string> coloums = null;

                item = ComboBox_Range.SelectedItem as CommonControlItem;
                if (item != null)
                {
                    coloums = item.Value as List<string>;
                }

                dataModel.Coloums = coloums;

                if (RadioButton_URL.IsChecked == true)
                {
                    dataModel.URLOpt = EURLEditOpt.URLChange;
                    dataModel.URLString = TextBox_URL.Text.Trim();
                }
                else if (RadioButton_Append.IsChecked == true)
                {
                    dataModel.URLOpt = EURLEditOpt.Append;
                    dataModel.URLString = TextBox_Append.Text.Trim();
                }
                else if (RadioButton_Parameter.IsChecked == true)
                {
                    dataModel.URLOpt = EURLEditOpt.ParameterChange;
                    dataModel.URLString = TextBox_Parameter.Text.Trim();
                }
                else
                {
                    dataModel.URLOpt = EURLEditOpt.Delete;
                    dataModel.URLString = "";
                }
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
            }
            return dataModel;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            try
            {
                this.Button_Save.Click +=new RoutedEventHandler(Button_Save_Click);//绑定相关操作方法
                this.Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);//绑定相关操作方法
                // Closing is intercepted so the window is hidden instead of destroyed.
                this.Closing+=new System.ComponentModel.CancelEventHandler(URLEdit_Closing);

                // The items are read as CommonControlItem in GetDataModel; the combo box shows
                // their Text and uses Key as the selected value.
                ComboBox_Range.SelectedValuePath = "Key";
                ComboBox_Range.DisplayMemberPath = "Text";
                // No ItemsSource is set yet at this point; SetComboBoxRange sets the index again
                // after loading a list.
                ComboBox_Range.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
            }
        }

        /// <summary>
        /// Loads the range list that matches the data type and selects its first entry. A type with
        /// no case here, such as Plan or Group, keeps whichever list was loaded before.
        /// </summary>
        private void SetComboBoxRange(EDataType aDataType)
        {   

            InvokeHelper.Invoke(this, () =>
            {
                switch (aDataType)
                {
                    case EDataType.Idea:
                        ComboBox_Range.ItemsSource = CommonDataSource.IdeaURLEditSource;
                        break;
                    case EDataType.Keyword:
                        ComboBox_Range.ItemsSource = CommonDataSource.KeywordURLEditSource;
                        break;
                    case EDataType.Android:
                        ComboBox_Range.ItemsSource = CommonDataSource.AndroidURLEditSource;
                        break;
                    case EDataType.IOS:
                        ComboBox_Range.ItemsSource = CommonDataSource.IosURLEditSource;
                        break;
                    case EDataType.Sublink:
                        ComboBox_Range.ItemsSource = CommonDataSource.SublinkURLEditSource;
                        break;
                    case EDataType.SeniorCss:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorCssURLEditSource;
                        break;
                    case EDataType.SeniorAndroid:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorAndroidURLEditSource;
                        break;
                    case EDataType.SeniorImgLink:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorImgLinkURLEditSource;
                        break;
                    case EDataType.SeniorGolden:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorGoldenURLEditSource;
                        break;
                    case EDataType.SeniorAndroidMulti:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorAndroidMultiURLEditSource;
                        break;
                    case EDataType.SeniorBooth:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorBoothURLEditSource;
                        break;
                    case EDataType.SeniorBanner:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorBannerURLEditSource;
                        break;
                    case EDataType.SeniorBooking:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorBookingURLEditSource;
                        break;
                    case EDataType.SeniorDetail:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorDetailURLEditSource;
                        break;
                    case EDataType.SeniorIos:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorIosURLEditSource;
                        break;
                    case EDataType.SeniorIosMulti:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorIosMultiURLEditSource;
                        break;
                    case EDataType.SeniorHunter:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorHunterURLEditSource;
                        break;
                }
                ComboBox_Range.SelectedIndex = 0;
            });
        }

        #endregion



        #region 界面事件

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Cancel reports no result to the caller.
                ReturnResult = false;
                ReturnData = null;
                this.Hide();
            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
            }
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ReturnData is filled before ReturnResult becomes true, and the window is hidden
                // last.
                ReturnData = GetDataModel();
                ReturnResult = true;
                this.Hide();

            }
            catch (Exception exception)
            {
                LogHelper.Log.Print.Error(exception);
            }
        }

        private void URLEdit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps the single instance usable; a title-bar close then acts
            // like Cancel, leaving the fields as ToShowDialog reset them.
            e.Cancel = true;
            this.Hide();
        }

        #endregion

    }
}

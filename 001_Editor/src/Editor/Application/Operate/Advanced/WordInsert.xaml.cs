/*
 * Turns the settings of a word-insert panel into a WordInsertEditModel: the selected column range,
 * the text to insert, a backup flag and where the text goes. The constructor builds the XAML
 * controls and sets combo-box bindings and a default position. SetComboBoxRange then fills the
 * range list for one data type. GetDataModel reads whatever the controls hold when it is called,
 * so the range must be set first for Coloums to be non-null.
 */
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Editor.Application.Operate.Advanced {
    /// <summary>
    /// WordInsert.xaml 的交互逻辑
    /// </summary>
    public partial class WordInsert : System.Windows.Controls.UserControl {
        /// <summary>
        /// InitializeComponent creates the named controls, so it must run before InitWordInsert,
        /// which sets properties on them.
        /// </summary>
        public WordInsert() {
            InitializeComponent();
            InitWordInsert();
        }

        /// <summary>
        /// 获取处理列表
        /// </summary>
        /// <returns></returns>
        public WordInsertEditModel GetDataModel() {
            // The model is created outside the try, so the caller always gets an object. If a
            // later step throws, the error is logged and every field after that step keeps the
            // value the new model starts with.
            WordInsertEditModel aModel = new WordInsertEditModel();
            try {
                CommonControlItem aItem = null;
                List<string> aRange = null;

                // The `as` casts return null instead of throwing. With no selection, an item that
                // is not a CommonControlItem, or a Value that is not a List<string>, Coloums stays
                // null.
                aItem = this.ComboBox_Range.SelectedItem as CommonControlItem;
                if (aItem != null) {
                    aRange = aItem.Value as List<string>;
                }
                aModel.Coloums = aRange;

                // Trim strips whitespace at both ends, so "  new " becomes "new". Input made only
                // of spaces gives an empty string, which is not rejected here.
                aModel.InsertString = this.TextBox_Insert.Text.Trim();

                // IsChecked is a nullable bool, so comparing with true treats both unchecked and
                // indeterminate (null) as false.
                if (this.CheckBox_Backup.IsChecked == true) {
                    aModel.NeedBackup = true;
                }
                else {
                    aModel.NeedBackup = false;
                }
                // The buttons are tested in the order Start, End, Both, and the first checked one
                // wins. If none is checked, Post is not assigned and keeps the model's starting
                // value.
                if (this.RadioButton_Start.IsChecked == true) {
                    aModel.Post = EWordInsertPost.Start;
                }
                else if (this.RadioButton_End.IsChecked == true) {
                    aModel.Post = EWordInsertPost.End;
                }
                else if (this.RadioButton_Both.IsChecked == true) {
                    aModel.Post = EWordInsertPost.Both;
                }
            }
            catch (Exception e) {
                LogHelper.Log.Print.Error(e);
            }
            return aModel;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitWordInsert() {
            try {
                // Items are CommonControlItem: Text is shown, and Value (the column list) is read
                // back in GetDataModel. Index 0 has no effect yet because no source is bound.
                this.ComboBox_Range.SelectedValuePath = "Value";
                this.ComboBox_Range.DisplayMemberPath = "Text";
                this.ComboBox_Range.SelectedIndex = 0;

                // 默认选择头部添加方式
                this.RadioButton_Start.IsChecked = true;
            }
            catch (Exception e) {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Picks the range list for the given data type, selects its first entry, and shows the tip
        /// only for keywords. The work is handed to InvokeHelper with this control and Normal
        /// dispatcher priority rather than run inline.
        /// </summary>
        public void SetComboBoxRange(EDataType aDataType) {
            InvokeHelper.Invoke(this, () => {
                // An EDataType value with no case here leaves the previous ItemsSource in place,
                // so the list from an earlier call, or none, stays.
                switch (aDataType) {
                    case EDataType.Plan:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.PlanWordEditSource;
                        break;
                    case EDataType.Group:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.GroupWordEditSource;
                        break;
                    case EDataType.Idea:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.IdeaWordEditSource;
                        break;
                    case EDataType.Keyword:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.KeywordWordEditSource;
                        break;
                    case EDataType.Android:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.AndroidWordEditSource;
                        break;
                    case EDataType.IOS:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.IosWordEditSource;
                        break;
                    case EDataType.Sublink:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SublinkWordEditSource;
                        break;
                    case EDataType.SeniorCss:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorCssWordEditSource;
                        break;
                    case EDataType.SeniorAndroid:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorAndroidWordEditSource;
                        break;
                    case EDataType.SeniorImgLink:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorImgLinkWordEditSource;
                        break;
                    case EDataType.SeniorGolden:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorGoldenWordEditSource;
                        break;
                    case EDataType.SeniorAndroidMulti:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorAndroidMultiWordEditSource;
                        break;
                    case EDataType.SeniorBooth:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorBoothWordEditSource;
                        break;
                    case EDataType.SeniorBanner:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorBannerWordEditSource;
                        break;
                    case EDataType.SeniorBooking:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorBookingWordEditSource;
                        break;
                    case EDataType.SeniorDetail:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorDetailWordEditSource;
                        break;
                    case EDataType.SeniorIos:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorIosWordEditSource;
                        break;
                    case EDataType.SeniorIosMulti:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorIosMultiWordEditSource;
                        break;
                    case EDataType.SeniorHunter:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorHunterWordEditSource;
                        break;
                }

                // Selecting index 0 after swapping the source makes the first range of the new
                // list the default. If the new list is empty, nothing is selected and GetDataModel
                // returns a null Coloums.
                this.ComboBox_Range.SelectedIndex = 0;

                // The tip label is visible only for Keyword. It is collapsed, taking no layout
                // space, for every other type.
                if (aDataType == EDataType.Keyword) {
                    this.Label_Tip.Visibility = Visibility.Visible;
                }
                else {
                    this.Label_Tip.Visibility = Visibility.Collapsed;
                }
            }, System.Windows.Threading.DispatcherPriority.Normal);
        }
    }
}

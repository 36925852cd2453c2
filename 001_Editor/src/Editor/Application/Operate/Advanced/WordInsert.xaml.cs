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
        public WordInsert() {
            InitializeComponent();
            InitWordInsert();
        }

        /// <summary>
        /// 获取处理列表
        /// </summary>
        /// <returns></returns>
        public WordInsertEditModel GetDataModel() {
            // Builds the edit settings from the current control state. Any exception is logged and
            // the partly filled model is still returned, never null.
            WordInsertEditModel aModel = new WordInsertEditModel();
            try {
                CommonControlItem aItem = null;
                List<string> aRange = null;

                // Coloums stays null when nothing is selected or the item's Value is not a
                // List<string>, e.g. before SetComboBoxRange has bound a source.
                aItem = this.ComboBox_Range.SelectedItem as CommonControlItem;
                if (aItem != null) {
                    aRange = aItem.Value as List<string>;
                }
                aModel.Coloums = aRange;

                // Leading and trailing spaces are dropped, so a space-only entry becomes an empty
                // string.
                aModel.InsertString = this.TextBox_Insert.Text.Trim();

                if (this.CheckBox_Backup.IsChecked == true) {
                    aModel.NeedBackup = true;
                }
                else {
                    aModel.NeedBackup = false;
                }
                // If no radio button is checked, Post is left at the model's default;
                // InitWordInsert checks Start so one is normally set.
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
                // Items are CommonControlItem: Key is shown, and Value (the column list) is read
                // back in GetDataModel. Index 0 has no effect yet because no source is bound.
                this.ComboBox_Range.SelectedValuePath = "Value";
                this.ComboBox_Range.DisplayMemberPath = "Key";
                this.ComboBox_Range.SelectedIndex = 0;

                // 默认选择头部添加方式
                this.RadioButton_Start.IsChecked = true;
            }
            catch (Exception e) {
                LogHelper.Log.Print.Error(e);
            }
        }

        public void SetComboBoxRange(EDataType aDataType) {
            // WPF controls may only be touched on their owning thread, so the update goes through
            // InvokeHelper at Normal priority.
            InvokeHelper.Invoke(this, () => {
                // A data type not listed here keeps the previous source, yet the selection below
                // is still reset.
                switch (aDataType) {
                    case EDataType.PLANWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.PlanWordEditSource;
                        break;
                    case EDataType.GROUPWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.GroupWordEditSource;
                        break;
                    case EDataType.IDEAWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.IdeaWordEditSource;
                        break;
                    case EDataType.KEYWORDWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.KeywordWordEditSource;
                        break;
                    case EDataType.ANDROIDWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.AndroidWordEditSource;
                        break;
                    case EDataType.IOSWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.IosWordEditSource;
                        break;
                    case EDataType.SUBLINKWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SublinkWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVECSSWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorCssWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVEANDROIDWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorAndroidWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVEIMGLINKWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorImgLinkWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVEGOLDENKEYWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorGoldenWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVEANDROIDCOMPATIBLEWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorAndroidMultiWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVEUCBOOTHINFOWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorBoothWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVEUCBANNERINFOWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorBannerWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVEAPPBOOKINGWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorBookingWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVEAPPINFOWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorDetailWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVEIOSWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorIosWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVECOMPATIBLEWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorIosMultiWordEditSource;
                        break;
                    case EDataType.SENIORCREATIVEHUNTERWORD:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.SeniorHunterWordEditSource;
                        break;
                }

                // Reselect the first range after every source change so a range is selected
                // whenever the new source has items.
                this.ComboBox_Range.SelectedIndex = 0;

                // The tip row is shown only for keyword data and hidden again for every other
                // type.
                if (aDataType == EDataType.KEYWORDWORD) {
                    this.Label_Tip.Visibility = Visibility.Visible;
                }
                else {
                    this.Label_Tip.Visibility = Visibility.Collapsed;
                }
            }, System.Windows.Threading.DispatcherPriority.Normal);
        }
    }
}

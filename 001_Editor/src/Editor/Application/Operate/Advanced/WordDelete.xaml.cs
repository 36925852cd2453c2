/*
 * Deletion tab of the word-edit popup: lets the user choose which columns a delete applies to and
 * whether to keep a backup. The constructor sets how the range combo box shows and reads its
 * items, but the box only gets items once SetComboBoxRange is called with the current data type.
 * WordEdit calls SetComboBoxRange when the data type changes and calls GetDataModel after Save.
 * GetDataModel then copies the selected column list and the backup checkbox into a
 * WordDeleteEditModel.
 */
using Editor.Domain;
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
    /// WordDelete.xaml 的交互逻辑
    /// </summary>
    public partial class WordDelete : UserControl
    {

        /// <summary>
        /// InitializeBinding must follow InitializeComponent, because it uses ComboBox_Range, which
        /// only exists once the XAML has loaded.
        /// </summary>
        public WordDelete()
        {
            InitializeComponent();
            InitializeBinding();
        }

        /// <summary>
        /// Always returns a model, never null; if reading the controls throws, the error is logged
        /// and the partly filled model is returned.
        /// </summary>
        public WordDeleteEditModel GetDataModel()
        {
            WordDeleteEditModel dataModel = new WordDeleteEditModel();
            try
            {

                CommonControlItem commonItem = null;
                List<string> Coloums = null;
                commonItem = this.ComboBox_Range.SelectedItem as CommonControlItem;
                if (commonItem != null)
                {
                    // Coloums stays null when nothing is selected or the item's Value is not a
                    // List<string>, so callers must accept a null column list.
                    Coloums = commonItem.Value as List<string>;
                }
                dataModel.Coloums = Coloums;

                // IsChecked is a nullable bool, so an indeterminate (null) checkbox counts as no
                // backup, the same as unchecked.
                if (this.CheckBox_Backup.IsChecked == true)
                {
                    dataModel.NeedBackup = true;
                }
                else
                {
                    dataModel.NeedBackup = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return dataModel;
        }


        /// <summary>
        /// 初始化绑定数据
        /// </summary>
	    private void InitializeBinding()
        {
            try
            {
                // Each item's Text property is what the user sees, and its Value property is the
                // column list that GetDataModel later reads from SelectedItem.
                this.ComboBox_Range.SelectedValuePath = "Value";
                this.ComboBox_Range.DisplayMemberPath = "Text";
                this.ComboBox_Range.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Runs its body through InvokeHelper.Invoke at Normal dispatcher priority, replacing the
        /// range list with the one CommonDataSource holds for aDataType.
        /// </summary>
        public void SetComboBoxRange(EDataType aDataType)
        {
            InvokeHelper.Invoke(this, () =>
            {
                switch (aDataType)
                {
                    case EDataType.Plan:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.PlanWordEditSource;
                        break;
                    case EDataType.Group:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.GroupWordEditSource;
                        break;
                    case EDataType.Keyword:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.KeywordWordEditSource;
                        break;
                    case EDataType.Idea:
                        this.ComboBox_Range.ItemsSource = CommonDataSource.IdeaWordEditSource;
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
                    // A data type with no matching case, such as None, leaves the previous
                    // ItemsSource in place rather than clearing it.
                    default:
                        break;
                }

                // Selecting the first entry after each refill means GetDataModel has a selection
                // without the user touching the box.
                this.ComboBox_Range.SelectedIndex = 0;

                // The tip label is shown only for Keyword data and collapsed for every other type,
                // so it takes no layout space there.
                if (aDataType == EDataType.Keyword)
                {
                    this.Label_Tip.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Label_Tip.Visibility = Visibility.Collapsed;
                }
            }, DispatcherPriority.Normal);
        }
    }
}

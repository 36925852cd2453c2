/*
 * Embeddable form that gathers a column range, a trimmed text value and a backup flag into a
 * WordCommonEditModel. The host first calls SetComboBoxRange with a data type to load the matching
 * range list, then calls GetDataModel to read the user's choices. Nothing is stored between calls,
 * so each model reflects the controls at the moment it is built. For Keyword data an extra tip
 * label is shown.
 */
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using log4net;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// WordCommon.xaml 的交互逻辑
    /// </summary>
    public partial class WordCommon : UserControl
    {
        public WordCommon()
        {
            // InitData configures ComboBox_Range, so it has to follow InitializeComponent.
            InitializeComponent();

            InitData();

        }

        /// <summary>
        /// Builds a fresh model on each call. Coloums is the Value of the selected
        /// CommonControlItem when that value is a List&lt;string&gt;, otherwise null, e.g. when no
        /// list has been loaded yet. CommonString is the text box content without surrounding white
        /// space; exceptions are logged and the partly filled model is returned.
        /// </summary>
        public WordCommonEditModel GetDataModel()
        {
            WordCommonEditModel dataModel = new WordCommonEditModel();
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
                dataModel.CommonString = TextBox_Common.Text.Trim();
                // IsChecked is nullable; only an explicit true sets NeedBackup, so an unchecked or
                // null state counts as no backup.
                if (CheckBox_Backup.IsChecked == true)
                {
                    dataModel.NeedBackup = true;
                }
                else
                {
                    dataModel.NeedBackup = false;
                }

            }
            catch (Exception exception)
            {

                LogHelper.Log.Print.Error(exception);
            }
            return dataModel;
        }

        private void InitData()
        {
            try
            {

                // Here the selected value is the item's Value rather than Key as in URLEdit;
                // GetDataModel reads SelectedItem directly, so it does not depend on this path.
                ComboBox_Range.SelectedValuePath = "Value";
                ComboBox_Range.DisplayMemberPath = "Text";
                // Set before any ItemsSource exists; SetComboBoxRange sets it again after loading
                // a list.
                ComboBox_Range.SelectedIndex = 0;
            }
            catch (Exception exception)
            {

                LogHelper.Log.Print.Error(exception);
            }
        }

        /// <summary>
        /// Public so the host can switch the list for each data type. A type with no case keeps the
        /// previous list but still gets index 0 and the tip label update.
        /// </summary>
        public void SetComboBoxRange(EDataType aDataType)
        {   


            InvokeHelper.Invoke(this, () =>
            {
                switch (aDataType)
                {
                    case EDataType.Plan:
                        ComboBox_Range.ItemsSource = CommonDataSource.PlanWordEditSource;
                        break;
                    case EDataType.Group:
                        ComboBox_Range.ItemsSource = CommonDataSource.GroupWordEditSource;
                        break;
                    case EDataType.Idea:
                        ComboBox_Range.ItemsSource = CommonDataSource.IdeaWordEditSource;
                        break;
                    case EDataType.Keyword:
                        ComboBox_Range.ItemsSource = CommonDataSource.KeywordWordEditSource;
                        break;
                    case EDataType.Android:
                        ComboBox_Range.ItemsSource = CommonDataSource.AndroidWordEditSource;
                        break;
                    case EDataType.IOS:
                        ComboBox_Range.ItemsSource = CommonDataSource.IosWordEditSource;
                        break;
                    case EDataType.Sublink:
                        ComboBox_Range.ItemsSource = CommonDataSource.SublinkWordEditSource;
                        break;
                    case EDataType.SeniorCss:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorCssWordEditSource;
                        break;
                    case EDataType.SeniorAndroid:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorAndroidWordEditSource;
                        break;
                    case EDataType.SeniorImgLink:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorImgLinkWordEditSource;
                        break;
                    case EDataType.SeniorGolden:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorGoldenWordEditSource;
                        break;
                    case EDataType.SeniorAndroidMulti:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorAndroidMultiWordEditSource;
                        break;
                    case EDataType.SeniorBooth:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorBoothWordEditSource;
                        break;
                    case EDataType.SeniorBanner:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorBannerWordEditSource;
                        break;
                    case EDataType.SeniorBooking:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorBookingWordEditSource;
                        break;
                    case EDataType.SeniorDetail:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorDetailWordEditSource;
                        break;
                    case EDataType.SeniorIos:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorIosWordEditSource;
                        break;
                    case EDataType.SeniorIosMulti:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorIosMultiWordEditSource;
                        break;
                    case EDataType.SeniorHunter:
                        ComboBox_Range.ItemsSource = CommonDataSource.SeniorHunterWordEditSource;
                        break;
                }
                // Selects the first entry of the list just loaded.
                ComboBox_Range.SelectedIndex = 0;

                // The tip label is visible only for Keyword; every other type, including those
                // without a list case, collapses it so it takes no layout space.
                if (aDataType == EDataType.Keyword)
                {
                    Label_Tip.Visibility = Visibility.Visible;
                }
                else
                {
                    Label_Tip.Visibility = Visibility.Collapsed;
                }
            });
        }


    }

}

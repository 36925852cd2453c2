/*
 * Turns the settings of a find-and-replace panel into a WordReplaceEditModel: the column range, a
 * regex find pattern, replacement text, a backup flag and a case/whole-word option. The
 * constructor builds the controls and sets combo-box bindings. SetComboBoxRange fills the range
 * list for a data type, and GetDataModel reads the controls on demand. The find text is converted
 * so that '?' works as a one-character wildcard while every other character matches literally.
 * This is the main difference from WordInsert, whose panel shares the same range-selection steps.
 */
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Editor.Application.Operate.Advanced {
    /// <summary>
    /// WordReplace.xaml 的交互逻辑
    /// </summary>
    public partial class WordReplace : System.Windows.Controls.UserControl {
        /// <summary>
        /// The controls must exist, which InitializeComponent ensures, before InitWordReplace sets
        /// their binding paths.
        /// </summary>
        public WordReplace() {
            InitializeComponent();
            InitWordReplace();
        }

        /// <summary>
        /// 获取处理列表
        /// </summary>
        /// <returns></returns>
        public WordReplaceEditModel GetDataModel() {
            // Created before the try, so a model is always returned. After a logged exception, the
            // fields not yet assigned keep the model's starting values.
            WordReplaceEditModel aModel = new WordReplaceEditModel();
            try {
                CommonControlItem aItem = null;
                List<string> aRange = null;

                // No selection, a non-CommonControlItem item, or a Value that is not a
                // List<string> all leave Coloums null instead of throwing.
                aItem = this.ComboBox_Range.SelectedItem as CommonControlItem;
                if (aItem != null) {
                    aRange = aItem.Value as List<string>;
                }
                aModel.Coloums = aRange;

                // Escaping first makes regex metacharacters in the user's text match literally, so
                // "1.5" becomes "1\.5" and matches only that text.
                string aString = Regex.Escape(this.TextBox_Find.Text.Trim());
                // The pattern finds a backslash followed by '?', which is what Escape made of each
                // '?', and replaces it with '.'. For example, "a?c" becomes "a\?c", then "a.c",
                // which matches "abc" or "a1c". Other characters such as '*' stay escaped and
                // literal.
                aString = Regex.Replace(aString, @"\\\?", ".");
                // FindString is therefore a regex pattern. ReplaceString below is only trimmed,
                // with no escaping.
                aModel.FindString = aString;

                aModel.ReplaceString = this.TextBox_Replace.Text.Trim();

                // The nullable IsChecked counts as true only when explicitly checked; null and
                // false both give no backup.
                if (this.CheckBox_Backup.IsChecked == true) {
                    aModel.NeedBackup = true;
                }
                else {
                    aModel.NeedBackup = false;
                }

                // The two checkboxes map to four values: both checked gives CaseMatch, case only
                // gives Case, whole word only gives Match, and neither gives Normal. An
                // indeterminate box counts as unchecked.
                if (this.CheckBox_Case.IsChecked == true) {
                    if (this.CheckBox_MatchWord.IsChecked == true) {
                        aModel.ROpt = EWordReplaceOpt.CaseMatch;
                    }
                    else {
                        aModel.ROpt = EWordReplaceOpt.Case;
                    }
                }
                else {
                    if (this.CheckBox_MatchWord.IsChecked == true) {
                        aModel.ROpt = EWordReplaceOpt.Match;
                    }
                    else {
                        aModel.ROpt = EWordReplaceOpt.Normal;
                    }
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
        private void InitWordReplace() {
            try {
                // Text is displayed and Value holds the column list read by GetDataModel. Index 0
                // does nothing until a source is bound. Unlike WordInsert, there is no default
                // option to set here.
                this.ComboBox_Range.SelectedValuePath = "Value";
                this.ComboBox_Range.DisplayMemberPath = "Text";
                this.ComboBox_Range.SelectedIndex = 0;
            }
            catch (Exception e) {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Binds the range list for the data type, reselects the first entry and toggles the tip.
        /// The update goes through InvokeHelper with Normal dispatcher priority, and must run
        /// before GetDataModel can return a non-null range.
        /// </summary>
        public void SetComboBoxRange(EDataType aDataType) {
            InvokeHelper.Invoke(this, () => {
                // A data type without a case keeps whatever ItemsSource was bound before, possibly
                // none.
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

                // Resetting to index 0 makes the new list's first range the default. With an empty
                // list nothing is selected, and Coloums later comes back null.
                this.ComboBox_Range.SelectedIndex = 0;

                // Only the Keyword type shows the tip. All other types collapse it so it takes no
                // space.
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

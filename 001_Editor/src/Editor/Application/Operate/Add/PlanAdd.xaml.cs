/*
 * Collects the input for a new plan in a popup: its name, a budget or no limit, negative words,
 * schedule, regions, excluded IPs, delivery mode and pause state. Each advanced setting opens a
 * modal dialog owned by the main window and seeded with the value held in a field. On confirm, the
 * result is stored back as JSON text and the button caption summarises it. Save and Save-Continue
 * build an MPlan through GetAddData, check it with ToValidation, pass it to AddCommand.AddPlan
 * with a callback, and hide the window. The callback later closes the window; the continue variant
 * first opens the group add for the returned ids.
 */
using Editor.Application.CustomControls.SyteNor;
using Editor.BLL;
using Editor.BLL.EditorDB;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Editor.Application.Operate.Add
{
    /// <summary>
    /// Interaction logic for PlanAdd.xaml
    /// </summary>
    public partial class PlanAdd : PopupWindow
    {
        /// <summary>
        /// Holds the last confirmed negative-word choice. It starts as an empty model so GetAddData
        /// can read its lists before the dialog is ever opened. It is passed back into the dialog
        /// so earlier choices reappear.
        /// </summary>
        private AddNegativeWordModel mNegativeModel = new AddNegativeWordModel();
        /// <summary>
        /// These three hold the confirmed settings as JSON text, with "" meaning not set.
        /// GetAddData copies them into the plan unchanged.
        /// </summary>
        private string mRegions = "";
        private string mSchedule = "";
        private string mExcludeIps = "";
        /// <summary>
        /// The database the plan belongs to. It is passed to every sub-dialog, the validator and
        /// the add command, and the name and budget boxes reach it through GetTextBoxDBKey.
        /// </summary>
        private DBKey mDBKey;

        #region Method - 构造函数
        public PlanAdd(DBKey aKey)
        {
            // Must run before AddInit, which subscribes to and fills the named controls.
            InitializeComponent();
            mDBKey = aKey;
            AddInit();
        }

        private void AddInit()
        {
            try
            {
                // The text boxes ask for the key through this delegate when they need it, rather
                // than holding their own copy.
                TextBox_Name.GetDBKey = GetTextBoxDBKey;
                TextBox_Budget.GetDBKey = GetTextBoxDBKey;

                CheckBox_IsNotLimit.Checked += CheckBox_IsNotLimit_Checked;
                CheckBox_IsNotLimit.Unchecked += CheckBox_IsNotLimit_Unchecked;

                Button_NegativeWork.Click += Button_NegativeWork_Click;
                Button_Schedule.Click += Button_Schedule_Click;
                Button_ExcludeIps.Click += Button_ExcludeIps_Click;
                Button_Regions.Click += Button_Regions_Click;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                Button_SaveContinue.Click += Button_SaveContinue_Click;

                // The items expose Value and Text. GetAddData later reads SelectedItem as
                // CommonControlItem and casts Value to the enum, so a source with another item
                // type leaves the default in place.
                ComboBox_Pause.SelectedValuePath = "Value";
                ComboBox_Pause.DisplayMemberPath = "Text";
                ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                // Index 0 preselects the first entry of each source, so a value exists even if the
                // user never opens the list.
                ComboBox_Pause.SelectedIndex = 0;


                ComboBox_ShowProb.SelectedValuePath = "Value";
                ComboBox_ShowProb.DisplayMemberPath = "Text";
                ComboBox_ShowProb.ItemsSource = CommonDataSource.ShowProbSource;
                ComboBox_ShowProb.SelectedIndex = 0;


                // These captions come from the language table; the click handlers go back to the
                // same keys when a setting is cleared.
                Button_Schedule.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.AdvancedSchedule);
                Button_Regions.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.RegionsRange);
                Button_NegativeWork.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.NegativeWord);
                Button_ExcludeIps.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.exclude_ip_address);

                // Set last, after the handlers are attached, so that the Checked handler runs when
                // the box was not already checked and the budget starts disabled at "0".
                CheckBox_IsNotLimit.IsChecked = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region Member - 定向  不限示例 定义

        private void Button_ExcludeIps_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Seeded with the current JSON. A cancelled dialog leaves mExcludeIps and the
                // caption untouched.
                var win = new Editor.Application.Operate.Advanced.ExcludeIpsEdit(mDBKey, mExcludeIps);
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();

                if (!win.ReturnResult)
                    return;

                var data = win.ReturnData;
                // A null or empty list is stored as "" rather than as an empty JSON array, keeping
                // the same not-set value the other settings use.
                if (data.ReplaceExcludeIps != null && data.ReplaceExcludeIps.Count > 0)
                    mExcludeIps = Editor.Domain.Common.JsonHelper.SerializeObject(data.ReplaceExcludeIps);
                else
                    mExcludeIps = "";

                // The stored text is parsed back only to count the entries. For example, three IPs
                // format the title with 3. The null check also covers the empty case, which
                // restores the default caption.
                var ipsList = JsonHelper.Deserialize<List<string>>(mExcludeIps);
                if (ipsList == null || ipsList.Count == 0)
                {
                    Button_ExcludeIps.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.exclude_ip_address);
                }
                else
                {
                    string content = string.Format(Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.Plan_Create_ExcludeIpsTitle), ipsList.Count, 100);

                    Button_ExcludeIps.Content = content;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        //不限
        private void CheckBox_IsNotLimit_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Zero stands for no limit. GetAddData also forces 0 whenever the box is checked,
                // whatever the text says.
                TextBox_Budget.IsEnabled = false;
                TextBox_Budget.Text = "0";
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void CheckBox_IsNotLimit_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The text is cleared and focus moves to the box so the user can type a limit
                // right away.
                TextBox_Budget.IsEnabled = true;
                TextBox_Budget.Text = "";
                TextBox_Budget.Focus();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region Method - 否定词
        private void Button_NegativeWork_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The current model is passed in so the dialog shows earlier choices. On confirm,
                // the returned model replaces it as a whole.
                var win = new Operate.Advanced.AddNegativeWord(mDBKey, mNegativeModel);
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();

                if (!win.ReturnResult)
                    return;

                mNegativeModel = win.ReturnData;

                // Each count stays 0 when the model or its list is null. For example, 2 broad and
                // 0 exact words format the caption with 2 and 0, while 0 and 0 restore the plain
                // caption.
                int negativeCount = 0;
                int exactNegativeCount = 0;
                if (mNegativeModel != null && mNegativeModel.Negative != null && mNegativeModel.Negative.Count > 0)
                    negativeCount = mNegativeModel.Negative.Count;

                if (mNegativeModel != null && mNegativeModel.ExactNegative != null && mNegativeModel.ExactNegative.Count > 0)
                    exactNegativeCount = mNegativeModel.ExactNegative.Count;

                if (0 == negativeCount && 0 == exactNegativeCount)
                {
                    Button_NegativeWork.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.NegativeWord);
                }
                else
                {
                    string content = string.Format(Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.RelevantContentCount), negativeCount, exactNegativeCount);
                    Button_NegativeWork.Content = content;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region Method - 推广地区
        private void Button_Regions_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var win = new Operate.Advanced.PlanRegionsEdit(mDBKey, mRegions);
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();

                if (!win.ReturnResult)
                    return;

                var data = win.ReturnData;
                // A null ReplaceRegion keeps the previous mRegions, so confirming without a region
                // list does not clear an earlier choice.
                if (data.ReplaceRegion != null)
                    mRegions = JsonHelper.SerializeObject(data.ReplaceRegion);

                // The caption depends on the stored text: exactly "all" or "none" get fixed
                // captions, empty gets the localised default, and anything else is shown as
                // custom.
                if (mRegions == "all")
                {
                    Button_Regions.Content = "All regions";
                }
                else if (mRegions == "none")
                {
                    Button_Regions.Content = "No regions";
                }
                else if (string.IsNullOrEmpty(mRegions))
                {
                    Button_Regions.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.RegionsRange);
                }
                else
                {
                    Button_Regions.Content = "Custom regions";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region Method - 投放时间
        private void Button_Schedule_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var win = new Operate.Advanced.PlanSchedule(mDBKey, mSchedule);
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();

                if (!win.ReturnResult)
                    return;

                var data = win.ReturnData;
                // Unlike the regions handler, any non-null result overwrites mSchedule, even when
                // its ReplaceSchedule is null.
                if (data != null)
                    mSchedule = JsonHelper.SerializeObject(data.ReplaceSchedule);

                if (string.IsNullOrEmpty(mSchedule))
                {
                    Button_Schedule.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.AdvancedSchedule);
                }
                else
                {
                    // Preset schedules are recognised by comparing the hash code of the JSON text
                    // with the hashes held in DafaultValueConfig. Any other hash is shown as
                    // custom.
                    int hashCode = mSchedule.GetHashCode();
                    if (hashCode == DafaultValueConfig.ScheduleAllHashCode)
                        Button_Schedule.Content = "All day";
                    else if (hashCode == DafaultValueConfig.ScheduleWorkDayHashCode)
                        Button_Schedule.Content = "Workdays";
                    else if (hashCode == DafaultValueConfig.ScheduleWeekendHashCode)
                        Button_Schedule.Content = "Weekends";
                    else
                        Button_Schedule.Content = "Custom schedule";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region Event - 保存
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // GetAddData logs any exception and still returns the model it has filled so far,
                // so ToValidation is the step that decides whether the add starts.
                MPlan model = GetAddData(mDBKey);

                if (ToValidation(model))
                {
                    // The window is hidden, not closed, so it stays alive until the callback
                    // closes it when the add finishes.
                    Command.AddCommand.AddPlan(mDBKey, model, Callback_AddDo);
                    Hide();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region Event - 保存继续

        //保存  继续添加
        private void Button_SaveContinue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MPlan model = GetAddData(mDBKey);

                if (ToValidation(model))
                {
                    // Same flow as Save, except that Callback_AddNext also opens the group add for
                    // the ids of the new plans.
                    Command.AddCommand.AddPlan(mDBKey, model, Callback_AddNext);
                    Hide();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        #endregion
        #region Event - 关闭
        //关闭
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing drops every collected setting; nothing is added.
                Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region Method - 验证输入的计划名称
        /// <summary>
        /// Returns true only when BPlan.ToValid reports no results. Otherwise it shows just the
        /// first message and returns false. An exception also returns false, so AddPlan is not
        /// reached in that case.
        /// </summary>
        public bool ToValidation(Editor.Domain.EditorDB.MPlan aModel)
        {
            try
            {
                List<ValidResult> validResult = Editor.BLL.EditorDB.BPlan.ToValid(mDBKey, aModel, null, false);
                if (validResult != null && validResult.Count > 0)
                {
                    MessageDialog.Show(validResult[0].Message);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }
        #endregion
        #region Method - 获取 添加的计划model
        private MPlan GetAddData(DBKey aKey)
        {
            // The model starts from BPlan's defaults for this database, and the form's values then
            // overwrite them; fields the form does not set keep those defaults.
            MPlan model = new MPlan();

            try
            {
                BPlan.SetAddDefault(aKey, model);

                //计划名称
                model.Name = TextBox_Name.GetTextTrim();

                //预算
                double budget = 0;
                // IsChecked is a nullable bool, so comparing with true treats an indeterminate
                // state the same as unchecked.
                if (CheckBox_IsNotLimit.IsChecked == true)
                {
                    budget = 0;
                }
                else
                {
                    // MyConvert turns text that cannot be parsed into a number. The "f2" round
                    // trip then keeps two decimals, e.g. "12.346" becomes 12.35.
                    budget = MyConvert.ToDouble(TextBox_Budget.GetTextTrim());
                    budget = MyConvert.ToDouble(budget.ToString("f2"));
                }
                model.Budget = budget;

                //否定词
                if (mNegativeModel.Negative == null || mNegativeModel.Negative.Count == 0)
                {
                    model.Negative = "";
                }
                else
                {
                    model.Negative = JsonHelper.SerializeObject(mNegativeModel.Negative);
                }

                if (mNegativeModel.ExactNegative == null || mNegativeModel.ExactNegative.Count == 0)
                {
                    model.ExactNegative = "";
                }
                else
                {
                    model.ExactNegative = JsonHelper.SerializeObject(mNegativeModel.ExactNegative);
                }


                //计划投放时间
                model.Schedule = mSchedule;
                //推广地区
                model.Regions = mRegions;
                model.ExcludeIps = mExcludeIps;

                //投放方式
                EShowProb showprob = EShowProb.Standard;
                // Stays Standard, and pause below stays Pause, when nothing is selected or the
                // item is not a CommonControlItem.
                CommonControlItem showItem = null;
                showItem = ComboBox_ShowProb.SelectedItem as CommonControlItem;
                if (null != showItem)
                {
                    showprob = (EShowProb)showItem.Value;
                }
                model.ShowProb = showprob;

                //暂停
                EPause pause = EPause.Pause;
                CommonControlItem pauseItem = null;
                pauseItem = ComboBox_Pause.SelectedItem as CommonControlItem;
                if (null != pauseItem)
                {
                    pause = (EPause)pauseItem.Value;
                }
                model.Pause = pause;

                // These run after every field has been set, so whatever they derive sees the final
                // values.
                BPlan.UpdateRepeat(model);
                BPlan.UpdateBak(model);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            return model;
        }

        #endregion
        #region Method - 获取 TextBox的数据库对象
        /// <summary>
        /// Handed to the name and budget boxes as a delegate in AddInit.
        /// </summary>
        private DBKey GetTextBoxDBKey()
        {
            return mDBKey;
        }
        #endregion

        private void Callback_AddNext(List<long> uuids)
        {
            try
            {
                // Opens the group add only when ids come back. The close then goes through
                // InvokeHelper on this window at Normal priority.
                if (uuids != null)
                    Command.AddCommand.ShowGroupAdd(mDBKey, uuids);

                InvokeHelper.InvokeOnCheck(this, new Action(this.AddNext), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Callback_AddDo(List<long> uuids)
        {
            try
            {
                // Ignores the ids and only schedules the close.
                InvokeHelper.InvokeOnCheck(this, new Action(this.AddDo), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void AddNext()
        {
            // Closing here releases the window that the save handler only hid.
            this.Close();
        }



        private void AddDo()
        {
            this.Close();
        }
    }
}

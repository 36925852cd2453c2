/*
 * Backs a WPF panel for editing search plans: it wires the panel's controls, loads the currently
 * selected plans whenever ToLoadData is called, and turns user edits into
 * Command.EditCommand.Plan_Edit calls keyed by a field name. ToLoadData blocks edits, records the
 * DBKey and queues a task; TaskEdit_ClearData then runs ToClear_Data under a lock. ToClear_Data
 * reads the selection from GetSelectedUuid and either shows one plan's values through SetControl
 * or shows placeholders for several plans through SetControlMulti, and only then allows edits
 * again. Each handler that sends an edit first passes EditCheck. With one plan it compares the new
 * value against the stored plan and sends only on a difference; with several plans it always
 * sends.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Editor.Application.CustomControls;
using Editor.Application.Operate.Advanced;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Pro.Common;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// The helper is created by the PlanEdit control and keeps per-selection state: the DBKey, the
    /// selected plan ids and the stored plan, which every Plan_Edit call reads.
    /// </summary>
    public class PlanEditHelper
    {
        /// <summary>
        /// 所属控件
        /// </summary>
        private PlanEdit aControl;

        /// <summary>
        /// Placeholder text meaning "multiple values". It is shown on the buttons at start, after a
        /// clear and when several plans are selected.
        /// </summary>
        private readonly string DefaultText;

        /// <summary>
        /// The plan being edited when exactly one is selected, or null otherwise. Handlers use its
        /// null state to choose between always sending and diff-and-send.
        /// </summary>
        private MPlan aEditData;

        /// <summary>
        /// Key of the last multi-plan selection, built by GenerateMultiKey. It is reset to ""
        /// whenever a single plan is loaded or the panel is cleared, so a later multi selection
        /// always rebuilds the placeholders.
        /// </summary>
        private string aNewMulti;
        /// <summary>
        /// Fresh MPlan used only in multi-plan mode. It records the last Name and Budget sent from
        /// the text boxes, so the same value typed again is not re-sent to all selected plans.
        /// </summary>
        private MPlan aNewData;
        /// <summary>
        /// Cleared by ToLoadData and set again only at the end of ToClear_Data, after the controls
        /// have been filled. While it is false, EditCheck rejects all edits, so control changes
        /// made during loading are not sent as commands.
        /// </summary>
        private bool isAllowChange;
        /// <summary>
        /// Required by EditCheck. It is set true as the last step of InitControl, so if wiring
        /// throws earlier, editing stays disabled.
        /// </summary>
        private bool isAllowSave;
        /// <summary>
        /// 当前加载无名的SolutionID(以便在ToLoadData方法中过滤掉无效的请求)
        /// </summary>
        private DBKey CurrentDBKey;


        /// <summary>
        /// 当前点击的计划Uuid集合
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Ids of the plans being edited. It is refilled from GetSelectedUuid on each load and
        /// passed as the target list of every Plan_Edit call. A count of 0 makes EditCheck fail.
        /// </summary>
        private List<long> CurrentPlanUuid;


        /// <summary>
        /// Task queue whose callback is TaskEdit_ClearData. ToLoadData posts a state carrying the
        /// DBKey, so loading runs through the queue instead of inside the caller.
        /// </summary>
        private LIFOTaskTimer TaskEdit;

        /// <summary>
        ///  解决并发编辑问题
        /// </summary>
        private object thisFlagUpdateLock;

        /// <summary>
        /// Fields are set before InitControl because the event wiring there uses DefaultText, and
        /// the handlers read CurrentPlanUuid.
        /// </summary>
        public PlanEditHelper(PlanEdit aControl)
        {
            DefaultText = "（多个值）";
            aNewMulti = "";
            CurrentPlanUuid = new List<long>();
            // Any fresh object works as a lock target here. It is used only by TaskEdit_ClearData
            // so that two queued loads never fill the controls at the same time.
            thisFlagUpdateLock = Pro.Common.MyTools.NewGuid();

            this.aControl = aControl;

            // Wires every control at once. Failures are logged, not thrown, and then isAllowSave
            // stays false.
            InitControl();
        }

        #region InitControl

        /// <summary>
        /// Attaches handlers and data sources to each control of the panel. Both text boxes share
        /// TextBox_ValueChanged and tell themselves apart by their tag. Both combo boxes start with
        /// no selection, so nothing is sent until the user picks an item.
        /// </summary>
        private void InitControl()
        {
            try
            {
                //任务队列
                TaskEdit = new LIFOTaskTimer(TaskEdit_ClearData);

                // A left click on the panel moves focus to the nearest focusable ancestor. This
                // lets a text box that loses focus report its pending value.
                aControl.MouseLeftButtonDown += aControl_MouseLeftButtonDown;

                //名称
                aControl.TextBox_Name.GetDBKey = GetDBKey;
                // Name and Budget share one handler. TextBox_ValueChanged tells them apart by the
                // sender's string form.
                aControl.TextBox_Name.ValueChanged = TextBox_ValueChanged;

                //预算
                aControl.TextBox_Budget.GetDBKey = GetDBKey;
                aControl.TextBox_Budget.ValueChanged = TextBox_ValueChanged;

                //无上限
                aControl.CheckBox_IsNotLimit.IsChecked = false;
                aControl.CheckBox_IsNotLimit.Checked += CheckBox_IsNotLimit_Checked;
                aControl.CheckBox_IsNotLimit.Unchecked += CheckBox_IsNotLimit_Unchecked;

                //日程
                aControl.Button_Schedule.Content = DefaultText;
                aControl.Button_Schedule.Click += Button_Schedule_Click;

                //地域
                aControl.Button_Regions.Content = DefaultText;
                aControl.Button_Regions.Click += Button_Regions_Click;

                //否定词
                aControl.Button_NegativeWord.Content = DefaultText;
                aControl.Button_NegativeWord.Click += Button_NegativeWord_Click;

                //IP排除
                aControl.Button_ExcludeIps.Content = DefaultText;
                aControl.Button_ExcludeIps.Click += Button_ExcludeIps_Click;

                //暂停推广(下拉框)
                aControl.ComboBox_Pause.SelectedValuePath = "Value";
                aControl.ComboBox_Pause.DisplayMemberPath = "Text";
                // Items are CommonControlItem objects. SelectedValuePath and DisplayMemberPath
                // point at their Value and Text, and the handlers cast Value to EPause.
                aControl.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                aControl.ComboBox_Pause.SelectedItem = null;
                aControl.ComboBox_Pause.SelectionChanged += ComboBox_Pause_SelectionChanged;

                //智能创意(下拉框)
                aControl.ComboBox_ShowProb.SelectedValuePath = "Value";
                aControl.ComboBox_ShowProb.DisplayMemberPath = "Text";
                aControl.ComboBox_ShowProb.ItemsSource = CommonDataSource.ShowProbSource;
                aControl.ComboBox_ShowProb.SelectedItem = null;
                aControl.ComboBox_ShowProb.SelectionChanged += ComboBox_ShowProb_SelectionChanged;

                aControl.Label_Status.Content = "";
                // Set last, so editing is allowed only after all wiring succeeded.
                isAllowSave = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 组装计划

        /// <summary>
        /// Sends the chosen smart-creative value (EShowProb). A null selection, which happens after
        /// a clear or a multi load, sends nothing. With one plan, the value is sent only if it
        /// differs from the stored ShowProb.
        /// </summary>
        private void ComboBox_ShowProb_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

            try
            {
                if (!EditCheck())
                    return;
                if (aControl.ComboBox_ShowProb.SelectedItem != null)
                {
                    // The selected item is a CommonControlItem because ItemsSource is
                    // ShowProbSource. Its Value is cast straight to the enum.
                    EShowProb iValue = (EShowProb)(aControl.ComboBox_ShowProb.SelectedItem as CommonControlItem).Value;
                    if (aEditData != null)
                    {
                        if (aEditData.ShowProb != iValue)
                        {
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "ShowProb", iValue);
                        }
                    }
                    else
                    {
                        Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "ShowProb", iValue);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        //否定词
        private void Button_NegativeWord_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (!EditCheck())
                    return;

                var win = new PlanNegativeWord(CurrentDBKey, CurrentPlanUuid);
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();

                // A false ReturnResult means the dialog was closed without a result, and nothing
                // is sent.
                if (!win.ReturnResult)
                    return;

                var result = win.ReturnData;
                // With one plan, a replace edit is sent only if the serialized new lists differ
                // from the stored JSON strings. A common-word edit is sent only if something is
                // added or removed. With several plans, the result is always sent.
                if (aEditData != null)
                {
                    if (result.EditType == NegativeWordEditType.Replace)
                    {
                        // Both lists are serialized the same way as the stored Negative and
                        // ExactNegative strings, so equal lists give equal text and no command.
                        var tmpNeg = JsonHelper.SerializeObject(result.ReplaceNegative);
                        var tmpExactNeg = JsonHelper.SerializeObject(result.ReplaceExactNegative);
                        if (aEditData.Negative != tmpNeg || aEditData.ExactNegative != tmpExactNeg)
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "NegativeWordsJSON", result);
                    }
                    else
                    {
                        if (result.CommonExactNegativeAdd.Count > 0 || result.CommonExactNegativeDelete.Count > 0 ||
                            result.CommonNegativeAdd.Count > 0 || result.CommonNegativeDelete.Count > 0)
                        {
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "NegativeWordsJSON", result);

                        }
                    }
                }
                else
                {
                    Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "NegativeWordsJSON", result);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        //地域

        private void Button_Regions_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (!EditCheck())
                    return;

                PlanRegionsEdit win;
                if (aEditData != null)
                    win = new PlanRegionsEdit(CurrentDBKey, aEditData.Regions);
                else
                    win = new PlanRegionsEdit(CurrentDBKey, CurrentPlanUuid);

                win.Owner = System.Windows.Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();
                if (!win.ReturnResult)
                    return;
                var result = win.ReturnData;
                if (aEditData != null)
                {
                    if (result.EditType == Domain.Common.PlanEditType.Replace)
                    {
                        var tmp = result.ReplaceRegion;
                        // Regions are compared as the stored JSON text of the chosen list, while
                        // schedule and IPs are compared as JSON.
                        if (aEditData.Regions != JsonHelper.SerializeObject(tmp))
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "RegionsJSON", result);
                    }
                    else
                    {
                        // Add-and-delete mode is sent only when at least one region is added or
                        // removed. An empty change sends nothing, even for a single plan.
                        if (result.CommonRegionAdd.Count != 0 || result.CommonRegionDelete.Count != 0)
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "RegionsJSON", result);
                    }
                }
                else
                {
                    Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "RegionsJSON", result);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// Opens the excluded-IP dialog. For one plan it is seeded with the stored ExcludeIps
        /// string, otherwise with the id list. The result is sent under "ExcludeIps".
        /// </summary>
        private void Button_ExcludeIps_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (!EditCheck())
                    return;

                ExcludeIpsEdit win;
                if (aEditData != null)
                    win = new ExcludeIpsEdit(CurrentDBKey, aEditData.ExcludeIps);
                else
                    win = new ExcludeIpsEdit(CurrentDBKey, CurrentPlanUuid);

                win.Owner = System.Windows.Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();
                if (!win.ReturnResult)
                    return;
                var result = win.ReturnData;
                if (aEditData != null)
                {
                    if (result.EditType == Domain.Common.PlanEditType.Replace)
                    {
                        var tmp = JsonHelper.SerializeObject(result.ReplaceExcludeIps);
                        if (aEditData.ExcludeIps != tmp)
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "ExcludeIps", result);
                    }
                    else
                    {
                        if (result.CommonExcludeIpsAdd.Count != 0 || result.CommonExcludeIpsDelete.Count != 0)
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "ExcludeIps", result);
                    }
                }
                else
                {
                    Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "ExcludeIps", result);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// Opens the schedule dialog, seeded like the other list dialogs. The result is sent under
        /// "Schedule".
        /// </summary>
        private void Button_Schedule_Click(object sender, RoutedEventArgs e)
        {
            //用窗口的形式展示

            try
            {
                if (!EditCheck())
                    return;

                PlanSchedule win;
                if (aEditData != null)
                    win = new PlanSchedule(CurrentDBKey, aEditData.Schedule);
                else
                    win = new PlanSchedule(CurrentDBKey, CurrentPlanUuid);
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();
                if (!win.ReturnResult)
                    return;
                var result = win.ReturnData;
                if (aEditData != null)
                {
                    // Every edit type except Add_And_Delete is treated as a replace here. That is
                    // checked by comparing the serialized ReplaceSchedule with the stored Schedule
                    // string.
                    if (result.EditType != Domain.Common.PlanEditType.Add_And_Delete)
                    {
                        var tmp = JsonHelper.SerializeObject(result.ReplaceSchedule);
                        if (aEditData.Schedule != tmp)
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Schedule", result);
                    }
                    else
                    {
                        // Add-and-delete is sent only when schedule items are added or removed.
                        if (result.CommonScheduleAdd.Count != 0 || result.CommonScheduleDelete.Count != 0)
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Schedule", result);
                    }
                }
                else
                {
                    Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Schedule", result);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// Sends the pause state (EPause) from the combo box, following the same rules as ShowProb.
        /// With one plan, nothing is sent if the stored Pause already equals the selection.
        /// </summary>
        private void ComboBox_Pause_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

            try
            {
                if (!EditCheck())
                    return;
                if (aControl.ComboBox_Pause.SelectedItem != null)
                {
                    // The cast relies on ItemsSource being PauseSource, which holds
                    // CommonControlItem values.
                    EPause iValue = (EPause)(aControl.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
                    if (aEditData != null)
                    {
                        if (aEditData.Pause != iValue)
                        {
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Pause", iValue);
                        }
                    }
                    else
                    {
                        Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Pause", iValue);
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }
        /// <summary>
        /// 无上限处理
        /// </summary>
        private void CheckBox_IsNotLimit_Unchecked(object sender, RoutedEventArgs e)
        {

            // Unchecking sends nothing by itself. It opens the budget box for input, and a new
            // budget is sent through TextBox_ValueChanged once the box reports a value.
            try
            {
                if (!EditCheck())
                    return;

                aControl.TextBox_Budget.IsEnabled = true;
                aControl.TextBox_Budget.Text = "";
                aControl.TextBox_Budget.Focus();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// A budget of 0 stands for "no limit" in this panel; SetControl shows a 0 budget the same
        /// way. Checking the box disables the budget box and sends 0, for one plan only if its
        /// stored Budget is not already 0.
        /// </summary>
        private void CheckBox_IsNotLimit_Checked(object sender, RoutedEventArgs e)
        {

            try
            {
                if (!EditCheck())
                    return;

                aControl.TextBox_Budget.IsEnabled = false;
                aControl.TextBox_Budget.Text = "无上限";
                // Example: with a stored Budget of 80.5, checking sends Budget = 0. With a stored
                // Budget of 0, nothing is sent.
                double iValue = 0;
                if (aEditData != null)
                {
                    if (aEditData.Budget != iValue)
                    {
                        Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Budget", iValue);
                    }
                }
                else
                {
                    Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Budget", iValue);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void aControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //鼠标左键点击,焦点指向原生控件,以便触发PlanEdit.ValueChangedTextBox控件值改变事件
            try
            {
                // Focus is moved starting from the panel itself, so the search begins at the
                // panel's parent.
                ToForceFocus(aControl);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Picks the field by the sending box's tag, "Operation_Plan_Name" or
        /// "Operation_Plan_Budget" (one plan or several), and sends it as the Name or Budget
        /// column. Any other text is ignored. The stored copy is updated before the
        /// command is sent, so the same value entered again is not sent a second time.
        /// </summary>
        private void TextBox_ValueChanged(object Control, string NewValue)
        {
            // The gate is checked outside the try, so a failing EditCheck returns before any
            // parsing.
            if (!EditCheck())
                return;
            try
            {
                string aValue = NewValue;
                string aSender = "";
                if (Control != null)
                {
                    // The sender's string form carries the box's tag. A null sender gives "",
                    // which matches no case and sends nothing.
                    aSender = Control.ToString();
                }
                if (aEditData != null)
                {
                    switch (aSender)
                    {
                        case "Operation_Plan_Name":

                            if (aEditData.Name == aValue)
                                return;

                            // The stored plan is updated before sending. A later ValueChanged with
                            // the same text then returns early at the comparison above.
                            aEditData.Name = aValue;
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Name", aValue);
                            break;

                        case "Operation_Plan_Budget":

                            double aValueNew = 0;

                            // An empty budget becomes 0, which is the no-limit value that the
                            // checkbox also sends.
                            if (string.IsNullOrEmpty(aValue))
                                aValueNew = 0;
                            else
                                aValueNew = Pro.Common.MyConvert.ToDouble(Pro.Common.MyConvert.ToDouble(aValue).ToString("F2"));

                            if (aEditData.Budget == aValueNew)
                                return;

                            aEditData.Budget = aValueNew;
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Budget", aValueNew);
                            break;
                    }
                }
                else
                {
                    // In multi mode, aNewData holds the last values sent to all selected plans.
                    // Repeats are skipped in the same way as for a single plan.
                    switch (aSender)
                    {
                        case "Operation_Plan_Name":

                            if (aNewData.Name == aValue)
                                return;

                            aNewData.Name = aValue;

                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Name", aValue);

                            break;

                        case "Operation_Plan_Budget":
                            double aValueNew = 0;

                            if (string.IsNullOrEmpty(aValue))
                                aValueNew = 0;
                            else
                                aValueNew = Pro.Common.MyConvert.ToDouble(Pro.Common.MyConvert.ToDouble(aValue).ToString("F2"));

                            if (aNewData.Budget == aValueNew)
                                return;

                            aNewData.Budget = aValueNew;
                            Command.EditCommand.Plan_Edit(CurrentDBKey, CurrentPlanUuid, "Budget", aValueNew);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("", ex);
            }
        }

        /// <summary>
        /// 获取当前DBKey
        /// </summary>
        /// <returns></returns>
        private DBKey GetDBKey()
        {
            return CurrentDBKey;
        }

        #endregion

        /// <summary>
        /// Entry point when the panel should show a new context. Edits are blocked first, then the
        /// key is stored and a task is queued. Until TaskEdit_ClearData finishes, EditCheck returns
        /// false. A null key queues a task without a key, which leads to the cleared, disabled
        /// state.
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                isAllowChange = false;

                CurrentDBKey = aKey;

                if (aKey == null)
                {
                    LIFOTaskState aState = new LIFOTaskState(null);
                    TaskEdit.AddTask(aState);
                }
                else
                {
                    LIFOTaskState aState = new LIFOTaskState(CurrentDBKey);
                    TaskEdit.AddTask(aState);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// Queue callback. A state carrying a DBKey reloads the selection through ToClear_Data.
        /// Otherwise the panel is cleared and disabled. TaskCancel is checked before the lock, so a
        /// cancelled task does no work.
        /// </summary>
        private void TaskEdit_ClearData(LIFOTaskState state)
        {

            try
            {
                #region 有数据
                if (state != null && state.TaskParam != null)
                {
                    if (state.TaskCancel)
                        return;
                    // The key is the first task parameter, the DBKey passed to LIFOTaskState in
                    // ToLoadData.
                    var aKey = state.TaskParam[0] as DBKey;
                    if (state.TaskCancel)
                        return;
                    //加并发锁,解决前台数据绑定错误问题,压栈保持绑定输入数据内外的一致性
                    lock (thisFlagUpdateLock)
                    {
                        // The lock keeps one load at a time writing the shared fields and
                        // controls.
                        ToClear_Data(aKey);
                    }
                }
                #endregion
                #region 无数据
                else
                {
                    if (state.TaskCancel)
                        return;
                    //加并发锁,解决前台数据绑定错误问题,压栈保持绑定输入数据内外的一致性
                    lock (thisFlagUpdateLock)
                    {
                        ToClear();
                        EnableControl(false);
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 改为显示编辑数据(以上条件都满足方可查询,查询或编辑)
        /// </summary>
        private void ToClear_Data(DBKey aSolutionID)
        {
            try
            {
                CurrentPlanUuid = new List<long>();
                // A null GetSelectedUuid is treated as an empty selection.
                if (GetSelectedUuid != null)
                    CurrentPlanUuid = GetSelectedUuid();
                //无数据
                if (CurrentPlanUuid == null || CurrentPlanUuid.Count == 0)
                {
                    ToClear();
                    EnableControl(false);
                }
                else
                {
                    if (CurrentPlanUuid.Count > 1)
                    {
                        EnableControl(true);
                        SetRecordError(null);
                        //多行数据处理
                        var newMulti = GenerateMultiKey(CurrentPlanUuid);
                        // Placeholders and aNewData are reset only when the selection key changes.
                        // Reloading the same multi selection keeps the values already sent, so
                        // they are not sent again.
                        if (newMulti != aNewMulti)
                        {
                            aNewMulti = newMulti;
                            aNewData = new MPlan();
                            SetControlMulti();
                        }
                        // Clearing aEditData puts every handler into the always-send branch for
                        // multi-plan edits.
                        aEditData = null;
                        isAllowChange = true;
                    }
                    else if (CurrentPlanUuid.Count == 1)
                    {
                        EnableControl(true);
                        var ItemData = BPlan.GetByIndex(aSolutionID, CurrentPlanUuid[0]);
                        if (ItemData != null)
                        {
                            SetRecordError(ItemData);
                            // The previous plan is passed as the source, so SetControl rewrites
                            // Name, Budget, ShowProb, OnlineStatus and Pause only where they
                            // changed. aEditData is assigned after this call. If the lookup
                            // returns null, aEditData and the controls keep their earlier
                            // contents.
                            SetControl(aEditData, ItemData);
                            aEditData = ItemData;
                        }
                        // Leaving multi mode resets its key, so returning to the same multi
                        // selection rebuilds the placeholders.
                        aNewMulti = "";
                        aNewData = null;
                        isAllowChange = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        ///根据UUID数组处理成MULTI字符串
        private string GenerateMultiKey(List<long> aSelectedUuid)
        {
            string Result = "";

            try
            {
                switch (aSelectedUuid.Count)
                {
                    case 1:
                        Result = aSelectedUuid.Count + "-" +aSelectedUuid[0];
                        break;
                    case 2:
                        Result = aSelectedUuid.Count + "-" + aSelectedUuid[0] + "~" + aSelectedUuid[1];
                        break;
                    default:
                        var center = aSelectedUuid.Count / 2;
                        Result = aSelectedUuid.Count + "-" + aSelectedUuid[0] + "~" + aSelectedUuid[center] + "~" + aSelectedUuid[aSelectedUuid.Count - 1];
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return Result;
        }
        /// <summary>
        /// 编辑检查
        /// </summary>
        /// <returns></returns>
        public bool EditCheck()
        {
            try
            {
                if (isAllowChange &&
                isAllowSave &&
                CurrentPlanUuid != null &&
                CurrentPlanUuid.Count > 0 &&
                CurrentDBKey != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Resets all per-selection state and blanks the controls. isAllowChange is left unchanged;
        /// the null CurrentDBKey alone makes EditCheck fail.
        /// </summary>
        public void ToClear()
        {
            CurrentDBKey = null;
            CurrentPlanUuid = new List<long>();
            aEditData = null;
            aNewMulti = "";
            aNewData = null;
            SetRecordError(null);
            ClearControlData();
        }

        /// <summary>
        /// Runs through InvokeHelper on the control, so it can be called from the task callback.
        /// </summary>
        public void EnableControl(bool value)
        {
            try
            {
                InvokeHelper.Invoke(aControl, delegate
               {
                   aControl.IsEnabled = value;
               });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Fills the error list shown for the loaded plan. A null plan, used for multi or empty
        /// selections, shows an empty list. Each non-zero ConflictsStatus or RepeatStatus adds the
        /// message ErrorManager gives for that code.
        /// </summary>
        private void SetRecordError(MPlan Entity)
        {
            try
            {
                if (Entity == null)
                {
                    InvokeHelper.Invoke(aControl, delegate
                    {
                        aControl.Record_Error.ErrorSource = new List<string>();
                    });
                    return;
                }
                var errors = new List<string>();
                #region 冲突
                if (Entity.ConflictsStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(Entity.ConflictsStatus).Message);
                }
                #endregion

                #region 重复
                if (Entity.RepeatStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(Entity.RepeatStatus).Message);
                }
                #endregion

                #region 本地验证
                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                var aStatus = new List<LocalStatusModel>();
                if (aStatus != null && aStatus.Count > 0)
                {
                    foreach (var item in aStatus)
                    {
                        errors.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                    }
                }
                #endregion

                //设置错误内容
                InvokeHelper.Invoke(aControl, delegate
                {
                    aControl.Record_Error.ErrorSource = errors;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除绑定数据
        /// </summary>
        public void ClearControlData()
        {
            // Blanks both text boxes and their placeholders, unchecks no-limit, puts DefaultText
            // back on the four buttons and clears both combo boxes. This is the look for an empty
            // selection.
            try
            {
                InvokeHelper.Invoke(aControl, delegate
               {
                   aControl.TextBox_Budget.Text = "";
                   aControl.TextBox_Name.Text = "";
                   aControl.CheckBox_IsNotLimit.IsChecked = false;
                   aControl.TextBox_Name.DefaultText = "";
                   aControl.TextBox_Budget.DefaultText = "";
                   aControl.Button_Schedule.Content = DefaultText;
                   aControl.Button_Regions.Content = DefaultText;
                   aControl.Button_ExcludeIps.Content = DefaultText;
                   aControl.Button_NegativeWord.Content = DefaultText;
                   aControl.ComboBox_ShowProb.SelectedItem = null;
                   aControl.ComboBox_Pause.SelectedItem = null;
                   aControl.Label_Status.Content = "";
               });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 设置选中多行的数据绑定
        /// </summary>
        public void SetControlMulti()
        {
            // Multi-plan look: text boxes are empty with DefaultText as placeholder, and the
            // budget box is enabled and no-limit unchecked so one budget can be typed for all
            // plans. The combo boxes are left unselected so that no value is implied.
            try
            {
                InvokeHelper.Invoke(aControl, delegate
              {
                  #region Text
                  aControl.TextBox_Name.Text = "";
                  aControl.TextBox_Budget.Text = "";
                  aControl.TextBox_Budget.IsEnabled = true;
                  aControl.CheckBox_IsNotLimit.IsChecked = false;
                  #endregion

                  #region DefaultText
                  aControl.TextBox_Name.DefaultText = DefaultText;
                  aControl.TextBox_Budget.DefaultText = DefaultText;

                  aControl.Button_Schedule.Content = DefaultText;
                  aControl.Button_Regions.Content = DefaultText;
                  aControl.Button_NegativeWord.Content = DefaultText;
                  aControl.Button_ExcludeIps.Content = DefaultText;

                  aControl.ComboBox_ShowProb.SelectedItem = null;
                  aControl.ComboBox_Pause.SelectedItem = null;

                  aControl.Label_Status.Content = DefaultText;
                  #endregion

              });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Shows aTarget in the controls; aSource is the previously shown plan or null. Name,
        /// Budget, ShowProb, OnlineStatus and Pause are written only when aSource is null or
        /// differs. Schedule, region, IP and negative-word labels are always rebuilt. The inner try
        /// logs errors that occur on the UI thread.
        /// </summary>
        private void SetControl(MPlan aSource, MPlan aTarget)
        {
            try
            {
                InvokeHelper.Invoke(aControl, delegate
                 {
                     try
                     {
                         aControl.TextBox_Name.DefaultText = "";
                         aControl.TextBox_Budget.DefaultText = "";


                         //计划名称
                         if (aSource == null || aSource.Name != aTarget.Name)
                         {
                             aControl.TextBox_Name.Text = aTarget.Name;
                         }

                         //预算
                         if (aSource == null || aSource.Budget != aTarget.Budget)
                         {
                             // Budget 0 is shown as no limit. Example: moving from a plan with
                             // Budget 50 to one with 0 disables the box, checks no-limit and shows
                             // the no-limit text. Checking the box raises its Checked handler,
                             // which sends nothing while isAllowChange is false.
                             if (aTarget.Budget == 0)
                             {
                                 aControl.TextBox_Budget.IsEnabled = false;
                                 aControl.CheckBox_IsNotLimit.IsChecked = true;
                                 aControl.TextBox_Budget.Text = "无上限";
                             }
                             else
                             {
                                 aControl.TextBox_Budget.IsEnabled = true;
                                 aControl.CheckBox_IsNotLimit.IsChecked = false;
                                 aControl.TextBox_Budget.Text = aTarget.Budget.ToString("F2");
                             }
                         }

                         #region 日程

                         if (string.IsNullOrEmpty(aTarget.Schedule))
                         {
                             aControl.Button_Schedule.Content = "时段分配";
                         }
                         else
                         {
                             // The schedule label is chosen by comparing the string's hash code
                             // with three configured values. A stored string whose hash matches
                             // none of them gets the custom label.
                             var tmpHashCode = aTarget.Schedule.GetHashCode();
                             if (tmpHashCode == Domain.Config.DafaultValueConfig.ScheduleAllHashCode)
                             {
                                 aControl.Button_Schedule.Content = "全时段";
                             }
                             else if (tmpHashCode == Domain.Config.DafaultValueConfig.ScheduleWorkDayHashCode)
                             {
                                 aControl.Button_Schedule.Content = "工作日";
                             }
                             else if (tmpHashCode == Domain.Config.DafaultValueConfig.ScheduleWeekendHashCode)
                             {
                                 aControl.Button_Schedule.Content = "9:00~24:00";
                             }
                             else
                             {
                                 aControl.Button_Schedule.Content = "自定义";
                             }
                         }
                         #endregion

                         #region 地域
                         // Two fixed stored region strings map to fixed labels. An empty string
                         // gets the plain default label, and anything else is labelled custom.
                         if (aTarget.Regions == "程序模板")
                         {
                             aControl.Button_Regions.Content = "全国";
                         }
                         else if (aTarget.Regions == "*1|17|《2|1484|87|76|3|248|800|》")
                         {
                             aControl.Button_Regions.Content = "美国";
                         }
                         else if (string.IsNullOrEmpty(aTarget.Regions))
                         {
                             aControl.Button_Regions.Content = "地域";
                         }
                         else
                         {
                             aControl.Button_Regions.Content = "自定义";
                         }
                         #endregion

                         #region IP
                         // The label shows the IP count against a fixed 100. Example: three stored
                         // IPs give "IP排除(  3 / 100  )". A missing or empty list shows the plain
                         // label.
                         var jsonIps = JsonHelper.Deserialize<List<string>>(aTarget.ExcludeIps);
                         if ((jsonIps == null || jsonIps.Count == 0))
                         {
                             aControl.Button_ExcludeIps.Content = "IP排除";
                         }
                         else
                         {
                             var tmp = string.Format("IP排除(  {0} / {1}  )", jsonIps.Count, 100);
                             aControl.Button_ExcludeIps.Content = tmp;
                         }
                         #endregion

                         #region 否定词

                         var jsonNegs = JsonHelper.Deserialize<List<string>>(aTarget.Negative);
                         var jsonExactNegs = JsonHelper.Deserialize<List<string>>(aTarget.ExactNegative);
                         // Either list may deserialize to null; a null list counts as 0. Example:
                         // two phrase words and no exact list give phrase 2, exact 0.
                         if ((jsonNegs == null || jsonNegs.Count == 0) && (jsonExactNegs == null || jsonExactNegs.Count == 0))
                         {
                             aControl.Button_NegativeWord.Content = "否定词";
                         }
                         else
                         {
                             var jsonNegsCount = jsonNegs == null ? 0 : jsonNegs.Count;
                             var jsonExactNegsCount = jsonExactNegs == null ? 0 : jsonExactNegs.Count;

                             var tmp = string.Format("否定词(短语{0},精确{1})", jsonNegsCount, jsonExactNegsCount);
                             aControl.Button_NegativeWord.Content = tmp;
                         }
                         #endregion


                         //智能创意
                         if (aSource == null || aSource.ShowProb != aTarget.ShowProb)
                         {
                             // The matching item is found by comparing each item's Value with the
                             // plan's enum. If nothing matches, the earlier selection stays.
                             foreach (CommonControlItem item in aControl.ComboBox_ShowProb.ItemsSource)
                             {
                                 if ((EShowProb)item.Value == aTarget.ShowProb)
                                 {
                                     aControl.ComboBox_ShowProb.SelectedItem = item;
                                     break;
                                 }
                             }

                         }
                         //在线状态
                         if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                         {
                             // The label text comes from GetAttachBinderData on the OnlineStatus
                             // enum value.
                             aControl.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                         }

                         //暂停推广(下拉框)
                         if (aSource == null || aSource.Pause != aTarget.Pause)
                         {
                             foreach (CommonControlItem item in aControl.ComboBox_Pause.ItemsSource)
                             {
                                 if ((EPause)item.Value == aTarget.Pause)
                                 {
                                     aControl.ComboBox_Pause.SelectedItem = item;
                                     break;
                                 }
                             }
                         }
                     }
                     catch (Exception ex)
                     {
                         LogHelper.Log.Print.Error("[ERR]PlanEditHelper.SetControl", ex);
                     }
                 });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// Walks up the logical parents to the first focusable ancestor and makes it the focused
        /// element of the element's focus scope. If no ancestor is focusable, parent ends as null
        /// and the scope's focused element is set to null.
        /// </summary>
        private void ToForceFocus(FrameworkElement frameworkElement)
        {
            if (aControl != null)
            {
                InvokeHelper.Invoke(aControl, delegate
              {
                  FrameworkElement parent = frameworkElement.Parent as FrameworkElement;
                  while (parent != null && parent != null && !parent.Focusable)
                  {
                      parent = parent.Parent as FrameworkElement;
                  }
                  FocusManager.SetFocusedElement(FocusManager.GetFocusScope(frameworkElement), parent);
              });
            }
        }
    }
}

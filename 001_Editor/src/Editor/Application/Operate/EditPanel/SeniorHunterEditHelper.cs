/*
 * Runs a WPF edit panel for records of type MSeniorHunter, for one selected record or many.
 * ToLoadData hands the key to a LIFOTaskTimer, whose callback LoadExecute either loads or clears
 * under a lock. LoadData gets the selected ids from the GetSelectedUuid delegate and then works by
 * count: with none it clears and disables the panel, with one it fills the controls from the
 * stored record, and with several it blanks them. Edits from the text boxes and the pause combo
 * must pass EditCheck, and then EditCommand.SeniorHunter_Edit sends each one as a field name, a
 * value and all selected ids. oldGroup, newMulti and oldMulti record which mode is active and what
 * was last sent, and every control change goes through InvokeHelper.Invoke.
 */
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using Editor.Domain.EditorDB;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.BLL.EditorDB;
using Editor.Domain.SQL.Model;
using System.Windows.Input;
using System.Windows;
using Editor.Domain.Common.TaskQueue;
using Editor.Application.Command;
using Pro.Common;

namespace Editor.Application.Operate.EditPanel
{
    public class SeniorHunterEditHelper
    {
        private SeniorHunterEdit _UIModel;

        /// <summary>
        /// Supplies the ids of the current selection when data loads. If it is left null, the
        /// selection is treated as empty and the panel clears.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        private readonly string ConstZero = "";

        /// <summary>
        /// The record loaded for a single selection, updated with each text edit sent. Null means a
        /// multi selection or no selection, and that is what routes EditControl_ValueChanged to
        /// newMulti.
        /// </summary>
        private MSeniorHunter oldGroup = null;

        /// <summary>
        /// Key made by GetMultiKey for the current multi selection. LoadData compares it with the
        /// new key to decide whether newMulti and the controls must be reset.
        /// </summary>
        private string oldMulti = "";

        private MSeniorHunter newMulti = null;  //内存中缓存的正在编辑的记录同步数据

        /// <summary>
        /// False from ToLoadData until LoadData has filled the controls. While it is false,
        /// EditCheck rejects change events, so loading values into controls is not sent back as
        /// edits.
        /// </summary>
        private bool allowOperate = false;

        /// <summary>
        /// Set only at the end of InitControl. If setup throws, it stays false and EditCheck then
        /// rejects every edit.
        /// </summary>
        private bool hasLoaded = false;

        private DBKey dbKey = null;

        private LIFOTaskTimer queue = null;

        private List<long> selectedUuid = new List<long>();

        /// <summary>
        /// Used only as the monitor for lock in LoadExecute. Each helper gets its own instance, so
        /// loads and clears of one panel never overlap.
        /// </summary>
        private object _lock = MyTools.NewGuid();

        public SeniorHunterEditHelper(SeniorHunterEdit aControl)
        {
            _UIModel = aControl;

            InitControl();
        }

        private void InitControl()
        {
            try
            {
                // Each load request becomes a task state on this queue, and the queue later passes
                // the state to LoadExecute.
                queue = new LIFOTaskTimer(LoadExecute);

                // The five text boxes share one DBKey getter, which returns whatever key is
                // current at call time, and one change handler. The handler tells the fields apart
                // by sender.ToString().
                _UIModel.TextBox_Title.GetDBKey = GetControlDBKey;
                _UIModel.TextBox_Title.ValueChanged = EditControl_ValueChanged;
                _UIModel.TextBox_DescText.GetDBKey = GetControlDBKey;
                _UIModel.TextBox_DescText.ValueChanged = EditControl_ValueChanged;
                _UIModel.TextBox_TargetUrl.GetDBKey = GetControlDBKey;
                _UIModel.TextBox_TargetUrl.ValueChanged = EditControl_ValueChanged;
                _UIModel.TextBox_ShowUrl.GetDBKey = GetControlDBKey;
                _UIModel.TextBox_ShowUrl.ValueChanged = EditControl_ValueChanged;
                _UIModel.TextBox_H11.GetDBKey = GetControlDBKey;
                _UIModel.TextBox_H11.ValueChanged = EditControl_ValueChanged;

                _UIModel.MouseLeftButtonDown += _UIModel_MouseLeftButtonDown;

                _UIModel.ComboBox_Pause.SelectedValuePath = "Value";
                _UIModel.ComboBox_Pause.DisplayMemberPath = "Text";
                // The combo shows Text and stores Value for each PauseSource item. SelectedItem
                // starts null so no state shows before a record loads. The handler is attached
                // after that assignment, so the reset is not handled as an edit.
                _UIModel.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                _UIModel.ComboBox_Pause.SelectedItem = null;
                _UIModel.ComboBox_Pause.SelectionChanged += ComboBox_Pause_SelectionChanged;

                _UIModel.Label_Status.Content = "";

                hasLoaded = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void _UIModel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A click on the panel background passes the panel itself, so focus moves to its
                // nearest focusable ancestor.
                SetFocus(_UIModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// The pause state is sent as "Pause": for one record only when the value differs from the
        /// loaded one, for a multi selection always. Clearing SelectedItem to null sends nothing.
        /// </summary>
        private void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!EditCheck())
                    return;

                if (_UIModel.ComboBox_Pause.SelectedItem != null)
                {
                    // The selected CommonControlItem's Value is cast straight to EPause and
                    // compared with the Pause value of the loaded record.
                    EPause vlu = (EPause)(_UIModel.ComboBox_Pause.SelectedItem as CommonControlItem).Value;

                    if (oldGroup != null)
                    {
                        if (oldGroup.Pause != vlu)
                        {
                            EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, "Pause", vlu);
                        }
                    }
                    else
                    {
                        EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, "Pause", vlu);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载UI
        /// </summary>
        /// <param name="aKey"></param>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // Cleared at once so that edits made between this request and the end of the
                // queued load are ignored. dbKey changes now, before that load runs.
                allowOperate = false;

                dbKey = aKey;

                if (aKey == null)
                {
                    LIFOTaskState state0 = new LIFOTaskState(null);
                    queue.AddTask(state0);
                }
                else
                {
                    LIFOTaskState state = new LIFOTaskState(dbKey);
                    queue.AddTask(state);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void LoadExecute(LIFOTaskState state)
        {
            try
            {
                // The key travels as TaskParam[0]. A state with no parameters goes to the clearing
                // branch.
                if (state != null && state.TaskParam != null)
                {
                    // TaskCancel is checked before taking the lock, so a state the queue has
                    // already marked as cancelled does no work.
                    if (state.TaskCancel)
                        return;

                    DBKey key = state.TaskParam[0] as DBKey;

                    if (state.TaskCancel)
                        return;

                    lock (_lock)
                    {
                        LoadData(key);
                    }
                }
                else
                {
                    if (state.TaskCancel)
                        return;

                    // Clearing and disabling happen together under the lock, so no load can fill
                    // the controls between the two.
                    lock (_lock)
                    {
                        ToClear();
                        EnableControl(false);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载UI
        /// </summary>
        /// <param name="aKey"></param>
        private void LoadData(DBKey aKey)
        {
            try
            {
                // Reset before the delegate is called, so a null delegate leaves an empty list and
                // not the previous selection.
                selectedUuid = new List<long>();

                if (GetSelectedUuid != null)
                {
                    selectedUuid = GetSelectedUuid();
                }

                if (selectedUuid == null || selectedUuid.Count == 0)
                {
                    ToClear();
                    EnableControl(false);
                    return;
                }

                if (selectedUuid.Count > 1)
                {
                    // For several records, the error list is cleared through SetControlData(null).
                    // The field controls are reset only when the selection key changes, so text
                    // already typed for the same selection stays in the boxes across reloads.
                    EnableControl(true);
                    SetControlData(null);

                    string vlu = GetMultiKey(selectedUuid);

                    if (vlu != oldMulti)
                    {
                        oldMulti = vlu;

                        //不是第一次 或者选中对象已经发生变化(选择的对象集 或者 单选时切换选择对象时,要重新加载)
                        newMulti = new MSeniorHunter();

                        SetControlMulti();
                    }

                    // oldGroup is cleared last, which switches the change handler to the newMulti
                    // path for this selection.
                    oldGroup = null;
                    allowOperate = true;
                }
                else if (selectedUuid.Count == 1)
                {
                    EnableControl(true);

                    // ShowCompareData receives the previous record before oldGroup is replaced.
                    // This lets it rewrite only the controls whose values differ. If no record is
                    // found, oldGroup keeps its earlier value.
                    MSeniorHunter vlu = BSeniorHunter.GetByIndex(aKey, selectedUuid[0]);
                    if (vlu != null)
                    {
                        SetControlData(vlu);
                        ShowCompareData(oldGroup, vlu);
                        oldGroup = vlu;
                    }
                    // Leaving multi mode resets the key, so returning to the same multi selection
                    // later counts as a change and resets newMulti.
                    oldMulti = "";
                    newMulti = null;
                    allowOperate = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds an identity string for a selection from its count and a sample of ids: the only
        /// id, both ids, or the first, middle and last. For example, ids [10,20,30,40,50] give iF =
        /// 5/2 = 2, which samples 10, 30 and 50. Two selections that match in count and sampled ids
        /// give the same key and are treated as unchanged.
        /// </summary>
        private string GetMultiKey(List<long> aSelectedUuid)
        {
            string result = "";
            try
            {
                switch (aSelectedUuid.Count)
                {
                    case 1:
                        result = $"{aSelectedUuid.Count}共选择组1个组:{aSelectedUuid[0]}";
                        break;
                    case 2:
                        result = $"{aSelectedUuid.Count}共选择组2个组:{aSelectedUuid[0]},{aSelectedUuid[1]}";
                        break;
                    // An empty list reaches this branch, and aSelectedUuid[0] throws. The
                    // exception is logged, and the result keeps its initial value.
                    default:
                        int iF = aSelectedUuid.Count / 2;
                        result = $"{aSelectedUuid.Count}共选择{aSelectedUuid.Count}个组:{aSelectedUuid[0]},...,{aSelectedUuid[iF]},...,{aSelectedUuid[aSelectedUuid.Count - 1]}";
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Sends a text edit only when it differs from the cached value, and writes the value into
        /// the cache before sending. For example, committing "X" to Title twice sends one edit.
        /// Names that are not one of the five fields fall to default and send nothing.
        /// </summary>
        private void EditControl_ValueChanged(object sender, string e)
        {
            try
            {
                if (!EditCheck())
                    return;

                string vlu = e;
                string editName = "";

                if (sender != null)
                {
                    // sender.ToString() must produce exactly one of the case labels below, or the
                    // edit is dropped.
                    editName = sender.ToString();
                }

                if (oldGroup != null)
                {
                    switch (editName)
                    {
                        case "Title":
                            if (oldGroup.Title != vlu)
                            {
                                oldGroup.Title = vlu;
                                EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, editName, vlu);
                            }
                            break;
                        case "DescText":
                            if (oldGroup.DescText != vlu)
                            {
                                oldGroup.DescText = vlu;
                                EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, editName, vlu);
                            }
                            break;
                        case "TargetUrl":
                            if (oldGroup.TargetUrl != vlu)
                            {
                                oldGroup.TargetUrl = vlu;
                                EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, editName, vlu);
                            }
                            break;
                        case "ShowUrl":
                            if (oldGroup.ShowUrl != vlu)
                            {
                                oldGroup.ShowUrl = vlu;
                                EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, editName, vlu);
                            }
                            break;
                        case "H11":
                            if (oldGroup.H11 != vlu)
                            {
                                oldGroup.H11 = vlu;
                                EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, editName, vlu);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // This path dereferences newMulti, which LoadData creates when a multi
                    // selection is loaded.
                    switch (editName)
                    {
                        case "Title":
                            if (newMulti.Title != vlu)
                            {
                                newMulti.Title = vlu;
                                EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, editName, vlu);
                            }
                            break;
                        case "DescText":
                            if (newMulti.DescText != vlu)
                            {
                                newMulti.DescText = vlu;
                                EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, editName, vlu);
                            }
                            break;
                        case "TargetUrl":
                            if (newMulti.TargetUrl != vlu)
                            {
                                newMulti.TargetUrl = vlu;
                                EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, editName, vlu);
                            }
                            break;
                        case "ShowUrl":
                            if (newMulti.ShowUrl != vlu)
                            {
                                newMulti.ShowUrl = vlu;
                                EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, editName, vlu);
                            }
                            break;
                        case "H11":
                            if (newMulti.H11 != vlu)
                            {
                                newMulti.H11 = vlu;
                                EditCommand.SeniorHunter_Edit(dbKey, selectedUuid, editName, vlu);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("EditControl_ValueChanged", ex);
            }

        }

        private DBKey GetControlDBKey()
        {
            return dbKey;
        }

        /// <summary>
        /// All five conditions must hold for an edit to be sent. A load in progress makes
        /// allowOperate false. No selection makes the list empty. ToClear sets dbKey to null.
        /// </summary>
        public bool EditCheck()
        {
            try
            {
                if (allowOperate && hasLoaded && selectedUuid != null && selectedUuid.Count > 0 && dbKey != null)
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        #region 数据设置

        /// <summary>
        /// Resets every field that tracks the selection, so EditCheck fails until the next
        /// successful load. Clearing the combo here happens while dbKey is null, so it sends no
        /// Pause edit.
        /// </summary>
        public void ToClear()
        {
            dbKey = null;
            selectedUuid = new List<long>();

            oldGroup = null;

            oldMulti = "";
            newMulti = null;

            SetControlData(null);
            ClearControlData();
        }

        /// <summary>
        /// 将组件锁定
        /// </summary>
        /// <param name="value"></param>
        public void EnableControl(bool value)
        {
            try
            {
                // IsEnabled is set through InvokeHelper.Invoke because LoadExecute can call this
                // method from the queue's callback.
                InvokeHelper.Invoke(_UIModel, () =>
                {
                    _UIModel.IsEnabled = value;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// A null record only clears the error list. Otherwise it gathers messages for a non-Pass
        /// ConflictsStatus and a non-Pass RepeatStatus.
        /// Any exception is logged and leaves the previous
        /// list shown.
        /// </summary>
        private void SetControlData(MSeniorHunter record)
        {
            try
            {
                if (record == null)
                {
                    InvokeHelper.Invoke(_UIModel, () =>
                    {
                        _UIModel.Record_Error.ErrorSource = new List<string>();
                    });
                    return;
                }

                List<string> errors = new List<string>();

                // A nonzero ConflictsStatus or RepeatStatus is cast to long and passed to
                // ErrorManager.GetValidationResult. Each result adds one message, in that order.
                if (record.ConflictsStatus != 0)
                {
                    errors.Add(Domain.Error.ErrorManager.GetValidationResult((long)record.ConflictsStatus).Message);
                }

                if (record.RepeatStatus != 0)
                {
                    errors.Add(Domain.Error.ErrorManager.GetValidationResult((long)record.RepeatStatus).Message);
                }

                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                List<LocalStatusModel> localStatus = new List<LocalStatusModel>();
                if (localStatus != null && localStatus.Count > 0)
                {
                    foreach (var item in localStatus)
                    {
                        errors.Add(Domain.Error.ErrorManager.GetValidationResult(item.ErrorCode).Message);
                    }
                }

                // The whole list is replaced in one assignment, so the control never shows a
                // half-built list.
                InvokeHelper.Invoke(_UIModel, () =>
                {
                    _UIModel.Record_Error.ErrorSource = errors;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清理界面UI
        /// </summary>
        public void ClearControlData()
        {
            // Clears the Text and DefaultText of all five boxes, the status label and the pause
            // selection in one UI call.
            try
            {
                InvokeHelper.Invoke(_UIModel, () =>
                {
                    _UIModel.TextBox_Title.Text = "";
                    _UIModel.TextBox_DescText.Text = "";
                    _UIModel.TextBox_TargetUrl.Text = "";
                    _UIModel.TextBox_ShowUrl.Text = "";
                    _UIModel.TextBox_H11.Text = "";

                    _UIModel.TextBox_Title.DefaultText = "";
                    _UIModel.TextBox_DescText.DefaultText = "";
                    _UIModel.TextBox_TargetUrl.DefaultText = "";
                    _UIModel.TextBox_ShowUrl.DefaultText = "";
                    _UIModel.TextBox_H11.DefaultText = "";

                    _UIModel.Label_Status.Content = "";

                    _UIModel.ComboBox_Pause.SelectedItem = null;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Clears the field text and sets each DefaultText and the status label to ConstZero. This
        /// is how the panel shows several records whose values differ.
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                InvokeHelper.Invoke(_UIModel, () =>
                {
                    _UIModel.TextBox_Title.Text = "";
                    _UIModel.TextBox_DescText.Text = "";
                    _UIModel.TextBox_TargetUrl.Text = "";
                    _UIModel.TextBox_ShowUrl.Text = "";
                    _UIModel.TextBox_H11.Text = "";

                    _UIModel.TextBox_Title.DefaultText = ConstZero;
                    _UIModel.TextBox_DescText.DefaultText = ConstZero;
                    _UIModel.TextBox_TargetUrl.DefaultText = ConstZero;
                    _UIModel.TextBox_ShowUrl.DefaultText = ConstZero;
                    _UIModel.TextBox_H11.DefaultText = ConstZero;

                    _UIModel.Label_Status.Content = ConstZero;

                    _UIModel.ComboBox_Pause.SelectedItem = null;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        /// <summary>
        /// 多改变时,显示正在编辑记录组, 上一次编辑记录组的对比数据
        /// </summary>
        /// <param name="aSource"></param>
        /// <param name="aTarget"></param>
        private void ShowCompareData(MSeniorHunter aSource, MSeniorHunter aTarget)
        {
            // A control is written only when aSource is null or its field differs from aTarget. A
            // null aSource, as on the first single load, fills every control. Fields equal to the
            // previous record keep the text the box already shows.
            try
            {
                InvokeHelper.Invoke(_UIModel, () =>
                {
                    try
                    {
                        // DefaultText is cleared first so that no value left by SetControlMulti
                        // remains once a single record is shown.
                        _UIModel.TextBox_Title.DefaultText = "";
                        _UIModel.TextBox_DescText.DefaultText = "";
                        _UIModel.TextBox_TargetUrl.DefaultText = "";
                        _UIModel.TextBox_ShowUrl.DefaultText = "";
                        _UIModel.TextBox_H11.DefaultText = "";

                        if (aSource == null || aSource.Title != aTarget.Title)
                        {
                            _UIModel.TextBox_Title.Text = aTarget.Title;
                        }

                        if (aSource == null || aSource.DescText != aTarget.DescText)
                        {
                            _UIModel.TextBox_DescText.Text = aTarget.DescText;
                        }

                        if (aSource == null || aSource.TargetUrl != aTarget.TargetUrl)
                        {
                            _UIModel.TextBox_TargetUrl.Text = aTarget.TargetUrl;
                        }

                        if (aSource == null || aSource.ShowUrl != aTarget.ShowUrl)
                        {
                            _UIModel.TextBox_ShowUrl.Text = aTarget.ShowUrl;
                        }

                        if (aSource == null || aSource.H11 != aTarget.H11)
                        {
                            _UIModel.TextBox_H11.Text = aTarget.H11;
                        }

                        if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                        {
                            // OnlineStatus is shown through GetAttachBinderData, not through its
                            // enum name.
                            _UIModel.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                        }

                        if (aSource == null || aSource.Pause != aTarget.Pause)
                        {
                            // The item is matched by comparing Value and Pause as ints. If no item
                            // matches, the previous selection stays.
                            foreach (CommonControlItem item in _UIModel.ComboBox_Pause.ItemsSource)
                            {
                                if ((int)item.Value == (int)aTarget.Pause)
                                {
                                    _UIModel.ComboBox_Pause.SelectedItem = item;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error("InvokeHelper.Invoke 异常", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void SetFocus(FrameworkElement element)
        {
            if (this._UIModel != null)
            {
                InvokeHelper.Invoke(this._UIModel, () =>
                {
                    // Takes the element's focus scope, then walks up from its parent to the first
                    // focusable FrameworkElement. If none exists, it passes null to
                    // FocusManager.SetFocusedElement, which clears logical focus in that scope.
                    DependencyObject dp = FocusManager.GetFocusScope(element);
                    FrameworkElement f = element.Parent as FrameworkElement;

                    while (f != null && !f.Focusable)
                    {
                        f = f.Parent as FrameworkElement;
                    }
                    FocusManager.SetFocusedElement(dp, f);
                });
            }
        }
    }
}

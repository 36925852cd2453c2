/*
 * Drives an edit panel for MSeniorCss rows: it loads the selected rows into the View's controls
 * and turns user edits into EditCommand.SeniorCss_Edit calls. ToLoadData records the DBKey and
 * queues a task on ToLoadDataTimer, which calls ToLoadData_Excute. That method either clears the
 * panel or runs LoadData under _loadlock_. LoadData reads the selected ids through the
 * GetSelectedUuid delegate and picks one of three modes: no selection, one row bound field by
 * field, or several rows shown as blank placeholders. Text, image and pause edits pass EditCheck
 * and are sent with SelectedKey, the whole SelectedUuid list and the field name. Every visual
 * change goes through InvokeHelper.Invoke with the View at Normal priority.
 */
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.CommEnum;
using Editor.Domain.Error;
using Editor.Domain.SQL.Model;
using Editor.Domain.EditorDB;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.Application.Command;
namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// 操作共用
    /// </summary>
    public class SeniorCssEditHelper
    {
        #region property...
        /// <summary>
        /// Panel whose controls this helper wires up and writes to; it must be set before
        /// Initialization runs.
        /// </summary>
        SeniorCssEdit View;
        /// <summary>
        /// Supplied by the owner of the helper; when it is null, LoadData sees an empty selection
        /// and clears the panel.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Placeholder put into every text box's DefaultText and into the status label while
        /// several rows are selected.
        /// </summary>
        readonly string TipText = "return";
        /// <summary>
        /// Row last bound in single-select mode. It is the baseline BindingControlData diffs
        /// against, and the local copy that stops unchanged values from being resent. It is null
        /// after a clear or in multi-select mode.
        /// </summary>
        MSeniorCss SelectData = null;
        /// <summary>
        /// Signature of the current multi-selection from BuildSelectedUuidString; reset to "" on
        /// single select or clear so the next multi-selection always counts as new.
        /// </summary>
        string SelectedUuidString = "";
        /// <summary>
        /// Holds the last values typed while several rows are selected, so retyping the same value
        /// is not sent again; recreated only when the selection signature changes.
        /// </summary>
        MSeniorCss MultiSelect_Data = null;
        // 是否开启数据的记录和提交的开关
        bool EnableEdit = false;
        /// <summary>
        /// Cleared at the start of every ToLoadData and set again only when LoadData finishes a
        /// single or multi selection; EditCheck rejects edits while it is false.
        /// </summary>
        bool IsCreate = false;
        /// <summary>
        /// Set synchronously in ToLoadData. The GetDBKey closures read it at call time, so controls
        /// always see the key of the latest request.
        /// </summary>
        DBKey SelectedKey;
        /// <summary>
        /// Replaced on each LoadData with the list GetSelectedUuid returns; every edit is sent for
        /// all ids in it.
        /// </summary>
        List<long> SelectedUuid = new List<long>();
        /// <summary>
        /// Queue for load requests; its callback is ToLoadData_Excute, which checks each task's
        /// TaskCancel flag.
        /// </summary>
        LIFOTaskTimer ToLoadDataTimer;
        // 加载锁
        object _loadlock_ = MyTools.NewGuid();
        #endregion
        /// <summary>
        /// Stores the panel first, because Initialization subscribes handlers on its controls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SeniorCssEditHelper(SeniorCssEdit aControl)
        {
            View = aControl;
            Initialization();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Initialization()
        {
            // EnableEdit is turned on only as the last step, so if any wiring step throws,
            // EditCheck keeps rejecting every edit.
            try
            {
                // 运行加载数据的任务设置
                ToLoadDataTimer = new LIFOTaskTimer(ToLoadData_Excute);
                // 绑定更新数据的事件
                View.TextBox_Title.GetDBKey = () => { return SelectedKey; };
                // The shared handler takes sender.ToString() as the field name, so each control
                // must report a string equal to an MSeniorCss property name; any other string
                // matches no case and sends nothing.
                View.TextBox_Title.ValueChanged = TextBox_SelectedValueChanged;
                // Each closure returns SelectedKey when it is invoked, not the key held when it
                // was wired.
                View.TextBox_TargetUrl.GetDBKey = () => { return SelectedKey; };
                View.TextBox_TargetUrl.ValueChanged = TextBox_SelectedValueChanged;
                View.TextBox_ShowUrl.GetDBKey = () => { return SelectedKey; };
                View.TextBox_ShowUrl.ValueChanged = TextBox_SelectedValueChanged;
                // The image control uses the same string handler, so its value is matched against
                // PicImg like a text field.
                View.ImageItem_PicImg.GetDBKey = () => { return SelectedKey; };
                View.ImageItem_PicImg.ValueChanged = TextBox_SelectedValueChanged;
                View.TextBox_Desc1Text.GetDBKey = () => { return SelectedKey; };
                View.TextBox_Desc1Text.ValueChanged = TextBox_SelectedValueChanged;
                View.TextBox_Desc2Text.GetDBKey = () => { return SelectedKey; };
                View.TextBox_Desc2Text.ValueChanged = TextBox_SelectedValueChanged;
                View.TextBox_Desc3Text.GetDBKey = () => { return SelectedKey; };
                View.TextBox_Desc3Text.ValueChanged = TextBox_SelectedValueChanged;

                // 使得 TextBox 失去焦点
                View.MouseLeftButtonDown += new MouseButtonEventHandler(OnThisMouseDown);

                // 设置控件的绑定源
                View.ComboBox_Pause.SelectedValuePath = "Value";
                // Items from PauseSource are cast to CommonControlItem with an EPause Value in
                // both the handler and BindingControlData.
                View.ComboBox_Pause.DisplayMemberPath = "Text";
                View.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                // Cleared before the SelectionChanged subscription on the next line, so this reset
                // does not reach the handler.
                View.ComboBox_Pause.SelectedItem = null;
                View.ComboBox_Pause.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(ComboBox_Pause_SelectionChanged);
                // Status text stays empty until a single row is bound or multi-select sets the
                // placeholder.
                View.Label_Status.Content = "";
                // From here on EditCheck can pass, provided a selection is loaded.
                EnableEdit = true;
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        /// <summary>
        /// 鼠标按下
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnThisMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks on the panel, including ones bubbling up from its children, move focus to a
            // focusable ancestor of the View, so an edited text box loses focus.
            try
            {
                // Passes the View itself, so the search starts at its parent.
                FocusWk(View);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        #region Pause
        /// <summary>
        /// ComboBox_Pause 选中的状态改变时
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ComboBox_Pause_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // Programmatic selection changes made during a load are rejected here while
                // IsCreate is still false.
                if (!EditCheck()) return;
                // A null item comes from ClearControlData or SetControlMulti resetting the box;
                // nothing is sent for it.
                if (View.ComboBox_Pause.SelectedItem != null)
                {
                    // An item that is not a CommonControlItem makes this cast fail; the exception
                    // is only logged.
                    var _Value = (EPause)(View.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
                    // 注意，这里的需求是，当某个选中元素的某个属性不一致的时候，必须通过控件更新一次使得它们完全一致（非数据库更新），然后才可以编辑数据
                    // 当数据相同的时候，就不用编辑数据库
                    if (SelectData != null)
                    {
                        // In single mode the value is sent only when it differs from the loaded
                        // row. In multi mode, the else branch sends every pick for all selected
                        // ids.
                        if (SelectData.Pause != _Value)
                            EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, "Pause", _Value);
                    }
                    else { EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, "Pause", _Value); }
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        #endregion

        #region 载入数据 ToLoadData
        /// <summary>
        /// 载入数据
        /// </summary>
        /// <param name="aKey"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ToLoadData(DBKey aKey)
        {
            // Does no loading itself; it only prepares state and queues work for ToLoadDataTimer.
            try
            {
                // Cleared immediately, so edits that arrive between this call and the end of the
                // queued load fail EditCheck.
                IsCreate = false;
                // Stored before queuing, so the GetDBKey closures already return the new key while
                // the load is pending.
                SelectedKey = aKey;
                // A null key queues a task with no parameter, which ToLoadData_Excute treats as a
                // request to clear and disable the panel.
                if (aKey == null)
                {
                    var taskState = new LIFOTaskState(null);
                    ToLoadDataTimer.AddTask(taskState);
                }
                else
                {
                    // The key is wrapped in an object array; ToLoadData_Excute reads element 0
                    // back out.
                    var taskState = new LIFOTaskState(new object[] { SelectedKey });
                    ToLoadDataTimer.AddTask(taskState);
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// 加载指定的数据
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ToLoadData_Excute(LIFOTaskState aState)
        {
            // The catch only logs, so a failing load leaves the panel as it was.
            try
            {
                // A task that carries a parameter means load; a task without one means clear.
                if (aState != null && aState.TaskParam != null)
                {
                    // TaskCancel is checked before and after unpacking, so a cancelled task does
                    // no work.
                    if (aState.TaskCancel) return;
                    // A first element that is not a DBKey becomes null here and is passed to
                    // LoadData as is.
                    var _aKey = (aState.TaskParam as object[])[0] as DBKey;
                    if (aState.TaskCancel) return;
                    // Loads and clears both take _loadlock_, so two runs never interleave their
                    // changes to the shared selection fields.
                    lock (_loadlock_)
                    {
                        // Receives the key captured in the task, not the SelectedKey field, which
                        // a later ToLoadData may already have replaced.
                        LoadData(_aKey);
                    }
                }
                else
                {
                    // The cancellation check is also made on the clear path before it takes the
                    // lock.
                    if (aState.TaskCancel) return;
                    lock (_loadlock_)
                    {
                        // 清空所有数据
                        ToClear();
                        // IsCreate stays false on this path, so the disabled panel also rejects
                        // edits.
                        EnableControl(false);
                    }
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        /// <summary>
        /// 载入数据
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadData(DBKey aKey)
        {
            // IsCreate is set to true only on the one-row and many-row paths; the empty path
            // leaves it false.
            try
            {
                //提交多选列表                
                SelectedUuid = new List<long>();
                // A null result from the delegate is handled by the no-selection branch below.
                if (GetSelectedUuid != null) SelectedUuid = GetSelectedUuid();
                // 先判断当前选中的模型是否有已经变化或者还未被创建
                // 无选择
                if (SelectedUuid == null || SelectedUuid.Count == 0)
                {
                    // Empties the panel and drops the key, so EditCheck fails until the next load.
                    ToClear();
                    // Disables the whole View while nothing is selected.
                    EnableControl(false);
                }
                // 两个以上的选择
                else if (SelectedUuid.Count > 1)
                {
                    // The panel stays enabled so one value can be typed for all selected rows.
                    EnableControl(true);
                    // Passing null shows an empty error list, because the errors of many rows are
                    // not shown.
                    SetControlErros(null);
                    // Example: ids [5, 9, 12] give count 3 and a middle index of 3 / 2 = 1, which
                    // builds "3 pcs. From :5 To :9 To :12".
                    var _SelectedUuidString = BuildSelectedUuidString(SelectedUuid);
                    // When the signature is unchanged, the controls and MultiSelect_Data keep
                    // their values. The signature uses only the count and the first, middle and
                    // last ids, so selections sharing those compare equal.
                    if (_SelectedUuidString != SelectedUuidString)
                    {
                        SelectedUuidString = _SelectedUuidString;
                        // A fresh MSeniorCss each time the selection changes, so comparisons in
                        // the edit handler start from its initial field values.
                        MultiSelect_Data = new MSeniorCss();
                        // Blanks every control and shows TipText as the placeholder.
                        SetControlMulti();
                    }
                    // SelectData is set to null in multi-select mode. The edit handlers use that
                    // null to route changes to MultiSelect_Data and to send the pause for all
                    // rows.
                    SelectData = null;
                    // 设置标志位
                    IsCreate = true;
                }
                // 只有一个选择
                else if (SelectedUuid.Count == 1)
                {
                    // Enabled before the database read, so the panel is usable even if no row is
                    // found.
                    EnableControl(true);
                    // Reads the single selected row under the key captured in the task.
                    var _data = Editor.BLL.EditorDB.BSeniorCss.GetByIndex(aKey, SelectedUuid[0]);
                    // When no row is returned, the controls and SelectData keep their previous
                    // contents.
                    if (_data != null)
                    {
                        // Shows the error messages derived from this row's conflict and repeat
                        // status codes.
                        SetControlErros(_data);
                        // The previous SelectData is the baseline, so only fields that differ are
                        // rewritten; after a clear or a multi-selection it is null and every field
                        // is written.
                        BindingControlData(SelectData, _data);
                        // Updated only after binding, because BindingControlData needs the old row
                        // as its baseline.
                        SelectData = _data;
                    }
                    // Dropping the signature makes the next multi-selection always count as new
                    // and reset its controls.
                    SelectedUuidString = "";
                    // Clears the multi-select values, since single mode compares edits against
                    // SelectData instead.
                    MultiSelect_Data = null;
                    // 设置标志位
                    IsCreate = true;
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        /// <summary>
        /// 生成 选择列表的Uuid 的字符串
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        string BuildSelectedUuidString(List<long> aSelectedUuid)
        {
            // Returns "" when building fails, because the catch only logs.
            var _Result = "";
            try
            {
                // Only LoadData calls this, and only with more than one id. An empty list falls to
                // the default case, where reading index 0 throws, so the result stays "".
                var _Count = aSelectedUuid.Count;
                switch (_Count)
                {
                    // One id: the count and that id.
                    case 1:
                        _Result = _Count + " pcs. From :" + aSelectedUuid[0].ToString();
                        break;
                    // Two ids: the count, then the first and second id.
                    case 2:
                        _Result = _Count + " pcs. From :" + aSelectedUuid[0].ToString() + " To :" + aSelectedUuid[1].ToString();
                        break;
                    // Three or more: the count, then the first, middle and last ids.
                    default:
                        // Integer division picks the middle: a count of 4 gives 2, so ids at 0, 2
                        // and 3 are used.
                        var _Half = _Count / 2;
                        _Result = _Count + " pcs. From :" + aSelectedUuid[0].ToString() + " To :" + aSelectedUuid[_Half].ToString() + " To :" + aSelectedUuid[_Count - 1].ToString();
                        break;
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            // Used by LoadData only as an equality key against SelectedUuidString.
            return _Result;
        }

        #endregion

        #region 界面更新数据库 TextBox_SelectedValueChanged
        /// <summary>
        /// 输入框的数值改变时
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TextBox_SelectedValueChanged(object sender, string newvalue)
        {
            // Handles all seven value controls; sender tells which field changed.
            try
            {
                // 先判断当前选中的模型是否有已经变化或者还未被创建
                if (!EditCheck()) return;
                // The value is sent as a string for every field, including PicImg.
                var _NewValue = newvalue;
                var _ControlName = "";
                // A null sender leaves the name empty; it matches no case, so nothing is sent.
                if (sender != null) _ControlName = sender.ToString();
                // 单个选择
                if (SelectData != null)
                {
                    // The local copy is updated before the command is sent, so a repeat of the
                    // same value stops at the comparison.
                    switch (_ControlName)
                    {
                        case nameof(MSeniorCss.Title):
                            // The field name sent is the control's name string, which here equals
                            // the MSeniorCss property name.
                            if (SelectData.Title != _NewValue) { SelectData.Title = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.TargetUrl):
                            if (SelectData.TargetUrl != _NewValue) { SelectData.TargetUrl = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.ShowUrl):
                            if (SelectData.ShowUrl != _NewValue) { SelectData.ShowUrl = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.PicImg):
                            if (SelectData.PicImg != _NewValue) { SelectData.PicImg = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.Desc1Text):
                            if (SelectData.Desc1Text != _NewValue) { SelectData.Desc1Text = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.Desc2Text):
                            if (SelectData.Desc2Text != _NewValue) { SelectData.Desc2Text = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.Desc3Text):
                            if (SelectData.Desc3Text != _NewValue) { SelectData.Desc3Text = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                    }
                }
                // 多选
                else
                {
                    // In multi mode, changes are compared with MultiSelect_Data, and the command
                    // still carries every id in SelectedUuid.
                    switch (_ControlName)
                    {
                        case nameof(MSeniorCss.Title):
                            // Example: typing "A" into Title when MultiSelect_Data.Title differs
                            // stores "A" and sends it once for all rows; typing "A" again sends
                            // nothing.
                            if (MultiSelect_Data.Title != _NewValue) { MultiSelect_Data.Title = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.TargetUrl):
                            if (MultiSelect_Data.TargetUrl != _NewValue) { MultiSelect_Data.TargetUrl = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.ShowUrl):
                            if (MultiSelect_Data.ShowUrl != _NewValue) { MultiSelect_Data.ShowUrl = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.PicImg):
                            if (MultiSelect_Data.PicImg != _NewValue) { MultiSelect_Data.PicImg = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.Desc1Text):
                            if (MultiSelect_Data.Desc1Text != _NewValue) { MultiSelect_Data.Desc1Text = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.Desc2Text):
                            if (MultiSelect_Data.Desc2Text != _NewValue) { MultiSelect_Data.Desc2Text = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                        case nameof(MSeniorCss.Desc3Text):
                            if (MultiSelect_Data.Desc3Text != _NewValue) { MultiSelect_Data.Desc3Text = _NewValue; EditCommand.SeniorCss_Edit(SelectedKey, SelectedUuid, _ControlName, _NewValue); }
                            break;
                    }
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error("TextBox_SelectedValueChanged", ex); }
        }
        #endregion
        /// <summary>
        /// 判断当前是否编辑
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool EditCheck()
        {
            // Both edit handlers call this first; any failed condition drops the edit silently.
            try
            {
                // Requires a finished load (IsCreate), completed wiring (EnableEdit), at least one
                // selected id and a key.
                if (IsCreate && EnableEdit && SelectedUuid != null && SelectedUuid.Count > 0 && SelectedKey != null)
                    return true;
                else
                    return false;
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); return false; }
        }
        #region 控件禁用/清理
        /// <summary>
        /// 清理
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ToClear()
        {
            // Clearing the key first means EditCheck fails even though IsCreate is not reset here.
            SelectedKey = null;
            // 当前选中的全部列表
            if (SelectedUuid != null) SelectedUuid.Clear();
            // With SelectData null, the next single-row bind writes every field.
            SelectData = null;
            // An empty signature forces the next multi-selection to reset its controls.
            SelectedUuidString = "";
            // MultiSelect_Data is dropped together with the signature.
            MultiSelect_Data = null;
            // Shows an empty error list.
            SetControlErros(null);
            // There is no try block here; exceptions reach the caller, and both internal callers
            // catch and log them.
            ClearControlData();
        }
        /// <summary>
        /// 控件启用，禁用
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EnableControl(bool value)
        {
            // A failure is only logged, and the panel keeps its previous enabled state.
            try
            {
                // The change is made through InvokeHelper with the View, like every other UI
                // update in this helper.
                InvokeHelper.Invoke(View, () => { View.IsEnabled = value; }, DispatcherPriority.Normal);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        #endregion

        #region 绑定数据 BindingControlData

        /// <summary>
        /// 绑定数据时，控件的判断和设置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetControlErros(MSeniorCss data)
        {
            // Builds the list of messages shown in Record_Error.
            try
            {
                // Null resets the list; LoadData uses this for multi-selection and clearing.
                if (data == null)
                {
                    // Assigns a new empty list rather than emptying the old one.
                    InvokeHelper.Invoke(View, () => { View.Record_Error.ErrorSource = new List<string>(); }, DispatcherPriority.Normal);
                    return;
                }
                else
                {
                    // Messages are added in a fixed order: conflict, then repeat.
                    var _result = new List<string>();
                    // 获取冲突列表
                    if (data.ConflictsStatus != 0)
                    {
                        // A status of 0 means nothing to report; any other code is mapped to its
                        // message by ErrorManager.
                        _result.Add(ErrorManager.GetValidationResult(data.ConflictsStatus).Message);
                    }
                    // 获取重复列表
                    if (data.RepeatStatus != 0)
                    {
                        // The repeat code is handled the same way as the conflict code.
                        _result.Add(ErrorManager.GetValidationResult(data.RepeatStatus).Message);
                    }
                    // 判断本地状态
                    // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                    // error list is stored, so this adds none.
                    var _LocalStatusList = new List<LocalStatusModel>();
                    if (_LocalStatusList != null && _LocalStatusList.Count > 0)
                    {
                        foreach (var item in _LocalStatusList)
                        {
                            _result.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                        }
                    }
                    // The finished list replaces ErrorSource in one assignment.
                    InvokeHelper.Invoke(View, () => { View.Record_Error.ErrorSource = _result; }, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }


        /// <summary>
        /// 清空
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearControlData()
        {
            // Resets text, default text, image, status and pause; it changes none of the helper's
            // fields.
            try
            {
                // All resets run in one Invoke call, so the controls change together.
                InvokeHelper.Invoke(View, () =>
                {
                    View.TextBox_Title.Text = "";
                    View.TextBox_TargetUrl.Text = "";
                    View.TextBox_ShowUrl.Text = "";
                    // The image is cleared through its own method rather than a text property.
                    View.ImageItem_PicImg.ClearImagePath();
                    View.TextBox_Desc1Text.Text = "";
                    View.TextBox_Desc2Text.Text = "";
                    View.TextBox_Desc3Text.Text = "";
                    // Default texts are blanked too, removing TipText left over from a
                    // multi-selection.
                    View.TextBox_Title.DefaultText = "";
                    View.TextBox_TargetUrl.DefaultText = "";
                    View.TextBox_ShowUrl.DefaultText = "";
                    View.TextBox_Desc1Text.DefaultText = "";
                    View.TextBox_Desc2Text.DefaultText = "";
                    View.TextBox_Desc3Text.DefaultText = "";
                    View.Label_Status.Content = "";
                    // Setting null may raise SelectionChanged, and the pause handler ignores a
                    // null item.
                    View.ComboBox_Pause.SelectedItem = null;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// 多选时的情况
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetControlMulti()
        {
            // Called only when the multi-selection signature changes, so values typed for the same
            // selection are kept.
            try
            {
                // The controls are blanked in a single Invoke call.
                InvokeHelper.Invoke(View, () =>
                {
                    View.TextBox_Title.Text = "";
                    View.TextBox_TargetUrl.Text = "";
                    View.TextBox_ShowUrl.Text = "";
                    View.ImageItem_PicImg.ClearImagePath();
                    View.TextBox_Desc1Text.Text = "";
                    View.TextBox_Desc2Text.Text = "";
                    View.TextBox_Desc3Text.Text = "";
                    // TipText replaces the empty default text in every text field, which separates
                    // multi-selection from a cleared panel.
                    View.TextBox_Title.DefaultText = TipText;
                    View.TextBox_TargetUrl.DefaultText = TipText;
                    View.TextBox_ShowUrl.DefaultText = TipText;
                    View.TextBox_Desc1Text.DefaultText = TipText;
                    View.TextBox_Desc2Text.DefaultText = TipText;
                    View.TextBox_Desc3Text.DefaultText = TipText;
                    // The status label also shows TipText, because no single OnlineStatus applies.
                    View.Label_Status.Content = TipText;
                    // With no pause selected, any pick the user makes next is sent for all
                    // selected rows.
                    View.ComboBox_Pause.SelectedItem = null;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// 绑定数据 一个选择的情况
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BindingControlData(MSeniorCss aSource, MSeniorCss aTarget)
        {
            // aSource is the previously bound row, or null, and aTarget is the newly loaded one.
            try
            {
                // The inner catch logs under its own name, so a failure in one field stops the
                // remaining assignments but not the caller.
                InvokeHelper.Invoke(View, () =>
                {
                    // Any exception here leaves later fields unchanged from the previous row.
                    try
                    {
                        // Placeholders from a multi-selection are removed before the real values
                        // are written.
                        View.TextBox_Title.DefaultText = "";
                        View.TextBox_TargetUrl.DefaultText = "";
                        View.TextBox_ShowUrl.DefaultText = "";
                        View.TextBox_Desc1Text.DefaultText = "";
                        View.TextBox_Desc2Text.DefaultText = "";
                        View.TextBox_Desc3Text.DefaultText = "";
                        // 判断其他数据再设置
                        if (aSource == null || aSource.Title != aTarget.Title)
                            View.TextBox_Title.Text = aTarget.Title;
                        // Each field is rewritten only when it is new or differs from the baseline
                        // row.
                        if (aSource == null || aSource.TargetUrl != aTarget.TargetUrl)
                            View.TextBox_TargetUrl.Text = aTarget.TargetUrl;
                        // The ShowUrl box follows the same rule.
                        if (aSource == null || aSource.ShowUrl != aTarget.ShowUrl)
                            View.TextBox_ShowUrl.Text = aTarget.ShowUrl;
                        // The image path is loaded asynchronously through SetImagePathAsyn.
                        if (aSource == null || aSource.PicImg != aTarget.PicImg)
                            View.ImageItem_PicImg.SetImagePathAsyn(aTarget.PicImg);
                        // The three description boxes follow the same rule.
                        if (aSource == null || aSource.Desc1Text != aTarget.Desc1Text)
                            View.TextBox_Desc1Text.Text = aTarget.Desc1Text;
                        if (aSource == null || aSource.Desc2Text != aTarget.Desc2Text)
                            View.TextBox_Desc2Text.Text = aTarget.Desc2Text;
                        if (aSource == null || aSource.Desc3Text != aTarget.Desc3Text)
                            View.TextBox_Desc3Text.Text = aTarget.Desc3Text;
                        // The label shows the text that GetAttachBinderData returns for the status
                        // value.
                        if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                            View.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                        // The combo box is searched for the item whose EPause value matches.
                        if (aSource == null || aSource.Pause != aTarget.Pause)
                        {
                            // When no item matches, the previous selection stays in place.
                            foreach (CommonControlItem item in View.ComboBox_Pause.ItemsSource)
                            {
                                if ((EPause)item.Value == aTarget.Pause)
                                {
                                    // This raises SelectionChanged; while IsCreate is still false,
                                    // as it is from ToLoadData until LoadData finishes, EditCheck
                                    // rejects it.
                                    View.ComboBox_Pause.SelectedItem = item;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex) { LogHelper.Log.Print.Error("SetControlDataOne", ex); }
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        #endregion

        #region 焦点设置
        /// <summary>
        /// 设置焦点的控件
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FocusWk(FrameworkElement fe)
        {
            // When View is null, nothing is done.
            if (View != null)
            {
                // The parent walk and the focus change both run inside the Invoke call.
                InvokeHelper.Invoke(View, () =>
                {
                    // 首先寻找可以设置Focus的Element元素
                    var _next = (FrameworkElement)fe.Parent;
                    // Walks up the parent chain until a Focusable element is found; each parent is
                    // cast to FrameworkElement.
                    while (_next != null && _next != null && !_next.Focusable)
                    {
                        // _next ends as null when no ancestor is focusable.
                        _next = (FrameworkElement)_next.Parent;
                    }
                    // 设置它的焦点控件
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(fe), _next);
                }, DispatcherPriority.Normal);
            }
        }
        #endregion
    }
}

/*
 * Drives an edit panel for MSeniorIosMulti records. It links every field control to one change
 * handler and one key provider, and it loads the current selection through a queued task. A caller
 * passes a key to ToLoadData, which queues a task on the LIFOTaskTimer. The queued handler reads
 * the selected ids from GetSelectedUuid and then does one of three things: with no ids it clears
 * and disables the panel, with one id it fetches that row and shows it, and with several ids it
 * blanks the fields and shows placeholders. Each field change passes through EditCheck and is then
 * sent as a column/value edit for the whole selection list. The shared state is _DBKey,
 * _SelectedUuid, _Data or _MultiInfo, and the IsCanEdit gate. Every UI write goes through
 * InvokeHelper.Invoke on the control.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Application.Command;
using Pro.Common;
using Editor.Domain.Error;

namespace Editor.Application.Operate.EditPanel
{
    public class SeniorIosMultiEditHelper
    {
        private SeniorIosMultiEdit _control;
        /// <summary>
        /// Placeholder text shown in the text fields and the status label while several rows are
        /// selected; it is set once in the constructor.
        /// </summary>
        private readonly string LABEL_DEFAULT_CONTENT;
        /// <summary>
        /// The single row that was last loaded. It is null in multi-select mode and after ToClear,
        /// and ToEdit uses that null to choose its multi-select branch.
        /// </summary>
        private MSeniorIosMulti _Data;
        /// <summary>
        /// Signature of the last multi-selection, built by GetMultiSelectString. It is compared
        /// against a new signature to decide whether the multi-select view must be rebuilt.
        /// </summary>
        private string _MultiSelectString;
        /// <summary>
        /// Values entered while several rows are selected. It is used only to skip sending a value
        /// that was already sent for the current multi-selection.
        /// </summary>
        private MSeniorIosMulti _MultiInfo;
        /// <summary>
        /// Becomes true only when InitControl reaches its end, so a failure during setup leaves
        /// every edit rejected by EditCheck.
        /// </summary>
        private bool IsCanInitFinished;
        /// <summary>
        /// Set to false when ToLoadData starts a load and set to true only when a one-row or
        /// multi-row load completes, so edits are ignored while a load is pending.
        /// </summary>
        private bool IsCanEdit;
        /// <summary>
        /// Key for the current data source. ToLoadData sets it, ToClear sets it to null, and the
        /// field controls read it through ToGetKey.
        /// </summary>
        private DBKey _DBKey;
        private LIFOTaskTimer _LifoTaskEdit;
        /// <summary>
        /// The ids that every edit command applies to, taken from GetSelectedUuid at each load.
        /// </summary>
        private List<long> _SelectedUuid;
        /// <summary>
        /// Used only as a lock target, so that the load and clear work of queued tasks runs one
        /// task at a time.
        /// </summary>
        private object _LockerInvokeTask;
        /// <summary>
        /// Callback that supplies the currently selected ids. If it is unassigned or returns null
        /// or an empty list, every load ends with the panel cleared and disabled.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        #region 初始化

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aControl"></param>
        public SeniorIosMultiEditHelper(SeniorIosMultiEdit aControl)
        {
            LABEL_DEFAULT_CONTENT = "—";
            _MultiSelectString = string.Empty;
            _SelectedUuid = new List<long>();
            _LockerInvokeTask = MyTools.NewGuid();
            this._control = aControl;

            // Runs last, after _control and the fields it depends on have been set.
            InitControl();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitControl()
        {
            try
            {
                // The timer takes the LIFOTaskState overload of ToExcuteLoadTask as its callback.
                // Every task that ToLoadData adds ends up there.
                this._LifoTaskEdit = new LIFOTaskTimer(ToExcuteLoadTask);

                // Every field control gets the same pair of delegates. ToGetKey lets the control
                // read _DBKey at the moment it asks, so a key changed later is still seen. ToEdit
                // receives the change and routes it by the sender's name.
                this._control.TextBox_Title.GetDBKey = this.ToGetKey;
                this._control.TextBox_Title.ValueChanged = this.ToEdit;
                this._control.TextBox_TargetUrl.GetDBKey = this.ToGetKey;
                this._control.TextBox_TargetUrl.ValueChanged = this.ToEdit;
                this._control.TextBox_ShowUrl.GetDBKey = this.ToGetKey;
                this._control.TextBox_ShowUrl.ValueChanged = this.ToEdit;
                this._control.TextBox_Appname1H1.GetDBKey = this.ToGetKey;
                this._control.TextBox_Appname1H1.ValueChanged = this.ToEdit;
                this._control.ImageItem_Pic1Img.GetDBKey = this.ToGetKey;
                this._control.ImageItem_Pic1Img.ValueChanged = this.ToEdit;
                this._control.TextBox_IosdownloadUrl1.GetDBKey = this.ToGetKey;
                this._control.TextBox_IosdownloadUrl1.ValueChanged = this.ToEdit;
                this._control.TextBox_Appname2H1.GetDBKey = this.ToGetKey;
                this._control.TextBox_Appname2H1.ValueChanged = this.ToEdit;
                this._control.ImageItem_Pic2Img.GetDBKey = this.ToGetKey;
                this._control.ImageItem_Pic2Img.ValueChanged = this.ToEdit;
                this._control.TextBox_IosdownloadUrl2.GetDBKey = this.ToGetKey;
                this._control.TextBox_IosdownloadUrl2.ValueChanged = this.ToEdit;
                this._control.TextBox_Appname3H1.GetDBKey = this.ToGetKey;
                this._control.TextBox_Appname3H1.ValueChanged = this.ToEdit;
                this._control.ImageItem_Pic3Img.GetDBKey = this.ToGetKey;
                this._control.ImageItem_Pic3Img.ValueChanged = this.ToEdit;
                this._control.TextBox_IosdownloadUrl3.GetDBKey = this.ToGetKey;
                this._control.TextBox_IosdownloadUrl3.ValueChanged = this.ToEdit;

                // A click on the panel itself moves focus upward through BlurControl, which takes
                // focus away from the field being edited.
                this._control.MouseLeftButtonDown += this.BlurControl;

                // The items are CommonControlItem objects whose Value holds an EPause.
                // ComboBoxSelectionChangedHandler and SetControlData both depend on that shape.
                this._control.ComboBox_Pause.SelectedValuePath = "Value";
                this._control.ComboBox_Pause.DisplayMemberPath = "Text";
                this._control.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                // The selection is cleared before the handler is attached, so the setup itself
                // never sends a Pause edit.
                this._control.ComboBox_Pause.SelectedItem = null;
                this._control.ComboBox_Pause.SelectionChanged += this.ComboBoxSelectionChangedHandler;

                this._control.Label_Status.Content = "";

                this.IsCanInitFinished = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Moves keyboard focus from the panel to its nearest focusable ancestor through SetFocus;
        /// errors are only logged.
        /// </summary>
        private void BlurControl(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.SetFocus(this._control);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void ComboBoxSelectionChangedHandler(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Returns while no editable selection is loaded, for example while a load started
                // by ToLoadData is still pending, or after a clear has set the key to null.
                if (!this.EditCheck())
                {
                    return;
                }

                // A null selection sends nothing. ClearControlData and SetControlMulti both set
                // the selection to null, so resetting the combo box never produces an edit.
                if (this._control.ComboBox_Pause.SelectedItem != null)
                {
                    var NewValue = ((EPause)(this._control.ComboBox_Pause.SelectedItem as CommonControlItem).Value);
                    // With one row loaded, the new value is sent only if it differs from that
                    // row's stored Pause, so selecting the row's current value sends no edit.
                    if (this._Data != null)
                    {
                        if (this._Data.Pause != NewValue)
                        {
                            EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: "Pause", aValue: NewValue);
                        }
                    }
                    else
                    {
                        // In multi-select mode there is no single stored value to compare with, so
                        // any non-null choice is sent for every selected id.
                        EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: "Pause", aValue: NewValue);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Public entry point for showing a selection. IsCanEdit is cleared at once, so changes are
        /// ignored until the queued load has finished. The key is stored before the task is queued,
        /// so ToGetKey already returns the new key.
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                this.IsCanEdit = false;
                this._DBKey = aKey;

                if (aKey == null)
                {
                    // A null key queues a task without a parameter, and ToExcuteLoadTask handles
                    // that task by clearing and disabling the panel.
                    var _taskState = new LIFOTaskState(null);
                    this._LifoTaskEdit.AddTask(_taskState);
                }
                else
                {
                    // The key is packed as element 0 of an object array, which is the layout the
                    // task handler expects.
                    var _taskState = new LIFOTaskState(new object[] { this._DBKey });
                    this._LifoTaskEdit.AddTask(_taskState);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Handles a task from the timer. A task with a parameter loads the selection for the key
        /// it carries, and a task without one clears the panel. The TaskCancel check comes before
        /// any work, so a cancelled task does nothing.
        /// </summary>
        private void ToExcuteLoadTask(LIFOTaskState aTaskState)
        {
            try
            {
                if (aTaskState != null && aTaskState.TaskParam != null)
                {
                    if (aTaskState.TaskCancel)
                        return;
                    // TaskParam must be the object[] that ToLoadData builds. The key is read from
                    // index 0.
                    DBKey _DbKey = ((object[])aTaskState.TaskParam)[0] as DBKey;
                    // The cancel flag is checked again right before the lock is taken, so a task
                    // cancelled in the meantime skips the load.
                    if (aTaskState.TaskCancel)
                        return;
                    lock (_LockerInvokeTask)
                    {
                        // Calls the DBKey overload, which does the actual load.
                        ToExcuteLoadTask(_DbKey);
                    }
                }
                else
                {
                    if (aTaskState.TaskCancel)
                        return;
                    lock (_LockerInvokeTask)
                    {
                        // The fields are reset first and the panel is disabled afterwards. ToClear
                        // sets _DBKey to null, so EditCheck rejects edits from then on.
                        this.ToClear();
                        this.EnableControl(false);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 控件选中数据加载后显示
        /// </summary>
        private void ToExcuteLoadTask(DBKey aKey)
        {
            try
            {
                // Starts from an empty list, so the count checks below treat an unassigned
                // callback the same as an empty selection.
                this._SelectedUuid = new List<long>();
                if (this.GetSelectedUuid != null)
                {
                    this._SelectedUuid = this.GetSelectedUuid.Invoke();
                }
                // With nothing selected, the panel is cleared and disabled, and IsCanEdit stays
                // false from ToLoadData.
                if (this._SelectedUuid == null || this._SelectedUuid.Count == 0)
                {
                    //清空控件
                    this.ToClear();
                    this.EnableControl(false);
                    return;
                }

                if (this._SelectedUuid.Count > 1)
                {
                    this.EnableControl(true);
                    // Row-level conflict messages do not apply to a group of rows, so the error
                    // list is emptied.
                    this.ShowConflictsErrorInfo(null);
                    var aQueryTime = this.GetMultiSelectString(this._SelectedUuid);
                    // The fields are blanked and _MultiInfo is reset only when the signature
                    // changes. Reloading a selection with the same signature keeps what the
                    // controls show and what _MultiInfo holds. Selections that differ only in ids
                    // other than the first, middle and last ids produce the same signature.
                    if (aQueryTime != this._MultiSelectString)
                    {
                        this._MultiSelectString = aQueryTime;
                        this._MultiInfo = new MSeniorIosMulti();
                        this.SetControlMulti();
                    }

                    // Setting _Data to null sends later edits to the multi-select branch of
                    // ToEdit.
                    this._Data = null;
                    this.IsCanEdit = true;
                }
                else if (this._SelectedUuid.Count == 1)
                {
                    this.EnableControl(true);
                    // aKey is used only here, to fetch the one selected row.
                    var _data = BLL.EditorDB.BSeniorIosMulti.GetByIndex(aKey, this._SelectedUuid[0]);
                    if (_data != null)
                    {
                        this.ShowConflictsErrorInfo(_data);
                        // The previously loaded row is passed as the source, so only fields whose
                        // values differ are rewritten. For example, if the old row and the new row
                        // share a Title but differ in ShowUrl, only ShowUrl is set. After a
                        // multi-selection or a clear, _Data is null and every field is written.
                        this.SetControlData(this._Data, _data);
                        // If the lookup returns null, _Data and the controls keep their earlier
                        // contents.
                        this._Data = _data;
                    }
                    // The signature and _MultiInfo are reset, so the next multi-selection always
                    // rebuilds the view, even if it contains the same ids as before.
                    this._MultiSelectString = "";
                    this._MultiInfo = null;
                    this.IsCanEdit = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds a short key for a selection from its count and up to three sample ids. For [10,
        /// 20, 30, 40] the result is the count 4, the marker text, and then 10...30...40. If the
        /// list is null or empty, the exception is logged and the result is "".
        /// </summary>
        private string GetMultiSelectString(List<long> aSelectedUuid)
        {
            string aResult = "";
            try
            {
                int aSelectedCount = aSelectedUuid.Count;

                switch (aSelectedCount)
                {
                    case 1:
                        aResult = aSelectedCount + "条：" + aSelectedUuid[0];
                        break;
                    case 2:
                        aResult = aSelectedCount + "条：" + aSelectedUuid[0] + "..." + aSelectedUuid[1];
                        break;
                    default:
                        // Covers three or more ids. The middle id is at index count/2; for five
                        // ids the samples are at indexes 0, 2 and 4.
                        aResult = aSelectedCount + "条：" + aSelectedUuid[0] + "..." + aSelectedUuid[aSelectedCount / 2] + "..." + aSelectedUuid[aSelectedCount - 1];
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return aResult;
        }

        /// <summary>
        /// Applies one field change. The sender's ToString() is taken as the column name and must
        /// match one of the cases; any other name, including "" for a null sender, changes nothing.
        /// The value is sent only if it differs from what is held for the current selection.
        /// </summary>
        private void ToEdit(object obj, string value)
        {
            try
            {
                if (!this.EditCheck())
                {
                    return;
                }

                string newValue = value;
                string name = "";
                if (obj != null)
                {
                    name = obj.ToString();
                }
                // One row is loaded. The new value is written into _Data before the edit is sent.
                // Repeating the same value is then skipped, and the next SetControlData diff
                // compares against what the control already shows.
                if (this._Data != null)
                {
                    switch (name)
                    {
                        case "Title":
                            if (this._Data.Title!= newValue)
                            {
                                this._Data.Title = newValue;
                                // The whole selection list is passed. In this branch it holds a
                                // single id.
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "TargetUrl":
                            if (this._Data.TargetUrl!= newValue)
                            {
                                this._Data.TargetUrl = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "ShowUrl":
                            if (this._Data.ShowUrl!= newValue)
                            {
                                this._Data.ShowUrl = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Appname1H1":
                            if (this._Data.Appname1H1!= newValue)
                            {
                                this._Data.Appname1H1 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Pic1Img":
                            if (this._Data.Pic1Img!= newValue)
                            {
                                this._Data.Pic1Img = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "IosdownloadUrl1":
                            if (this._Data.IosdownloadUrl1!= newValue)
                            {
                                this._Data.IosdownloadUrl1 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Appname2H1":
                            if (this._Data.Appname2H1!= newValue)
                            {
                                this._Data.Appname2H1 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Pic2Img":
                            if (this._Data.Pic2Img!= newValue)
                            {
                                this._Data.Pic2Img = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "IosdownloadUrl2":
                            if (this._Data.IosdownloadUrl2!= newValue)
                            {
                                this._Data.IosdownloadUrl2 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Appname3H1":
                            if (this._Data.Appname3H1!= newValue)
                            {
                                this._Data.Appname3H1 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Pic3Img":
                            if (this._Data.Pic3Img!= newValue)
                            {
                                this._Data.Pic3Img = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "IosdownloadUrl3":
                            if (this._Data.IosdownloadUrl3!= newValue)
                            {
                                this._Data.IosdownloadUrl3 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                    }
                }
                else
                {
                    // Several rows are selected. Values are compared with _MultiInfo, which is a
                    // new MSeniorIosMulti for each new selection signature, so the first entry in
                    // a field is compared with that object's default value for the field.
                    switch (name)
                    {
                        case "Title":
                            if (this._MultiInfo.Title != newValue)
                            {
                                this._MultiInfo.Title = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "TargetUrl":
                            if (this._MultiInfo.TargetUrl != newValue)
                            {
                                this._MultiInfo.TargetUrl = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "ShowUrl":
                            if (this._MultiInfo.ShowUrl != newValue)
                            {
                                this._MultiInfo.ShowUrl = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Appname1H1":
                            if (this._MultiInfo.Appname1H1 != newValue)
                            {
                                this._MultiInfo.Appname1H1 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Pic1Img":
                            if (this._MultiInfo.Pic1Img != newValue)
                            {
                                this._MultiInfo.Pic1Img = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "IosdownloadUrl1":
                            if (this._MultiInfo.IosdownloadUrl1 != newValue)
                            {
                                this._MultiInfo.IosdownloadUrl1 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Appname2H1":
                            if (this._MultiInfo.Appname2H1 != newValue)
                            {
                                this._MultiInfo.Appname2H1 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Pic2Img":
                            if (this._MultiInfo.Pic2Img != newValue)
                            {
                                this._MultiInfo.Pic2Img = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "IosdownloadUrl2":
                            if (this._MultiInfo.IosdownloadUrl2 != newValue)
                            {
                                this._MultiInfo.IosdownloadUrl2 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Appname3H1":
                            if (this._MultiInfo.Appname3H1 != newValue)
                            {
                                this._MultiInfo.Appname3H1 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "Pic3Img":
                            if (this._MultiInfo.Pic3Img != newValue)
                            {
                                this._MultiInfo.Pic3Img = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                        case "IosdownloadUrl3":
                            if (this._MultiInfo.IosdownloadUrl3 != newValue)
                            {
                                this._MultiInfo.IosdownloadUrl3 = newValue;
                                EditCommand.SeniorIosMulti_Edit(this._DBKey, this._SelectedUuid, aColumn: name, aValue: newValue);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("MCode=", ex);
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// Returns the key at the time of the call, so it reflects later loads, and it is null
        /// after ToClear.
        /// </summary>
        private DBKey ToGetKey()
        {
            return _DBKey;
        }

        /// <summary>
        /// 可以编辑
        /// </summary>
        /// <returns></returns>
        public bool EditCheck()
        {
            try
            {
                // All five conditions must hold. For example, after ToClear _DBKey is null, so
                // this returns false even if IsCanEdit is still true from an earlier load.
                if (this.IsCanEdit && this.IsCanInitFinished && _SelectedUuid != null && _SelectedUuid.Count > 0 && _DBKey != null)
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
        /// 清除
        /// </summary>
        public void ToClear()
        {
            // Resets only this helper's state. The controls are blanked through ClearControlData,
            // and IsCanEdit and the enabled state are left unchanged. In the calls shown, it is
            // always followed by EnableControl(false).
            _DBKey = null;
            // A new empty list is taken, so a list returned by GetSelectedUuid and still held
            // by the caller is left as it is.
            _SelectedUuid = new List<long>();
            _Data = null;
            _MultiSelectString = "";
            _MultiInfo = null;
            // Passing null empties the error list, so messages from the previous row do not
            // remain.
            this.ShowConflictsErrorInfo(null);
            this.ClearControlData();
        }

        /// <summary>
        /// 控件可用性操作
        /// </summary>
        /// <param name="value"></param>
        public void EnableControl(bool value)
        {
            try
            {
                // Like every other UI write in this helper, the change goes through
                // InvokeHelper.Invoke with the control and Normal priority, so the method can be
                // called from the queued load task.
                InvokeHelper.Invoke(this._control, () =>
                {
                    _control.IsEnabled = value;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        /// <param name="aData"></param>
        private void ShowConflictsErrorInfo(MSeniorIosMulti aData)
        {
            try
            {
                // A null row stands for "no row-level errors". It is used by the clear path and
                // the multi-select path.
                if (aData == null)
                {
                    InvokeHelper.Invoke(this._control, () =>
                    {
                        _control.Record_Error.ErrorSource = new List<string>();
                    }, DispatcherPriority.Normal);
                    return;
                }

                // Messages are collected in a fixed order, conflicts first and repeats second, and
                // a status of 0 adds nothing.
                List<string> _errors = new List<string>();

                if (aData.ConflictsStatus != 0)
                {
                    _errors.Add(ErrorManager.GetValidationResult(aData.ConflictsStatus).Message);
                }

                if (aData.RepeatStatus != 0)
                {
                    _errors.Add(ErrorManager.GetValidationResult(aData.RepeatStatus).Message);
                }

                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                List<LocalStatusModel> _LocalStatus = new List<LocalStatusModel>();
                if (_LocalStatus != null && _LocalStatus.Count > 0)
                {
                    foreach (var item in _LocalStatus)
                    {
                        _errors.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                    }
                }

                // The list is built before the UI call and then assigned as a whole.
                InvokeHelper.Invoke(this._control, () =>
                {
                    _control.Record_Error.ErrorSource = _errors;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除所有属性
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                // Empties every text field, clears the three images, sets each DefaultText and the
                // status label to empty, and drops the Pause selection. SetControlMulti does the
                // same except that it sets the DefaultText values and the status label to the
                // placeholder.
                InvokeHelper.Invoke(this._control, () =>
                {
                    this._control.TextBox_Title.Text = "";
                    this._control.TextBox_TargetUrl.Text = "";
                    this._control.TextBox_ShowUrl.Text = "";
                    this._control.TextBox_Appname1H1.Text = "";
                    this._control.ImageItem_Pic1Img.ClearImagePath();
                    this._control.TextBox_IosdownloadUrl1.Text = "";
                    this._control.TextBox_Appname2H1.Text = "";
                    this._control.ImageItem_Pic2Img.ClearImagePath();
                    this._control.TextBox_IosdownloadUrl2.Text = "";
                    this._control.TextBox_Appname3H1.Text = "";
                    this._control.ImageItem_Pic3Img.ClearImagePath();
                    this._control.TextBox_IosdownloadUrl3.Text = "";
                    this._control.TextBox_Title.DefaultText = "";
                    this._control.TextBox_TargetUrl.DefaultText = "";
                    this._control.TextBox_ShowUrl.DefaultText = "";
                    this._control.TextBox_Appname1H1.DefaultText = "";
                    this._control.TextBox_IosdownloadUrl1.DefaultText = "";
                    this._control.TextBox_Appname2H1.DefaultText = "";
                    this._control.TextBox_IosdownloadUrl2.DefaultText = "";
                    this._control.TextBox_Appname3H1.DefaultText = "";
                    this._control.TextBox_IosdownloadUrl3.DefaultText = "";
                    this._control.Label_Status.Content = "";
                    // A null selection is ignored by ComboBoxSelectionChangedHandler, so clearing
                    // the combo box sends no edit.
                    this._control.ComboBox_Pause.SelectedItem = null;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 多选且数据不一样均显示无状态
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                // The image items are only cleared, because no placeholder is set for them.
                InvokeHelper.Invoke(this._control, () =>
                {
                    this._control.TextBox_Title.Text = "";
                    this._control.TextBox_TargetUrl.Text = "";
                    this._control.TextBox_ShowUrl.Text = "";
                    this._control.TextBox_Appname1H1.Text = "";
                    this._control.ImageItem_Pic1Img.ClearImagePath();
                    this._control.TextBox_IosdownloadUrl1.Text = "";
                    this._control.TextBox_Appname2H1.Text = "";
                    this._control.ImageItem_Pic2Img.ClearImagePath();
                    this._control.TextBox_IosdownloadUrl2.Text = "";
                    this._control.TextBox_Appname3H1.Text = "";
                    this._control.ImageItem_Pic3Img.ClearImagePath();
                    this._control.TextBox_IosdownloadUrl3.Text = "";
                    // The placeholder replaces the empty DefaultText in the text fields, so the
                    // view shows a multi-selection rather than an empty row.
                    this._control.TextBox_Title.DefaultText = LABEL_DEFAULT_CONTENT;
                    this._control.TextBox_TargetUrl.DefaultText = LABEL_DEFAULT_CONTENT;
                    this._control.TextBox_ShowUrl.DefaultText = LABEL_DEFAULT_CONTENT;
                    this._control.TextBox_Appname1H1.DefaultText = LABEL_DEFAULT_CONTENT;
                    this._control.TextBox_IosdownloadUrl1.DefaultText = LABEL_DEFAULT_CONTENT;
                    this._control.TextBox_Appname2H1.DefaultText = LABEL_DEFAULT_CONTENT;
                    this._control.TextBox_IosdownloadUrl2.DefaultText = LABEL_DEFAULT_CONTENT;
                    this._control.TextBox_Appname3H1.DefaultText = LABEL_DEFAULT_CONTENT;
                    this._control.TextBox_IosdownloadUrl3.DefaultText = LABEL_DEFAULT_CONTENT;
                    this._control.Label_Status.Content = LABEL_DEFAULT_CONTENT;
                    // No Pause value is preselected, so a choice made here is sent for every
                    // selected row.
                    this._control.ComboBox_Pause.SelectedItem = null;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="aSource"></param>
        /// <param name="aTarget"></param>
        private void SetControlData(MSeniorIosMulti aSource, MSeniorIosMulti aTarget)
        {
            try
            {
                // Writes the fields of aTarget into the controls, but only for fields that differ
                // from aSource, or for all fields when aSource is null. Exceptions inside the
                // dispatched block are logged by the inner catch, and the outer catch handles
                // failures of the dispatch call itself.
                InvokeHelper.Invoke(this._control, () =>
                {
                    try
                    {
                        // DefaultText is cleared first, so placeholders left from a
                        // multi-selection disappear even for fields whose text is not rewritten
                        // below.
                        this._control.TextBox_Title.DefaultText = "";
                        this._control.TextBox_TargetUrl.DefaultText = "";
                        this._control.TextBox_ShowUrl.DefaultText = "";
                        this._control.TextBox_Appname1H1.DefaultText = "";
                        this._control.TextBox_IosdownloadUrl1.DefaultText = "";
                        this._control.TextBox_Appname2H1.DefaultText = "";
                        this._control.TextBox_IosdownloadUrl2.DefaultText = "";
                        this._control.TextBox_Appname3H1.DefaultText = "";
                        this._control.TextBox_IosdownloadUrl3.DefaultText = "";
                        // Example: if aSource.Title is "A" and aTarget.Title is "A", the Title box
                        // keeps its current text; if aTarget.Title is "B", the box is set to "B".
                        if (aSource == null || aSource.Title != aTarget.Title)
                        {
                            this._control.TextBox_Title.Text = aTarget.Title;
                        }
                        if (aSource == null || aSource.TargetUrl != aTarget.TargetUrl)
                        {
                            this._control.TextBox_TargetUrl.Text = aTarget.TargetUrl;
                        }
                        if (aSource == null || aSource.ShowUrl != aTarget.ShowUrl)
                        {
                            this._control.TextBox_ShowUrl.Text = aTarget.ShowUrl;
                        }
                        if (aSource == null || aSource.Appname1H1 != aTarget.Appname1H1)
                        {
                            this._control.TextBox_Appname1H1.Text = aTarget.Appname1H1;
                        }
                        if (aSource == null || aSource.Pic1Img != aTarget.Pic1Img)
                        {
                            // Images are reloaded through SetImagePathAsyn only when their path
                            // has changed.
                            this._control.ImageItem_Pic1Img.SetImagePathAsyn(aTarget.Pic1Img);
                        }
                        if (aSource == null || aSource.IosdownloadUrl1 != aTarget.IosdownloadUrl1)
                        {
                            this._control.TextBox_IosdownloadUrl1.Text = aTarget.IosdownloadUrl1;
                        }
                        if (aSource == null || aSource.Appname2H1 != aTarget.Appname2H1)
                        {
                            this._control.TextBox_Appname2H1.Text = aTarget.Appname2H1;
                        }
                        if (aSource == null || aSource.Pic2Img != aTarget.Pic2Img)
                        {
                            this._control.ImageItem_Pic2Img.SetImagePathAsyn(aTarget.Pic2Img);
                        }
                        if (aSource == null || aSource.IosdownloadUrl2 != aTarget.IosdownloadUrl2)
                        {
                            this._control.TextBox_IosdownloadUrl2.Text = aTarget.IosdownloadUrl2;
                        }
                        if (aSource == null || aSource.Appname3H1 != aTarget.Appname3H1)
                        {
                            this._control.TextBox_Appname3H1.Text = aTarget.Appname3H1;
                        }
                        if (aSource == null || aSource.Pic3Img != aTarget.Pic3Img)
                        {
                            this._control.ImageItem_Pic3Img.SetImagePathAsyn(aTarget.Pic3Img);
                        }
                        if (aSource == null || aSource.IosdownloadUrl3 != aTarget.IosdownloadUrl3)
                        {
                            this._control.TextBox_IosdownloadUrl3.Text = aTarget.IosdownloadUrl3;
                        }
                        if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                        {
                            // The status label is refreshed from OnlineStatus when that value
                            // differs, replacing the empty value or placeholder left by a clear or
                            // a multi-selection.
                            this._control.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                        }

                        if (aSource == null || aSource.Pause != aTarget.Pause)
                        {
                            // Searches ItemsSource for the item whose Value equals the row's
                            // Pause. If no item matches, the current selection is left unchanged.
                            foreach (var item in this._control.ComboBox_Pause.ItemsSource)
                            {
                                CommonControlItem commonControlItem = item as CommonControlItem;
                                // Both sides are cast to int, because Value is held as an object
                                // and Pause is an enum.
                                if ((int)commonControlItem.Value == (int)aTarget.Pause)
                                {
                                    this._control.ComboBox_Pause.SelectedItem = commonControlItem;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error("MSeniorIosMulti.InnerID=", ex);
                    }
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Moves logical focus from fe to its nearest focusable ancestor within fe's focus scope.
        /// The work runs only while a control is attached.
        /// </summary>
        private void SetFocus(FrameworkElement fe)
        {
            if (this._control != null)
            {
                InvokeHelper.Invoke(this._control, () =>
                {
                    var parent = fe.Parent as FrameworkElement;
                    // The climb stops at the first ancestor with Focusable set, or when Parent is
                    // not a FrameworkElement, which leaves parent as null.
                    while (parent != null && parent is IInputElement && !((IInputElement)parent).Focusable)
                    {
                        parent = parent.Parent as FrameworkElement;
                    }

                    // Focus is set in the scope that contains fe, so that scope's focused element
                    // becomes the ancestor that was found.
                    var scope = FocusManager.GetFocusScope(fe);
                    FocusManager.SetFocusedElement(scope, parent as IInputElement);
                }, DispatcherPriority.Normal);
            }
        }

        #endregion
    }
}

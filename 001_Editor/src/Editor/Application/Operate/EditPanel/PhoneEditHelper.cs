/*
 * Ties a phone edit panel's pause and phone combo boxes and status label to the rows selected in a
 * grid, and turns user changes in the combos into edit commands for those rows. A caller passes a
 * database key to ToLoadData, which queues a task on a LIFO timer; the timer's callback reads the
 * current selection through GetSelectedUuid under a lock and then clears the panel, fills it from
 * one record, or shows an empty multi-row state. The selection handlers send edits only after
 * EditCheck confirms that a load has finished, and mPhoneSourcing stops the phone handler while
 * its item list is rebuilt. UI changes go through InvokeHelper.Invoke on the panel. When
 * EDITORID.CURRENT equals Character_SMZLShenMa, setup and most methods return at once.
 */
using Editor.Application.Command;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.SQL.Model;
using Editor.BLL.Factory;
using Editor.BLL.EditorDB;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Privonex.shenmaapi.Model;
using System.Windows.Threading;
using Pro.Common;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// Keeps the load and edit state of one PhoneEdit control. Initial runs from the constructor,
    /// so the control's combos and label must already exist when the helper is created.
    /// </summary>
    public class PhoneEditHelper
    {
        /// <summary>
        /// The panel wired up in Initial. Each UI update is passed to InvokeHelper.Invoke together
        /// with this control.
        /// </summary>
        private PhoneEdit mEditControl;

        /// <summary>
        /// Set by the owner and called at read time to get the ids of the selected rows. If it is
        /// left null, a read sees no selection and clears and disables the panel.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        private readonly string sLocalStatusOK;
        /// <summary>
        /// True only while RefreshTelPhone rebuilds the phone list. Resetting ItemsSource raises
        /// SelectionChanged, and this flag makes that handler return instead of sending an edit.
        /// </summary>
        private bool mPhoneSourcing = false;

        /// <summary> 编辑面板主表的选中的指针 </summary>
        private MPhone mMasterSource;

        /// <summary>
        /// Signature from PreviewSelectedUuid for the last multi-row selection. If the signature
        /// has not changed, the controls are not reset. A single-row load sets it back to empty.
        /// </summary>
        private string mLastSelectedUuid = "";
        private MPhone mLastActiveItem;
        /// <summary>
        /// Set to false when a load is queued and to true only after a read finishes with a
        /// non-empty selection. Combo changes made while the panel is being filled therefore fail
        /// EditCheck and send no edit.
        /// </summary>
        private bool mEditReady = false;
        /// <summary>
        /// Set only when Initial completes. It stays false if wiring throws or setup is skipped,
        /// which keeps every edit blocked.
        /// </summary>
        private bool mEditContentReady = false;
        private DBKey mEditingDBKey;
        /// <summary>
        /// Runs ReadTableTask for each request queued by ToLoadData. It is null when Initial
        /// returns early.
        /// </summary>
        private LIFOTaskTimer mTimer;
        /// <summary>
        /// Ids of the selected rows, taken from GetSelectedUuid at read time. Each edit command is
        /// sent for this whole list.
        /// </summary>
        private List<long> mSelectedUuid;
        /// <summary>
        /// Lock object that keeps reads and clears run by the timer from overlapping.
        /// </summary>
        private object mKey;

        /// <summary>
        /// The lock key and the selection list are created before Initial, so they exist before any
        /// timer task can use them.
        /// </summary>
        public PhoneEditHelper(PhoneEdit aControl)
        {
            this.sLocalStatusOK = "本地状态：OK";
            this.mSelectedUuid = new List<long>();
            this.mKey = MyTools.NewGuid();
            this.mEditControl = aControl;
            this.Initial();
        }


        /// <summary>
        /// 与界面做关联
        /// </summary>
        private void Initial()
        {
            // With this editor id no timer is built and no handlers are attached.
            // mEditContentReady stays false, so EditCheck always fails.
            if (EDITORID.CURRENT == EDITORID.Character_SMZLShenMa)
                return;

            try
            {
                //定时
                this.mTimer = new LIFOTaskTimer(delegate (LIFOTaskState state)
                {
                    this.ReadTableTask(state);
                });

                //编辑面板 销毁时间
                this.mEditControl.MouseLeftButtonDown += this.DetailEdit_MouseLeftButtonDown;

                //编辑面板内容
                this.mEditControl.ComboBox_Pause.SelectedValuePath = "value";
                this.mEditControl.ComboBox_Pause.DisplayMemberPath = "Text";
                this.mEditControl.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                this.mEditControl.ComboBox_Pause.SelectedItem = null;
                // The handler is attached only after SelectedItem is set to null, so that reset
                // sends no edit.
                this.mEditControl.ComboBox_Pause.SelectionChanged += this.ComboBox_Pause_SelectionChanged;

                this.mEditControl.ComboBox_TelPhone.SelectedValuePath = "value";
                this.mEditControl.ComboBox_TelPhone.DisplayMemberPath = "Text";
                this.mEditControl.ComboBox_TelPhone.SelectedItem = null;
                this.mEditControl.ComboBox_TelPhone.SelectionChanged += this.ComboBox_TelPhone_SelectionChanged;

                this.mEditControl.Label_Status.Content = "";

                this.mEditContentReady = true;
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 编辑面板 销毁时间
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void DetailEdit_MouseLeftButtonDown(object a, MouseButtonEventArgs b)
        {
            try
            {
                this.NotifyPus_PatternIsNull(this.mEditControl);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary> 当下拉框选择被修改后 </summary>
        private void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (EDITORID.CURRENT == EDITORID.Character_SMZLShenMa)
                return;

            try
            {
                // EditCheck rejects edits made before a load finishes, with no selection, or with
                // no key.
                if (this.EditCheck() == false)
                    return;

                if (this.mEditControl.ComboBox_Pause.SelectedItem != null)
                {
                    // Each item holds its value in CommonControlItem.Value, and that value is cast
                    // to EPause.
                    EPause newValue = (EPause)(this.mEditControl.ComboBox_Pause.SelectedItem as CommonControlItem).Value;

                    // With one record loaded, the edit is sent only when the value differs from
                    // the record, so reselecting the shown value sends nothing. In multi-row mode
                    // the edit is always sent.
                    if (this.mMasterSource != null)
                    {
                        if (this.mMasterSource.Pause != newValue)
                        {
                            EditCommand.Phone_Edit(this.mEditingDBKey, this.mSelectedUuid, "Pause", newValue);
                        }
                    }
                    else
                    {
                        EditCommand.Phone_Edit(this.mEditingDBKey, this.mSelectedUuid, "Pause", newValue);
                    }
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary> 当下拉框选择被修改后 </summary>
        private void ComboBox_TelPhone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (EDITORID.CURRENT == EDITORID.Character_SMZLShenMa)
                return;

            try
            {
                //加载数据时中断调用直接返回
                if (this.mPhoneSourcing)
                    return;

                if (this.EditCheck() == false)
                    return;

                if (this.mEditControl.ComboBox_TelPhone.SelectedItem != null)
                {
                    PhoneLibItem newValue = (PhoneLibItem)(this.mEditControl.ComboBox_TelPhone.SelectedItem as CommonControlItem).Value;

                    if (this.mMasterSource != null)
                    {
                        // The check compares the phone string, but the command receives the whole
                        // PhoneLibItem.
                        if (this.mMasterSource.TelPhone != newValue.phone)
                        {
                            EditCommand.Phone_Edit(this.mEditingDBKey, this.mSelectedUuid, "TelPhone", newValue);
                        }
                    }
                    else
                    {
                        EditCommand.Phone_Edit(this.mEditingDBKey, this.mSelectedUuid, "TelPhone", newValue);
                    }
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary> 编辑面板 销毁时间 </summary>
        private void NotifyPus_PatternIsNull(FrameworkElement a)
        {
            // Starts at the parent of the element, walks up to the first focusable ancestor and
            // makes it the focused element of the element's focus scope. If no ancestor is
            // focusable, ka ends as null and the scope's focused element is cleared.
            if (this.mEditControl == null)
                return;

            InvokeHelper.Invoke(this.mEditControl, () =>
            {
                FrameworkElement ka = (FrameworkElement)a.Parent;
                while (ka != null && ka != null && !ka.Focusable) { ka = (FrameworkElement)ka.Parent; }
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(a), ka);
            });
        }

        /// <summary>
        /// 加载数据给界面
        /// 左侧选择整行时触发
        /// </summary>
        /// <param name="aKey"></param>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // Clearing the ready flag first blocks edits until the queued read has run.
                this.mEditReady = false;

                this.mEditingDBKey = aKey;

                // A null key queues a state with no parameter, which ReadTableTask handles by
                // clearing and disabling the panel.
                if (aKey == null)
                {
                    LIFOTaskState e = new LIFOTaskState(null);
                    this.mTimer.AddTask(e);
                }
                else
                {
                    // The key is wrapped in a one-element object array, which ReadTableTask
                    // unpacks at index 0.
                    LIFOTaskState e = new LIFOTaskState(new object[] { this.mEditingDBKey });
                    this.mTimer.AddTask(e);
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        private void ReadTableTask(LIFOTaskState state)
        {
            if (EDITORID.CURRENT == EDITORID.Character_SMZLShenMa)
                return;

            try
            {
                if (state != null && state.TaskParam != null)
                {
                    // TaskCancel is checked before and after unpacking the key, so a cancelled
                    // task stops before it takes the lock.
                    if (state.TaskCancel == true)
                        return;

                    DBKey aKey = (state.TaskParam as object[])[0] as DBKey;

                    if (state.TaskCancel == true)
                        return;

                    // Holds the lock during the whole read so that two tasks never fill or clear
                    // the panel at once.
                    lock (this.mKey)
                    {
                        this.DetailData_ToRead(aKey);
                    }
                }
                else
                {
                    if (state.TaskCancel == true)
                        return;

                    lock (this.mKey)
                    {
                        this.ToClear();
                        this.EnableControl(false);
                    }
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        private void DetailData_ToRead(DBKey a)
        {
            if (EDITORID.CURRENT == EDITORID.Character_SMZLShenMa)
                return;

            try
            {
                //防止读取过时的数据，
                this.mSelectedUuid = new List<long>();
                // The selection is read when the task runs, not when it is queued, so even a
                // delayed task shows the latest selection.
                if (this.GetSelectedUuid != null)
                {
                    this.mSelectedUuid = this.GetSelectedUuid();
                }

                // A null or empty selection clears the state and disables the panel, leaving
                // mEditReady false.
                if (this.mSelectedUuid == null || this.mSelectedUuid.Count == 0)
                {
                    this.ToClear();
                    this.EnableControl(false);
                    return;
                }

                if (this.mSelectedUuid.Count > 1)
                {
                    this.EnableControl(true);

                    //显示异常信息
                    MPhone errorItem = null;
                    // Multi-row mode shows no record errors, and passing null clears the error
                    // list.
                    this.ErrMsg_ToSet(errorItem);

                    // Example: ids [5, 9, 12, 20] give count 4 and index 2, so the signature is
                    // "4SelectFirst5SelectAt12SelectLast20". The controls are reset only when this
                    // differs from the last signature, so reloading the same selection keeps a
                    // value the user just picked.
                    string newUuid = this.PreviewSelectedUuid(this.mSelectedUuid);
                    //超过一行选中
                    if (newUuid != this.mLastSelectedUuid)
                    {
                        this.mLastSelectedUuid = newUuid;
                        //当选中的正在切换中时
                        this.mLastActiveItem = new MPhone();
                        this.SetControlMulti();
                    }
                    // A null master source marks multi-row mode. The selection handlers then send
                    // the edit for all rows instead of comparing against a single record.
                    this.mMasterSource = null;
                    this.mEditReady = true;
                }
                else if (this.mSelectedUuid.Count == 1)
                {
                    this.EnableControl(true);

                    MPhone record = BPhone.GetByIndex(a, this.mSelectedUuid[0]);
                    if (record != null)
                    {
                        // SetDetailUIData gets the previous record so that it rewrites only the
                        // controls whose values changed, and then the new record becomes the
                        // master. If no record is found, the old master and the controls stay as
                        // they were.
                        this.ErrMsg_ToSet(record);
                        //设置UI界面
                        this.SetDetailUIData(this.mMasterSource, record);
                        this.mMasterSource = record;
                    }
                    // Clearing the multi-row signature makes the next multi-row selection reset
                    // the controls, even if it matches an earlier one.
                    this.mLastSelectedUuid = "";
                    this.mLastActiveItem = null;
                    this.mEditReady = true;
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 预览选中项中所有内容，并获取使能属性
        /// </summary>
        /// <param name="aSelectedUuid"></param>
        /// <returns></returns>
        private string PreviewSelectedUuid(List<long> aSelectedUuid)
        {
            // Builds a key from the count and up to three ids: the first, the middle one and the
            // last. Example: [3, 7] gives "2SelectFirst3SelectSecond7". Two selections with the
            // same count and the same ids at those positions give the same key even if other ids
            // differ. An empty list reaches the default branch and throws on index 0; the error is
            // logged and the empty string is returned.
            string result = "";

            try
            {
                int count = aSelectedUuid.Count;
                switch (count)
                {
                    case 1:
                        //SelectAt位数 + SelectFirst名称+ 所有行的uuid + 选中第一行的uuid 
                        result = count + "SelectFirst" + aSelectedUuid[0].ToString();
                        break;
                    case 2:
                        //SelectAt位数 + SelectFirst名称+ 前两行行的uuid + 选中第一行的uuid 
                        result = count + "SelectFirst" + aSelectedUuid[0].ToString() + "SelectSecond" + aSelectedUuid[1].ToString();
                        break;
                    default:
                        //SelectAt位数 + 中间这行 + 最后一行uuid + 选中第一行的uuid 
                        int index = count / 2;
                        result = count + "SelectFirst" + aSelectedUuid[0].ToString() + "SelectAt" + aSelectedUuid[index].ToString() + "SelectLast" + aSelectedUuid[count - 1].ToString();
                        break;
                }
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
            return result;
        }

        public bool EditCheck()
        {
            try
            {
                // All five conditions must hold: setup finished, the last load completed, at least
                // one row is selected, and a key is set.
                if (this.mEditContentReady && this.mEditReady && this.mSelectedUuid != null && this.mSelectedUuid.Count > 0 && this.mEditingDBKey != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return false;
            }
        }

        /// <summary>
        /// Resets the load state and the controls but leaves the enabled state alone, so callers
        /// pair it with EnableControl(false). Setting the key to null is enough on its own to make
        /// EditCheck fail.
        /// </summary>
        public void ToClear()
        {
            this.mEditingDBKey = null;
            // This takes a new empty list. If the old list came from GetSelectedUuid, that same
            // instance is left as it is.
            this.mSelectedUuid = new List<long>();
            this.mLastActiveItem = null;
            this.mLastSelectedUuid = "";
            this.mMasterSource = null;
            this.ErrMsg_ToSet(null);
            this.ClearControlData();
        }

        /// <summary>
        /// 设置编辑面板内容的只读性
        /// </summary>
        /// <param name="value"></param>
        public void EnableControl(bool value)
        {
            try
            {
                // Disabling the panel blocks user input to both combos as well as the label.
                InvokeHelper.Invoke(this.mEditControl, () =>
                {
                    //使能编辑面板
                    this.mEditControl.IsEnabled = value;
                });
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 显示误提示信息
        /// </summary>
        private void ErrMsg_ToSet(MPhone a)
        {
            if (EDITORID.CURRENT == EDITORID.Character_SMZLShenMa)
                return;

            try
            {
                // A null record clears the error list shown on the panel.
                if (a == null)
                {
                    InvokeHelper.Invoke(this.mEditControl, () =>
                    {
                        //使能编辑面板
                        this.mEditControl.Record_Error.ErrorSource = new List<string>();
                    });
                    return;
                }
                List<string> errors = new List<string>();

                //冲突状态
                if (a.ConflictsStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(a.ConflictsStatus).Message);
                }

                //重复状态
                if (a.RepeatStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(a.RepeatStatus).Message);
                }

                //本地状态
                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                List<LocalStatusModel> locals = new List<LocalStatusModel>();
                if (locals != null && locals.Count > 0)
                {
                    foreach (LocalStatusModel local in locals)
                    {
                        errors.Add(ErrorManager.GetValidationResult(local.ErrorCode).Message);
                    }
                }

                // The list is built before the call and handed to the error control as a whole.
                InvokeHelper.Invoke(this.mEditControl, () =>
                {
                    //传递报错
                    this.mEditControl.Record_Error.ErrorSource = errors;
                });
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 清空界面内容
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                // Clearing the selections raises the combos' SelectionChanged. Those handlers find
                // no selected item, so no edit is sent.
                InvokeHelper.Invoke(this.mEditControl, () =>
                {
                    this.mEditControl.ComboBox_TelPhone.SelectedItem = null;
                    this.mEditControl.Label_Status.Content = "";
                    this.mEditControl.ComboBox_Pause.SelectedItem = null;
                });
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 选中的内容发生了变化
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                // Reloads the phone list for the current key, then shows both combos empty and the
                // OK status, because the rows may hold different values.
                InvokeHelper.Invoke(this.mEditControl, () =>
                {
                    this.RefreshTelPhone();
                    this.mEditControl.ComboBox_TelPhone.SelectedItem = null;
                    this.mEditControl.Label_Status.Content = this.sLocalStatusOK;
                    this.mEditControl.ComboBox_Pause.SelectedItem = null;
                });

            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 选中项发生变更，更新新增内容
        /// </summary>
        /// <param name="aSource"></param>
        /// <param name="aTarget"></param>
        private void SetDetailUIData(MPhone aSource, MPhone aTarget)
        {
            if (EDITORID.CURRENT == EDITORID.Character_SMZLShenMa)
                return;

            try
            {
                InvokeHelper.Invoke(this.mEditControl, () =>
                {
                    // aSource is the previous master. When it is null, after the first load or
                    // after multi-row mode, every control is set; otherwise only changed fields
                    // are rewritten. Example: if only Pause differs, the phone list is not
                    // reloaded.
                    if (aSource == null || aSource.TelPhone != aTarget.TelPhone)
                    {
                        this.RefreshTelPhone();
                        // Matches items by phone string. If nothing matches, the combo stays at
                        // index -1, as RefreshTelPhone left it.
                        foreach (var item in this.mEditControl.ComboBox_TelPhone.ItemsSource)
                        {
                            if (((PhoneLibItem)((CommonControlItem)item).Value).phone == aTarget.TelPhone)
                            {
                                this.mEditControl.ComboBox_TelPhone.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                    {
                        // The label text comes from the status value through GetAttachBinderData.
                        this.mEditControl.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                    }
                    if (aSource == null || aSource.Pause != aTarget.Pause)
                    {
                        foreach (var item in this.mEditControl.ComboBox_Pause.ItemsSource)
                        {
                            // Both sides are compared as int, and the first match is selected.
                            if ((int)((CommonControlItem)item).Value == (int)aTarget.Pause)
                            {
                                this.mEditControl.ComboBox_Pause.SelectedItem = item;
                                break;
                            }
                        }
                    }
                });
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error("更新 SetDetailUIData 内容数据，因数据相同 update not a record", error);
            }
        }

        /// <summary>
        /// Runs inside the panel invoke. The flag is set for the whole rebuild and reset in
        /// finally, so it is cleared even when the lookup throws.
        /// </summary>
        private void RefreshTelPhone()
        // 刷新号码池
        {
            InvokeHelper.Invoke(this.mEditControl, () =>
            {
                try
                {
                    this.mPhoneSourcing = true;

                    // If the factory returns null, the combo is left with no items. Otherwise each
                    // item shows its phone string and keeps the whole PhoneLibItem as its value,
                    // which the phone handler passes on to the edit command.
                    List<PhoneLibItem> buyers = LibRelationFactory.GetPhoneRelation(this.mEditingDBKey);
                    this.mEditControl.ComboBox_TelPhone.ItemsSource = null;
                    this.mEditControl.ComboBox_TelPhone.SelectedIndex = -1;
                    if (buyers != null)
                    {
                        var array = new ObservableCollection<CommonControlItem>();
                        foreach (var item in buyers)
                        {
                            var newItem = new CommonControlItem();
                            newItem.Text = item.phone;
                            newItem.Value = item;
                            array.Add(newItem);
                        }
                        this.mEditControl.ComboBox_TelPhone.ItemsSource = array;
                    }
                }
                catch (Exception error)
                {
                    LogHelper.Log.Print.Error("PhoneEditHelper.RefreshTelPhone", error);
                }
                finally
                {
                    this.mPhoneSourcing = false;
                }
            });
        }

    }
}

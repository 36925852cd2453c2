/*
 * Loads one or more MSeniorDetail rows into the edit panel's text boxes, image item, pause combo
 * box and status label, and writes each user change back through EditCommand.SeniorDetail_Edit for
 * every selected id. ToLoadData stores the DBKey and queues a task on a LIFOTaskTimer. Task_Update
 * then, under a lock, either clears and disables the panel or calls UpdateRecord, which asks the
 * GetSelectedUuid delegate for the ids. One id loads the row and fills the controls, diffed
 * against the previously shown row kept in OldModel. Several ids show a placeholder and track
 * edits in a freshly built ModelSeniorDetail. The load path and the change handlers share
 * isChanged, canedit, UUIDs and mDBKey, and EditCheck gates every write on all of them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using Editor.Application.Command;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Error;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Pro.Common;
using Editor.Application.Operate.EditPanel;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// 广告各页签
    /// </summary>
    public class SeniorDetailEditHelper
    {
        /// <summary>
        /// Panel whose child controls Init wires and the other methods fill or clear; UI changes
        /// made after Init go through InvokeHelper.Invoke on it.
        /// </summary>
        private SeniorDetailEdit Control;
        // 一个经过验证从数据库获取的 MSeniorDetail，但是任然可以有部分字段脏数据
        private MSeniorDetail OldModel;
        // 多选时显示的默认文字
        private readonly string MultiString = "<多值>";
        /// <summary>
        /// 是否已经执行过更改
        /// </summary>
        private bool isChanged;

        /// <summary>
        /// Set to true only at the end of Init's try block. If any wiring step throws, it stays
        /// false and EditCheck refuses every edit, leaving the panel read-only.
        /// </summary>
        private bool canedit;

        /// <summary>
        /// Supplied by the owner to return the ids of the selected rows; UpdateRecord calls it on
        /// each load. If it is unset, or returns null or an empty list, the panel is cleared and
        /// disabled.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        /// <summary>
        /// Key of the database being edited. Every bound editor reads it through GetDBKey and every
        /// EditCommand call passes it. ToLoadData sets it and ToClear resets it to null, after
        /// which EditCheck refuses edits.
        /// </summary>
        private DBKey mDBKey;

        /// <summary>
        /// 当前状态字符串
        /// </summary>
        private string currentMultiText;

        /// <summary>
        /// 数据更新
        /// </summary>
        private LIFOTaskTimer Updatetimer;

        /// <summary>
        /// 记录多选的具体唯一编号
        /// </summary>
        private List<long> UUIDs;

        /// <summary>
        /// 载入数据的锁对象
        /// </summary>
        private object mLockObject;

        /// <summary>
        /// 数据表模型
        /// </summary>
        private MSeniorDetail ModelSeniorDetail;

        /// <summary>
        /// The empty id list and the lock object are created before Init, so the update task and
        /// EditCheck have them from the start; Init then builds the timer and wires the controls.
        /// </summary>
        public SeniorDetailEditHelper(SeniorDetailEdit aControl)
        {
            currentMultiText = "";
            UUIDs = new List<long>();
            // Used only as the monitor in Task_Update, so loading and clearing from successive
            // tasks do not run at the same time.
            mLockObject = MyTools.NewGuid();
            Control = aControl;
            Init();
        }

        /// <summary>
        /// 控件初始化
        /// </summary>
        private void Init()
        {
            try
            {
                // Every request from ToLoadData is queued on this timer and handled by
                // Task_Update.
                Updatetimer = new LIFOTaskTimer(Task_Update);

                #region 基本信息

                // 标题
                Control.TextBox_Title.GetDBKey = GetDBKey;
                // Every editor below gets the same two callbacks: GetDBKey to read the current
                // key, and the shared ValueChanged handler, which dispatches on the column name
                // the editor reports. Adding a field therefore needs wiring here, a case in both
                // switches of that handler, and lines in ClearControlData, SetControlMulti and
                // SetControlData.
                Control.TextBox_Title.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.TextBox_DescText.GetDBKey = GetDBKey;
                Control.TextBox_DescText.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.TextBox_TargetUrl.GetDBKey = GetDBKey;
                Control.TextBox_TargetUrl.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.TextBox_ShowUrl.GetDBKey = GetDBKey;
                Control.TextBox_ShowUrl.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.ImageItem_PicImg.GetDBKey = GetDBKey;
                Control.ImageItem_PicImg.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.TextBox_SubpathH11.GetDBKey = GetDBKey;
                Control.TextBox_SubpathH11.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.TextBox_SubpathH1Des1.GetDBKey = GetDBKey;
                Control.TextBox_SubpathH1Des1.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.TextBox_SubpathH12.GetDBKey = GetDBKey;
                Control.TextBox_SubpathH12.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.TextBox_SubpathH1Des2.GetDBKey = GetDBKey;
                Control.TextBox_SubpathH1Des2.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.TextBox_SubpathH13.GetDBKey = GetDBKey;
                Control.TextBox_SubpathH13.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.TextBox_SubpathH1Des3.GetDBKey = GetDBKey;
                Control.TextBox_SubpathH1Des3.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;
                Control.TextBox_SubpathUrl.GetDBKey = GetDBKey;
                Control.TextBox_SubpathUrl.ValueChanged = SeniorDetail_Edit_Common_ValueChanged;

                // A left click on the panel moves logical focus to the nearest focusable ancestor
                // of the panel through FocusFix.
                Control.MouseLeftButtonDown += Control_MouseLeftButtonDown;

                // 是否已停投
                Control.ComboBox_Pause.SelectedValuePath = "Value";
                // These paths match the Value and Text members of the CommonControlItem entries,
                // which the selection handler and SetControlData read back.
                Control.ComboBox_Pause.DisplayMemberPath = "Text";
                Control.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                Control.ComboBox_Pause.SelectedItem = null;
                // Subscribed only after the items and the empty selection are set, so these setup
                // assignments do not reach the handler.
                Control.ComboBox_Pause.SelectionChanged += ComboBox_Pause_SelectionChanged;

                #endregion

                //广告的状态
                Control.Label_Status.Content = "";
                canedit = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Control_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Errors while moving focus are logged and swallowed, so a click does not
                // propagate an exception out of the event handler.
                FocusFix(Control);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void ComboBox_Pause_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // EditCheck fails from ToLoadData until UpdateRecord has refilled the controls,
                // and whenever nothing is selected. Selections pushed in by SetControlData or
                // ClearControlData are therefore not written back.
                if (!EditCheck())
                {
                    return;
                }

                if (Control.ComboBox_Pause.SelectedItem != null)
                {
                    // The item's Value is cast directly to EPause; if it holds something else the
                    // cast throws and the error is only logged.
                    var value = (EPause)(Control.ComboBox_Pause.SelectedItem as CommonControlItem).Value;

                    // With one row loaded, the pick is written only when it differs from that
                    // row's Pause. With several rows, OldModel is null and every pick is written
                    // to all selected ids.
                    if (OldModel != null)
                    {
                        if (OldModel.Pause != value)
                        {
                            // Only the Pause column is sent, once, for all ids in UUIDs.
                            EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, "Pause", value);
                        }
                    }
                    else
                    {
                        EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, "Pause", value);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 外部刷新数据
        /// </summary>
        /// <param name="aKey"></param>
        public void ToLoadData(DBKey aKey)
        {
            // isChanged is cleared at once, before the queued task runs, so EditCheck refuses
            // edits raised while the panel is being refilled until UpdateRecord sets it again.
            try
            {
                isChanged = false;

                // The key is stored immediately, so GetDBKey and EditCommand see it before the
                // task runs; the task also carries its own copy.
                mDBKey = aKey;

                if (aKey == null)
                {
                    // A null parameter array sends Task_Update down its clearing branch, which
                    // also nulls mDBKey through ToClear.
                    LIFOTaskState task = new LIFOTaskState((object[])null);
                    Updatetimer.AddTask(task);
                }
                else
                {
                    // The key travels as element 0 of an object array, the shape Task_Update
                    // unpacks.
                    LIFOTaskState task = new LIFOTaskState(new object[] { mDBKey });
                    Updatetimer.AddTask(task);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="state">写入数据库的内容</param>
        private void Task_Update(LIFOTaskState state)
        {
            try
            {
                // A task that carries a parameter loads the record; one without it clears the
                // panel.
                if (state != null && state.TaskParam != null)
                {
                    // TaskCancel is checked before and after unpacking the key, so a task flagged
                    // as cancelled by then does no work.
                    if (state.TaskCancel)
                    {
                        return;
                    }

                    DBKey dbKey = ((object[])state.TaskParam)[0] as DBKey;

                    if (state.TaskCancel)
                    {
                        return;
                    }

                    // The same lock guards loading and clearing, so two tasks cannot interleave
                    // changes to UUIDs, OldModel, ModelSeniorDetail and the controls.
                    lock (mLockObject)
                    {
                        UpdateRecord(dbKey);
                    }
                }
                else
                {
                    if (state.TaskCancel)
                    {
                        return;
                    }
                    //清空数据
                    lock (mLockObject)
                    {
                        // ToClear resets key, ids and models and empties the controls. Disabling
                        // afterwards keeps the blank panel from taking input.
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
        /// 更新控件的记录
        /// </summary>
        /// <param name="aKey"></param>
        private void UpdateRecord(DBKey aKey)
        {
            try
            {
                // UUIDs is replaced, not cleared in place. It stays empty when GetSelectedUuid is
                // unset, which leads to the clear path below.
                UUIDs = new List<long>();
                if (GetSelectedUuid != null)
                {
                    UUIDs = GetSelectedUuid();
                }

                // 未选择记录
                if (UUIDs == null || UUIDs.Count == 0)
                {
                    // No selection: the panel is cleared and disabled. isChanged stays false as
                    // ToLoadData left it, because this returns before it is set.
                    ToClear();
                    EnableControl(false);
                    return;
                }

                //多选
                if (UUIDs.Count > 1)
                {
                    // The panel is enabled before the summary check, so it becomes usable even
                    // when the multi-selection has not changed.
                    EnableControl(true);

                    DBModelErrorToControl(null); //清空上次的状态，否则会导致错误框高度不一致

                    // The summary string serves as a fingerprint of the selection. Placeholders
                    // and a new ModelSeniorDetail are set up only when it differs from the last
                    // one, so reloading the same multi-selection keeps the values already recorded
                    // in ModelSeniorDetail. Selections that share count and first, middle and last
                    // ids give the same string.
                    string multistring = GetUuidListString(UUIDs);

                    if (multistring != currentMultiText)
                    {
                        currentMultiText = multistring;
                        ModelSeniorDetail = new MSeniorDetail();

                        // SetControlMulti empties the editors. Later edits are compared with the
                        // freshly constructed ModelSeniorDetail created just above.
                        SetControlMulti();
                    }

                    // A null OldModel marks multi-select mode for the change handlers. It also
                    // makes the next single selection compare against null, so SetControlData
                    // rewrites every field.
                    OldModel = null;

                    //此时可以修改数据
                    isChanged = true;
                }
                else if (UUIDs.Count == 1)  //单选
                {
                    //启用控件
                    EnableControl(true);

                    //查询记录
                    MSeniorDetail currmodel = Editor.BLL.EditorDB.BSeniorDetail.GetByIndex(aKey, UUIDs[0]);
                    // If the row is not found, the controls and OldModel keep whatever was shown
                    // before.
                    if (currmodel != null)
                    {
                        DBModelErrorToControl(currmodel);

                        // OldModel still holds the previously shown row here, so SetControlData
                        // rewrites only the fields that differ from the new row. It must run
                        // before OldModel is replaced.
                        SetControlData(OldModel, currmodel);

                        // The new row becomes the baseline used by the change handlers and by the
                        // next SetControlData call.
                        OldModel = currmodel;
                    }

                    // Leaving multi-select resets the fingerprint, so a later multi-selection,
                    // even the same one, rebuilds the placeholders and a fresh ModelSeniorDetail.
                    currentMultiText = "";
                    ModelSeniorDetail = null;

                    //此时可以修改数据
                    isChanged = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 根据UUID列表返回简洁的字符串
        /// </summary>
        /// <param name="aSelectedUuid"></param>
        /// <returns></returns>
        private string GetUuidListString(List<long> aSelectedUuid)
        {
            // Builds a short text from the count and up to three ids. An empty list makes the
            // default branch index past the end; the exception is logged and an empty string is
            // returned.
            string resutString = "";

            try
            {
                int count = aSelectedUuid.Count;

                switch (count)
                {
                    // One id gives, for example, "1: 42", and two ids [7, 9] give "2: 7, 9".
                    case 1:
                        resutString = count + ": " + aSelectedUuid[0].ToString();
                        break;
                    case 2:
                        resutString = string.Concat(count, ": ", aSelectedUuid[0].ToString(), ", ", aSelectedUuid[1].ToString());
                        break;
                    default:
                        // For [10, 20, 30, 40, 50] the count is 5 and halfCount is 2, giving "5:
                        // 10, 30, 50". For four ids halfCount is 2, so the third id is used as the
                        // middle.
                        int halfCount = count / 2;
                        resutString = string.Concat(count, ": ", aSelectedUuid[0].ToString(), ", ", aSelectedUuid[halfCount].ToString(), ", ", aSelectedUuid[count - 1].ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            return resutString;
        }

        /// <summary>
        /// 公共的数据修改
        /// </summary>
        /// <param name="value">属性名，如果没有进行转换，则与数据库表的列名一致</param>
        /// <param name="propertyname">更新的值</param>
        private void SeniorDetail_Edit_Common_ValueChanged(object value, string propertyname)
        {
            try
            {
                // Refused while a load is running, nothing is selected or no key is set, so text
                // that SetControlData pushes into the editors is not saved back.
                if (!EditCheck())
                {
                    return;
                }

                //string
                string newV = propertyname;

                // oldV ends up holding the column name taken from value, and newV the new text
                // taken from propertyname. A null value gives an empty column name, which matches
                // no case below and is ignored.
                string oldV = "";
                if (value != null)
                {
                    oldV = value.ToString();
                }

                //保存到内存中的OldModel
                if (OldModel != null)
                {
                    // Single-row mode: the cached OldModel field is updated before the command is
                    // sent, so a repeated event with the same text sends nothing. The cached value
                    // is also what SetControlData compares against on the next load of a row.
                    switch (oldV)
                    {
                        case "Title":
                            if (OldModel.Title != newV)
                            {
                                OldModel.Title = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "DescText":
                            if (OldModel.DescText != newV)
                            {
                                OldModel.DescText = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "TargetUrl":
                            if (OldModel.TargetUrl != newV)
                            {
                                OldModel.TargetUrl = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "ShowUrl":
                            if (OldModel.ShowUrl != newV)
                            {
                                OldModel.ShowUrl = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "PicImg":
                            if (OldModel.PicImg != newV)
                            {
                                OldModel.PicImg = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH11":
                            if (OldModel.SubpathH11 != newV)
                            {
                                OldModel.SubpathH11 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH1Des1":
                            if (OldModel.SubpathH1Des1 != newV)
                            {
                                OldModel.SubpathH1Des1 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH12":
                            if (OldModel.SubpathH12 != newV)
                            {
                                OldModel.SubpathH12 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH1Des2":
                            if (OldModel.SubpathH1Des2 != newV)
                            {
                                OldModel.SubpathH1Des2 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH13":
                            if (OldModel.SubpathH13 != newV)
                            {
                                OldModel.SubpathH13 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH1Des3":
                            if (OldModel.SubpathH1Des3 != newV)
                            {
                                OldModel.SubpathH1Des3 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathUrl":
                            if (OldModel.SubpathUrl != newV)
                            {
                                OldModel.SubpathUrl = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else //多选模式
                {
                    // Multi-select mode: comparisons run against ModelSeniorDetail, created when
                    // the selection changed, and each accepted change is written to all ids in
                    // UUIDs in one command.
                    switch (oldV)
                    {
                        case "Title":
                            if (ModelSeniorDetail.Title != newV)
                            {
                                ModelSeniorDetail.Title = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "DescText":
                            if (ModelSeniorDetail.DescText != newV)
                            {
                                ModelSeniorDetail.DescText = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "TargetUrl":
                            if (ModelSeniorDetail.TargetUrl != newV)
                            {
                                ModelSeniorDetail.TargetUrl = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "ShowUrl":
                            if (ModelSeniorDetail.ShowUrl != newV)
                            {
                                ModelSeniorDetail.ShowUrl = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "PicImg":
                            if (ModelSeniorDetail.PicImg != newV)
                            {
                                ModelSeniorDetail.PicImg = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH11":
                            if (ModelSeniorDetail.SubpathH11 != newV)
                            {
                                ModelSeniorDetail.SubpathH11 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH1Des1":
                            if (ModelSeniorDetail.SubpathH1Des1 != newV)
                            {
                                ModelSeniorDetail.SubpathH1Des1 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH12":
                            if (ModelSeniorDetail.SubpathH12 != newV)
                            {
                                ModelSeniorDetail.SubpathH12 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH1Des2":
                            if (ModelSeniorDetail.SubpathH1Des2 != newV)
                            {
                                ModelSeniorDetail.SubpathH1Des2 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH13":
                            if (ModelSeniorDetail.SubpathH13 != newV)
                            {
                                ModelSeniorDetail.SubpathH13 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathH1Des3":
                            if (ModelSeniorDetail.SubpathH1Des3 != newV)
                            {
                                ModelSeniorDetail.SubpathH1Des3 = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        case "SubpathUrl":
                            if (ModelSeniorDetail.SubpathUrl != newV)
                            {
                                ModelSeniorDetail.SubpathUrl = newV;
                                //保存到数据库 
                                EditCommand.SeniorDetail_Edit(mDBKey, UUIDs, oldV, newV);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("SeniorDetail_Edit_Common_ValueChanged", ex);
            }
        }

        /// <summary>
        /// 获取控件需要的DBkey
        /// </summary>
        /// <returns></returns>
        private DBKey GetDBKey()
        {
            // Handed to every bound editor in Init, so they read the key last set by ToLoadData or
            // ToClear.
            return mDBKey;
        }

        /// <summary>
        /// 编辑前检查
        /// </summary>
        /// <returns></returns>
        public bool EditCheck()
        {
            // Requires isChanged, which is set after a finished load; canedit, which is set after
            // Init; a non-null, non-empty UUIDs; and a non-null key. The try makes any failure
            // count as false.
            try
            {
                if (isChanged && canedit && UUIDs != null && UUIDs.Count > 0 && mDBKey != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return false;
        }

        /// <summary>
        /// 数据库连接字符串错误清空列表
        /// </summary>
        public void ToClear()
        {
            // Shared state is reset before the controls are cleared. The SelectionChanged raised
            // by emptying the pause combo therefore fails EditCheck and writes nothing. isChanged
            // is not touched here; the null key and empty ids already block edits.
            mDBKey = null;
            UUIDs = new List<long>();

            OldModel = null;
            currentMultiText = "";
            ModelSeniorDetail = null;
            DBModelErrorToControl(null);
            ClearControlData();
        }

        /// <summary>
        /// 控件可用性
        /// </summary>
        /// <param name="value"></param>
        public void EnableControl(bool value)
        {
            try
            {
                // Marshalled through InvokeHelper on Control because Task_Update and UpdateRecord
                // call it as well as outside code.
                InvokeHelper.Invoke(Control, () =>
                {
                    Control.IsEnabled = value;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 将模型错误代码放到控件上显示
        /// </summary>
        /// <param name="model"></param>
        private void DBModelErrorToControl(MSeniorDetail model)
        {
            //最先检查的模型有错误代码时，把错误代码标识在控件上。
            try
            {
                // A null model empties the error list. UpdateRecord uses this for multi-select,
                // and ToClear uses it on reset.
                if (model == null)
                {
                    InvokeHelper.Invoke(Control, () =>
                    {
                        Control.Record_Error.ErrorSource = new List<string>();
                    });
                    return;
                }

                List<string> errors = new List<string>();

                //冲突错误代码
                if (model.ConflictsStatus != 0)
                {
                    // Each nonzero status code is turned into a message by ErrorManager; a row
                    // with both codes zero shows an empty list.
                    errors.Add(ErrorManager.GetValidationResult(model.ConflictsStatus).Message);
                }
                //本地错误代码
                if (model.RepeatStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(model.RepeatStatus).Message);
                }

                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                List<LocalStatusModel> localerrorinfo = new List<LocalStatusModel>();
                if (localerrorinfo != null && localerrorinfo.Count > 0)
                {
                    foreach (var item in localerrorinfo)
                    {
                        errors.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                    }
                }
                // The whole list is assigned in one step through the control's invoke helper.
                InvokeHelper.Invoke(Control, () =>
                {
                    Control.Record_Error.ErrorSource = errors;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空所有的控件值
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                // Empties every editor, resets each text editor's DefaultText to empty, and clears
                // the status label and the pause selection. Unlike SetControlMulti, it leaves no
                // placeholder.
                InvokeHelper.Invoke(Control, () =>
                {
                    //清除上次的值
                    Control.TextBox_Title.Text = "";
                    Control.TextBox_DescText.Text = "";
                    Control.TextBox_TargetUrl.Text = "";
                    Control.TextBox_ShowUrl.Text = "";
                    Control.ImageItem_PicImg.ClearImagePath();
                    Control.TextBox_SubpathH11.Text = "";
                    Control.TextBox_SubpathH1Des1.Text = "";
                    Control.TextBox_SubpathH12.Text = "";
                    Control.TextBox_SubpathH1Des2.Text = "";
                    Control.TextBox_SubpathH13.Text = "";
                    Control.TextBox_SubpathH1Des3.Text = "";
                    Control.TextBox_SubpathUrl.Text = "";

                    Control.TextBox_Title.DefaultText = "";
                    Control.TextBox_DescText.DefaultText = "";
                    Control.TextBox_TargetUrl.DefaultText = "";
                    Control.TextBox_ShowUrl.DefaultText = "";
                    Control.TextBox_SubpathH11.DefaultText = "";
                    Control.TextBox_SubpathH1Des1.DefaultText = "";
                    Control.TextBox_SubpathH12.DefaultText = "";
                    Control.TextBox_SubpathH1Des2.DefaultText = "";
                    Control.TextBox_SubpathH13.DefaultText = "";
                    Control.TextBox_SubpathH1Des3.DefaultText = "";
                    Control.TextBox_SubpathUrl.DefaultText = "";

                    Control.Label_Status.Content = "";
                    // Setting SelectedItem to null raises SelectionChanged; the handler ignores a
                    // null item.
                    Control.ComboBox_Pause.SelectedItem = null;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置控件显示 表示为多选
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                // Empties each editor's Text, and sets the text editors' DefaultText and the
                // status label to MultiString. The pause combo gets no selection.
                InvokeHelper.Invoke(Control, () =>
                {
                    //清除上次的值
                    Control.TextBox_Title.Text = "";
                    Control.TextBox_DescText.Text = "";
                    Control.TextBox_TargetUrl.Text = "";
                    Control.TextBox_ShowUrl.Text = "";
                    Control.ImageItem_PicImg.ClearImagePath();
                    Control.TextBox_SubpathH11.Text = "";
                    Control.TextBox_SubpathH1Des1.Text = "";
                    Control.TextBox_SubpathH12.Text = "";
                    Control.TextBox_SubpathH1Des2.Text = "";
                    Control.TextBox_SubpathH13.Text = "";
                    Control.TextBox_SubpathH1Des3.Text = "";
                    Control.TextBox_SubpathUrl.Text = "";

                    Control.TextBox_Title.DefaultText = MultiString;
                    Control.TextBox_DescText.DefaultText = MultiString;
                    Control.TextBox_TargetUrl.DefaultText = MultiString;
                    Control.TextBox_ShowUrl.DefaultText = MultiString;
                    Control.TextBox_SubpathH11.DefaultText = MultiString;
                    Control.TextBox_SubpathH1Des1.DefaultText = MultiString;
                    Control.TextBox_SubpathH12.DefaultText = MultiString;
                    Control.TextBox_SubpathH1Des2.DefaultText = MultiString;
                    Control.TextBox_SubpathH13.DefaultText = MultiString;
                    Control.TextBox_SubpathH1Des3.DefaultText = MultiString;
                    Control.TextBox_SubpathUrl.DefaultText = MultiString;

                    Control.Label_Status.Content = MultiString;
                    // With no item selected the combo shows nothing. Picking a value then raises
                    // SelectionChanged, which in multi-select mode writes it to every selected id.
                    Control.ComboBox_Pause.SelectedItem = null;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 载入数据
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private void SetControlData(MSeniorDetail source, MSeniorDetail target)
        {
            // source is the previously shown row, or null, and target is the new one. A control is
            // written only when its field differs from source, so unchanged fields keep their
            // current text and the image is not reloaded. A null source, on first load or after
            // multi-select, writes every field. The DefaultText resets below remove placeholders
            // left by SetControlMulti.
            try
            {
                InvokeHelper.Invoke(Control, () =>
                {
                    try
                    {
                        // 清除上次的值
                        Control.TextBox_Title.DefaultText = "";
                        Control.TextBox_DescText.DefaultText = "";
                        Control.TextBox_TargetUrl.DefaultText = "";
                        Control.TextBox_ShowUrl.DefaultText = "";
                        Control.TextBox_SubpathH11.DefaultText = "";
                        Control.TextBox_SubpathH1Des1.DefaultText = "";
                        Control.TextBox_SubpathH12.DefaultText = "";
                        Control.TextBox_SubpathH1Des2.DefaultText = "";
                        Control.TextBox_SubpathH13.DefaultText = "";
                        Control.TextBox_SubpathH1Des3.DefaultText = "";
                        Control.TextBox_SubpathUrl.DefaultText = "";

                        //赋值新数据到Control.
                        if (source == null || source.Title != target.Title)
                        {
                            Control.TextBox_Title.Text = target.Title;
                        }
                        if (source == null || source.DescText != target.DescText)
                        {
                            Control.TextBox_DescText.Text = target.DescText;
                        }
                        if (source == null || source.TargetUrl != target.TargetUrl)
                        {
                            Control.TextBox_TargetUrl.Text = target.TargetUrl;
                        }
                        if (source == null || source.ShowUrl != target.ShowUrl)
                        {
                            Control.TextBox_ShowUrl.Text = target.ShowUrl;
                        }
                        if (source == null || source.PicImg != target.PicImg)
                        {
                            // Only the image goes through an async setter; every other field is a
                            // plain assignment.
                            Control.ImageItem_PicImg.SetImagePathAsyn(target.PicImg);
                        }
                        if (source == null || source.SubpathH11 != target.SubpathH11)
                        {
                            Control.TextBox_SubpathH11.Text = target.SubpathH11;
                        }
                        if (source == null || source.SubpathH1Des1 != target.SubpathH1Des1)
                        {
                            Control.TextBox_SubpathH1Des1.Text = target.SubpathH1Des1;
                        }
                        if (source == null || source.SubpathH12 != target.SubpathH12)
                        {
                            Control.TextBox_SubpathH12.Text = target.SubpathH12;
                        }
                        if (source == null || source.SubpathH1Des2 != target.SubpathH1Des2)
                        {
                            Control.TextBox_SubpathH1Des2.Text = target.SubpathH1Des2;
                        }
                        if (source == null || source.SubpathH13 != target.SubpathH13)
                        {
                            Control.TextBox_SubpathH13.Text = target.SubpathH13;
                        }
                        if (source == null || source.SubpathH1Des3 != target.SubpathH1Des3)
                        {
                            Control.TextBox_SubpathH1Des3.Text = target.SubpathH1Des3;
                        }
                        if (source == null || source.SubpathUrl != target.SubpathUrl)
                        {
                            Control.TextBox_SubpathUrl.Text = target.SubpathUrl;
                        }
                        if (source == null || source.OnlineStatus != target.OnlineStatus)
                        {
                            // The status label shows whatever GetAttachBinderData returns for the
                            // row's OnlineStatus.
                            Control.Label_Status.Content = (target.OnlineStatus).GetAttachBinderData();
                        }
                        if (source == null || source.Pause != target.Pause)
                        {
                            // The matching item is found by comparing each item's Value with
                            // target.Pause as ints; if none matches, the previous selection stays.
                            // Changing the selection raises SelectionChanged, which EditCheck
                            // blocks while isChanged is false.
                            foreach (CommonControlItem item in Control.ComboBox_Pause.ItemsSource)
                            {
                                if ((int)item.Value == (int)target.Pause)
                                {
                                    Control.ComboBox_Pause.SelectedItem = item;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors inside the delegate are caught here, on the thread that runs it,
                        // so one bad field stops the remaining assignments but is only logged.
                        LogHelper.Log.Print.Error("SeniorDetailEditHelper.SetControlData", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Walks up the logical Parent chain, starting from ctrl's parent, to the first focusable
        /// FrameworkElement. That element becomes the focused element of ctrl's focus scope.
        /// </summary>
        private void FocusFix(FrameworkElement ctrl)
        {
            if (Control != null)
            {
                InvokeHelper.Invoke(Control, () =>
                {
                    FrameworkElement parent = (FrameworkElement)ctrl.Parent;
                    while (parent != null && parent != null && !parent.Focusable)
                    {
                        parent = (FrameworkElement)parent.Parent;
                    }
                    // If no focusable ancestor was found, parent is null here, and null is passed
                    // as the scope's focused element.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(ctrl), parent);
                });
            }
        }
    }
}

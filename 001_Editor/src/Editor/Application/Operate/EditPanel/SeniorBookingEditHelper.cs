/*
 * Drives a senior booking edit panel: it fills the panel's fields from the selected records and
 * turns the user's changes into edit commands. ToLoadData stores the database key and queues a
 * task on a LIFOTaskTimer, whose callback SetControlOnce either clears the panel or calls
 * RefreshControlData under a lock. RefreshControlData asks the GetSelectedUuid callback for the
 * selected ids and switches between an empty, a single-record and a multi-record mode. In single
 * mode mSource holds the shown record; in multi mode mTarget holds a blank record. Edits from the
 * text boxes and the pause combo box pass EditCheck, are compared with mSource or mTarget, and are
 * sent through EditCommand.SeniorBooking_Edit.
 */
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.EditorDB;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.Domain.CommEnum;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// One helper is bound to one SeniorBookingEdit control for its whole life. It wires the
    /// control's events in the constructor and writes the control's UI through InvokeHelper
    /// afterwards.
    /// </summary>
    public class SeniorBookingEditHelper
    {
        /// <summary>
        /// The panel this helper fills and listens to. It is set once in the constructor, before
        /// any event is wired.
        /// </summary>
        private SeniorBookingEdit Control = null;
        /// <summary>
        /// Placeholder put into DefaultText of each text box when several records are selected.
        /// SetControlSingle and ClearControlData put "" there instead.
        /// </summary>
        private readonly string mEmptyStrInfo = string.Empty;

        #region 需要传入的事件

        /// <summary>
        /// 获取选中的卡片ID，回调函数，用于编辑服务器信息
        /// 1,获取信息的主动方是本控件，不是别的地方
        /// 2，如果选中的大于1个，就显示多个
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        #endregion

        /// <summary>
        /// Summary string of the last multi-selection, as ComputeMultiTags builds it. If a refresh
        /// finds the same string, mTarget and the blanked fields are kept instead of being reset.
        /// </summary>
        private string valueMultiTags = "";
        /// <summary>
        /// Key from the last ToLoadData. It goes to the child controls through GetDBKey and to
        /// every edit command, and EditCheck refuses edits while it is null.
        /// </summary>
        private DBKey mDBKey = null;
        /// <summary>
        /// Ids returned by GetSelectedUuid in the last refresh. Each edit command is applied to
        /// this whole list.
        /// </summary>
        private List<long> mSelectedUuid = new List<long>();
        /// <summary>
        /// The record last shown in single mode. Edits compare against it and update it. It is null
        /// in multi mode, and that null sends edits to the mTarget branch instead.
        /// </summary>
        private MSeniorBooking mSource = null;
        /// <summary>
        /// A fresh MSeniorBooking made for a new multi-selection. It remembers the last value sent
        /// per field, so retyping the same value is not sent again.
        /// </summary>
        private MSeniorBooking mTarget = null;
        /// <summary>
        /// Set to true only at the end of InitialAllControl. If initialization throws, it stays
        /// false and EditCheck blocks every edit.
        /// </summary>
        private bool firstChanceEvent = false;
        /// <summary>
        /// False from ToLoadData until a refresh has filled the controls. EditCheck uses it to
        /// refuse edits made while stale data is shown.
        /// </summary>
        private bool textChanged = false;
        /// <summary>
        /// Timer that runs SetControlOnce for the tasks queued by ToLoadData.
        /// </summary>
        private LIFOTaskTimer mOneTimer = null;
        /// <summary>
        /// Monitor object that SetControlOnce holds around both its refresh and its clear branch.
        /// Two timer callbacks therefore never fill or clear the panel at the same time.
        /// </summary>
        private object lockOne = MyTools.NewGuid();

        #region 初始赋值

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aControl">SeniorBookingEdit控件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SeniorBookingEditHelper(SeniorBookingEdit aControl)
        {
            // Control must be assigned first, because InitialAllControl dereferences it on every
            // line.
            Control = aControl;
            InitialAllControl();
        }

        /// <summary>
        /// 初始赋值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitialAllControl()
        {
            try
            {

                #region
                // The timer is created before any event is wired, so ToLoadData can queue tasks
                // once construction finishes.
                mOneTimer = new LIFOTaskTimer(SetControlOnce);
                Control.TextBox_Title.Text = "";
                // All editable fields share TextBox_ValueChanged. The handler tells them apart by
                // the sender's ToString, so the text each control reports must match a case label
                // there.
                Control.TextBox_Title.ValueChanged = TextBox_ValueChanged;

                // The child controls get the key through a delegate instead of a copy. They always
                // read the key from the latest ToLoadData.
                Control.TextBox_DescText.GetDBKey = GetDBKey;
                Control.TextBox_DescText.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_TargetUrl.GetDBKey = GetDBKey;
                Control.TextBox_TargetUrl.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_ShowUrl.GetDBKey = GetDBKey;
                Control.TextBox_ShowUrl.ValueChanged = TextBox_ValueChanged;

                Control.ImageItem_PicImg.GetDBKey = GetDBKey;
                Control.ImageItem_PicImg.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_SubpathH11.GetDBKey = GetDBKey;
                Control.TextBox_SubpathH11.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_SubpathPrice1.GetDBKey = GetDBKey;
                Control.TextBox_SubpathPrice1.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_SubpathUrl1.GetDBKey = GetDBKey;
                Control.TextBox_SubpathUrl1.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_SubpathH12.GetDBKey = GetDBKey;
                Control.TextBox_SubpathH12.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_SubpathPrice2.GetDBKey = GetDBKey;
                Control.TextBox_SubpathPrice2.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_SubpathUrl2.GetDBKey = GetDBKey;
                Control.TextBox_SubpathUrl2.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_SubpathH13.GetDBKey = GetDBKey;
                Control.TextBox_SubpathH13.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_SubpathPrice3.GetDBKey = GetDBKey;
                Control.TextBox_SubpathPrice3.ValueChanged = TextBox_ValueChanged;

                Control.TextBox_SubpathUrl3.GetDBKey = GetDBKey;
                Control.TextBox_SubpathUrl3.ValueChanged = TextBox_ValueChanged;
                // A click on the panel itself goes to ChangeFocus. That takes keyboard focus away
                // from whichever field held it.
                Control.MouseLeftButtonDown += Control_MouseLeftButtonDown;

                // Items expose Value and Text. SetControlSingle selects an item by
                // matching Value against the record's pause state.
                Control.ComboBox_Pause.SelectedValuePath = "Value";
                Control.ComboBox_Pause.DisplayMemberPath = "Text";
                // ItemsSource is filled and the selection cleared before SelectionChanged is
                // subscribed. This setup therefore raises no pause edit.
                Control.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                Control.ComboBox_Pause.SelectedItem = null;
                Control.ComboBox_Pause.SelectionChanged += ComboBox_SelectionChanged;
                Control.Label_Status.Content = "";
                // Set last, so only a fully wired helper accepts edits.
                firstChanceEvent = true;
                #endregion
            }
            catch (Exception ex)
            {
                // A failure here is logged and the helper stays read-only, because
                // firstChanceEvent remains false.
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 控件鼠标左键触发
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">参数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Passes the panel itself, so the search for a focusable element starts at the
                // panel's parent.
                ChangeFocus(Control);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Pause数据驱动触发
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="e">数据驱动参数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Drops selection changes made while no record is loaded or while a refresh is
                // still pending. This covers the resets done by ClearControlData and
                // SetControlMulti.
                if (!EditCheck())
                {
                    return;
                }

                #region 判断不为空的时候，改变值
                // A null selection comes from the programmatic resets. It sends no command.
                if (Control.ComboBox_Pause.SelectedItem != null)
                {
                    // Items must be CommonControlItem with a Value that casts to EPause, as in
                    // CommonDataSource.PauseSource.
                    EPause pause = (EPause)(Control.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
                    // In single mode the command is sent only when the pause differs from the
                    // loaded record. In multi mode, where mSource is null, every selection is sent
                    // to all selected ids.
                    if (mSource != null)
                    {
                        if (mSource.Pause != pause)
                        {
                            // The column name "Pause" and the new value go to every id in
                            // mSelectedUuid.
                            Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, "Pause", pause);
                        }
                    }
                    else
                    {
                        Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, "Pause", pause);
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 公有函数

        /// <summary>
        /// 给控件传入数据-意味着查询到了，并不是加载数据
        /// </summary>
        /// <param name="aKey">数据库连接key</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // Blocks edits at once, before the queued refresh has run. RefreshControlData sets
                // it to true again.
                textChanged = false;
                mDBKey = aKey;
                // Both branches queue a state built from the key just stored. For a null key the
                // state carries no key, and SetControlOnce clears and disables the panel.
                if (aKey == null)
                {
                    LIFOTaskState mTaskState = new LIFOTaskState(null);
                    mOneTimer.AddTask(mTaskState);
                }
                else
                {
                    LIFOTaskState mTaskState = new LIFOTaskState(this.mDBKey);
                    mOneTimer.AddTask(mTaskState);
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 这里用LIFOTimer定时器，主要是用服务端同步时,频繁刷新界面,需要缓冲一下,或者说节流
        /// 比如同步服务端时,原来的推荐位是1个记录，现在变成有10个记录需要刷新，界面就会闪10次，这个耗用的资源依然很大
        /// 用了LIFOTimer，一般从10个变成1个刷新下就好了
        /// </summary>
        /// <param name="aTaskState">定时任务状态</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetControlOnce(LIFOTaskState aTaskState)
        {
            try
            {
                // A state with a key leads to a refresh. A state without one leads to the clear
                // branch.
                if (aTaskState != null && aTaskState.TaskParam != null)
                {
                    // TaskCancel is checked before and after the key is read. A task cancelled in
                    // the meantime then does no UI work and takes no lock.
                    if (aTaskState.TaskCancel)
                    {
                        return;
                    }
                    // The key is read as the first element of an object array held in TaskParam,
                    // not from the field mDBKey.
                    DBKey mDBKey = ((object[])aTaskState.TaskParam)[0] as DBKey;
                    if (aTaskState.TaskCancel)
                    {
                        return;
                    }
                    lock (lockOne)
                    {
                        // The lock keeps this refresh from overlapping a clear or another refresh
                        // from a concurrent timer callback.
                        RefreshControlData(mDBKey);
                    }
                }
                else
                {
                    if (aTaskState.TaskCancel)
                    {
                        return;
                    }
                    lock (lockOne)
                    {
                        // Clearing also sets mDBKey to null, so EditCheck refuses edits until the
                        // next ToLoadData.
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
        /// 刷新控件数据-显示给用户看，最核心部分
        /// </summary>
        /// <param name="aDBKey">DBKey数据库连接key</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshControlData(DBKey aDBKey)
        {
            try
            {
                // Starts from an empty list, so a missing GetSelectedUuid callback leads to the
                // empty branch below.
                this.mSelectedUuid = new List<long>();
                // 正常请求
                if (GetSelectedUuid != null)
                {
                    this.mSelectedUuid = this.GetSelectedUuid();
                }
                // No selection, or a null list from the callback, clears the fields, forgets the
                // key and disables the panel.
                if (mSelectedUuid == null || mSelectedUuid.Count == 0)
                {
                    ToClear();
                    EnableControl(false);
                    return;
                }
                // Multi mode. The panel stays editable, but no per-record errors are shown.
                if (mSelectedUuid.Count > 1)
                {
                    EnableControl(true);
                    SetControlRecordPresent(null);
                    string tmp = ComputeMultiTags(mSelectedUuid);
                    // The fields are blanked and mTarget is replaced only when the selection
                    // summary changes. For example, a refresh with the same three ids keeps what
                    // the user already typed.
                    if (tmp != valueMultiTags)
                    {
                        valueMultiTags = tmp;
                        mTarget = new MSeniorBooking();
                        SetControlMulti();
                    }
                    // A null mSource sends later edits to the mTarget branch of
                    // TextBox_ValueChanged.
                    mSource = null;
                    // Set only after the controls are filled, so EditCheck accepts edits from here
                    // on.
                    textChanged = true;
                }
                else if (mSelectedUuid.Count == 1)
                {
                    EnableControl(true);
                    // Loads the one selected record by key and id. If the load returns null, the
                    // panel keeps its previous contents and mSource.
                    MSeniorBooking mTmpTarget = Editor.BLL.EditorDB.BSeniorBooking.GetByIndex(aDBKey, mSelectedUuid[0]);
                    if (mTmpTarget != null)
                    {
                        SetControlRecordPresent(mTmpTarget);
                        // The previous mSource is passed so that only changed fields are
                        // rewritten. For example, if Title stays "A" while DescText changes, only
                        // the DescText box is set.
                        SetControlSingle(this.mSource, mTmpTarget);
                        // The loaded record becomes the baseline for later edits and for the next
                        // refresh's comparison.
                        mSource = mTmpTarget;
                    }
                    // The multi state is reset. A later return to the same multi-selection then
                    // rebuilds mTarget and blanks the fields again.
                    valueMultiTags = "";
                    mTarget = null;
                    textChanged = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 显示用函数

        /// <summary>
        /// 有几个项目被选中
        /// </summary>
        /// <param name="aSelectedUuid">列表数据</param>
        /// <returns>字符</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ComputeMultiTags(List<long> aSelectedUuid)
        {
            // Stays "" if building the text throws, so a failure returns an empty summary.
            string str = "";
            try
            {
                // Example with ids [5, 8, 13]: the default branch gives tmpMid 1 and "3个: 5 , 8
                // ... 13". With [1, 2, 3, 4], tmpMid is 2 and the result is "4个: 1 , 3 ... 4".
                int tmp = aSelectedUuid.Count;
                switch (tmp)
                {
                    case 1:
                        str = tmp + "个: " + aSelectedUuid[0].ToString();
                        break;
                    case 2:
                        str = tmp + "个: " + aSelectedUuid[0].ToString() + " 和 " + aSelectedUuid[1].ToString();
                        break;
                    default:
                        // For an empty list the default branch indexes [0] and throws. The catch
                        // logs it and "" is returned.
                        var tmpMid = tmp / 2;
                        str = tmp + "个: " + aSelectedUuid[0].ToString() + " , " + aSelectedUuid[tmpMid].ToString() + " ... " + aSelectedUuid[tmp - 1].ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return str;
        }

        #endregion

        #region 显示用函数

        /// <summary>
        /// 文本输入框也就是TextBox的触发函数，控件数据改变了，就会调用这个函数，进行数据库更新
        /// </summary>
        /// <param name="sender">触发源</param>
        /// <param name="stringValue">TextBox内的字</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_ValueChanged(object sender, string stringValue)
        {
            try
            {
                // Ignores values raised while no record is loaded or while a refresh is pending,
                // so filling the boxes programmatically does not send edits back.
                if (!EditCheck())
                {
                    return;
                }
                string newValue = stringValue;
                string keyStr = "";
                if (sender != null)
                {
                    // The sender's ToString is matched against the column names below. A sender
                    // whose text matches none of them falls to the default branch and is ignored.
                    keyStr = sender.ToString();
                }
                // The branch is chosen by mode. A non-null mSource means one record is loaded;
                // otherwise the blank mTarget of a multi-selection is used.
                if (mSource != null)
                {
                    // 状态反射
                    switch (keyStr)
                    {
                        // In each case the stored value is updated before the command is sent.
                        // Repeating the same text is then a no-op, and the next comparison uses
                        // the new value.
                        case "Title":
                            if (mSource.Title != newValue)
                            {
                                mSource.Title = newValue;
                                // keyStr doubles as the column name in the command, so the case
                                // labels must match the record's field names.
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "DescText":
                            if (mSource.DescText != newValue)
                            {
                                mSource.DescText = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "TargetUrl":
                            if (mSource.TargetUrl != newValue)
                            {
                                mSource.TargetUrl = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "ShowUrl":
                            if (mSource.ShowUrl != newValue)
                            {
                                mSource.ShowUrl = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "PicImg":
                            if (mSource.PicImg != newValue)
                            {
                                mSource.PicImg = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathH11":
                            if (mSource.SubpathH11 != newValue)
                            {
                                mSource.SubpathH11 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathPrice1":
                            if (mSource.SubpathPrice1 != newValue)
                            {
                                mSource.SubpathPrice1 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathUrl1":
                            if (mSource.SubpathUrl1 != newValue)
                            {
                                mSource.SubpathUrl1 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathH12":
                            if (mSource.SubpathH12 != newValue)
                            {
                                mSource.SubpathH12 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathPrice2":
                            if (mSource.SubpathPrice2 != newValue)
                            {
                                mSource.SubpathPrice2 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathUrl2":
                            if (mSource.SubpathUrl2 != newValue)
                            {
                                mSource.SubpathUrl2 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathH13":
                            if (mSource.SubpathH13 != newValue)
                            {
                                mSource.SubpathH13 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathPrice3":
                            if (mSource.SubpathPrice3 != newValue)
                            {
                                mSource.SubpathPrice3 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathUrl3":
                            if (mSource.SubpathUrl3 != newValue)
                            {
                                mSource.SubpathUrl3 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    // 状态反射
                    switch (keyStr)
                    {
                        case "Title":
                            // mTarget starts as a new MSeniorBooking. The first value typed for a
                            // field is sent to all selected ids unless it equals that blank
                            // record's field.
                            if (mTarget.Title != newValue)
                            {
                                mTarget.Title = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "DescText":
                            if (mTarget.DescText != newValue)
                            {
                                mTarget.DescText = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "TargetUrl":
                            if (mTarget.TargetUrl != newValue)
                            {
                                mTarget.TargetUrl = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "ShowUrl":
                            if (mTarget.ShowUrl != newValue)
                            {
                                mTarget.ShowUrl = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "PicImg":
                            if (mTarget.PicImg != newValue)
                            {
                                mTarget.PicImg = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathH11":
                            if (mTarget.SubpathH11 != newValue)
                            {
                                mTarget.SubpathH11 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathPrice1":
                            if (mTarget.SubpathPrice1 != newValue)
                            {
                                mTarget.SubpathPrice1 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathUrl1":
                            if (mTarget.SubpathUrl1 != newValue)
                            {
                                mTarget.SubpathUrl1 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathH12":
                            if (mTarget.SubpathH12 != newValue)
                            {
                                mTarget.SubpathH12 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathPrice2":
                            if (mTarget.SubpathPrice2 != newValue)
                            {
                                mTarget.SubpathPrice2 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathUrl2":
                            if (mTarget.SubpathUrl2 != newValue)
                            {
                                mTarget.SubpathUrl2 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathH13":
                            if (mTarget.SubpathH13 != newValue)
                            {
                                mTarget.SubpathH13 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathPrice3":
                            if (mTarget.SubpathPrice3 != newValue)
                            {
                                mTarget.SubpathPrice3 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        case "SubpathUrl3":
                            if (mTarget.SubpathUrl3 != newValue)
                            {
                                mTarget.SubpathUrl3 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBooking_Edit(mDBKey, mSelectedUuid, keyStr, newValue);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing mTarget, is logged here and the edit is
                // dropped.
                LogHelper.Log.Print.Error("SeniorBookingEditHelper_TextBox_ValueChanged函数出错: ", ex);
            }
        }

        /// <summary>
        /// 获取数据库连接key
        /// </summary>
        /// <returns>数据库连接key</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DBKey GetDBKey()
        {
            // Read by the child controls at the time they need it. It returns null after ToClear.
            return mDBKey;
        }

        /// <summary>
        /// 编辑界面检查
        /// </summary>
        /// <returns>true是可以编辑</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool EditCheck()
        {
            try
            {
                // All five conditions must hold: a refresh has finished, initialization has
                // completed, at least one id is selected, and a key is present.
                return this.textChanged && this.firstChanceEvent && this.mSelectedUuid != null && this.mSelectedUuid.Count > 0 && this.mDBKey != null;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // A failure counts as not editable.
                return false;
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToClear()
        {
            // Clearing the key makes EditCheck fail until the next ToLoadData.
            mDBKey = null;
            if (mSelectedUuid != null)
            {
                // Clear empties the list object itself, which is whichever list GetSelectedUuid
                // last returned.
                mSelectedUuid.Clear();
            }
            mSource = null;
            valueMultiTags = "";
            mTarget = null;
            // The error list and the fields are reset through InvokeHelper.
            SetControlRecordPresent(null);
            ClearControlData();
        }

        /// <summary>
        /// 控件状态
        /// </summary>
        /// <param name="value">true为可编辑</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableControl(bool value)
        {
            try
            {
                // Runs through InvokeHelper on the control with Normal priority, as the other UI
                // writes after construction do.
                InvokeHelper.Invoke(Control, () =>
                {
                    Control.IsEnabled = value;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 单个数据改变
        /// </summary>
        /// <param name="a">数据内容</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetControlRecordPresent(MSeniorBooking a)
        {
            try
            {
                // A null record clears the error display. Multi mode and ToClear use this.
                if (a == null)
                {
                    InvokeHelper.Invoke(Control, () =>
                    {
                        Control.Record_Error.ErrorSource = new List<string>();
                    }, DispatcherPriority.Normal);
                    return;
                }
                // Each non-zero status code adds one message from ErrorManager. For example, with
                // ConflictsStatus 0 and a non-zero RepeatStatus, the list holds one message.
                List<string> errors = new List<string>();
                if (a.ConflictsStatus != 0)
                {
                    errors.Add(Editor.Domain.Error.ErrorManager.GetValidationResult(a.ConflictsStatus).Message);
                }
                if (a.RepeatStatus != 0)
                {
                    errors.Add(Editor.Domain.Error.ErrorManager.GetValidationResult(a.RepeatStatus).Message);
                }

                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                List<LocalStatusModel> inners = new List<LocalStatusModel>();
                if (inners != null && inners.Count > 0)
                {
                    foreach (var item in inners)
                    {
                        errors.Add(Editor.Domain.Error.ErrorManager.GetValidationResult(item.ErrorCode).Message);
                    }
                }
                // The whole list is handed to Record_Error in one assignment on the control's
                // thread.
                InvokeHelper.Invoke(Control, () =>
                {
                    Control.Record_Error.ErrorSource = errors;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空控件的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearControlData()
        {
            try
            {
                // Empties both Text and DefaultText of every box, clears the image, the status
                // label and the pause selection.
                InvokeHelper.Invoke(Control, () =>
                {
                    Control.TextBox_Title.Text = "";
                    Control.TextBox_DescText.Text = "";
                    Control.TextBox_TargetUrl.Text = "";
                    Control.TextBox_ShowUrl.Text = "";
                    // The image field is cleared through its own method instead of through Text.
                    Control.ImageItem_PicImg.ClearImagePath();
                    Control.TextBox_SubpathH11.Text = "";
                    Control.TextBox_SubpathPrice1.Text = "";
                    Control.TextBox_SubpathUrl1.Text = "";
                    Control.TextBox_SubpathH12.Text = "";
                    Control.TextBox_SubpathPrice2.Text = "";
                    Control.TextBox_SubpathUrl2.Text = "";
                    Control.TextBox_SubpathH13.Text = "";
                    Control.TextBox_SubpathPrice3.Text = "";
                    Control.TextBox_SubpathUrl3.Text = "";
                    Control.TextBox_Title.DefaultText = "";
                    Control.TextBox_DescText.DefaultText = "";
                    Control.TextBox_TargetUrl.DefaultText = "";
                    Control.TextBox_ShowUrl.DefaultText = "";
                    Control.TextBox_SubpathH11.DefaultText = "";
                    Control.TextBox_SubpathPrice1.DefaultText = "";
                    Control.TextBox_SubpathUrl1.DefaultText = "";
                    Control.TextBox_SubpathH12.DefaultText = "";
                    Control.TextBox_SubpathPrice2.DefaultText = "";
                    Control.TextBox_SubpathUrl2.DefaultText = "";
                    Control.TextBox_SubpathH13.DefaultText = "";
                    Control.TextBox_SubpathPrice3.DefaultText = "";
                    Control.TextBox_SubpathUrl3.DefaultText = "";
                    Control.Label_Status.Content = "";
                    // A null selection raises SelectionChanged, which the handler ignores because
                    // the item is null.
                    Control.ComboBox_Pause.SelectedItem = null;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 多个数据改变
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetControlMulti()
        {
            try
            {
                // Blanks every value for a new multi-selection. Since each record may differ, no
                // single value is shown.
                InvokeHelper.Invoke(Control, () =>
                {
                    Control.TextBox_Title.Text = "";
                    Control.TextBox_DescText.Text = "";
                    Control.TextBox_TargetUrl.Text = "";
                    Control.TextBox_ShowUrl.Text = "";
                    Control.ImageItem_PicImg.ClearImagePath();
                    Control.TextBox_SubpathH11.Text = "";
                    Control.TextBox_SubpathPrice1.Text = "";
                    Control.TextBox_SubpathUrl1.Text = "";
                    Control.TextBox_SubpathH12.Text = "";
                    Control.TextBox_SubpathPrice2.Text = "";
                    Control.TextBox_SubpathUrl2.Text = "";
                    Control.TextBox_SubpathH13.Text = "";
                    Control.TextBox_SubpathPrice3.Text = "";
                    Control.TextBox_SubpathUrl3.Text = "";
                    // The placeholder goes into DefaultText, while Text is left empty.
                    Control.TextBox_Title.DefaultText = mEmptyStrInfo;
                    Control.TextBox_DescText.DefaultText = mEmptyStrInfo;
                    Control.TextBox_TargetUrl.DefaultText = mEmptyStrInfo;
                    Control.TextBox_ShowUrl.DefaultText = mEmptyStrInfo;
                    Control.Label_Status.Content = mEmptyStrInfo;
                    Control.TextBox_SubpathH11.DefaultText = mEmptyStrInfo;
                    Control.TextBox_SubpathPrice1.DefaultText = mEmptyStrInfo;
                    Control.TextBox_SubpathUrl1.DefaultText = mEmptyStrInfo;
                    Control.TextBox_SubpathH12.DefaultText = mEmptyStrInfo;
                    Control.TextBox_SubpathPrice2.DefaultText = mEmptyStrInfo;
                    Control.TextBox_SubpathUrl2.DefaultText = mEmptyStrInfo;
                    Control.TextBox_SubpathH13.DefaultText = mEmptyStrInfo;
                    Control.TextBox_SubpathPrice3.DefaultText = mEmptyStrInfo;
                    Control.TextBox_SubpathUrl3.DefaultText = mEmptyStrInfo;
                    Control.ComboBox_Pause.SelectedItem = null;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 单个数据改变
        /// </summary>
        /// <param name="aSource">原始数据</param>
        /// <param name="aTarget">目标数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetControlSingle(MSeniorBooking aSource, MSeniorBooking aTarget)
        {
            try
            {
                // The comparison and the assignments all run inside the delegate on the control's
                // thread.
                InvokeHelper.Invoke(Control, () =>
                {
                    // The inner try logs failures raised inside the delegate body where it runs.
                    // The outer catch only covers the Invoke call.
                    try
                    {
                        // Clears the multi-mode placeholders first, so a single record never shows
                        // them.
                        Control.TextBox_Title.DefaultText = "";
                        Control.TextBox_DescText.DefaultText = "";
                        Control.TextBox_TargetUrl.DefaultText = "";
                        Control.TextBox_ShowUrl.DefaultText = "";
                        Control.TextBox_SubpathH11.DefaultText = "";
                        Control.TextBox_SubpathPrice1.DefaultText = "";
                        Control.TextBox_SubpathUrl1.DefaultText = "";
                        Control.TextBox_SubpathH12.DefaultText = "";
                        Control.TextBox_SubpathPrice2.DefaultText = "";
                        Control.TextBox_SubpathUrl2.DefaultText = "";
                        Control.TextBox_SubpathH13.DefaultText = "";
                        Control.TextBox_SubpathPrice3.DefaultText = "";
                        Control.TextBox_SubpathUrl3.DefaultText = "";
                        // A null aSource, as on the first load, writes every field. Otherwise a
                        // field is written only if the new record differs from the previous one.
                        if (aSource == null || aSource.Title != aTarget.Title)
                        {
                            Control.TextBox_Title.Text = aTarget.Title;
                        }
                        if (aSource == null || aSource.DescText != aTarget.DescText)
                        {
                            Control.TextBox_DescText.Text = aTarget.DescText;
                        }
                        if (aSource == null || aSource.TargetUrl != aTarget.TargetUrl)
                        {
                            Control.TextBox_TargetUrl.Text = aTarget.TargetUrl;
                        }
                        if (aSource == null || aSource.ShowUrl != aTarget.ShowUrl)
                        {
                            Control.TextBox_ShowUrl.Text = aTarget.ShowUrl;
                        }
                        if (aSource == null || aSource.PicImg != aTarget.PicImg)
                        {
                            // The picture path is loaded through the image control's asynchronous
                            // setter, not assigned as text.
                            Control.ImageItem_PicImg.SetImagePathAsyn(aTarget.PicImg);
                        }
                        if (aSource == null || aSource.SubpathH11 != aTarget.SubpathH11)
                        {
                            Control.TextBox_SubpathH11.Text = aTarget.SubpathH11;
                        }
                        if (aSource == null || aSource.SubpathPrice1 != aTarget.SubpathPrice1)
                        {
                            Control.TextBox_SubpathPrice1.Text = aTarget.SubpathPrice1;
                        }
                        if (aSource == null || aSource.SubpathUrl1 != aTarget.SubpathUrl1)
                        {
                            Control.TextBox_SubpathUrl1.Text = aTarget.SubpathUrl1;
                        }
                        if (aSource == null || aSource.SubpathH12 != aTarget.SubpathH12)
                        {
                            Control.TextBox_SubpathH12.Text = aTarget.SubpathH12;
                        }
                        if (aSource == null || aSource.SubpathPrice2 != aTarget.SubpathPrice2)
                        {
                            Control.TextBox_SubpathPrice2.Text = aTarget.SubpathPrice2;
                        }
                        if (aSource == null || aSource.SubpathUrl2 != aTarget.SubpathUrl2)
                        {
                            Control.TextBox_SubpathUrl2.Text = aTarget.SubpathUrl2;
                        }
                        if (aSource == null || aSource.SubpathH13 != aTarget.SubpathH13)
                        {
                            Control.TextBox_SubpathH13.Text = aTarget.SubpathH13;
                        }
                        if (aSource == null || aSource.SubpathPrice3 != aTarget.SubpathPrice3)
                        {
                            Control.TextBox_SubpathPrice3.Text = aTarget.SubpathPrice3;
                        }
                        if (aSource == null || aSource.SubpathUrl3 != aTarget.SubpathUrl3)
                        {
                            Control.TextBox_SubpathUrl3.Text = aTarget.SubpathUrl3;
                        }
                        if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                        {
                            // The label shows the text that GetAttachBinderData returns for the
                            // online status.
                            Control.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                        }
                        if (aSource == null || aSource.Pause != aTarget.Pause)
                        {
                            // Finds the item whose Value equals the record's Pause, comparing both
                            // as int. If no item matches, the current selection is left as it is.
                            foreach (CommonControlItem item in Control.ComboBox_Pause.ItemsSource)
                            {
                                if ((int)item.Value == (int)aTarget.Pause)
                                {
                                    Control.ComboBox_Pause.SelectedItem = item;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error("Yuv9lWhERubdxMk9Z0E9SeniorBookingEditHelpe", ex);
                    }
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清除Focus
        /// </summary>
        /// <param name="a">控件名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeFocus(FrameworkElement a)
        {
            // Does nothing once no control is bound.
            if (Control != null)
            {
                InvokeHelper.Invoke(Control, () =>
                {
                    // The search starts at the element's parent, so the clicked element itself is
                    // never chosen.
                    FrameworkElement mFather = (FrameworkElement)a.Parent;
                    // Walks upward until the first focusable ancestor, or null once the tree runs
                    // out.
                    for (; mFather != null && mFather != null && !mFather.Focusable; mFather = (FrameworkElement)mFather.Parent) { }

                    // Sets the found ancestor, or null, as the focused element of the element's
                    // focus scope. This takes logical focus from the field that held it.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(a), mFather);
                }, DispatcherPriority.Normal);
            }
        }

        #endregion
    }
}

/*
 * Connects a SeniorAndroidMultiEdit panel to the rows selected elsewhere. ToLoadData stores the
 * parent DBKey and queues a task on a LIFOTaskTimer, and ProcessLoadTask then calls LoadData under
 * mLockSync to read the selection from GetSelectedUuid and fill the panel. With one row selected,
 * that row is read through BSeniorAndroidMulti.GetByIndex and kept in mTargetData; with several,
 * an empty mSourceData serves as the baseline and the editors show the mNullPrompt placeholder.
 * Edits from the item controls and the pause combo box come back through ControlItemValueChanged
 * and ComboBox_Pause_SelectionChanged, which compare against that baseline and send only real
 * changes to EditCommand.SeniorAndroidMulti_Edit for the whole selection. Every change to the
 * control goes through InvokeHelper.Invoke on mControl, and much of the code returns early unless
 * LicenseVersion.LogoutTime is positive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Threading;

using ICSharpCode.AvalonEdit;

using Pro.Common;

using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.SQL.Model;

using Editor.BLL.EditorDB;

using Editor.Application.Command;



namespace Editor.Application.Operate.EditPanel
{
	/// <summary>
	/// SeniorAndroidMultiEdit控制辅助，用于处理编辑数据的交互
	/// </summary>
	public class SeniorAndroidMultiEditHelper
	{
        /// <summary>
        /// Supplies the uuids of the currently selected rows. LoadData calls it on every load and
        /// keeps the returned list as mSelectedUuid; when the delegate is unset, the selection
        /// counts as empty and the panel is cleared and disabled.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;


		#region 字段
        /// <summary>
        /// 控制
        /// </summary>
        private SeniorAndroidMultiEdit mControl;

        /// <summary>
        /// 空白提示
        /// </summary>
        private readonly string mNullPrompt;
        /// <summary>
        /// 是否可编辑
        /// </summary>
        private bool mEditable = false;
        /// <summary>
        /// 数据是否有加载
        /// </summary>
        private bool mHasLoad = false;
        /// <summary>
        /// 父Key
        /// </summary>
        private DBKey mParentKey;

        /// <summary>
        /// 任务计时器，只执行最后一次任务
        /// </summary>
        private LIFOTaskTimer mLoadTaskTimer;
        /// <summary>
        /// 同步锁
        /// </summary>
        private object mLockSync;

        /// <summary>
        /// 选中项索引
        /// </summary>
        private string mSelectedIndex;
        /// <summary>
        /// 源数据
        /// </summary>
        private MSeniorAndroidMulti mSourceData;
        /// <summary>
        /// 选中项集合
        /// </summary>
        private List<long> mSelectedUuid;
        /// <summary>
        /// 目标数据
        /// </summary>
        private MSeniorAndroidMulti mTargetData;
	    #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aControl">控制</param>
        public SeniorAndroidMultiEditHelper(SeniorAndroidMultiEdit aControl)
        {
            // Placeholder that SetControlMulti_Inner writes into each text box's DefaultText and
            // into the status label when several rows are selected.
            mNullPrompt = "-none-";
            // Object taken as the lock in ProcessLoadTask, around both LoadData and the
            // clear-and-disable path.
            mLockSync = MyTools.NewGuid();
            // Empty fingerprint, so the first multi-selection load differs from it and builds a
            // fresh mSourceData.
            mSelectedIndex = string.Empty;

            // Starts empty so EditCheck sees no rows before the first load completes.
            mSelectedUuid = new List<long>();
            mControl = aControl;
            // Wiring comes last because InitializeComponents hooks the child controls of mControl,
            // which must already be assigned.
            InitializeComponents();
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponents()
        {
            // Nothing is wired while LicenseVersion.LogoutTime is not positive: mLoadTaskTimer
            // then stays null and mEditable stays false, so EditCheck refuses every edit.
            if (LicenseVersion.LogoutTime > 0)
            {
                try
                {
                    // Task states queued by ToLoadData are handed to ProcessLoadTask through this
                    // timer.
                    mLoadTaskTimer = new LIFOTaskTimer(ProcessLoadTask);

                    // All twelve item controls share the same two callbacks. GetDBKey returns the
                    // current mParentKey, and ValueChanged reports an edit, which
                    // ControlItemValueChanged tells apart by the sender's ToString text.
                    mControl.TextBox_Title.GetDBKey = ControlGetDBKey;
                    mControl.TextBox_Title.ValueChanged = ControlItemValueChanged;

                    mControl.TextBox_TargetUrl.GetDBKey = ControlGetDBKey;
                    mControl.TextBox_TargetUrl.ValueChanged = ControlItemValueChanged;

                    mControl.TextBox_ShowUrl.GetDBKey = ControlGetDBKey;
                    mControl.TextBox_ShowUrl.ValueChanged = ControlItemValueChanged;

                    mControl.TextBox_Appname1H1.GetDBKey = ControlGetDBKey;
                    mControl.TextBox_Appname1H1.ValueChanged = ControlItemValueChanged;

                    // The three image items use the same callbacks as the text boxes, so their
                    // column names reach the same switch in ControlItemValueChanged.
                    mControl.ImageItem_Pic1Img.GetDBKey = ControlGetDBKey;
                    mControl.ImageItem_Pic1Img.ValueChanged = ControlItemValueChanged;

                    mControl.TextBox_AndroiddownloadUrl1.GetDBKey = ControlGetDBKey;
                    mControl.TextBox_AndroiddownloadUrl1.ValueChanged = ControlItemValueChanged;

                    mControl.TextBox_Appname2H1.GetDBKey = ControlGetDBKey;
                    mControl.TextBox_Appname2H1.ValueChanged = ControlItemValueChanged;

                    mControl.ImageItem_Pic2Img.GetDBKey = ControlGetDBKey;
                    mControl.ImageItem_Pic2Img.ValueChanged = ControlItemValueChanged;

                    mControl.TextBox_AndroiddownloadUrl2.GetDBKey = ControlGetDBKey;
                    mControl.TextBox_AndroiddownloadUrl2.ValueChanged = ControlItemValueChanged;

                    mControl.TextBox_Appname3H1.GetDBKey = ControlGetDBKey;
                    mControl.TextBox_Appname3H1.ValueChanged = ControlItemValueChanged;

                    mControl.ImageItem_Pic3Img.GetDBKey = ControlGetDBKey;
                    mControl.ImageItem_Pic3Img.ValueChanged = ControlItemValueChanged;

                    mControl.TextBox_AndroiddownloadUrl3.GetDBKey = ControlGetDBKey;
                    mControl.TextBox_AndroiddownloadUrl3.ValueChanged = ControlItemValueChanged;


                    // A click that reaches the panel moves keyboard focus off the inner editors
                    // through ClearControlFocus.
                    mControl.MouseLeftButtonDown += control_MouseLeftButtonDown;


                    #region 暂停

                    // The items of PauseSource are read as CommonControlItem objects: Value holds
                    // the EPause that ComboBox_Pause_SelectionChanged and SetControl_Inner
                    // compare, and Text is what the box displays.
                    mControl.ComboBox_Pause.SelectedValuePath = "Value";
                    mControl.ComboBox_Pause.DisplayMemberPath = "Text";
                    mControl.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                    mControl.ComboBox_Pause.SelectedItem = null;

                    // The handler is subscribed only after ItemsSource and SelectedItem are set,
                    // so this setup raises no edit.
                    mControl.ComboBox_Pause.SelectionChanged += ComboBox_Pause_SelectionChanged;

                    #endregion


                    mControl.Label_Status.Content = "";

                    // Set only after every wiring step has succeeded. If any step throws, the
                    // exception is logged and EditCheck keeps refusing edits for the life of this
                    // helper.
                    mEditable = true;
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 暂停选择选择变化时
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LicenseVersion.LogoutTime <= 0)
            {
                return;
            }


            try
            {
                // EditCheck drops selections made before a load finishes, with nothing selected,
                // or without a parent key.
                if (!EditCheck())
                {
                    return;
                }


                // ClearControlData_Inner and SetControlMulti_Inner set SelectedItem to null, which
                // raises this event; this null check keeps those resets from sending an edit.
                if (mControl.ComboBox_Pause.SelectedItem != null)
                {
                    // The selected CommonControlItem's Value is unboxed as EPause.
                    EPause value = (EPause)(mControl.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
                    if (mTargetData != null)
                    {
                        // With one row loaded, choosing the pause value that row already has sends
                        // nothing.
                        if (mTargetData.Pause != value)
                        {
                            EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, "Pause", value);
                        }
                    }
                    else
                    {
                        // mTargetData is null for a multi-selection, where no shared value is
                        // held, so any non-null choice is applied to every uuid in mSelectedUuid.
                        EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, "Pause", value);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 鼠标左键按下
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Runs for every left click that reaches the panel's MouseLeftButtonDown; focus
                // moves to the nearest focusable ancestor of mControl, or is cleared.
                ClearControlFocus(mControl);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 开始加载数据
        /// </summary>
        /// <param name="aKey">父Key</param>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // From here until LoadData finishes, EditCheck refuses edits, so values changed
                // while a load is pending are not sent against the previous selection.
                mHasLoad = false;
                mParentKey = aKey;
                if (aKey == null)
                {
                    // A null key queues a state with no parameters, which ProcessLoadTask treats
                    // as clear and disable.
                    mLoadTaskTimer.AddTask(new LIFOTaskState(null));
                }
                else
                {
                    // The key also travels inside the task, so a load uses the key from its own
                    // call even if mParentKey is overwritten by a later call.
                    mLoadTaskTimer.AddTask(new LIFOTaskState(new object[] { mParentKey }));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获取选中项集合索引
        /// </summary>
        /// <param name="aSelectedUuid">选中项集合Uuid</param>
        /// <returns>选中项集合索引</returns>
        private string GetSelectedIndex(List<long> aSelectedUuid)
        {
            // Builds a short fingerprint of the selection: the count followed by the first, middle
            // and last uuids. For [10, 20, 30, 40], the middle index is 4 / 2 = 2, which gives
            // "4,10,30,40". Two selections with the same count and the same first, middle and last
            // uuids give the same text.
            string selectedIndex = "";

            try
            {
                int selectCount = aSelectedUuid.Count;

                switch (selectCount)
                {
                    // One uuid gives "1,<uuid>". LoadData only calls this method with more than
                    // one uuid selected.
                    case 1:
                        selectedIndex = selectCount + "," + aSelectedUuid[0].ToString();
                        break;
                    // Two uuids give "2,<first>,<second>"; the general branch would index 2 / 2 =
                    // 1 and repeat the second uuid.
                    case 2:
                        selectedIndex = selectCount + "," + aSelectedUuid[0].ToString() + "," + aSelectedUuid[1].ToString();
                        break;
                    // Covers three or more uuids; with 3, index 1 is used, so all three appear. An
                    // empty list makes aSelectedUuid[0] throw, which is logged and leaves the
                    // result as "".
                    default:
                        int index = selectCount / 2;
                        selectedIndex = selectCount + "," + aSelectedUuid[0].ToString() + "," + aSelectedUuid[index].ToString() + "," + aSelectedUuid[selectCount - 1].ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            return selectedIndex;
        }

        /// <summary>
        /// 加载数据到控制
        /// </summary>
        /// <param name="aKey">DB主键</param>
        private void LoadData(DBKey aKey)
        {
            if (LicenseVersion.LogoutTime <= 0)
            {
                return;
            }


            try
            {
                // Reset first, so a missing GetSelectedUuid delegate counts as an empty selection.
                mSelectedUuid = new List<long>();

                if (GetSelectedUuid != null)
                {
                    mSelectedUuid = GetSelectedUuid();
                }

                // With nothing selected, ToClear also drops mParentKey and mHasLoad stays false,
                // so edits are refused until the next ToLoadData.
                if (mSelectedUuid == null || mSelectedUuid.Count == 0)
                {
                    ToClear();

                    EnableControl(false);
                }
                else if (mSelectedUuid.Count > 1)
                {
                    EnableControl(true);

                    // The error list is emptied, because no single row's statuses apply to a
                    // group.
                    SetErrorStatus(null);

                    string selectedIndex = GetSelectedIndex(mSelectedUuid);
                    // mSourceData, the baseline for multi-selection edits, is rebuilt and the
                    // editors blanked only when the fingerprint changes. Reloading the same
                    // selection keeps the values already typed as the baseline, so sending the
                    // same text again is skipped.
                    if (selectedIndex != mSelectedIndex)
                    {
                        mSelectedIndex = selectedIndex;

                        mSourceData = new MSeniorAndroidMulti();

                        SetControlMulti();
                    }

                    // A null mTargetData is what routes ControlItemValueChanged and the pause
                    // handler to the multi-selection path.
                    mTargetData = null;
                    mHasLoad = true;
                }
                else if (mSelectedUuid.Count == 1)
                {
                    EnableControl(true);

                    // Reads the one selected row under the parent key. If nothing comes back, the
                    // controls keep showing what they had and mTargetData is left unchanged.
                    MSeniorAndroidMulti value = BSeniorAndroidMulti.GetByIndex(aKey, mSelectedUuid[0]);
                    if (value != null)
                    {
                        SetErrorStatus(value);

                        // The previous mTargetData is passed as the source, so SetControl_Inner
                        // rewrites only the fields that differ. For example, moving between two
                        // rows with the same Title leaves TextBox_Title untouched. After a
                        // multi-selection or ToClear, the source is null and every field is
                        // written.
                        SetControl(mTargetData, value);

                        mTargetData = value;
                    }

                    // Resetting the fingerprint makes a later multi-selection of the same rows
                    // rebuild its baseline.
                    mSelectedIndex = "";

                    mSourceData = null;
                    mHasLoad = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 处理加载数据
        /// </summary>
        /// <param name="aState">状态</param>
        private void ProcessLoadTask(LIFOTaskState aState)
        {
            if (LicenseVersion.LogoutTime <= 0)
            {
                return;
            }


            try
            {
                // A state that carries parameters means load. The state queued by ToLoadData(null)
                // has none, so it leads to clear and disable.
                if (aState != null && aState.TaskParam != null)
                {
                    // Cancellation is checked before and after reading the key, so a cancelled
                    // task returns without taking mLockSync.
                    if (aState.TaskCancel)
                    {
                        return;
                    }
                    DBKey aKey = aState.TaskParam[0] as DBKey;
                    if (aState.TaskCancel)
                    {
                        return;
                    }
                    // LoadData runs under mLockSync, so it cannot overlap the clear branch below
                    // or any other code holding the same lock object.
                    lock (mLockSync)
                    {
                        LoadData(aKey);
                    }
                }
                else
                {
                    if (aState.TaskCancel)
                    {
                        return;
                    }
                    lock (mLockSync)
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
        /// 控制获取配置关键字
        /// </summary>
        /// <returns>配置关键字</returns>
        private DBKey ControlGetDBKey()
        {
            // Returns the live field, so after ToClear the item controls receive null.
            return mParentKey;
        }

        /// <summary>
        /// 当项目值发生变化时
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ControlItemValueChanged(object sender, string e)
        {
            if (LicenseVersion.LogoutTime <= 0)
            {
                return;
            }


            try
            {
                if (!EditCheck())
                {
                    return;
                }


                // e, the new text, is held in aColumn; the sender's ToString, the column name, is
                // held in aValue. A null sender leaves aValue empty, which matches no case, so
                // nothing is sent, and an unknown column name is ignored the same way.
                string aColumn = e;
                string aValue = "";
                if (sender != null)
                {
                    aValue = sender.ToString();
                }

                // Without a single loaded row, the comparison is against mSourceData, the
                // multi-selection baseline. Each case stores the new text there before sending it,
                // so the same text is not sent twice: typing "Sale" into Title for three rows
                // sends one edit, and typing "Sale" again sends none.
                if (mTargetData == null)
                {
                    switch (aValue)
                    {
                        case "Title":
                            {
                                if (mSourceData.Title != aColumn)
                                {
                                    mSourceData.Title = aColumn;

                                    // One command carries the column name and the text for every
                                    // uuid in mSelectedUuid under mParentKey.
                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "TargetUrl":
                            {
                                if (mSourceData.TargetUrl != aColumn)
                                {
                                    mSourceData.TargetUrl = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "ShowUrl":
                            {
                                if (mSourceData.ShowUrl != aColumn)
                                {
                                    mSourceData.ShowUrl = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Appname1H1":
                            {
                                if (mSourceData.Appname1H1 != aColumn)
                                {
                                    mSourceData.Appname1H1 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        // Image items report their column the same way, and the image value
                        // arrives as the string in aColumn.
                        case "Pic1Img":
                            {
                                if (mSourceData.Pic1Img != aColumn)
                                {
                                    mSourceData.Pic1Img = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "AndroiddownloadUrl1":
                            {
                                if (mSourceData.AndroiddownloadUrl1 != aColumn)
                                {
                                    mSourceData.AndroiddownloadUrl1 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Appname2H1":
                            {
                                if (mSourceData.Appname2H1 != aColumn)
                                {
                                    mSourceData.Appname2H1 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Pic2Img":
                            {
                                if (mSourceData.Pic2Img != aColumn)
                                {
                                    mSourceData.Pic2Img = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "AndroiddownloadUrl2":
                            {
                                if (mSourceData.AndroiddownloadUrl2 != aColumn)
                                {
                                    mSourceData.AndroiddownloadUrl2 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Appname3H1":
                            {
                                if (mSourceData.Appname3H1 != aColumn)
                                {
                                    mSourceData.Appname3H1 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Pic3Img":
                            {
                                if (mSourceData.Pic3Img != aColumn)
                                {
                                    mSourceData.Pic3Img = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "AndroiddownloadUrl3":
                            {
                                if (mSourceData.AndroiddownloadUrl3 != aColumn)
                                {
                                    mSourceData.AndroiddownloadUrl3 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // With one row loaded, mTargetData is updated in place. It skips unchanged
                    // text and also stays the source that SetControl_Inner compares against on the
                    // next single-row load.
                    switch (aValue)
                    {
                        case "Title":
                            {
                                if (mTargetData.Title != aColumn)
                                {
                                    mTargetData.Title = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "TargetUrl":
                            {
                                if (mTargetData.TargetUrl != aColumn)
                                {
                                    mTargetData.TargetUrl = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "ShowUrl":
                            {
                                if (mTargetData.ShowUrl != aColumn)
                                {
                                    mTargetData.ShowUrl = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Appname1H1":
                            {
                                if (mTargetData.Appname1H1 != aColumn)
                                {
                                    mTargetData.Appname1H1 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Pic1Img":
                            {
                                if (mTargetData.Pic1Img != aColumn)
                                {
                                    mTargetData.Pic1Img = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "AndroiddownloadUrl1":
                            {
                                if (mTargetData.AndroiddownloadUrl1 != aColumn)
                                {
                                    mTargetData.AndroiddownloadUrl1 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Appname2H1":
                            {
                                if (mTargetData.Appname2H1 != aColumn)
                                {
                                    mTargetData.Appname2H1 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Pic2Img":
                            {
                                if (mTargetData.Pic2Img != aColumn)
                                {
                                    mTargetData.Pic2Img = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "AndroiddownloadUrl2":
                            {
                                if (mTargetData.AndroiddownloadUrl2 != aColumn)
                                {
                                    mTargetData.AndroiddownloadUrl2 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Appname3H1":
                            {
                                if (mTargetData.Appname3H1 != aColumn)
                                {
                                    mTargetData.Appname3H1 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "Pic3Img":
                            {
                                if (mTargetData.Pic3Img != aColumn)
                                {
                                    mTargetData.Pic3Img = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                        case "AndroiddownloadUrl3":
                            {
                                if (mTargetData.AndroiddownloadUrl3 != aColumn)
                                {
                                    mTargetData.AndroiddownloadUrl3 = aColumn;

                                    EditCommand.SeniorAndroidMulti_Edit(mParentKey, mSelectedUuid, aValue, aColumn);
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null baseline, is logged under the method's name and
                // the edit is not sent.
                LogHelper.Log.Print.Error("ControlItemValueChanged", ex);
            }
        }


        #region 控件操作

        /// <summary>
        /// 清除控件值
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                // The actual reset happens in ClearControlData_Inner, routed through
                // InvokeHelper.Invoke on mControl at DispatcherPriority.Normal, like every control
                // change in this class.
                InvokeHelper.Invoke(mControl, new Action(ClearControlData_Inner), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 编辑状态检查
        /// </summary>
        /// <returns>返回编辑结果</returns>
        public bool EditCheck()
        {
            try
            {
                // Edits pass only when wiring has finished, a load has completed since the last
                // ToLoadData, at least one uuid is selected and a parent key is present. Any
                // exception is logged and also counts as a refusal.
                if (mHasLoad == true && mEditable == true
                    && mSelectedUuid != null && mSelectedUuid.Count > 0
                    && mParentKey != null)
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
        /// 可以控件
        /// </summary>
        /// <param name="value">enable</param>
        public void EnableControl(bool value)
        {
            try
            {
                // The lambda captures value, so the dispatched action applies the flag given in
                // this call.
                InvokeHelper.Invoke(mControl, new Action(() => { mControl.IsEnabled = value; }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置多选的控件间
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                InvokeHelper.Invoke(mControl, new Action(SetControlMulti_Inner), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void ToClear()
        {
            // Dropping the key makes EditCheck fail and ControlGetDBKey return null until
            // ToLoadData sets a new key.
            mParentKey = null;
            // A new empty list is taken. The old one is the instance returned by GetSelectedUuid, so
            // the caller's list is left as it is.
            mSelectedUuid = new List<long>();
            // A null target and an empty fingerprint make the next single row fully repainted and
            // the next multi-selection rebuild its baseline.
            mTargetData = null;
            mSelectedIndex = "";

            mSourceData = null;

            // The error list is cleared first and then the editor values, each through
            // InvokeHelper.
            SetErrorStatus(null);

            ClearControlData();
        }

        /// <summary>
        /// 设置控件
        /// </summary>
        /// <param name="aSource">源数据</param>
        /// <param name="aTarget">目标数据</param>
        private void SetControl(MSeniorAndroidMulti aSource, MSeniorAndroidMulti aTarget)
        {
            try
            {
                // The lambda captures aSource and aTarget, so SetControl_Inner compares the
                // objects given here even though LoadData reassigns mTargetData right afterwards.
                InvokeHelper.Invoke(mControl, new Action(() => { SetControl_Inner(aSource, aTarget); }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 每次操作后，设置错误状态提示
        /// </summary>
        /// <param name="error">错误提示</param>
        private void SetErrorStatus(MSeniorAndroidMulti error)
        {
            if (LicenseVersion.LogoutTime <= 0)
            {
                return;
            }


            try
            {
                // A null row, as passed on multi-selection or clear, empties the list that
                // Record_Error shows.
                if (error == null)
                {
                    InvokeHelper.Invoke(mControl, new Action(ClearErrorSource), DispatcherPriority.Normal);
                    return;
                }

                List<string> errors = new List<string>();

                // Each non-zero status is a code that ErrorManager.GetValidationResult turns into
                // a message, while zero adds nothing. A row with both codes set shows two
                // messages, conflict first, then repeat.
                if (error.ConflictsStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(error.ConflictsStatus).Message);
                }

                if (error.RepeatStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(error.RepeatStatus).Message);
                }

                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                List<LocalStatusModel> localStatusList = new List<LocalStatusModel>();
                if (localStatusList != null && localStatusList.Count > 0)
                {
                    foreach (var item in localStatusList)
                    {
                        errors.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                    }
                }

                // The finished list is assigned to Record_Error.ErrorSource as a whole.
                InvokeHelper.Invoke(mControl, new Action(() => { mControl.Record_Error.ErrorSource = errors; }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 清除控件焦点
        /// </summary>
        /// <param name="sourceElement">原生控件</param>
        private void ClearControlFocus(FrameworkElement sourceElement)
        {
            if (mControl != null)
            {
                // Walks up the logical Parent chain from sourceElement to the first focusable
                // ancestor, or to null at the top. It then makes that ancestor the focused element
                // of sourceElement's focus scope, and null clears the scope's focused element.
                InvokeHelper.Invoke(mControl, new Action(() => {
                    FrameworkElement parent = (FrameworkElement)sourceElement.Parent;
                    while (parent != null && parent is IInputElement && !((IInputElement)parent).Focusable)
                    {
                        parent = (FrameworkElement)parent.Parent;
                    }

                    DependencyObject scope = FocusManager.GetFocusScope(sourceElement);
                    FocusManager.SetFocusedElement(scope, parent as IInputElement);
                }), DispatcherPriority.Normal);
            }
        }
        #endregion

        /// <summary>
        /// 清除控制内部
        /// </summary>
        private void ClearControlData_Inner()
        {
            // Returns every editor to blank: text boxes get empty Text and DefaultText, image
            // items ClearImagePath, the status label is emptied and the pause box is unselected.
            if (LicenseVersion.LogoutTime > 0)
            {
                mControl.TextBox_Title.Text = "";
                mControl.TextBox_TargetUrl.Text = "";
                mControl.TextBox_ShowUrl.Text = "";
                mControl.TextBox_Appname1H1.Text = "";
                mControl.ImageItem_Pic1Img.ClearImagePath();
                mControl.TextBox_AndroiddownloadUrl1.Text = "";
                mControl.TextBox_Appname2H1.Text = "";
                mControl.ImageItem_Pic2Img.ClearImagePath();
                mControl.TextBox_AndroiddownloadUrl2.Text = "";
                mControl.TextBox_Appname3H1.Text = "";
                mControl.ImageItem_Pic3Img.ClearImagePath();
                mControl.TextBox_AndroiddownloadUrl3.Text = "";


                // DefaultText goes back to empty so no mNullPrompt placeholder remains from a
                // multi-selection.
                mControl.TextBox_Title.DefaultText = "";
                mControl.TextBox_TargetUrl.DefaultText = "";
                mControl.TextBox_ShowUrl.DefaultText = "";
                mControl.TextBox_Appname1H1.DefaultText = "";
                mControl.TextBox_AndroiddownloadUrl1.DefaultText = "";
                mControl.TextBox_Appname2H1.DefaultText = "";
                mControl.TextBox_AndroiddownloadUrl2.DefaultText = "";
                mControl.TextBox_Appname3H1.DefaultText = "";
                mControl.TextBox_AndroiddownloadUrl3.DefaultText = "";
                mControl.Label_Status.Content = "";


                // Setting SelectedItem to null raises ComboBox_Pause_SelectionChanged, whose null
                // check sends nothing.
                mControl.ComboBox_Pause.SelectedItem = null;
            }
        }

        /// <summary>
        /// 设置控制多内部
        /// </summary>
        private void SetControlMulti_Inner()
        {
            // Same reset as ClearControlData_Inner, except that the text boxes' DefaultText and
            // the status label show mNullPrompt, marking that several rows are edited with no
            // single value displayed. Image items get no placeholder.
            if (LicenseVersion.LogoutTime > 0)
            {
                mControl.TextBox_Title.Text = "";
                mControl.TextBox_TargetUrl.Text = "";
                mControl.TextBox_ShowUrl.Text = "";
                mControl.TextBox_Appname1H1.Text = "";
                mControl.ImageItem_Pic1Img.ClearImagePath();
                mControl.TextBox_AndroiddownloadUrl1.Text = "";
                mControl.TextBox_Appname2H1.Text = "";
                mControl.ImageItem_Pic2Img.ClearImagePath();
                mControl.TextBox_AndroiddownloadUrl2.Text = "";
                mControl.TextBox_Appname3H1.Text = "";
                mControl.ImageItem_Pic3Img.ClearImagePath();
                mControl.TextBox_AndroiddownloadUrl3.Text = "";


                mControl.TextBox_Title.DefaultText = mNullPrompt;
                mControl.TextBox_TargetUrl.DefaultText = mNullPrompt;
                mControl.TextBox_ShowUrl.DefaultText = mNullPrompt;
                mControl.TextBox_Appname1H1.DefaultText = mNullPrompt;
                mControl.TextBox_AndroiddownloadUrl1.DefaultText = mNullPrompt;
                mControl.TextBox_Appname2H1.DefaultText = mNullPrompt;
                mControl.TextBox_AndroiddownloadUrl2.DefaultText = mNullPrompt;
                mControl.TextBox_Appname3H1.DefaultText = mNullPrompt;
                mControl.TextBox_AndroiddownloadUrl3.DefaultText = mNullPrompt;
                mControl.Label_Status.Content = mNullPrompt;


                mControl.ComboBox_Pause.SelectedItem = null;
            }
        }

        /// <summary>
        /// 清空错误提示
        /// </summary>
        private void ClearErrorSource()
        {
            // Assigns a new empty list rather than null.
            mControl.Record_Error.ErrorSource = new List<string>();
        }

        /// <summary>
        /// 设置控件内部
        /// </summary>
        /// <param name="aSource">源数据</param>
        /// <param name="aTarget">目标数据</param>
        private void SetControl_Inner(MSeniorAndroidMulti aSource, MSeniorAndroidMulti aTarget)
        {
            if (LicenseVersion.LogoutTime <= 0)
            {
                return;
            }


            try
            {

                // Placeholders left by a multi-selection are removed before any value is written.
                mControl.TextBox_Title.DefaultText = "";
                mControl.TextBox_TargetUrl.DefaultText = "";
                mControl.TextBox_ShowUrl.DefaultText = "";
                mControl.TextBox_Appname1H1.DefaultText = "";
                mControl.TextBox_AndroiddownloadUrl1.DefaultText = "";
                mControl.TextBox_Appname2H1.DefaultText = "";
                mControl.TextBox_AndroiddownloadUrl2.DefaultText = "";
                mControl.TextBox_Appname3H1.DefaultText = "";
                mControl.TextBox_AndroiddownloadUrl3.DefaultText = "";

                // Each field is written when there is no source or when source and target differ,
                // so equal Titles leave the box alone and a change from "A" to "B" writes "B".
                // aTarget must be non-null, and LoadData passes only a row that was found.
                if (aSource == null || aSource.Title != aTarget.Title)
                {
                    mControl.TextBox_Title.Text = aTarget.Title;
                }

                if (aSource == null || aSource.TargetUrl != aTarget.TargetUrl)
                {
                    mControl.TextBox_TargetUrl.Text = aTarget.TargetUrl;
                }

                if (aSource == null || aSource.ShowUrl != aTarget.ShowUrl)
                {
                    mControl.TextBox_ShowUrl.Text = aTarget.ShowUrl;
                }

                if (aSource == null || aSource.Appname1H1 != aTarget.Appname1H1)
                {
                    mControl.TextBox_Appname1H1.Text = aTarget.Appname1H1;
                }

                // Images are set through SetImagePathAsyn only when the path changed, so an
                // unchanged picture is not set again.
                if (aSource == null || aSource.Pic1Img != aTarget.Pic1Img)
                {
                    mControl.ImageItem_Pic1Img.SetImagePathAsyn(aTarget.Pic1Img);
                }

                if (aSource == null || aSource.AndroiddownloadUrl1 != aTarget.AndroiddownloadUrl1)
                {
                    mControl.TextBox_AndroiddownloadUrl1.Text = aTarget.AndroiddownloadUrl1;
                }

                if (aSource == null || aSource.Appname2H1 != aTarget.Appname2H1)
                {
                    mControl.TextBox_Appname2H1.Text = aTarget.Appname2H1;
                }

                if (aSource == null || aSource.Pic2Img != aTarget.Pic2Img)
                {
                    mControl.ImageItem_Pic2Img.SetImagePathAsyn(aTarget.Pic2Img);
                }

                if (aSource == null || aSource.AndroiddownloadUrl2 != aTarget.AndroiddownloadUrl2)
                {
                    mControl.TextBox_AndroiddownloadUrl2.Text = aTarget.AndroiddownloadUrl2;
                }

                if (aSource == null || aSource.Appname3H1 != aTarget.Appname3H1)
                {
                    mControl.TextBox_Appname3H1.Text = aTarget.Appname3H1;
                }

                if (aSource == null || aSource.Pic3Img != aTarget.Pic3Img)
                {
                    mControl.ImageItem_Pic3Img.SetImagePathAsyn(aTarget.Pic3Img);
                }

                if (aSource == null || aSource.AndroiddownloadUrl3 != aTarget.AndroiddownloadUrl3)
                {
                    mControl.TextBox_AndroiddownloadUrl3.Text = aTarget.AndroiddownloadUrl3;
                }

                if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                {
                    // The label shows the text that GetAttachBinderData produces for the row's
                    // OnlineStatus.
                    mControl.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                }

                if (aSource == null || aSource.Pause != aTarget.Pause)
                {
                    // The pause item is matched by comparing each item's Value and the row's Pause
                    // as Int32; if no item matches, the previous selection stays.
                    foreach (CommonControlItem item in mControl.ComboBox_Pause.ItemsSource)
                    {
                        if ((Int32)(EPause)item.Value == (Int32)aTarget.Pause)
                        {
                            // Setting SelectedItem raises ComboBox_Pause_SelectionChanged, which
                            // sends an edit only if EditCheck passes and, with one row loaded, the
                            // value differs from mTargetData.Pause.
                            mControl.ComboBox_Pause.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while filling the controls is logged, and fields not yet reached
                // keep their previous values.
                LogHelper.Log.Print.Error("-907", ex);
            }
        }
    }
}

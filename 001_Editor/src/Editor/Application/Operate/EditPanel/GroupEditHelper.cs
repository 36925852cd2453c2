/*
 * Binds the controls of a group edit panel, loads the selected groups into them and turns user
 * edits into EditCommand.Group_Edit calls for the selected ids. ToLoadData records the key, clears
 * mLoadCorrect and queues a task on mTimerTask; DoLoadData, the callback handed to that timer,
 * either clears and disables the panel or calls LoadMultiData under lockObject. LoadMultiData
 * decides between single-group mode (mMGroup set) and multi-select mode (mMGroup null, mMultiGroup
 * holding typed values). Every edit handler first passes EditCheck, so nothing is sent until a
 * load has finished with a key and at least one selected id.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.Application.CustomControls.SyteNor;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Pro.Common;
using Editor.BLL.EditorDB;
using Editor.Application.Command;
using Editor.Application.Operate.Advanced;
using Editor.Domain.CommEnum;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// Each instance is tied to one GroupEdit control given to the constructor; it keeps the loaded
    /// state in fields shared by the event handlers and the load path.
    /// </summary>
    public class GroupEditHelper
    {
        private GroupEdit mGroupEdit;
        /// <summary>
        /// Placeholder text shown on buttons, labels and text box defaults when there is no single
        /// value to display.
        /// </summary>
        private readonly string STR_HEIHUA = "--";
        /// <summary>
        /// Fingerprint of the last multi-selection, built by GetSelectedUuidString; empty when not
        /// in multi-select mode.
        /// </summary>
        private string mTempSelect = "";
        private bool mRightPanelEnabled;
        /// <summary>
        /// Cleared by ToLoadData and set again by LoadMultiData, so EditCheck refuses edits while a
        /// load is pending.
        /// </summary>
        private bool mLoadCorrect;
        /// <summary>
        /// Supplies the ids of the selected groups; if it is unset, LoadMultiData sees an empty
        /// selection and clears the panel.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        private DBKey mDBKey;
        /// <summary>
        /// The single loaded group; null in multi-select mode, which is how the handlers tell the
        /// two modes apart.
        /// </summary>
        private MGroup mMGroup;
        /// <summary>
        /// Holds the Name and Price last sent in multi-select mode, so typing the same value again
        /// sends nothing; recreated whenever the selection fingerprint changes.
        /// </summary>
        private MGroup mMultiGroup;
        private LIFOTaskTimer mTimerTask;
        private List<long> mSelectedUuids = new List<long>();
        /// <summary>
        /// Lock that keeps LoadMultiData and the clear path in DoLoadData from running at the same
        /// time.
        /// </summary>
        private object lockObject = MyTools.NewGuid();

        public GroupEditHelper(GroupEdit aControl)
        {
            mGroupEdit = aControl;
            Init();
        }

        private void Init()
        {
            try
            {
                // DoLoadData is the callback for every task queued by ToLoadData.
                mTimerTask = new LIFOTaskTimer(DoLoadData);

                // Both text boxes share one ValueChanged handler; it tells them apart by the
                // column object the control passes as its first argument.
                mGroupEdit.TextBox_Name.GetDBKey = GetDBKey;
                mGroupEdit.TextBox_Name.ValueChanged = TextBox_ValueChanged;
                mGroupEdit.TextBox_Price.GetDBKey = GetDBKey;
                mGroupEdit.TextBox_Price.ValueChanged = TextBox_ValueChanged;
                mGroupEdit.MouseLeftButtonDown += GroupEdit_MouseLeftButtonDown;
                mGroupEdit.Button_NegativeWord.Content = STR_HEIHUA;
                mGroupEdit.Button_NegativeWord.Click += Button_NegativeWord_Click;
                mGroupEdit.Button_Ratio.Content = STR_HEIHUA;
                mGroupEdit.Button_Ratio.Click += Button_Ratio_Click;

                mGroupEdit.ComboBox_Pause.SelectedValuePath = "Value";
                mGroupEdit.ComboBox_Pause.DisplayMemberPath = "Text";
                mGroupEdit.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                // Starting with no selected item means the first real choice raises
                // SelectionChanged; the handler is attached after this so the setup itself sends
                // no edit.
                mGroupEdit.ComboBox_Pause.SelectedItem = null;
                mGroupEdit.ComboBox_Pause.SelectionChanged += ComboBox_Pause_SelectionChanged;

                mGroupEdit.ComboBox_AdPlatformOS.SelectedValuePath = "Value";
                mGroupEdit.ComboBox_AdPlatformOS.DisplayMemberPath = "Text";
                mGroupEdit.ComboBox_AdPlatformOS.ItemsSource = CommonDataSource.AdPlatformOSSource;
                mGroupEdit.ComboBox_AdPlatformOS.SelectedItem = null;
                mGroupEdit.ComboBox_AdPlatformOS.SelectionChanged += ComboBox_AdPlatformOS_SelectionChanged;
                mGroupEdit.Label_Status.Content = "";

                mRightPanelEnabled = true;

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        #region 控件事件
        /// <summary>
        /// Clicking the panel background moves focus away from any text box in it.
        /// </summary>
        private void GroupEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                frameworkElement_LoosenFocus(mGroupEdit);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Sends the chosen pause state to every selected group; in single mode it is sent only
        /// when it differs from the loaded group's value.
        /// </summary>
        private void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!EditCheck())
                {
                    return;
                }
                if (mGroupEdit.ComboBox_Pause.SelectedItem != null)
                {
                    // Items come from CommonDataSource.PauseSource, whose Value is cast to EPause;
                    // a SelectedItem that is not a CommonControlItem would give a null reference
                    // here and be logged by the catch.
                    EPause mPause = (EPause)(mGroupEdit.ComboBox_Pause.SelectedItem as CommonControlItem).Value;

                    if (mMGroup != null)
                    {
                        if (mMGroup.Pause != mPause)
                        {
                            EditCommand.Group_Edit(mDBKey, mSelectedUuids, "Pause", mPause);
                        }
                    }
                    else
                    {
                        // With several groups selected there is no single current value to compare
                        // against, so the chosen value is always sent.
                        EditCommand.Group_Edit(mDBKey, mSelectedUuids, "Pause", mPause);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void ComboBox_AdPlatformOS_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!EditCheck())
                {
                    return;
                }
                if (mGroupEdit.ComboBox_AdPlatformOS.SelectedItem != null)
                {
                    // Same pattern as the pause handler, with the value cast to EAdPlatformOS.
                    EAdPlatformOS mAdPlatformOS = (EAdPlatformOS)(mGroupEdit.ComboBox_AdPlatformOS.SelectedItem as CommonControlItem).Value;

                    if (mMGroup != null)
                    {
                        if (mMGroup.AdPlatformOS != mAdPlatformOS)
                        {
                            EditCommand.Group_Edit(mDBKey, mSelectedUuids, "AdPlatformOS", mAdPlatformOS);
                        }
                    }
                    else
                    {
                        EditCommand.Group_Edit(mDBKey, mSelectedUuids, "AdPlatformOS", mAdPlatformOS);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens the negative-word dialog modally for the selected ids and sends its result under
        /// the "NegativeWordsJSON" column.
        /// </summary>
        private void Button_NegativeWord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!EditCheck())
                {
                    return;
                }
                GroupNegativeWord win = new GroupNegativeWord(mDBKey, mSelectedUuids)
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                };
                win.ShowDialog();
                // A cancelled dialog sends nothing.
                if (!win.ReturnResult)
                {
                    return;
                }
                NegativeWordModel data = win.ReturnData;

                if (mMGroup != null)
                {
                    // In Replace mode the new lists are serialized the same way as the stored
                    // Negative and ExactNegative JSON, so an unchanged replacement compares equal
                    // and is skipped.
                    if (data.EditType == NegativeWordEditType.Replace)
                    {
                        string mNegative = JsonHelper.SerializeObject(data.ReplaceNegative);
                        string mExactNegative = JsonHelper.SerializeObject(data.ReplaceExactNegative);

                        if (mMGroup.Negative != mNegative || mMGroup.ExactNegative != mExactNegative)
                        {
                            EditCommand.Group_Edit(mDBKey, mSelectedUuids, "NegativeWordsJSON", data);
                        }
                    }
                    else
                    {
                        // In add/delete mode a single group is sent only if at least one of the
                        // four add or delete lists has entries.
                        if (data.CommonExactNegativeAdd.Count != 0 || data.CommonExactNegativeDelete.Count != 0 ||
                            data.CommonNegativeAdd.Count != 0 || data.CommonNegativeDelete.Count != 0)
                        {
                            EditCommand.Group_Edit(mDBKey, mSelectedUuids, "NegativeWordsJSON", data);
                        }
                    }
                }
                else
                {
                    // In multi-select mode the dialog result is always sent.
                    EditCommand.Group_Edit(mDBKey, mSelectedUuids, "NegativeWordsJSON", data);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Opens the ratio dialog, seeded with the single group's exact, phrase and broad ratios,
        /// or with zeros in multi-select mode.
        /// </summary>
        private void Button_Ratio_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!EditCheck())
                {
                    return;
                }
                PriceRatioEdit priceRatioEdit;
                if (mMGroup != null)
                {
                    priceRatioEdit = new PriceRatioEdit(mMGroup.ExactRatio, mMGroup.PhraseRatio, mMGroup.BroadRatio);
                }
                else
                {
                    priceRatioEdit = new PriceRatioEdit(0, 0, 0);
                }

                priceRatioEdit.Owner = System.Windows.Application.Current.MainWindow;
                priceRatioEdit.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                priceRatioEdit.ShowDialog();
                if (!priceRatioEdit.ReturnResult)
                {
                    return;
                }
                PriceRatioEditModel data = priceRatioEdit.ReturnData;

                if (mMGroup != null)
                {
                    if (mMGroup.ExactRatio != data.ExactRatio || mMGroup.BroadRatio != data.BroadRatio || mMGroup.PhraseRatio != data.PhraseRatio)
                    {
                        // A single group is only sent when one of the three ratios changed.
                        EditCommand.Group_Edit(mDBKey, mSelectedUuids, "Ratio", data);
                    }
                }
                else
                {
                    EditCommand.Group_Edit(mDBKey, mSelectedUuids, "Ratio", data);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 后台
        /// <summary>
        /// Handles a committed value from the Name or Price text box; a is the column, b the new
        /// text, and any column other than "Name" or "Price" is ignored.
        /// </summary>
        private void TextBox_ValueChanged(object a, string b)
        {
            try
            {
                if (!EditCheck())
                {
                    return;
                }

                string mValue = b;
                string mColumn = "";
                if (a != null)
                {
                    mColumn = a.ToString();
                }

                // In single mode the cached group is compared and updated; in multi-select mode
                // mMultiGroup is, so repeated identical input sends no second edit.
                if (mMGroup != null)
                {
                    switch (mColumn)
                    {
                        case "Name":
                            // The cached group's Name is updated before sending, so the next
                            // identical value is treated as unchanged.
                            if (((JW_Group)mMGroup).Name != mValue)
                            {
                                ((JW_Group)mMGroup).Name = mValue;
                                EditCommand.Group_Edit(mDBKey, mSelectedUuids, mColumn, mValue);
                            }
                            break;
                        case "Price":
                            double mPrice = 0;
                            // An empty price is stored and compared as 0.
                            if (string.IsNullOrEmpty(mValue))
                            {
                                mPrice = 0;
                            }
                            else
                            {
                                // The text is parsed, formatted to one decimal and parsed again,
                                // so the compared and sent value has one decimal; for example
                                // "3.46" becomes 3.46, then "3.5", then 3.5.
                                mPrice = MyConvert.ToDouble(MyConvert.ToDouble(mValue).ToString("F1"));
                            }
                            if (((JW_Group)mMGroup).Price != mPrice)
                            {
                                ((JW_Group)mMGroup).Price = mPrice;
                                EditCommand.Group_Edit(mDBKey, mSelectedUuids, mColumn, mPrice);
                            }
                            break;
                    }
                }
                else
                {
                    // Multi-select branch: mMultiGroup starts as a new MGroup per selection, so
                    // the first value typed is compared with its defaults.
                    switch (mColumn)
                    {
                        case "Name":
                            if (((JW_Group)mMultiGroup).Name != mValue)
                            {
                                ((JW_Group)mMultiGroup).Name = mValue;
                                EditCommand.Group_Edit(mDBKey, mSelectedUuids, mColumn, mValue);
                            }
                            break;
                        case "Price":
                            double mPrice = 0;
                            if (string.IsNullOrEmpty(mValue))
                            {
                                mPrice = 0;
                            }
                            else
                            {
                                mPrice = MyConvert.ToDouble(MyConvert.ToDouble(mValue).ToString("F1"));
                            }
                            if (((JW_Group)mMultiGroup).Price != mPrice)
                            {
                                ((JW_Group)mMultiGroup).Price = mPrice;
                                EditCommand.Group_Edit(mDBKey, mSelectedUuids, mColumn, mPrice);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TextBox_ValueChanged", ex);
            }
        }

        /// <summary>
        /// Handed to both text boxes so they can read the current key on demand; returns null after
        /// ToClear.
        /// </summary>
        private DBKey GetDBKey()
        {
            return mDBKey;
        }

        /// <summary>
        /// Entry point for loading; a null key queues a task whose parameter is null, which
        /// DoLoadData turns into a clear and disable.
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // Cleared first so edits are refused from now until LoadMultiData completes.
                mLoadCorrect = false;
                mDBKey = aKey;
                if (aKey == null)
                {
                    LIFOTaskState mLifoTask = new LIFOTaskState(null);
                    mTimerTask.AddTask(mLifoTask);
                }
                else
                {
                    LIFOTaskState mLifoTask = new LIFOTaskState(new object[] { mDBKey });
                    mTimerTask.AddTask(mLifoTask);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void DoLoadData(LIFOTaskState aLifoTaskState)
        {
            try
            {
                // A non-null parameter array carries the key at index 0; otherwise the task is the
                // clear request queued for a null key.
                if (aLifoTaskState != null && (object[])aLifoTaskState.TaskParam != null)
                {
                    // TaskCancel is checked before and after reading the key, so a task cancelled
                    // in between does no loading.
                    if (aLifoTaskState.TaskCancel)
                    {
                        return;
                    }
                    // The key comes from the task, not from mDBKey, so each task loads the key
                    // that was current when it was queued.
                    DBKey mTaskKey = ((object[])aLifoTaskState.TaskParam)[0] as DBKey;
                    if (aLifoTaskState.TaskCancel)
                    {
                        return;
                    }
                    // Loading and clearing both rewrite the shared fields, so they run under the
                    // same lock.
                    lock(lockObject)
                    {
                        LoadMultiData(mTaskKey);
                    }
                }
                else
                {
                    if (aLifoTaskState.TaskCancel)
                    {
                        return;
                    }
                    lock(lockObject)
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
        /// Reads the current selection and sets the panel to empty, multi-select or single mode;
        /// the key is used only to fetch a single group.
        /// </summary>
        private void LoadMultiData(DBKey aDBKey)
        {
            try
            {
                // Reset first so a missing GetSelectedUuid delegate gives an empty selection.
                mSelectedUuids = new List<long>();
                if (GetSelectedUuid != null)
                {
                    mSelectedUuids = GetSelectedUuid();
                }
                // No selection clears the fields and disables the panel; mLoadCorrect stays false.
                if (mSelectedUuids == null || mSelectedUuids.Count == 0)
                {
                    ToClear();
                    EnableControl(false);
                    return;
                }
                // Several ids: the controls are reset to placeholders only when the fingerprint
                // differs from mTempSelect, so reloading the same selection keeps what the user
                // typed.
                if (mSelectedUuids.Count > 1)
                {
                    //单组多选刷新
                    EnableControl(true);
                    string sMultSelect = GetSelectedUuidString(mSelectedUuids);

                    if (sMultSelect != mTempSelect)
                    {
                        mTempSelect = sMultSelect;
                        mMultiGroup = new MGroup();
                        SetControlMulti();
                    }
                    // No error list is shown for a multi-selection.
                    KeepRightPanelSource(null);
                    // Null mMGroup switches every handler to its multi-select branch.
                    mMGroup = null;
                    mLoadCorrect = true;
                }
                else if (mSelectedUuids.Count == 1)
                {
                    EnableControl(true);
                    // One id: the group is fetched with BGroup.GetByIndex; if none is returned,
                    // mMGroup and the controls keep their previous contents.
                    MGroup mGroup = BGroup.GetByIndex(aDBKey, mSelectedUuids[0]);
                    if (mGroup != null)
                    {
                        KeepRightPanelSource(mGroup);
                        // The previous group is passed as the source before mMGroup is replaced,
                        // so only fields whose values differ are rewritten; after multi-select
                        // mode mMGroup is null and all fields are written.
                        SetControlMulti(mMGroup, mGroup);
                        mMGroup = mGroup;
                    }
                    // Leaving multi-select mode forgets the fingerprint, so coming back to the
                    // same selection resets the placeholders.
                    mTempSelect = "";
                    mMultiGroup = null;
                    mLoadCorrect = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds the selection fingerprint from the count and up to three ids: first, middle and
        /// last. For ids 10,20,30,40,50 the middle index is 5/2 = 2, giving "5条记录10,30,50".
        /// </summary>
        private string GetSelectedUuidString(List<long> aSelectedUuid)
        {
            string uuids = "";
            try
            {
                switch (aSelectedUuid.Count)
                {
                    case 1:
                        uuids = aSelectedUuid.Count + "条记录" + aSelectedUuid[0];
                        break;
                    case 2:
                        uuids = aSelectedUuid.Count + "条记录" + aSelectedUuid[0] + "," + aSelectedUuid[1];
                        break;
                    // Only reached with more than one id from LoadMultiData; selections that share
                    // count, first, middle and last ids give the same string.
                    default:
                        int hanlfCount = aSelectedUuid.Count / 2;
                        uuids = aSelectedUuid.Count + "条记录" + aSelectedUuid[0] + "," + aSelectedUuid[hanlfCount]
                            + "," + aSelectedUuid[aSelectedUuid.Count - 1];
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return uuids;
        }

        /// <summary>
        /// Gate for every edit handler: true only with the panel enabled, a finished load, a
        /// non-empty selection and a key.
        /// </summary>
        public bool EditCheck()
        {
            try
            {
                if (mRightPanelEnabled && mLoadCorrect && mSelectedUuids != null && mSelectedUuids.Count > 0 && mDBKey != null)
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
        /// Resets all loaded state and the control contents; with mDBKey null, EditCheck fails
        /// until the next ToLoadData.
        /// </summary>
        public void ToClear()
        {
            mDBKey = null;
            // mSelectedUuids is replaced by a new empty list, so the list returned by
            // GetSelectedUuid is left as it is.
            mSelectedUuids = new List<long>();
            mMGroup = null;
            mTempSelect = "";
            mMultiGroup = null;
            KeepRightPanelSource(null);
            ClearControlData();
        }
        #endregion

        #region 功能实现
        /// <summary>
        /// Enables or disables the whole GroupEdit control through InvokeHelper.Invoke.
        /// </summary>
        public void EnableControl(bool value)
        {
            try
            {
                InvokeHelper.Invoke(mGroupEdit, () =>
                {
                    mGroupEdit.IsEnabled = value;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// Fills the error list from the group's conflict and repeat codes, in that order; a null
        /// group gives an empty list.
        /// </summary>
        private void KeepRightPanelSource(MGroup a)
        {
            try
            {
                if (a == null)
                {
                    InvokeHelper.Invoke(mGroupEdit, () =>
                    {
                        mGroupEdit.Record_Error.ErrorSource = new List<string>();
                    });
                    return;
                }
                var errors = new List<string>();
                //本地失败状态
                if (a.ConflictsStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(a.ConflictsStatus).Message);
                }
                if (a.RepeatStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(a.RepeatStatus).Message);
                }

                var localStatusJson = a.LocalStatus;
                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                var localstatus = new List<LocalStatusModel>();
                if (localstatus != null && localstatus.Count > 0)
                {
                    foreach (var item in localstatus)
                    {
                        errors.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                    }
                }

                InvokeHelper.Invoke(mGroupEdit, () =>
                {
                    mGroupEdit.Record_Error.ErrorSource = errors;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Empties the controls for the no-selection state; unlike SetControlMulti(), defaults and
        /// status become empty instead of the placeholder.
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                InvokeHelper.Invoke(mGroupEdit, () =>
                {
                    mGroupEdit.TextBox_Name.Text = "";
                    mGroupEdit.TextBox_Price.Text = "";
                    mGroupEdit.TextBox_Name.DefaultText = "";
                    mGroupEdit.TextBox_Price.DefaultText = "";
                    mGroupEdit.Button_NegativeWord.Content = STR_HEIHUA;
                    mGroupEdit.Button_Ratio.Content = STR_HEIHUA;
                    mGroupEdit.Label_Status.Content = "";
                    // Setting SelectedItem to null raises SelectionChanged, but the handlers skip
                    // a null item.
                    mGroupEdit.ComboBox_Pause.SelectedItem = null;
                    mGroupEdit.ComboBox_AdPlatformOS.SelectedItem = null;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Shows the placeholder in every field for a multi-selection, while the Text values are
        /// empty so no single group's value appears.
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                InvokeHelper.Invoke(mGroupEdit, () =>
                {
                    mGroupEdit.TextBox_Name.Text = "";
                    mGroupEdit.TextBox_Price.Text = "";
                    mGroupEdit.TextBox_Name.DefaultText = STR_HEIHUA;
                    mGroupEdit.TextBox_Price.DefaultText = STR_HEIHUA;
                    mGroupEdit.Button_NegativeWord.Content = STR_HEIHUA;
                    mGroupEdit.Button_Ratio.Content = STR_HEIHUA;
                    mGroupEdit.Label_Status.Content = STR_HEIHUA;
                    mGroupEdit.ComboBox_Pause.SelectedItem = null;
                    mGroupEdit.ComboBox_AdPlatformOS.SelectedItem = null;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Writes aTarget into the controls. Name, Price, online status, pause and platform are
        /// written only when aSource is null or holds a different value, while the negative-word
        /// and ratio buttons are always refreshed.
        /// </summary>
        private void SetControlMulti(MGroup aSource, MGroup aTarget)
        {
            try
            {
                InvokeHelper.Invoke(mGroupEdit, () =>
                {
                    try
                    {
                        // Clears the placeholder defaults left by multi-select mode.
                        mGroupEdit.TextBox_Name.DefaultText = "";
                        mGroupEdit.TextBox_Price.DefaultText = "";
                        if (aSource == null || ((JW_Group)aSource).Name != ((JW_Group)aTarget).Name)
                        {
                            mGroupEdit.TextBox_Name.Text = ((JW_Group)aTarget).Name;
                        }
                        if (aSource == null || ((JW_Group)aSource).Price != ((JW_Group)aTarget).Price)
                        {
                            // Price is shown with one decimal, matching the rounding in
                            // TextBox_ValueChanged.
                            mGroupEdit.TextBox_Price.Text = ((JW_Group)aTarget).Price.ToString("F1");
                        }

                        //否定关键词
                        List<string> negative = JsonHelper.Deserialize<List<string>>(((JW_Group)aTarget).Negative);
                        List<string> exactnegative = JsonHelper.Deserialize<List<string>>(((JW_Group)aTarget).ExactNegative);
                        // Null or empty lists both count as none; for example two broad and one
                        // exact word give "(广义[2],精确[1])".
                        if ((negative == null || negative.Count == 0) && (exactnegative == null || exactnegative.Count == 0))
                        {
                            mGroupEdit.Button_NegativeWord.Content = STR_HEIHUA;
                        }
                        else
                        {
                            int negativecount = negative == null ? 0 : negative.Count;
                            int exactnegativecount = exactnegative == null ? 0 : exactnegative.Count;
                            string countstr = string.Format("(广义[{0}],精确[{1}])", negativecount, exactnegativecount);
                            mGroupEdit.Button_NegativeWord.Content = countstr;
                        }

                        //溢价
                        if (((JW_Group)aTarget).BroadRatio == 0
                            && ((JW_Group)aTarget).ExactRatio == 0
                            && ((JW_Group)aTarget).PhraseRatio == 0)
                        {
                            mGroupEdit.Button_Ratio.Content = STR_HEIHUA;
                        }
                        else
                        {
                            string mRatiostr = string.Format("(精确[{0}],短语[{1}],广义[{2}])",
                                ((JW_Group)aTarget).ExactRatio, ((JW_Group)aTarget).PhraseRatio, ((JW_Group)aTarget).BroadRatio);
                            mGroupEdit.Button_Ratio.Content = mRatiostr;
                        }

                        //在线状态
                        if (aSource == null || ((JW_Group)aSource).OnlineStatus != ((JW_Group)aTarget).OnlineStatus)
                        {
                            mGroupEdit.Label_Status.Content = ((JW_Group)aTarget).OnlineStatus.GetAttachBinderData();
                        }

                        //暂停状态
                        if (aSource == null || ((JW_Group)aSource).Pause != ((JW_Group)aTarget).Pause)
                        {
                            // The item is matched by comparing int values; if none matches, the
                            // previous selection stays.
                            foreach (CommonControlItem item in mGroupEdit.ComboBox_Pause.ItemsSource)
                            {
                                if ((int)item.Value == (int)((JW_Group)aTarget).Pause)
                                {
                                    // Setting SelectedItem raises SelectionChanged, but EditCheck
                                    // fails while mLoadCorrect is still false, so no edit is sent
                                    // from here.
                                    mGroupEdit.ComboBox_Pause.SelectedItem = item;
                                    break;
                                }
                            }
                        }

                        //推广平台/操作系统
                        if (aSource == null || ((JW_Group)aSource).AdPlatformOS != ((JW_Group)aTarget).AdPlatformOS)
                        {
                            foreach (CommonControlItem item in mGroupEdit.ComboBox_AdPlatformOS.ItemsSource)
                            {
                                if ((int)item.Value == (int)((JW_Group)aTarget).AdPlatformOS)
                                {
                                    mGroupEdit.ComboBox_AdPlatformOS.SelectedItem = item;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error("SetCtr", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// Walks up from fe's parent to the first focusable FrameworkElement and makes it the
        /// focused element in fe's focus scope; if none is found, null is passed, which clears the
        /// scope's focused element.
        /// </summary>
        private void frameworkElement_LoosenFocus(FrameworkElement fe)
        {
            if (mGroupEdit != null)
            {
                InvokeHelper.Invoke(mGroupEdit, () =>
                {
                    var element = (FrameworkElement)fe.Parent;
                    while (element != null && element != null && !element.Focusable)
                    {
                        element = (FrameworkElement)element.Parent;
                    }
                    System.Windows.Input.FocusManager.SetFocusedElement(System.Windows.Input.FocusManager.GetFocusScope(fe), element);
                });
            }
        }
    }
}

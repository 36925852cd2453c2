/*
 * Keeps an edit panel for MSeniorImgLink records in step with the current selection, and turns
 * user edits into EditCommand.SeniorImgLink_Edit calls. ToLoadData queues a task on a
 * LIFOTaskTimer. Its callback, EditViewTitleText_Update, runs under UpdateLock and either clears
 * and disables the panel or runs CoreUpdateTitleAndFile, which reads the selection through
 * GetSelectedUuid and picks empty, single or multi mode. In single mode m_Model holds the loaded
 * record; in multi mode m_Model is null and m_Model_Last holds the values already sent. Control
 * change events pass through EditCheck, which succeeds only after a load has set CanNotify, so the
 * panel's own writes while loading send no edits.
 */
using Editor.Application.Command;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.CommEnum;
using Editor.Domain.Error;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Editor.Application.Operate.EditPanel
{
    public partial class SeniorImgLinkEditHelper
    {
        /// <summary>
        /// The panel this helper drives; after Init, every write to it is made through
        /// InvokeHelper.Invoke against it.
        /// </summary>
        private SeniorImgLinkEdit BindingPanel;
        /// <summary>
        /// Supplied by the owner; CoreUpdateTitleAndFile calls it on each load to get the ids of
        /// the selected records. If it is unset, the selection counts as empty and the panel is
        /// cleared and disabled.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Placeholder shown in every text field and in the status label when more than one record
        /// is selected.
        /// </summary>
        readonly string DeleaultText;

        /// <summary>
        /// The record shown in single mode; it is the baseline for SetControl's diff and for
        /// skipping unchanged edits. Null means multi mode or nothing loaded.
        /// </summary>
        MSeniorImgLink m_Model = null;
        /// <summary>
        /// Signature of the last multi selection from GetSelectedTitleString; a repeat load with
        /// the same signature does not reset the panel.
        /// </summary>
        String m_SelectedTitleString = "";
        /// <summary>
        /// In multi mode, the values already sent for the current selection, so sending the same
        /// value again is skipped; null outside multi mode.
        /// </summary>
        MSeniorImgLink m_Model_Last;

        /// <summary>
        /// Set false by ToLoadData and true only at the end of a single or multi load, so change
        /// events raised while the panel is being filled are rejected by EditCheck.
        /// </summary>
        bool CanNotify = false;
        /// <summary>
        /// True once Init has finished wiring; if Init throws, it stays false and EditCheck rejects
        /// every edit.
        /// </summary>
        bool IsLoaded = false;
        /// <summary>
        /// Key of the data being edited; it is passed with every edit and handed to the controls
        /// through GetDBKey.
        /// </summary>
        DBKey DBKey = null;

        LIFOTaskTimer UITaskTimer;

        List<long> SelectedUuid;

        /// <summary>
        /// Lock shared by the clear branch and the update branch of EditViewTitleText_Update, so
        /// two task callbacks do not interleave their steps.
        /// </summary>
        object UpdateLock;
        public SeniorImgLinkEditHelper(SeniorImgLinkEdit aControl)
        {
            DeleaultText = "<multiple values>";

            m_SelectedTitleString = "";
            SelectedUuid = new List<long>();
            UpdateLock = MyTools.NewGuid();
            this.BindingPanel = aControl;
            Init();
        }

        void Init()
        {
            try
            {
                // Every queued load task ends up in EditViewTitleText_Update.
                UITaskTimer = new LIFOTaskTimer(EditViewTitleText_Update);

                // Each field gets the same key getter and the same change handler. The handler
                // tells the fields apart by the sender's ToString(), which must match an
                // MSeniorImgLink property name for an edit to be sent.
                BindingPanel.TextBox_Title.GetDBKey = GetDBKey;
                BindingPanel.TextBox_Title.ValueChanged = TextBoxControl_PropertyChanged;
                
                BindingPanel.TextBox_DescText.GetDBKey = GetDBKey;
                BindingPanel.TextBox_DescText.ValueChanged = TextBoxControl_PropertyChanged;
                
                BindingPanel.TextBox_TargetUrl.GetDBKey = GetDBKey;
                BindingPanel.TextBox_TargetUrl.ValueChanged = TextBoxControl_PropertyChanged;
                BindingPanel.TextBox_ShowUrl.GetDBKey = GetDBKey;
                BindingPanel.TextBox_ShowUrl.ValueChanged = TextBoxControl_PropertyChanged;
                BindingPanel.ImageItem_PicImg.GetDBKey = GetDBKey;
                BindingPanel.ImageItem_PicImg.ValueChanged = TextBoxControl_PropertyChanged;

                BindingPanel.TextBox_SubpathText1.GetDBKey = GetDBKey;
                BindingPanel.TextBox_SubpathText1.ValueChanged = TextBoxControl_PropertyChanged;
                BindingPanel.TextBox_SubpathUrl1.GetDBKey = GetDBKey;
                BindingPanel.TextBox_SubpathUrl1.ValueChanged = TextBoxControl_PropertyChanged;

                BindingPanel.TextBox_SubpathText2.GetDBKey = GetDBKey;
                BindingPanel.TextBox_SubpathText2.ValueChanged = TextBoxControl_PropertyChanged;
                BindingPanel.TextBox_SubpathUrl2.GetDBKey = GetDBKey;
                BindingPanel.TextBox_SubpathUrl2.ValueChanged = TextBoxControl_PropertyChanged;




                // A click on the panel moves focus to the panel's nearest focusable ancestor; see
                // MoveFocus.
                BindingPanel.MouseLeftButtonDown += BindingPanel_MouseLeftButtonDown;

                //注意顺序
                BindingPanel.ComboBox_Pause.SelectedValuePath = "Value";
                BindingPanel.ComboBox_Pause.DisplayMemberPath = "Text";
                BindingPanel.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                BindingPanel.ComboBox_Pause.SelectedItem = null;
                // The handler is attached last, so setting ItemsSource and clearing SelectedItem
                // above cannot send an edit.
                BindingPanel.ComboBox_Pause.SelectionChanged += ComboBox_Pause_SelectionChanged;
                
                BindingPanel.Label_Status.Content = "";

                // Set only after all wiring succeeded, because EditCheck requires it.
                IsLoaded = true;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        void BindingPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.MoveFocus(this.BindingPanel);
            }
            catch (Exception e2)
            {
                LogHelper.Log.Print.Error(e2);
            }
        }

        /// <summary>
        /// Sends a Pause edit for the whole current selection.
        /// </summary>
        void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Blocks changes made while loading or clearing, and before a key and a selection
                // exist.
                if (EditCheck()==false)
                {
                    return;
                }

                // ClearControlData, SetControlMulti and Init all assign null here, so emptying the
                // box never sends an edit.
                if (BindingPanel.ComboBox_Pause.SelectedItem !=null)
                {
                    EPause ePause = (EPause)(BindingPanel.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
                    // In single mode the edit is skipped when the chosen value equals the loaded
                    // record's Pause; in multi mode it is always sent.
                    if (this.m_Model != null)
                    {
                        if(this.m_Model.Pause!=ePause)
                        {
                            EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, "Pause", ePause);
                        }
                    }
                    else
                    {
                        EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, nameof(MSeniorImgLink.Pause), ePause);
                    }
                }
            }
            catch (Exception e2)
            {
                LogHelper.Log.Print.Error(e2);
            }
        }

        #region 加载显示数据

        /// <summary>
        /// 线程调用
        /// </summary>
        /// <param name="aKey"></param>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // Edits stop at once and the key is stored now; the panel itself is updated later,
                // when the timer runs the queued state.
                CanNotify = false;
                this.DBKey = aKey;

                // Both branches queue a state. The callback clears the panel when the state
                // carries no TaskParam and reloads it otherwise.
                if (aKey == null)
                {
                    LIFOTaskState taskState = new LIFOTaskState(null);//强制刷新
                    UITaskTimer.AddTask(taskState);
                }
                else
                {
                    LIFOTaskState taskState = new LIFOTaskState(DBKey);
                    UITaskTimer.AddTask(taskState);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Runs each queued load. TaskCancel is checked before and after reading the key, so a task
        /// cancelled in the meantime returns without touching the panel.
        /// </summary>
        void EditViewTitleText_Update(LIFOTaskState state)
        {
            try
            {
                if (state != null && state.TaskParam != null)
                {
                    if (state.TaskCancel)
                    {
                        return;
                    }
                    // The key is read from the first slot of TaskParam as an object array; a value
                    // that is not a DBKey becomes null.
                    DBKey tKey = ((object[])state.TaskParam)[0] as DBKey;
                    if (state.TaskCancel)
                    {
                        return;
                    }

                    // Serialized with the clear branch below through UpdateLock.
                    lock (this.UpdateLock)
                    {
                        CoreUpdateTitleAndFile(tKey);
                    }
                }
                else
                {
                    if (state.TaskCancel)
                    {
                        return;
                    }

                    lock (this.UpdateLock)
                    {
                        // Clear first, then disable, the same order as the empty-selection path in
                        // CoreUpdateTitleAndFile.
                        ToClear();
                        EnableControl(false);
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Picks the panel mode from the selection count. For single and multi mode it sets
        /// CanNotify true at the end, so edits are accepted again.
        /// </summary>
        void CoreUpdateTitleAndFile(DBKey aKey)
        {
            try
            {
                // Starts empty, so an unset GetSelectedUuid is treated as no selection.
                this.SelectedUuid = new List<long>(); ;
                if (this.GetSelectedUuid != null)
                {
                    this.SelectedUuid = this.GetSelectedUuid();
                }

                // A null or empty selection clears state and controls and then disables the panel;
                // CanNotify stays false.
                if (this.SelectedUuid == null || this.SelectedUuid.Count == 0)
                {
                    ToClear();
                    EnableControl(false);
                    return;
                }
                else if (this.SelectedUuid.Count > 1)
                {
                    EnableControl(true);

                    //显示控制面板错误提示
                    DisplayOnlineStatusErrorMessage(null);

                    // The signature uses the count and at most three ids. Two selections with the
                    // same count and the same first, middle and last ids therefore count as the
                    // same, and they keep the current panel and m_Model_Last.
                    string tText = this.GetSelectedTitleString(this.SelectedUuid);
                    if (tText != m_SelectedTitleString)
                    {
                        m_SelectedTitleString = tText;
                        // A fresh model resets what counts as already sent, so the first value
                        // typed for the new selection is compared against the new model's
                        // defaults.
                        this.m_Model_Last = new MSeniorImgLink();
                        SetControlMulti();
                    }

                    // A null m_Model routes TextBoxControl_PropertyChanged to its multi branch.
                    this.m_Model = null;
                    CanNotify = true;
                }
                else if (this.SelectedUuid.Count == 1)
                {
                    EnableControl(true);

                    MSeniorImgLink tModel = BSeniorImgLink.GetByIndex(aKey, this.SelectedUuid[0]);
                    // If no record comes back, the controls and m_Model keep what they had.
                    if (tModel!=null)
                    {
                        DisplayOnlineStatusErrorMessage(tModel);

                        //控制面板显示
                        this.SetControl(this.m_Model, tModel);
                        // SetControl diffs against m_Model before it is replaced here, so only
                        // fields that differ from the last shown record are rewritten. After
                        // ToClear, m_Model is null and every field is written.
                        m_Model = tModel;
                    }

                    // Clearing the multi signature makes a later multi selection always repaint.
                    m_SelectedTitleString = "";
                    m_Model_Last = null;
                    CanNotify = true;
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }

        /// <summary>
        /// Builds a signature from the count and the first, middle and last ids. For [10, 20, 30,
        /// 40] the middle index is 4 / 2 = 2, which gives "4 Item selected - 10,30,40".
        /// </summary>
        string GetSelectedTitleString(List<long> aSelectedUuid)
        {
            string tOut = "";
            try
            {
                int tCount = aSelectedUuid.Count;
                switch (tCount)
                {
                    case 1:
                        tOut = tCount + " Item selected - " + aSelectedUuid[0];
                        break;
                    case 2:
                        tOut = tCount + " Item selected - " + aSelectedUuid[0] + "," + aSelectedUuid[1];
                        break;
                    // A count of zero also lands here. The index read throws, the catch logs it,
                    // and an empty string is returned.
                    default:
                        int tIndex = tCount / 2;
                        tOut = tCount + " Item selected - " + aSelectedUuid[0] + "," + aSelectedUuid[tIndex] + "," + aSelectedUuid[tCount - 1];
                        break;
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
            return tOut;
        }
        #endregion

        #region 通知模型及保存状态栏
        /// <summary>
        /// Handles a value change from any wired field. In single mode it compares with and updates
        /// m_Model; in multi mode it does the same with m_Model_Last. A value is stored locally and
        /// sent for the whole selection only when it differs, so a field reporting the same value
        /// twice sends one edit.
        /// </summary>
        private void TextBoxControl_PropertyChanged(object sender, string value)
        {
            try
            {
                if (EditCheck()==false)
                {
                    return;
                }                

                string PropertyValue = value;
                string PropertyName = "";
                // A null sender gives an empty name, which matches no case, so nothing is sent.
                if (sender != null)
                {
                    PropertyName = sender.ToString();
                }

                if (this.m_Model != null)
                {
                    switch (PropertyName)
                    {
                        case nameof(MSeniorImgLink.Title):
                            if (this.m_Model.Title != PropertyValue)
                            {
                                this.m_Model.Title = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.DescText):
                            if (this.m_Model.DescText != PropertyValue)
                            {
                                this.m_Model.DescText = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.TargetUrl):
                            if (this.m_Model.TargetUrl != PropertyValue)
                            {
                                this.m_Model.TargetUrl = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.ShowUrl):
                            if (this.m_Model.ShowUrl != PropertyValue)
                            {
                                this.m_Model.ShowUrl = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.PicImg):
                            if (this.m_Model.PicImg != PropertyValue)
                            {
                                this.m_Model.PicImg = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.SubpathText1):
                            if (this.m_Model.SubpathText1 != PropertyValue)
                            {
                                this.m_Model.SubpathText1 = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.SubpathUrl1):
                            if (this.m_Model.SubpathUrl1 != PropertyValue)
                            {
                                this.m_Model.SubpathUrl1 = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.SubpathText2):
                            if (this.m_Model.SubpathText2 != PropertyValue)
                            {
                                this.m_Model.SubpathText2 = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.SubpathUrl2):
                            if (this.m_Model.SubpathUrl2 != PropertyValue)
                            {
                                this.m_Model.SubpathUrl2 = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                    }
                }
                else
                {
                    // In multi mode, m_Model_Last was set to a fresh model when this selection was
                    // first shown.
                    switch (PropertyName)
                    {
                        case nameof(MSeniorImgLink.Title):
                            if (this.m_Model_Last.Title != PropertyValue)
                            {
                                this.m_Model_Last.Title = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.DescText):
                            if (this.m_Model_Last.DescText != PropertyValue)
                            {
                                this.m_Model_Last.DescText = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.TargetUrl):
                            if (this.m_Model_Last.TargetUrl != PropertyValue)
                            {
                                this.m_Model_Last.TargetUrl = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.ShowUrl):
                            if (this.m_Model_Last.ShowUrl != PropertyValue)
                            {
                                this.m_Model_Last.ShowUrl = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.PicImg):
                            if (this.m_Model_Last.PicImg != PropertyValue)
                            {
                                this.m_Model_Last.PicImg = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.SubpathText1):
                            if (this.m_Model_Last.SubpathText1 != PropertyValue)
                            {
                                this.m_Model_Last.SubpathText1 = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.SubpathUrl1):
                            if (this.m_Model_Last.SubpathUrl1 != PropertyValue)
                            {
                                this.m_Model_Last.SubpathUrl1 = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.SubpathText2):
                            if (this.m_Model_Last.SubpathText2 != PropertyValue)
                            {
                                this.m_Model_Last.SubpathText2 = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                        case nameof(MSeniorImgLink.SubpathUrl2):
                            if (this.m_Model_Last.SubpathUrl2 != PropertyValue)
                            {
                                this.m_Model_Last.SubpathUrl2 = PropertyValue;
                                EditCommand.SeniorImgLink_Edit(this.DBKey, this.SelectedUuid, PropertyName, PropertyValue);
                            }
                            break;
                    }
                }
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error("I don't know. The Code need to modify.", e1);
            }
        }

        /// <summary>
        /// Given to every field in Init, so each field reads the current key when it needs it.
        /// </summary>
        DBKey GetDBKey()
        {
            return this.DBKey;
        }
        #endregion    
       
        #region 公共方法

        /// <summary>
        /// True only when Init finished, a load completed, a key is set and at least one record is
        /// selected. Both edit handlers return when it is false.
        /// </summary>
        public bool EditCheck()
        {
            try
            {
                if (CanNotify && IsLoaded && SelectedUuid != null && SelectedUuid.Count > 0 && this.DBKey != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
                return false;
            }
        }

        /// <summary>
        /// Resets the key, the selection and both models first, then the error list and the
        /// controls. Because DBKey becomes null first, EditCheck fails for any change event raised
        /// while the controls are emptied. CanNotify and the enabled state are left to the caller.
        /// </summary>
        public void ToClear()
        {
            this.DBKey = null;
            this.SelectedUuid = new List<long>();

            m_Model = null;
            m_SelectedTitleString = "";
            m_Model_Last = null;

            DisplayOnlineStatusErrorMessage(null);
            ClearControlData();
        }

        /// <summary>
        /// 设置控件是否可编辑
        /// </summary>
        /// <param name="value"></param>
        public void EnableControl(bool value)
        {
            try
            {
                // Enabling is applied through InvokeHelper against the panel, like the other
                // control writes.
                InvokeHelper.Invoke(this.BindingPanel, ()=>
                {
                    BindingPanel.IsEnabled = value;
                });
            }
            catch (Exception e1)
            {
                LogHelper.Log.Print.Error(e1);
            }
        }
       
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Application.CustomControls.CustomTreeView;
using Editor.Application.MainWindow;
using Editor.Application.Selector;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Config;
using Editor.Domain.SQL.Model;
using Editor.Domain.Setting;
using Privonex.MainSDK;
using Privonex.MainSDK.Models;

namespace Editor.Application.Manager
{
    /// <summary>
    /// The editor's entry point for every view: it keeps the current account and hands each call
    /// to the EditorWindowHelper of the one EditorWindow.
    /// </summary>
    public static class MainManager
    {
        private static EditorWindowHelper mHelper;

        /// <summary>
        /// The editor window; its dispatcher runs the UI work of background tasks.
        /// </summary>
        public static EditorWindow Main { get; private set; }

        /// <summary>
        /// The account shown, null until one is selected.
        /// </summary>
        public static ResGetAccList CurrentUser { get; private set; }

        /// <summary>
        /// The key of the account shown, null until one is selected.
        /// </summary>
        public static DBKey CurrentDBKey { get; private set; }

        #region  * The start

        /// <summary>
        /// Loads the settings the controls are built on (the hotkeys of aUserIndex, the saved upload
        /// sizes and validate switch; none saved keeps the defaults) and starts with no filter in force.
        /// </summary>
        public static void ToLoadConfig(string aUserIndex)
        {
            HotkeyManager.LoadConfig(aUserIndex);
            UploadSetting lUpload = EditorSettingManager.LoadUploadSetting();
            if (lUpload != null) OnlineConfig.Upload = lUpload;
            EditorConfigSetting lConfig = EditorSettingManager.LoadEditorConfigSetting();
            if (lConfig != null) EditorConfig.IgnoreRepeatCheck = EditorConfig.IgnoreValidate = lConfig.IgnoreValidate;
            FilterManager.MainFilter = new EditorFilter();
            FilterManager.ReportFilter = new Domain.Common.Report.GridReportFilter();
            FilterManager.SelecedMadSearch = new System.Collections.Concurrent.ConcurrentDictionary<EDataType, MAdSearch>();
        }

        public static void ToInitControl(EditorWindow aControl)
        {
            Main = aControl;
            mHelper = new EditorWindowHelper(aControl);
            // What an upload changed reaches the tree of the account shown: removed nodes go, edit states refresh.
            TreeNodeFactory.Removed += (aKey, aUuids) =>
            {
                if (aKey.Equals(CurrentDBKey)) InvokeHelper.Invoke(Main, () => aUuids.ForEach(mHelper.ToRemoveNode));
            };
            TreeEditStatusFactory.Edited += (aKey, aEdited) =>
            {
                if (aKey.Equals(CurrentDBKey)) InvokeHelper.Invoke(Main, mHelper.ToTreeRefresh);
            };
        }

        /// <summary>
        /// Runs the expiry and 7-days-left checks, shows the tree advert only where the
        /// permission asks for it, then opens the account last selected, or the account window.
        /// </summary>
        public static void ToLoadControlData()
        {
            try
            {
                if (CheckManager.ExpiredCheck())
                {
                    return;
                }
                CheckManager.Left7DaysCheck();
                mHelper.ToRemoveTree(!CheckManager.ShowTreeADCheck());
                long lAccID = EditorSettingManager.LoadIsSelectSetting();
                if (lAccID > 0 && AccountManager.GetAccountByID(lAccID) != null)
                {
                    ToSelectAccount(lAccID);
                }
                else
                {
                    ToShowAccountWindow(out lAccID);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region  * Account

        /// <summary>
        /// Shows the account window (the sign-in service tells no logon type, so the individual
        /// view with every column); true with the chosen id when an account was chosen, which is
        /// then loaded.
        /// </summary>
        public static bool ToShowAccountWindow(out long aAccID)
        {
            aAccID = 0;
            AccountSelector lWindow = new AccountSelector(EProductUserType.Individual, CurrentUser != null ? CurrentUser.AccID : -1);
            lWindow.Owner = System.Windows.Application.Current.MainWindow;
            lWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            lWindow.ShowDialog();
            if (lWindow.ReturnResult)
            {
                aAccID = lWindow.ReturnData;
                ToSelectAccount(aAccID);
            }
            return lWindow.ReturnResult;
        }

        /// <summary>
        /// Makes the account current and loads it (tree, then grid); aSelectIndex are the tree
        /// nodes to select. An unknown id clears the window.
        /// </summary>
        public static void ToSelectAccount(long aAccID, List<long> aSelectIndex = null)
        {
            CurrentUser = AccountManager.GetAccountByID(aAccID);
            CurrentDBKey = null;
            if (CurrentUser != null)
            {
                CurrentDBKey = new DBKey() { DBType = EDBType.AccountDB, Key = CurrentUser.AccID.ToString() };
                EditorSettingManager.SaveIsSelectSetting(aAccID);
            }
            mHelper.ToLoadAccountData(CurrentUser, aSelectIndex);
        }

        public static void ToAccountLoadEditData(DBKey aKey)
        {
            mHelper.ToAccountLoadEditData(aKey);
        }

        public static void ToAccountLoadReportData(DBKey aKey, bool aEditKeyWord = false)
        {
            mHelper.ToAccountLoadReportData(aKey, aEditKeyWord);
        }

        public static void ToAccountSetStatus(DBKey aKey, EOnlineStatus aStatus)
        {
            mHelper.ToAccountStatusChanged(aKey, aStatus);
        }

        #endregion

        #region  * Display

        public static void ToDisplayCenter(DBKey aKey)
        {
            mHelper.ToDisplayCenter(aKey);
        }

        public static void ToDisplayKeywordCenter(DBKey aKey, List<SqlWhere> aWhere)
        {
            mHelper.ToDisplayKeywordCenter(aKey, aWhere);
        }

        /// <summary>
        /// Refreshes the states shown in the tree.
        /// </summary>
        public static void ToDisplayTree(DBKey aKey)
        {
            mHelper.ToTreeRefresh();
        }

        /// <summary>
        /// Another tab of the grid was chosen: its data of the current account is shown.
        /// </summary>
        public static void ToSelectTabControl()
        {
            if (CurrentDBKey != null)
            {
                mHelper.ToDisplayCenter(CurrentDBKey);
            }
        }

        public static void SetNeedReloadAll()
        {
            mHelper.SetNeedReloadAll();
        }

        #endregion

        #region  * Tree

        public static List<long> GetTreeSelectGroupIndex()
        {
            return mHelper.GetTreeSelectGroupIndex();
        }

        public static List<long> GetTreeSelectPlanIndex()
        {
            return mHelper.GetTreeSelectPlanIndex();
        }

        /// <summary>
        /// The selected plans and groups, to select them again after a reload.
        /// </summary>
        public static List<long> GetTreeSelectAllIndex()
        {
            List<long> lIndexs = new List<long>(mHelper.GetTreeSelectPlanIndex());
            lIndexs.AddRange(mHelper.GetTreeSelectGroupIndex());
            return lIndexs;
        }

        public static List<TreeViewNode> GetTreePlanNodes()
        {
            return mHelper.GetPlanNodes();
        }

        public static List<TreeViewNode> GetTreeGroupNodes(long aPlanIndex)
        {
            return mHelper.GetGroupNodes(aPlanIndex);
        }

        public static TreeViewNode GetTreeNodeByIndex(long aIndex)
        {
            return mHelper.GetTreeNode(aIndex);
        }

        public static void GetFilterIndex(out List<long> oPlanList, out List<long> oGroupList)
        {
            mHelper.GetFilterIndex(out oPlanList, out oGroupList);
        }

        public static void ToSelectTreeItem(long aIndex)
        {
            mHelper.ToSelectTree(aIndex);
        }

        /// <summary>
        /// Shows the account, plan and group of the tree node aIndex in the navigate bar.
        /// </summary>
        public static void ToSetNavigateBar(long aIndex)
        {
            mHelper.ToSetNavigateBar(aIndex);
        }

        #endregion

        #region  * Search descriptions

        public static void SetHeaderSearchDesc(EDataType aDataType, string aIndexFlag, string aDesc)
        {
            mHelper.SetHeaderSearchDesc(aDataType, aIndexFlag, aDesc);
        }

        public static void SetHeaderSearchVisibility(EDataType aDataType, string aIndexFlag, Visibility aVisibility)
        {
            mHelper.SetHeaderSearchVisibility(aDataType, aIndexFlag, aVisibility);
        }

        public static void SetTemplateSearchDesc(EDataType aDataType, MTemplateSearch aTemplateSearch)
        {
            mHelper.SetTemplateSearchDesc(aDataType, aTemplateSearch);
        }

        public static void SetTemplateSearchVisibility(EDataType aDataType, Visibility aVisibility)
        {
            mHelper.SetTemplateSearchVisibility(aDataType, aVisibility);
        }

        public static void SetTextSearchDesc(EDataType aDataType, MTextSearch aTextSearch)
        {
            mHelper.SetTextSearchDesc(aDataType, aTextSearch);
        }

        public static void SetTextSearchVisibility(EDataType aDataType, Visibility aVisibility)
        {
            mHelper.SetTextSearchVisibility(aDataType, aVisibility);
        }

        #endregion

        #region  * Back tasks

        public static void AddBackTask(TaskCommand aComm)
        {
            mHelper.AddBackTask(aComm);
        }

        public static void ReturenBackTask(TaskCommand aComm)
        {
            mHelper.ReturenBackTask(aComm);
        }

        #endregion
    }
}

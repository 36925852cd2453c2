/*
 * Drives the user-account center view by wrapping the control's action, edit and report panels in
 * helper objects and sending display requests through a timer-driven task callback.
 * ToDisplayCenter and ToClearDisplayCenter do not update the panels themselves. They queue a
 * LIFOTaskState, and TaskProc later handles it: it either copies the key into the shared iDBKey
 * and reloads edit and report data, or clears everything when the task has no parameter. iDBKey is
 * the state that TaskProc and ClearCenter share, and both touch it only under lock(this). Init
 * reads the control's named child panels, so the control must be passed in already built.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Application.CustomControls;
using Editor.Domain.Common.TaskQueue;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.Application.Operate.Report;

namespace Editor.Application.Center
{
    /// <summary>
    /// 用户账户相关
    /// </summary>
    public class CenterAccountHelper
    {
        #region ===成员==

        /// <summary>
        /// Helpers that wrap the three child panels of iControl. Init creates them, and the load,
        /// clear and status methods below use them.
        /// </summary>
        private AccountActionHelper iActionPanel;
        private AccountEditHelper iEditPanel;
        private AccountReportHelper iReportPanel;
        /// <summary>
        /// 中心工作区
        /// </summary>
        private CenterAccount iControl;
        /// <summary>
        /// Key of the data currently shown. TaskProc creates it lazily, ClearCenter resets it to
        /// null, and both guard it with lock(this).
        /// </summary>
        private Editor.Domain.Common.DBKey iDBKey;
        /// <summary>
        /// 延时显示线程
        /// </summary>
        private LIFOTaskTimer iTaskTimer;

        #endregion

        #region ===构造===

        public CenterAccountHelper(CenterAccount aControl)
        {
            // The control must be assigned before Init runs, because Init reads its child panels.
            iControl = aControl;
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            try
            {
                // TaskProc is registered as the callback for every task queued by ToDisplayCenter
                // and ToClearDisplayCenter.
                iTaskTimer = new LIFOTaskTimer(TaskProc);

                // An exception in any of these steps is logged and not rethrown, so any helper not
                // yet assigned stays null.
                iActionPanel = new AccountActionHelper(iControl.ActionPanel_Account);
                iEditPanel = new AccountEditHelper(iControl.Edit_Account);
                iReportPanel = new AccountReportHelper(iControl.Report_Account);
            }
            catch (Exception _e)
            {
                LogHelper.Log.Print.Error(_e);
            }
        }

        #endregion

        #region ===公共方法===

        /// <summary>
        /// 清空展示
        /// </summary>
        public void ToClearDisplayCenter()
        {
            try
            {
                if (iControl != null)
                {
                    // A task with a null parameter is the clear request, and TaskProc sends it to
                    // ClearCenter instead of loading data.
                    LIFOTaskState _task = new LIFOTaskState(null);
                    iTaskTimer.AddTask(_task);
                }
            }
            catch (Exception _e)
            {
                LogHelper.Log.Print.Error(_e);
            }
        }

        /// <summary>
        /// 填充领域所有内容
        /// </summary>
        /// <param name="akey"></param>
        public void ToDisplayCenter(Editor.Domain.Common.DBKey akey)
        {
            try
            {
                if (iControl != null)
                {
                    // A null key is handled the same way as ToClearDisplayCenter and queues a
                    // clear.
                    if (akey == null)
                    {
                        LIFOTaskState _task = new LIFOTaskState(null);
                        iTaskTimer.AddTask(_task);
                    }
                    else
                    {
                        // TaskProc reads the key back as element 0 of an object array, so the key
                        // must be wrapped this way.
                        LIFOTaskState _task = new LIFOTaskState(new object[] { akey });
                        iTaskTimer.AddTask(_task);
                    }
                }
            }
            catch (Exception _e)
            {
                LogHelper.Log.Print.Error(_e);
            }
        }

        /// <summary>
        /// 清除全部内容
        /// </summary>
        public void ToClearCenter()
        {
            try
            {
                // Unlike ToClearDisplayCenter, this clears at once on the calling thread and does
                // not go through the task timer.
                ClearCenter();
            }
            catch (Exception _e)
            {
                LogHelper.Log.Print.Error(_e);
            }
        }

        /// <summary>
        /// 清除全部内容
        /// </summary>
        private void ClearCenter()
        {
            try
            {
                // The key is reset under the same lock TaskProc uses, so a clear cannot interleave
                // with TaskProc copying in a new key.
                lock (this)
                {
                    //版本切换完成状态
                    iDBKey = null;
                }
                //字典编辑
                iEditPanel.ToClear();
                //报表
                iReportPanel.ToClear();
            }
            catch (Exception _e)
            {
                LogHelper.Log.Print.Error(_e);
            }
        }

        /// <summary>
        /// 重新加载报表信息
        /// </summary>
        public void ToLoadReportData(bool aReload = false)
        {
            // aReload is passed straight to the report helper. TaskProc calls this with the
            // default value of false.
            iReportPanel.LoadReportData(aReload);
        }

        /// <summary>
        /// 重新加载编辑信息
        /// </summary>
        public void ToLoadEditData(Editor.Domain.Common.DBKey aKey)
        {
            iEditPanel.ToLoadData(aKey);
        }

        /// <summary>
        /// 设置版本的状态
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aStatus"></param>
        public void ToSetStatus(Editor.Domain.Common.DBKey aKey, Editor.Domain.CommEnum.EOnlineStatus aStatus)
        {
            // The status goes only to the edit panel. The report panel is not told about it.
            iEditPanel.ToSetStatus(aKey, aStatus);
        }

        /// <summary>
        /// 延时处理线程
        /// </summary>
        /// <param name="aParam"></param>
        private void TaskProc(LIFOTaskState aParam)
        {
            try
            {
                if (aParam != null && aParam.TaskParam != null)
                {
                    // A cancelled task is dropped before it touches the shared key or reloads
                    // anything.
                    if (aParam.TaskCancel)
                    {
                        return;
                    }

                    // ToDisplayCenter sets element 0. The as casts give null for a value that is
                    // not a DBKey, and in that case the existing iDBKey is used unchanged.
                    Editor.Domain.Common.DBKey _key = (aParam.TaskParam as object[])[0] as Editor.Domain.Common.DBKey;

                    lock (this)
                    {
                        // iDBKey is one reused instance whose fields are overwritten in place, so
                        // the edit panel gets the same object on every load. For example, a task
                        // with key K1 creates iDBKey and copies K1's type and Key, and a later
                        // task with K2 overwrites those fields on that same object.
                        if (iDBKey == null)
                        {
                            iDBKey = new Editor.Domain.Common.DBKey();
                        }
                        if (_key != null)
                        {
                            iDBKey.DBType = _key.GetDBType();
                            iDBKey.Key = _key.Key;
                        }
                    }

                    //重新加载编辑信息
                    ToLoadEditData(iDBKey);
                    //重新加载报表信息
                    ToLoadReportData();
                }
                else
                {
                    // This branch handles a clear request queued with a null parameter, and it
                    // also honours cancellation.
                    if (aParam.TaskCancel)
                    {
                        return;
                    }

                    //清除用户账户中心
                    ClearCenter();
                }
            }
            catch (Exception _e)
            {
                LogHelper.Log.Print.Error(_e);
            }
        }

        /// <summary>
        /// 通知界面从增删改，3个ID队列处理，刷新业务界面
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aAddDatas"></param>
        /// <param name="aDeleteUuids"></param>
        public void ToBindingDataAddDelete(Editor.Domain.Common.DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
        {
            
        }

        #endregion
    }
}

/*
 * Wraps an EditorSelectTree control with a TreeViewHelper that loads the tree, runs searches, and
 * reports the selected group and plan indices. Construction passes the control's tree view and
 * scroll bar to the helper, picks single or multi selection from EditorConfig.TreeSelectModel, and
 * registers the loading-complete callback. Each load or search calls SetBusy(true) and then hands
 * a TreeViewSearchTask to TreeHelper.Loading. The loading-complete callback clears the busy state
 * and re-checks any indices carried in the task. Each public method catches and logs exceptions
 * instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Application;
using Editor.Domain.Config;
using Editor.Application.CustomControls.CustomTreeView;

namespace Editor.Application.MainWindow
{
    public class EditorSelectTreeHelper
    {
        /// <summary>
        /// The hosted control. InitTree reads its tree view and scroll bar, and SetBussyAsyn drives
        /// its BusySign.
        /// </summary>
        private Editor.Application.MainWindow.EditorSelectTree Control;
        /// <summary>
        /// Holds the tree's loading, search and selection state. Its TreeKey is reused by the name
        /// search, so that search runs against the same key.
        /// </summary>
        private TreeViewHelper TreeHelper = new TreeViewHelper();

        /// <summary>
        /// The last busy state sent to BusySign. It is written only under the lock in SetBusy and
        /// is read by SetBussyAsyn.
        /// </summary>
        private bool IsBusy = false;

        public EditorSelectTreeHelper(Editor.Application.MainWindow.EditorSelectTree aControl, params EDataType[] aViewItemTypes)
        {
            Control = aControl;
            InitTree(aViewItemTypes);
        }

        private void InitTree(params EDataType[] aViewItemTypes)
        {
            try
            {
                // The loading-complete callback that clears the busy indicator is set inside this
                // step. It has to finish before ToLoad or a search is started.
                InvokeHelper.Invoke(this.Control, () =>
                {
                    InitTreeAsyn(this.Control.MyTreeView, this.Control.MyTreeScrollBar, aViewItemTypes);
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void SetBusy(bool isBusy)
        {
            try
            {
                lock (this)
                {
                    // Repeated calls with the same value return early, so Begin or End runs once
                    // per change. For example, SetBusy(true) twice during one load starts the
                    // indicator once.
                    if (IsBusy == isBusy)
                    {
                        return;
                    }
                    IsBusy = isBusy;
                    // The flag is set under the lock before the update is dispatched. SetBussyAsyn
                    // reads IsBusy when it runs, not the argument passed here.
                    InvokeHelper.InvokeOnCheck(Control, () =>
                    {
                        SetBussyAsyn();
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("SetBusy", ex);
            }
        }

        /// <summary>
        /// 获取当前选择的媒体组
        /// </summary>
        public List<long> GetSelectGroupIndex()
        {
            List<long> Result = new List<long>();
            try
            {
                // The result is handled as null when nothing is returned, as a single long, or
                // otherwise as a List<long>.
                var obj = TreeHelper.GetSelectIndex(Domain.CommEnum.EDataType.Group);
                if (obj == null)
                {
                    return Result;
                }
                if (obj is long)
                {
                    // A single index of 0 or below is dropped and the list stays empty. For
                    // example, 5 gives [5] and 0 gives [].
                    if ((long)obj > 0)
                    {
                        Result.Add((long)obj);
                    }
                }
                else
                {
                    // A returned list is passed through as is, without the greater-than-zero
                    // filter applied to a single index.
                    Result = obj as List<long>;
                }
                return Result;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return Result;
            }
        }

        /// <summary>
        /// 获取当前选择的媒体计划
        /// </summary>
        public List<long> GetSelectPlanIndex()
        {
            List<long> Result = new List<long>();
            try
            {
                // Same handling as GetSelectGroupIndex, but for EDataType.Plan items.
                var obj = TreeHelper.GetSelectIndex(Domain.CommEnum.EDataType.Plan);
                if (obj == null)
                {
                    return Result;
                }
                if (obj is long)
                {
                    if ((long)obj > 0)
                    {
                        Result.Add((long)obj);
                    }
                }
                else
                {
                    Result = obj as List<long>;
                }
                return Result;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return Result;
            }
        }

        /// <summary>
        /// 同步加载
        /// </summary>
        public void ToLoad(DBKey aKey, List<long> aSelectIndex)
        {
            try
            {
                // Busy is turned on before the task is built.
                // TreeHelper_CallbackTreeLoadingComplete turns it off when loading finishes.
                SetBusy(true);
                TreeViewSearchTask tempTask = new TreeViewSearchTask();
                tempTask.Key = aKey;
                // These indices are checked and scrolled to after the load, in the
                // loading-complete callback.
                tempTask.SelectIndex = aSelectIndex;
                TreeHelper.Loading(tempTask);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 异步加载
        /// </summary>
        public void ToLoadAsyn(DBKey aKey, List<long> aSelectIndex)
        {
            try
            {
                // Runs ToLoad on a thread-pool thread so the caller returns at once. Errors during
                // the load are logged inside ToLoad, while this catch covers only the queuing.
                ThreadPool.QueueUserWorkItem(new WaitCallback(o =>
                    {
                        ToLoad(aKey, aSelectIndex);
                    }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        public void ToSearch(TreeViewSearchTask aSearchTask)
        {
            try
            {
                SearchTree(aSearchTask);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 按名称搜索
        /// </summary>
        public void ToSearch(string aText)
        {
            try
            {
                TreeViewSearchTask tempTask = new TreeViewSearchTask();
                // The search reuses the tree's current key, so only the name filter changes.
                tempTask.Key = TreeHelper.TreeKey;
                // Null or empty text adds no Name filter, so the search runs with the key alone.
                // Whitespace-only text still adds a filter, trimmed to an empty string.
                if (!string.IsNullOrEmpty(aText))
                {
                    tempTask.Search[TreeViewSearchType.Name] = aText.Trim();
                }
                SearchTree(tempTask);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        public void SearchTree(TreeViewSearchTask aSearchTask)
        {
            try
            {
                // Both ToSearch overloads end here. The busy indicator is cleared by the
                // loading-complete callback, not by this method.
                SetBusy(true);
                TreeHelper.Loading(aSearchTask);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void InitTreeAsyn(CustomTreeView aTreeView, System.Windows.Controls.Primitives.ScrollBar aScrollBar, params EDataType[] aViewItemTypes)
        {
            try
            {
                var tempMode = Editor.Application.CustomControls.CustomTreeView.TreeViewSelectType.Single;
                // A value of 0 selects Single and 1 selects Multi. Any other value keeps the
                // Single default set above.
                switch (EditorConfig.TreeSelectModel)
                {
                    case 0:
                        tempMode = Editor.Application.CustomControls.CustomTreeView.TreeViewSelectType.Single;
                        break;
                    case 1:
                        tempMode = Editor.Application.CustomControls.CustomTreeView.TreeViewSelectType.Multi;
                        break;
                }
                TreeHelper.InitControl(aTreeView, aScrollBar, tempMode, aViewItemTypes);
                // The callbacks are assigned after InitControl, so they are in place before any
                // load started through this class.
                TreeHelper.CallbackTreeLoadingComplete = new Action<TreeViewSearchTask>(TreeHelper_CallbackTreeLoadingComplete);
                TreeHelper.CallbackTreeSelectChanged = new Action<long>(TreeHelper_CallbackTreeSelectChanged);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void TreeHelper_CallbackTreeLoadingComplete(TreeViewSearchTask aSearchTask)
        {
            try
            {
                // Busy is cleared first, so the indicator stops even when the task carries no
                // selection.
                SetBusy(false);
                if (aSearchTask != null && aSearchTask.SelectIndex != null && aSearchTask.SelectIndex.Count > 0)
                {
                    foreach (var tempIndex in aSearchTask.SelectIndex)
                    {
                        // Each index is checked through ToMultiSelect with the Checkbox click
                        // type, and then the first one is brought into view. For example,
                        // SelectIndex [12, 30] checks both and scrolls to 12.
                        TreeHelper.ToMultiSelect(TreeViewClickType.Checkbox, tempIndex);
                    }
                    TreeHelper.BringInto(aSearchTask.SelectIndex[0]);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void TreeHelper_CallbackTreeSelectChanged(long aIndex)
        {
        }

        private void SetBussyAsyn()
        {
            try
            {
                // When the control has no BusySign, nothing is shown, but IsBusy still holds the
                // new state.
                if (Control.BusySign != null)
                {
                    if (IsBusy)
                    {
                        Control.BusySign.Begin();
                    }
                    else
                    {
                        Control.BusySign.End();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("SetBussy", ex);
            }
        }
    }
}

/*
 * BackTaskBarHelper tracks background tasks as BackTaskBarItem entries, keyed by task key, and
 * keeps them in step with the children of the control's StackPanel_Task. AddBackTask subscribes to
 * the task's cancel and complete events and builds the item on the UI thread. Those events remove
 * the item depending on IsAutoClose, and the item's return action removes it, reloads and selects
 * the owning account, and shows the task again. After each insert and each remove pass, the item
 * widths are recomputed so that many tasks share a capped total width.
 * EditorConfig.IsBackTaskBarVisible gates adding and resizing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.Common;
using Editor.Application.Manager;
using Editor.BLL.Factory;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Config;

namespace Editor.Application.BackTaskBar
{
    /// <summary>
    /// BackTaskBar.xaml 的交互逻辑
    /// </summary>
    public partial class BackTaskBar : UserControl
    {
        public BackTaskBar()
        {
            InitializeComponent();
        }
    }

    public class BackTaskBarHelper
    {
        /// <summary>
        /// Keyed by aComm.Key.ToString(); every entry is also a child of Instance.StackPanel_Task,
        /// so the two must always be changed together.
        /// </summary>
        ConcurrentDictionary<string, BackTaskBarItem> dic_backTaskBarItems;

        BackTaskBar Instance;
        public BackTaskBarHelper(BackTaskBar aBackTaskBar)
        {
            dic_backTaskBarItems = new ConcurrentDictionary<string, BackTaskBarItem>();
            // The dictionary is created before this block, so a logged failure here still leaves
            // the helper able to track tasks.
            try
            {
                this.Instance = aBackTaskBar;
                Init();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        private void Init()
        {
        }




        public void AddBackTask(TaskCommand aComm)
        {
            // While the bar is hidden, a task is neither tracked nor subscribed to, so it never
            // shows up later even if the bar becomes visible.
            if(!EditorConfig.IsBackTaskBarVisible)
            {
                return;
            }

            try
            {
                string _Key = aComm.Key.ToString();
                // A duplicate key is ignored, which keeps the cancel and complete handlers from
                // being attached twice for the same key.
                if (!dic_backTaskBarItems.ContainsKey(_Key))
                {
                    aComm.CancelEvent += new TaskCommand.CancelEventHandler(OnTaskCancel);
                    aComm.CompleteEvent += new TaskCommand.CompleteEventHandler(OnTaskComplete); 
                    // The owning account is looked up from the numeric part of the key; its
                    // AccName is the label shown on the item.
                    var user = AccountManager.GetAccountByID.Invoke(MyConvert.ToLong(aComm.Key.Key));

                    InvokeHelper.Invoke(this.Instance, () =>
                    {
                        // Visibility is checked again inside the UI-thread delegate; if the bar is
                        // hidden by then, the handlers stay attached but no item is stored.
                        if(EditorConfig.IsBackTaskBarVisible)
                        {
                            BackTaskBarItem backTaskItem = new BackTaskBarItem(user.AccName, aComm.TaskType, aComm.TaskName, aComm);
                            // Clicking return on the item goes back through ReturenBackTask with
                            // this task.
                            backTaskItem.ReturenTask = this.ReturenBackTask;
                            this.dic_backTaskBarItems[_Key] = backTaskItem;
                            this.Instance.StackPanel_Task.Children.Add(backTaskItem);
                            RefreshItemWidths();
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public void RemoveBackTask(TaskCommand aComm)
        {
            try
            {
                string _Key = aComm.Key.ToString();
                // The outer check avoids a UI dispatch for unknown keys; the inner check repeats
                // it on the UI thread because the entry may have gone in between.
                if (dic_backTaskBarItems.ContainsKey(_Key))
                {
                    InvokeHelper.Invoke(this.Instance, () =>
                    {
                        if (dic_backTaskBarItems.ContainsKey(_Key))
                        {
                            var backTaskItem = dic_backTaskBarItems[_Key];
                            this.Instance.StackPanel_Task.Children.Remove(backTaskItem);
                            dic_backTaskBarItems.TryRemove(_Key, out backTaskItem);
                        }
                        // Widths are refreshed even when nothing was removed.
                        RefreshItemWidths();
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public void ReturenBackTask(TaskCommand aComm)
        {
            try
            {
                string _Key = aComm.Key.ToString();
                if (dic_backTaskBarItems.ContainsKey(_Key))
                {
                    // The item is taken off first; then the reload flag is set before the owning
                    // account is selected, and finally the task window is shown.
                    RemoveBackTask(aComm);
                    var accid = MyConvert.ToLong(aComm.Key.Key);
                    MainManager.SetNeedReloadAll();
                    MainManager.ToSelectAccount(accid);
                    aComm.Show();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        void OnTaskComplete(TaskCommand a, Nullable<bool> result, String Message, Object obj)
        {
            // With IsAutoClose true, any completion removes the item; with null, only a successful
            // result (true) removes it; with false, the item stays until returned.
            if (a.IsAutoClose == true)
            {
                RemoveBackTask(a);
            }
            else if (a.IsAutoClose == null && result == true)
            {
                RemoveBackTask(a);
            }
        }

        void OnTaskCancel(TaskCommand a)
        {
            // Cancellation removes the item only when IsAutoClose is explicitly true.
            if (a.IsAutoClose == true)
            {
                RemoveBackTask(a);
            }
        }

        private void RefreshItemWidths()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this.Instance, () =>
                {
                    UpdateItemWidths();
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void UpdateItemWidths()
        {
            if(!EditorConfig.IsBackTaskBarVisible)
            {
                return;
            }

            // Example: BackTaskMaxShow 4, BackTaskWidth 120 and 6 items give 4*120/6 = 80 each, so
            // the bar keeps the 480 total of four full-width items.
            if (EditorConfig.BackTaskMaxShow < dic_backTaskBarItems.Count)
            {
                double itemWidth = EditorConfig.BackTaskMaxShow * EditorConfig.BackTaskWidth / dic_backTaskBarItems.Count;
                foreach (BackTaskBarItem bbi in dic_backTaskBarItems.Values)
                {
                    bbi.Width = itemWidth;
                }
            }
            else
            {
                foreach (BackTaskBarItem bbi in dic_backTaskBarItems.Values)
                {
                    // At or below the cap, every item gets the full configured width.
                    bbi.Width = (double)EditorConfig.BackTaskWidth;
                }
            }
        }
    }
}

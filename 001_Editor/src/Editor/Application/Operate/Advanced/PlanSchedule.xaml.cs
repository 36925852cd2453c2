/*
 * Lets the user edit a weekly plan schedule on a grid of day rows 1 to 7 by 24 hours, and turns
 * the ticked cells into a ScheduleEditModel that is left in ReturnData for the caller. The
 * schedule comes either as a JSON string or from BPlan.GetSchedule for several plan ids, fetched
 * on a thread-pool thread while SetTesting keeps BusySign running. InitData then wires the
 * buttons, and refreshSchedule paints the stored hour ranges onto Schedule_My. On OK, ToValid
 * merges the ticked hours into per-day ranges. It then either replaces the schedule or, when the
 * 覆盖 box is shown and unticked, builds hour-level additions and deletions against the loaded
 * schedule, after which ReturnResult turns true and the window closes.
 */
using Editor.Application.CustomControls.CustomScheduleSelector;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// PlanSchedule.xaml 的交互逻辑
    /// </summary>
    public partial class PlanSchedule
    {
        /// <summary>
        /// Filled only by ToValid; the caller reads it after the window has closed, together with
        /// ReturnResult.
        /// </summary>
        public ScheduleEditModel ReturnData = new ScheduleEditModel();

        /// <summary>
        /// Schedule as loaded into the grid, which ToValid compares against in the non-replace
        /// path. refreshSchedule keeps the current empty list when deserialization yields null, so
        /// ToValid reads Count without a null check.
        /// </summary>
        List<PlanScheduleModel> my = new List<PlanScheduleModel>();
        /// <summary>
        /// refreshSchedule stores each loaded entry here as both key and value.
        /// </summary>
        System.Collections.Concurrent.ConcurrentDictionary<PlanScheduleModel, PlanScheduleModel> ms = new System.Collections.Concurrent.ConcurrentDictionary<PlanScheduleModel, PlanScheduleModel>();
    
        /// <summary>
        /// Set true only after ToValid succeeds from the OK button; cancelling or closing the
        /// window any other way leaves it false.
        /// </summary>
        public bool ReturnResult = false;
    

        DBKey key;
        /// <summary>
        /// Last state passed to SetTesting, so BusySign gets one Begin or End per change and
        /// repeated calls with the same value do nothing.
        /// </summary>
        private bool isEditing;
        /// <summary>
        /// 重载构造函数
        /// </summary>
        public PlanSchedule(DBKey aKey, List<long> aPlans)
        {
            try
            {
                this.InitializeComponent();
                this.key = aKey;
                // Loading runs on a thread-pool thread so the window is not blocked. If it throws,
                // the error is only logged, and the grid stays empty with no button handlers
                // attached.
                System.Threading.ThreadPool.QueueUserWorkItem(o => {
                    try
                    {
                        InvokeHelper.Invoke(this, () => {
                            this.SetTesting(true);
                        }, System.Windows.Threading.DispatcherPriority.Normal);
                        // Blocking database call made off the UI thread; its result is handed to
                        // InitData once BusySign has been stopped.
                        var _Schedules = BPlan.GetSchedule(this.key, aPlans);
                        InvokeHelper.Invoke(this, () => {
                            this.SetTesting(false);

                            this.InitData(_Schedules);
                            // Shown only in the multi-plan form. ToValid takes its non-replace
                            // branches only while this box is Visible and unticked.
                            this.CheckBox_Replace.Visibility = Visibility.Visible;
                        }, System.Windows.Threading.DispatcherPriority.Normal);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }

                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 重载构造函数
        /// </summary>
        public PlanSchedule(DBKey aKey, string aSchedule)
        {
            try
            {
                this.InitializeComponent();
                this.key = aKey;
                // Collapsed here, so ToValid always produces a MultiEdit replace for a schedule
                // passed in as a string.
                this.CheckBox_Replace.Visibility = Visibility.Collapsed;
                this.InitData(aSchedule);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>

        private void InitData(string sechedule)
        {
            // Handlers are attached here rather than in the constructors, so in the multi-plan
            // form every button, OK included, does nothing until loading ends. Each constructor
            // calls this once; a second call would attach every handler again.
            InvokeHelper.Invoke(this, () => { 

            this.Button_All.Click += this.Button_All_Click;
            this.Button_WorkDay.Click += this.Button_WorkDay_Click;
                this.Button_Weekend.Click += this.Button_Weekend_Click;

                this.btnCancle.Click += this.Button_Cancel_Click;
                this.btnSure.Click += this.Button_Ok_Click;
                this.refreshSchedule(sechedule);
            }, System.Windows.Threading.DispatcherPriority.Normal);
        }



        /// <summary>
        /// 通过json格式时间显示
        /// </summary>

        private void refreshSchedule(string sechedule)
        {
            try
            {
                // A null result keeps the existing empty list, so an unset schedule simply leaves
                // the grid blank.
                my = JsonHelper.Deserialize<List<PlanScheduleModel>>(sechedule) ?? my;
                if (my == null || my.Count == 0)
                    return;

                foreach (var item in my)
                {
                    // Ranges are half-open. For example, startHour 8 and endHour 11 tick hours 8,
                    // 9 and 10, which matches the ranges ToValid builds back from the grid.
                    for (var i = item.startHour; i < item.endHour; i++)
                    {
                        this.Schedule_My.ScheduleSource[item.weekDay, i].Value = 1;
                    }
                    this.ms[item] = item;
                }

                // The control is refreshed once, after all cells are set.
                this.Schedule_My.Refresh();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 用于当前正在进行编辑计划表
        /// </summary>
		private void SetTesting(bool isEditing)
        {
            try
            {
                // The flag compare and update happen under the lock so that one change produces
                // one BusySign call.
                lock (this)
                {
                    if (this.isEditing == isEditing)
                        return;
                    this.isEditing = isEditing;
                    // BusySign is a UI element, so it is started or stopped through the
                    // dispatcher.
                    InvokeHelper.InvokeOnCheck(this, () =>
                    {
                        try
                        {
                            if (this.BusySign != null)
                            {
                                if (this.isEditing)
                                {
                                    this.BusySign.Begin();
                                }
                                else
                                {
                                    this.BusySign.End();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                        }
                    }, System.Windows.Threading.DispatcherPriority.Normal);
                }
            


            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

    }


        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes with ReturnResult still false, so the caller ignores ReturnData.
            this.Close();
        }

        private void Button_Ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ToValid returns false only when it throws, so any grid state, even an empty one,
                // closes the window with ReturnResult true.
                if (this.ToValid())
                {
                    this.ReturnResult = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                this.ReturnResult = false;
                LogHelper.Log.Print.Error(ex);
            }
        }
      
        /// <summary>
        /// Scans the grid and fills ReturnData; returns true unless an exception occurs, which is
        /// logged and gives false.
        /// </summary>
        public bool ToValid()
        {
            try
            {
                var ret = new List<PlanScheduleModel>();
                int dayNumber = 0;
                int start = -1;
                int end = -1;
                // Day rows 1 to 7 are scanned; row 0 of ScheduleSource is never read here.
                for (int i = 1; i < 8; i++)
                {

                    dayNumber = i;
                    start = -1;
                    end = -1;
                    var psm = new PlanScheduleModel();
                    psm.weekDay = dayNumber;
                    psm.startHour = -1;
                    psm.endHour = -1;
                    for (int j = 0; j < 24; j++)
                    {
                        // Consecutive ticked hours extend the current run [start, end). For
                        // example, hours 8, 9, 10 and 14 first give start 8 and end 11. Hour 14
                        // then leaves a gap, so the run {8, 11} is added and a new run {14, 15}
                        // starts.
                        if (this.Schedule_My.ScheduleSource[i, j].Value == 1)
                        {
                            if (start == -1)
                            {
                                start = j;
                                if (end == -1)
                                {
                                    end = j + 1;
                                }
                            }
                            else
                            {
                                // A ticked hour equal to end continues the run; any other ticked
                                // hour means at least one unticked hour came between.
                                if (j - end == 0)
                                {
                                    end = j + 1;
                                }
                                else
                                {
                                    psm.weekDay = dayNumber;
                                    psm.startHour = start;
                                    psm.endHour = end;
                                    ret.Add(psm);
                                    start = j;
                                    end = j + 1;
                                    psm = new PlanScheduleModel();
                                    psm.weekDay = dayNumber;
                                    psm.startHour = start;
                                    psm.endHour = end;
                                }
                            }

                        }
                    }
                    // Closes the day's last open run, which the inner loop never adds itself.
                    if (start != -1)
                    {
                        if (end == -1)
                        {
                            end = start + 1;
                        }
                        psm.weekDay = dayNumber;
                        psm.startHour = start;
                        psm.endHour = end;
                        ret.Add(psm);
                    }
                }
                // An empty grid serializes to the same JSON as an empty list, so this branch
                // catches a grid with no hours selected and sends a replace with an empty list,
                // unless several plans are edited with 覆盖 unticked: then the empty grid reaches
                // the last else branch, which deletes only the hours the plans share.
                if (JsonHelper.SerializeObject(ret).Equals(JsonHelper.SerializeObject(new List<PlanScheduleModel>())) && !(this.CheckBox_Replace.Visibility == Visibility.Visible && this.CheckBox_Replace.IsChecked.HasValue && this.CheckBox_Replace.IsChecked.Value == false))
                {
                    this.ReturnData.EditType = PlanEditType.MultiEdit;
                    this.ReturnData.ReplaceSchedule = ret;
                }
                else if (ret != null && ret.Count > 0)
                {
                    // Ordered by weekDay only, the key used for every list this method returns.
                    ret.Sort((x, y) => x.weekDay.CompareTo(y.weekDay));
                    if (this.CheckBox_Replace.Visibility == Visibility.Visible && this.CheckBox_Replace.IsChecked.HasValue && this.CheckBox_Replace.IsChecked.Value == false)
                    {
                        //非覆盖修改多选计划表
                        this.ReturnData.EditType = PlanEditType.Add_And_Delete;
                        // Turns the new ranges and the loaded ranges into per-day entries with a
                        // 24-slot allHour array. The flag is true for the new ranges and false for
                        // the loaded ones, and the sums below rely on the values each call gives.
                        var newAll = BPlan.RevertScheduleToAllHour(ret, true).Values.ToList();
                        // With no loaded schedule, every new day is sent as an addition and
                        // CommonScheduleDelete stays unset.
                        if (this.my.Count == 0)
                        {
                            this.ReturnData.CommonScheduleAdd = newAll;
                        }
                        else
                        {

                            var oldAll = BPlan.RevertScheduleToAllHour(this.my, false).Values.ToList();
                            // Days the plans share no hours on are not visited by the loop below,
                            // which walks the old days, so their ticked hours are all additions.
                            this.ReturnData.CommonScheduleAdd = newAll.FindAll(x => !oldAll.Exists(y => y.weekDay == x.weekDay));

                            foreach (var item in oldAll)
                            {
                                // A day missing from the new schedule is deleted whole.
                                var current = newAll.Find(x => x.weekDay == item.weekDay);
                                if (current == null)
                                {
                                    if (this.ReturnData.CommonScheduleDelete == null)
                                    {
                                        this.ReturnData.CommonScheduleDelete = new List<PlanScheduleModel>();
                                    }
                                    this.ReturnData.CommonScheduleDelete.Add(item);
                                    continue;
                                }

                                var addHour = new List<int>();
                                var delHour = new List<int>();

                                for (int i = 0; i < item.allHour.Length; i++)
                                {
                                    // Each hour adds the old and new slot values. A sum of 0 is
                                    // skipped, -1 is collected in addHour, 1 in delHour, and any
                                    // other sum is left out.
                                    var v = item.allHour[i] + current.allHour[i];
                                    if (v == 0)
                                    {
                                        continue;
                                    }
                                    if (v == -1)
                                    {
                                        addHour.Add(i);
                                    }
                                    else if (v == 1)
                                    {
                                        delHour.Add(i);
                                    }
                                }

                                // Hours summing to -1 go into CommonScheduleDelete as one entry
                                // for the day, with -1 in those slots and 0 elsewhere.
                                if (addHour.Count > 0)
                                {
                                    var added = new PlanScheduleModel();
                                    added.weekDay = item.weekDay;
                                    added.allHour = new int[24];
                                    foreach (var h in addHour)
                                    {
                                        added.allHour[h] = -1;
                                    }
                                    if (this.ReturnData.CommonScheduleDelete == null)
                                    {
                                        this.ReturnData.CommonScheduleDelete = new List<PlanScheduleModel>();
                                    }
                                    this.ReturnData.CommonScheduleDelete.Add(added);
                                }

                                // Hours summing to 1 are appended to CommonScheduleAdd with 1 in
                                // those slots; the list may already hold whole new days from the
                                // FindAll above.
                                if (delHour.Count > 0)
                                {
                                    var adding = new PlanScheduleModel();
                                    adding.weekDay = item.weekDay;
                                    adding.allHour = new int[24];
                                    foreach (var h in delHour)
                                    {
                                        adding.allHour[h] = 1;
                                    }
                                    if (this.ReturnData.CommonScheduleAdd == null)
                                    {
                                        this.ReturnData.CommonScheduleAdd = new List<PlanScheduleModel>();
                                    }
                                    this.ReturnData.CommonScheduleAdd.Add(adding);
                                }
                            }

                        }
                    }
                    else
                    {
                        //覆盖某周
                        this.ReturnData.EditType = PlanEditType.MultiEdit;
                        // Replace path: the merged ranges for all seven days are sent whole.
                        this.ReturnData.ReplaceSchedule = ret;
                    }
                }
                else
                {
                    // This branch is reached only when no hour is ticked.
                    if (this.CheckBox_Replace.Visibility == Visibility.Visible && this.CheckBox_Replace.IsChecked.HasValue && this.CheckBox_Replace.IsChecked.Value == false)
                    {
                        //非覆盖修改多选计划表
                        this.ReturnData.EditType = PlanEditType.Add_And_Delete;

                        // Without a loaded schedule, nothing is added or deleted and both lists
                        // stay unset.
                        if (this.my.Count > 0)
                        {
                            var oldAll = BPlan.RevertScheduleToAllHour(this.my, false).Values.ToList();
                            // Every loaded day is deleted with the values RevertScheduleToAllHour
                            // gave it.
                            this.ReturnData.CommonScheduleDelete = oldAll;
                        }
                    }
                    else
                    {
                        //覆盖全选
                        this.ReturnData.EditType = PlanEditType.MultiEdit;
                        this.ReturnData.ReplaceSchedule = null;
                    }
                }
                // All three result lists are sorted by weekDay, whichever branch filled them.
                if (this.ReturnData.CommonScheduleAdd != null && this.ReturnData.CommonScheduleAdd.Count > 0)
                {
                    this.ReturnData.CommonScheduleAdd.Sort((x, y) => x.weekDay.CompareTo(y.weekDay));
                }
                if (this.ReturnData.CommonScheduleDelete != null && this.ReturnData.CommonScheduleDelete.Count > 0)
                {
                    this.ReturnData.CommonScheduleDelete.Sort((x, y) => x.weekDay.CompareTo(y.weekDay));
                }
                if (this.ReturnData.ReplaceSchedule != null && this.ReturnData.ReplaceSchedule.Count > 0)
                {
                    this.ReturnData.ReplaceSchedule.Sort((x, y) => x.weekDay.CompareTo(y.weekDay));
                }

                // Reached whatever the grid holds, so validation never rejects a selection.
                return true;
            }
            catch (Exception ex)
            {
                // Logged with its own label and reported as false; ReturnData may already be
                // partly filled at this point.
                LogHelper.Log.Print.Error("计划表验证", ex);
                return false;
            }

        }

        private void Button_All_Click(object s, RoutedEventArgs e)
        {
            try
            {
                // Ticks every hour of day rows 1 to 7, replacing any earlier selection.
                for (var i = 1; i < 8; i++)
                {
                    for (var j = 0; j < 24; j++)
                    {
                        this.Schedule_My.ScheduleSource[i, j].Value = 1;
                    }
                }
                this.Schedule_My.Refresh();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Weekend_Click(object s, RoutedEventArgs e)
        {
            try
            {
                for (var k = 1; k < 8; k++)
                {
                    for (var j = 0; j < 24; j++)
                    {
                        // Rows 6 and 7 are ticked and rows 1 to 5 cleared, so earlier picks on
                        // those days are lost.
                        if (k > 5)
                        {
                            this.Schedule_My.ScheduleSource[k, j].Value = 1;
                        }
                        else
                        {
                            this.Schedule_My.ScheduleSource[k, j].Value = 0;
                        }
                    }
                }

                this.Schedule_My.Refresh();
               
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_WorkDay_Click(object s, RoutedEventArgs e)
        {
            try
            {
                for (var k = 1; k < 8; k++)
                {
                    for (var j = 0; j < 24; j++)
                    {
                        // Rows 1 to 5 are ticked and rows 6 and 7 cleared, the reverse of
                        // Button_Weekend_Click.
                        if (k < 6)
                        {
                            this.Schedule_My.ScheduleSource[k, j].Value = 1;
                        }
                        else
                        {
                            this.Schedule_My.ScheduleSource[k, j].Value = 0;
                        }
                    }
                }
                this.Schedule_My.Refresh();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

    }
}

/*
 * Lets the user pick plans from an online list in a popup window and start either a plan download
 * or a template download. Once the window has loaded, ConstructorUI runs on a thread-pool thread:
 * it fetches the online plans for CurrentDBKey, marks those that already exist in the local
 * database, and fills DataList. ToLoad filters and sorts DataList using the search box, the search
 * type and the column sort state, then hands the result to MemoryGridHelper, which owns grid
 * selection and calls back through the ToGrid* delegates. The select-all checkbox, Ctrl+A and the
 * grid's selection count are kept in step through SelectAll, SelectNone and InvokeSelectAllCheck,
 * with _isLoading stopping the checkbox's own events from looping back. On confirm, the chosen IDs
 * are validated, packed into ReturnData and passed to the matching download command after the
 * window closes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Download;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Setting;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Online.Download
{
    /// <summary>
    /// 下载选择界面
    /// </summary>
    public partial class DownloadSelect : PopupWindow
    {
        /// <summary>
        /// 按照分类设置key
        /// </summary>
        private DBKey CurrentDBKey;

        /// <summary>
        /// 返回结果
        /// </summary>
        public bool ReturnResult;

        /// <summary>
        /// 返回数据信息
        /// </summary>
        public DownloadSelectInfo ReturnData;

        /// <summary>
        /// 总集合
        /// </summary>
        private readonly List<DownloadViewModel> DataList = new List<DownloadViewModel>();

        /// <summary>
        /// 内存列表帮助类
        /// </summary>
        private MemoryGridHelper<DownloadViewModel> MemoryGridHelper;

        /// <summary>
        /// 列排序的字段
        /// </summary>
        private string Order_Index = EditorLang.GetLangLabel(EditorKey.Name);

        /// <summary>
        /// 列排序类型
        /// </summary>
        private ESqlOrder Order_Type = ESqlOrder.Asc;


        /// <summary>
        /// 搜索延时
        /// </summary>
        private DispatcherTimer SearchDispatcherTimer;

        /// <summary>
        /// Holds the text and search type that ToLoad reads from the search controls and
        /// DownLoadSearchFilter tests against each row; Type 0 is a plain name search, 1 keeps only
        /// effective plans and 2 keeps only plans already downloaded.
        /// </summary>
        private DownloadSearchModel SearchModel = new DownloadSearchModel();

        /// <summary>
        /// 清空CommandBinding 指令
        /// </summary>
        private readonly RoutedCommand TempCommandClear = new RoutedCommand();

        /// <summary>
        /// 是否正在加载
        /// </summary>
        private bool _isLoading;


        /// <summary>
        /// aKey selects the database for both the online plan list and the local check, and is
        /// passed on to the download command on confirm.
        /// </summary>
        public DownloadSelect(DBKey aKey)
        {
            InitializeComponent();
            CurrentDBKey = aKey;
            // Only wires events and controls here; the plan data is fetched later, when the Loaded
            // event fires.
            Load();
        }

        private void Load()
        {
            try
            {
                // Loading is deferred to the Loaded event so the window shows first while the
                // fetch runs on a thread-pool thread.
                Loaded += DownloadAdd_Loaded;

                // Starts in plan download mode; GetDownloadInfo uses this radio button to choose
                // between GetSelectPlanInfo and GetLatestTemplatePlanInfo.
                radioButton_DataAll.IsChecked = true;

                var tSetting = EditorSettingManager.LoadDownloadSelectSetting();
                // Restores the clear-other choice saved by the last confirmed plan download; a
                // missing setting or a ClearOther that is not true leaves the box unchecked.
                if (tSetting != null && tSetting.ClearOther == true)
                {
                    checkBox_ClearOther.IsChecked = true;
                }
                else
                {
                    checkBox_ClearOther.IsChecked = false;
                }

                Button_Sure.Click += PushNewbieButton_Yes_Click;
                Button_Cancel.Click += PushNewbieButton_No_Click;

                radioButton_StatusQuality.Checked += RadioButton_StatusQuality_Checked;
                radioButton_DataAll.Checked += RadioButton_DataAll_Checked;

                comboBox_Search.SelectedValuePath = "Value";
                comboBox_Search.DisplayMemberPath = "Text";
                // Item values feed SearchModel.Type in ToLoad, so they have to match the cases 0,
                // 1 and 2 in DownLoadSearchFilter; any other value lets every row through.
                comboBox_Search.ItemsSource = CommonDataSource.DownloadSearchSource;
                comboBox_Search.SelectedIndex = 0;
                // Subscribed after SelectedIndex is set, so selecting the first item does not call
                // ToLoad before any data exists.
                comboBox_Search.SelectionChanged += ComboBox_Search_SelectionChanged;

                SelectAllCheck.Checked += Check_Checked;
                SelectAllCheck.Unchecked += Check_Unchecked;

                // 绑定全选
                var tHotkeyModel = new HotkeyModel
                {
                    Key = Key.A,
                    Modifier = ModifierKeys.Control
                };

                if (tHotkeyModel != null)
                {
                    // Ctrl+A goes through a private RoutedCommand whose handler runs SelectAll,
                    // the same path as ticking the select-all checkbox.
                    SelectAllCommandBinding.Command = TempCommandClear;
                    SelectAllCommandBinding.Executed += CommandBinding_SelectAll;
                    SelectAllKeyBinding.Key = tHotkeyModel.Key;
                    SelectAllKeyBinding.Modifiers = tHotkeyModel.Modifier;
                    SelectAllKeyBinding.Command = SelectAllCommandBinding.Command;
                }

                // MemoryGridHelper keeps the rows and selection state for DataGrid_Plan and calls
                // back into this window through the delegates assigned below for selection count,
                // selection value, item copying and column sorting.
                MemoryGridHelper = new MemoryGridHelper<DownloadViewModel>(this, DataGrid_Plan, MyScrollBar);
                MemoryGridHelper.GridClearMateInfo = ToGridClearProject;
                MemoryGridHelper.GridCopyItem = ToGridCopyItem;
                MemoryGridHelper.GridSelectCountChanged = ToGridSelectCountChanged;
                MemoryGridHelper.GridSetSelectValue = ToGridSetSelectValue;
                MemoryGridHelper.GridSortBindingDataIndex = ToGridSortBindingDataIndex;
                MemoryGridHelper.InitControl();

                SearchDispatcherTimer = new DispatcherTimer();
                // The five-argument TimeSpan takes milliseconds last, so TextSearchDelay is read
                // as milliseconds; a value of 300 gives a 0.3 second pause before the search runs.
                SearchDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                SearchDispatcherTimer.Tick += SearchDispatcherTimer_Tick;

                // Typing restarts the timer instead of reloading at once, so the list is filtered
                // only after the user pauses.
                textBox_Search.TextChanged += TextBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 装载列表
        /// </summary>
        /// <param name="aDataList"> </param>
        private void ToLoadUI(List<DownloadViewModel> aDataList)
        {
            try
            {
                // Receives the already filtered and sorted subset from ToLoad; DataList itself is
                // not changed here.
                MemoryGridHelper.ToBindingDataClear();
                MemoryGridHelper.ToLoadBindingDataIndex(aDataList);
                MemoryGridHelper.ToBindingDataUpdate();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("【Plan_Click】", ex);
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="a"> </param>
        private void ConstructorUI(object a)
        {
            try
            {
                // 1.装载数据
                IsLoading(false);
                // Used as a set of the plan IDs that already exist locally; the string value is
                // never read.
                var dicLocalPlans = new ConcurrentDictionary<long, string>();
                var tMessage = "";

                // This runs on the thread-pool thread queued from DownloadAdd_Loaded, so every
                // control change goes through InvokeHelper. A null result shows the message
                // returned in tMessage, or a default text when that is empty, on Label_Load; the
                // search controls then stay disabled because IsLoading(true) is never reached.
                var tPlans = BPlan.GetOnlinePlansInfo(CurrentDBKey, ref tMessage);
                if (tPlans == null)
                {
                    if (!string.IsNullOrEmpty(tMessage))
                    {
                        LabelLoadController(tMessage);
                    }
                    else
                    {
                        LabelLoadController(EditorLang.GetLangLabel(EditorKey.DownloadTaskFind));
                    }

                    return;
                }

                var tIds = new List<long>();
                foreach (var tPlan in tPlans)
                {
                    tIds.Add(tPlan.ID);
                }

                // Only the ID column is read back, and the IN condition limits the local query to
                // the IDs returned online, so the reader yields those online IDs that are also
                // stored in the local JW_Plan table.
                var tColumns = new List<SqlColumn> { new SqlColumn { ColumnName = nameof(JW_Plan.ID) } };

                var tWheres = new List<SqlWhere>();
                var tSqlWhere = new SqlWhere();
                tSqlWhere.ColumnName = nameof(JW_Plan.ID);
                tSqlWhere.Connection = ESqlConnectionSign.And;
                tSqlWhere.Search = ESqlSearchSign.In;
                tSqlWhere.TableName = JW_Plan.TableName;
                tSqlWhere.Value = tIds.ToArray();
                tWheres.Add(tSqlWhere);

                BPlan.GetDataReader(CurrentDBKey, tWheres, null, null, delegate (DbDataReader reader)
                {
                    while (reader.Read())
                    {
                        var tId = reader[nameof(JW_Plan.ID)].ToLong();
                        dicLocalPlans[tId] = "";
                    }
                }, tColumns.ToArray());

                // Each online plan becomes one unselected row marked not downloaded unless its ID
                // came back from the local query; VLocal and VOnlineStatus hold the display values
                // that ToLoad sorts by. For example, online IDs 5 and 9 with only 9 stored locally
                // give 5 as No and 9 as Already.
                foreach (MPlan plan in tPlans)
                {
                    var tViewModel = new DownloadViewModel();
                    tViewModel.Name = plan.Name;
                    tViewModel.ID = plan.ID;
                    tViewModel.ProSelected = false;
                    tViewModel.Local = EPlanDownloadStatus.No;
                    if (dicLocalPlans != null && dicLocalPlans.ContainsKey(plan.ID))
                    {
                        tViewModel.Local = EPlanDownloadStatus.Already;
                    }

                    tViewModel.VLocal = tViewModel.Local.GetAttachBinderData();
                    tViewModel.OnlineStatus = plan.OnlineStatus;
                    tViewModel.VOnlineStatus = plan.OnlineStatus.GetAttachBinderData();

                    // DataList is only appended to here and never cleared, so a second run of
                    // ConstructorUI would add the plans again.
                    DataList.Add(tViewModel);
                }

                // Shows the rows, re-enables the search controls, then selects every row, so the
                // window opens with all plans selected.
                ToLoad();
                IsLoading(true);
                SelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 是否正在加载<br></br>
        /// 例如在加载中禁用
        /// </summary>
        /// <param name="a"> </param>
        private void IsLoading(bool a)
        {
            // An argument of true means loading has finished: the search controls are enabled and
            // the label is hidden; false disables them and shows Label_Load.
            void tIsLoading()
            {
                comboBox_Search.IsEnabled = a;
                textBox_Search.IsEnabled = a;

                if (a)
                {
                    Label_Load.Visibility = Visibility.Collapsed;
                }
                else
                {
                    Label_Load.Visibility = Visibility.Visible;
                }
            }

            // Run through InvokeHelper with a grid control because ConstructorUI calls this from a
            // thread-pool thread.
            InvokeHelper.Invoke(DataGrid_Plan, tIsLoading);
        }

        /// <summary>
        /// 文件加载提示
        /// </summary>
        /// <param name="a"> </param>
        private void LabelLoadController(string a)
        {
            void tLabelLoadController()
            {
                Label_Load.Visibility = Visibility.Visible;
                // Makes the label visible as well as setting its text, so the message replaces the
                // loading text and stays on screen.
                Label_Load.Content = a;
            }

            InvokeHelper.Invoke(DataGrid_Plan, tLabelLoadController);
        }

        /// <summary>
        /// 搜索延时触发
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void SearchDispatcherTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                ToLoad();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes each burst of typing cause one reload, even if ToLoad
                // throws.
                SearchDispatcherTimer.Stop();
            }
        }

        /// <summary>
        /// 文本变化
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stop and Start reset the countdown, so each keystroke pushes the reload back by
                // a full interval; typing three letters 100 ms apart with a 300 ms delay reloads
                // once, 300 ms after the last letter.
                if (SearchDispatcherTimer.IsEnabled)
                {
                    SearchDispatcherTimer.Stop();
                }

                SearchDispatcherTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 必要数据的获取
        /// </summary>
        public void ToLoad()
        {
            // Called from the search timer, the search type box, column sorting and the
            // thread-pool load, and each time it rebuilds the shown rows from the full DataList.
            try
            {
                void tUpdateUI()
                {
                    // The text and type are read through InvokeHelper because WPF controls must be
                    // read on their own thread and ToLoad also runs from ConstructorUI; with
                    // nothing selected, Type stays 0, a plain name search.
                    SearchModel.Text = textBox_Search.Text.Trim();
                    SearchModel.Type = 0;

                    if (comboBox_Search.SelectedItem != null)
                    {
                        var tItem = comboBox_Search.SelectedItem as CommonControlItem;
                        SearchModel.Type = (int)tItem.Value;
                    }
                }

                InvokeHelper.Invoke(comboBox_Search, tUpdateUI);

                var tRSList = new List<DownloadViewModel>();
                foreach (var tViewModel in DataList)
                {
                    if (DownLoadSearchFilter(tViewModel))
                    {
                        tRSList.Add(tViewModel);
                    }
                }

                // Order_Index holds the header text of the sorted column in the current language,
                // so the comparer matches it against the same EditorLang labels; tInt flips each
                // result for descending order, turning a comparison of 1 into -1.
                if (!string.IsNullOrEmpty(Order_Index))
                {
                    var tInt = 1;
                    if (Order_Type == ESqlOrder.Desc)
                    {
                        tInt = -1;
                    }

                    tRSList.Sort((x, y) =>
                    {
                        switch (Order_Index)
                        {
                            // 按名称排序
                            case var @case when @case == EditorLang.GetLangLabel(EditorKey.Name):
                                // Name uses string.CompareTo, which is culture-sensitive; Status
                                // sorts by the display value of the download state and Quality by
                                // the display value of the online status.
                                return tInt * x.Name.CompareTo(y.Name);
                            // 按状态排序
                            case var case1 when case1 == EditorLang.GetLangLabel(EditorKey.Status):
                                return tInt * x.VLocal.CompareTo(y.VLocal);
                            case var case2 when case2 == EditorLang.GetLangLabel(EditorKey.Quality):
                                return tInt * x.VOnlineStatus.CompareTo(y.VOnlineStatus);
                        }

                        return 1;
                    });
                }

                ToLoadUI(tRSList);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 搜索过滤
        /// </summary>
        /// <param name="a">方案</param>
        /// <returns></returns>
        private bool DownLoadSearchFilter(DownloadViewModel a)
        {
            try
            {
                if (SearchModel == null)
                {
                    return true;
                }

                // Every case lowercases both sides and uses Contains, so the text "ab" matches a
                // name "TAB1"; an empty search text matches every row that passes the case's other
                // test.
                switch (SearchModel.Type)
                {
                    case 0:
                        if (!string.IsNullOrEmpty(SearchModel.Text))
                        {
                            return a.Name.ToLower().Contains(SearchModel.Text.ToLower());
                        }

                        return true;
                    // 方案质量
                    case 1:
                        // The quality search keeps only plans whose online status is Effective,
                        // then applies the name text.
                        if (a.OnlineStatus == EOnlineStatus.Effective)
                        {
                            if (!string.IsNullOrEmpty(SearchModel.Text))
                            {
                                return a.Name.ToLower().Contains(SearchModel.Text.ToLower());
                            }

                            return true;
                        }

                        return false;
                    // 下载状态
                    case 2:
                        // The download status search keeps only plans already present locally,
                        // then applies the name text.
                        if (a.Local == EPlanDownloadStatus.Already)
                        {
                            if (!string.IsNullOrEmpty(SearchModel.Text))
                            {
                                return a.Name.ToLower().Contains(SearchModel.Text.ToLower());
                            }

                            return true;
                        }

                        return false;
                    default:
                        return true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // A row whose filter throws, for example one with a null Name while search text is
                // entered, is left out instead of stopping the whole list.
                return false;
            }
        }

        private void RadioButton_DataAll_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // StackPanel_Data is shown only in plan download mode; the other radio button
                // hides it.
                StackPanel_Data.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void RadioButton_StatusQuality_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                StackPanel_Data.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void DownloadAdd_Loaded(object sender, RoutedEventArgs e)
        {
            // The discard drops the bool returned by QueueUserWorkItem; ConstructorUI then runs
            // off the UI thread with a null state.
            _ = ThreadPool.QueueUserWorkItem(ConstructorUI, null);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void PushNewbieButton_No_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 返回结果
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void PushNewbieButton_Yes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ReturnData is set before validation, so it still holds the last attempt when a
                // check fails and the window stays open; if the helper behind GetDownloadInfo
                // returned null, reading Type throws and the catch below logs it, which also
                // leaves the window open.
                ReturnData = GetDownloadInfo();

                if (ReturnData.Type == DownloadType.SelectDownload)
                {
                    // With clear-other ticked, an empty selection is accepted; without it, at
                    // least one plan must be selected, otherwise a message is shown and the window
                    // stays open.
                    if (!ReturnData.ClearOther)
                    {
                        if (ReturnData.PlanIDs == null || ReturnData.PlanIDs.Count == 0)
                        {
                            _ = MessageDialog.Show(EditorLang.GetLangLabel(EditorKey.DownloadLanguage), EditorLang.GetLangLabel(EditorKey.DownloadLanguageValue), MessageBoxButton.OK);
                            return;
                        }
                    }

                    // The clear-other choice is saved only for plan downloads that pass
                    // validation, and Load reads it back the next time the window opens.
                    if (ReturnData.ClearOther)
                    {
                        EditorSettingManager.SaveDownloadSelectSetting(new DownloadSelectSetting
                        {
                            ClearOther = true
                        });
                    }
                    else
                    {
                        EditorSettingManager.SaveDownloadSelectSetting(new DownloadSelectSetting
                        {
                            ClearOther = false
                        });
                    }
                }

                if (ReturnData.Type == DownloadType.TemplateDownload)
                {
                    // Template IDs include only selected plans that are already stored locally, so
                    // a selection made up only of plans not yet downloaded also triggers this
                    // message.
                    if (ReturnData.PlanIDs == null || ReturnData.PlanIDs.Count == 0)
                    {
                        _ = MessageDialog.Show(EditorLang.GetLangLabel(EditorKey.DownloadTemplates), EditorLang.GetLangLabel(EditorKey.DownloadTemplatesValue), MessageBoxButton.OK);
                        return;
                    }
                }

                // The window closes before the download command starts, and the command receives
                // Owner instead of this window.
                Close();

                switch (ReturnData.Type)
                {
                    case DownloadType.SelectDownload:
                        Command.DownloadCommand.CmdDownloadProject(CurrentDBKey, ReturnData, Owner);
                        break;
                    case DownloadType.TemplateDownload:
                        Command.DownloadCommand.CmdDownloadMeta(CurrentDBKey, ReturnData, Owner);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获取返回结果
        /// </summary>
        /// <returns> </returns>
        private DownloadSelectInfo GetDownloadInfo()
        {
            var tSV = new DownloadSelectInfo();
            try
            {
                // The radio button alone decides the kind of result; any state where
                // radioButton_DataAll is not checked counts as template mode.
                if (radioButton_DataAll.IsChecked == true)
                {
                    tSV = GetSelectPlanInfo();
                }
                else
                {
                    tSV = GetLatestTemplatePlanInfo();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            return tSV;
        }

        /// <summary>
        /// 获取选择方案信息
        /// </summary>
        /// <returns> </returns>
        private DownloadSelectInfo GetSelectPlanInfo()
        {
            try
            {
                // PlanIDs starts as an empty list rather than null, so an empty selection still
                // gives a list with Count 0.
                var tReturnSV = new DownloadSelectInfo();
                tReturnSV.PlanIDs = new List<long>();
                tReturnSV.Type = DownloadType.SelectDownload;

                // 1.方案ID
                var tViewModels = MemoryGridHelper.ToGetSelectedDatas();

                if (tViewModels != null && tViewModels.Count > 0)
                {
                    foreach (var tModel in tViewModels)
                    {
                        tReturnSV.PlanIDs.Add(tModel.ID);
                    }
                }

                // IsAllAccount compares against DataList, the full unfiltered list; with 10 plans
                // loaded and 4 selected IDs, it is false even if those 4 are all the rows the
                // filter shows.
                if (DataList == null || DataList.Count == tReturnSV.PlanIDs.Count)
                {
                    tReturnSV.IsAllAccount = true;
                }
                else
                {
                    tReturnSV.IsAllAccount = false;
                }

                // 2.是否清除其他
                if (checkBox_ClearOther.IsChecked == true)
                {
                    tReturnSV.ClearOther = true;
                }
                else
                {
                    tReturnSV.ClearOther = false;
                }

                return tReturnSV;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取最新模板方案信息
        /// </summary>
        /// <returns> </returns>
        private DownloadSelectInfo GetLatestTemplatePlanInfo()
        {
            try
            {
                var tReturnSV = new DownloadSelectInfo();
                tReturnSV.PlanIDs = new List<long>();
                tReturnSV.Type = DownloadType.TemplateDownload;

                // Any selected plan not marked Already is skipped silently, so the result can be
                // smaller than the selection.
                var tViewModels = MemoryGridHelper.ToGetSelectedDatas();

                if (tViewModels != null && tViewModels.Count > 0)
                {
                    foreach (var tModel in tViewModels)
                    {
                        if (tModel.Local == EPlanDownloadStatus.Already)
                        {
                            tReturnSV.PlanIDs.Add(tModel.ID);
                        }
                    }
                }

                return tReturnSV;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 搜索类型变化
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void ComboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the search type reloads at once, without the typing delay.
            ToLoad();
        }

        /// <summary>
        /// 表格修改一条数据之前将其删除
        /// </summary>
        private void ToGridClearProject()
        {
        }

        /// <summary>
        /// Assigned to GridSetSelectValue; writes the selection state b into the row's ProSelected
        /// flag, and an item that is not a DownloadViewModel throws and is only logged.
        /// </summary>
        private void ToGridSetSelectValue(object item, bool b)
        {
            try
            {
                (item as DownloadViewModel).ProSelected = b;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 选中数量变更
        /// </summary>
        private void ToGridSelectCountChanged(int currentSelectCount, int currentAllCount)
        {
            try
            {
                // Maps the counts to the three checkbox states: no rows or none selected gives
                // false, all selected gives true, and anything else gives null, so 3 of 5 selected
                // shows the indeterminate state.
                if (currentAllCount == 0 || currentSelectCount == 0)
                {
                    InvokeSelectAllCheck(false);
                }
                else if (currentSelectCount == currentAllCount)
                {
                    InvokeSelectAllCheck(true);
                }
                else
                {
                    InvokeSelectAllCheck(null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        private void ToGridCopyItem(object item1, object item2)
        {
            try
            {
                var tItem1 = item1 as DownloadViewModel;
                var tItem2 = item2 as DownloadViewModel;

                // Casts both items to DownloadViewModel and calls Copy on the first with the
                // second; a failed cast leaves a null that throws and is only logged.
                tItem1.Copy(tItem2);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 排序触发事件
        /// </summary>
        /// <param name="dataIndexBinding"> </param>
        /// <param name="sortDirection"> </param>
        private void ToGridSortBindingDataIndex(string dataIndexBinding, ListSortDirection? sortDirection)
        {
            // The sort key is the column's binding text; an empty one falls back to the Name
            // label, and a null direction is treated as ascending.
            Order_Index = dataIndexBinding;

            if (string.IsNullOrEmpty(Order_Index))
            {
                Order_Index = EditorLang.GetLangLabel(EditorKey.Name);
            }

            switch (sortDirection)
            {
                case ListSortDirection.Ascending:
                    Order_Type = ESqlOrder.Asc;
                    break;
                case ListSortDirection.Descending:
                    Order_Type = ESqlOrder.Desc;
                    break;
                default:
                    Order_Type = ESqlOrder.Asc;
                    break;
            }

            // Reloading after a sort change keeps the current search applied to the newly sorted
            // list.
            ToLoad();
        }

        private void CommandBinding_SelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Ctrl+A always selects every row; pressing it again does not toggle back to none.
                SelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 列表点击事件
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void Check_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectAll();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Check_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectNone();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 调用 SelectAllCheck 选择器
        /// </summary>
        /// <param name="value"> </param>
        private void InvokeSelectAllCheck(bool? value)
        {
            void tAction()
            {
                // _isLoading is raised while IsChecked is set, so the Checked and Unchecked
                // handlers fired by this assignment return early in SelectAll and SelectNone
                // instead of changing the selection again.
                _isLoading = true;
                SelectAllCheck.IsChecked = value;
                _isLoading = false;
            }

            if (this != null)
            {
                // Passed through InvokeHelper because SelectAll also runs from ConstructorUI on a
                // thread-pool thread.
                InvokeHelper.InvokeOnCheck(SelectAllCheck, tAction);
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void SelectAll()
        {
            try
            {
                // Returns when the call comes from InvokeSelectAllCheck setting the checkbox,
                // which would otherwise loop back here.
                if (_isLoading)
                {
                    return;
                }

                // Clears first, then selects indexes 0 to Count-1 of ToGetAllDatas and updates the
                // binding once after the loop rather than per row; the checkbox is set to checked
                // at the end even when the list is null or empty.
                MemoryGridHelper.ToClearSelect();
                var tList = MemoryGridHelper.ToGetAllDatas();
                if (tList != null)
                {
                    for (var i = 0; i < tList.Count; i++)
                    {
                        MemoryGridHelper.ToSetSelect(i);
                    }
                }

                MemoryGridHelper.ToBindingDataUpdate();

                InvokeSelectAllCheck(true);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        private void SelectNone()
        {
            try
            {
                if (_isLoading)
                {
                    return;
                }

                // When nothing is selected, the clear, the binding update and the checkbox change
                // are all skipped.
                if (MemoryGridHelper.ToGetSelectCount() != 0)
                {
                    MemoryGridHelper.ToClearSelect();

                    MemoryGridHelper.ToBindingDataUpdate();

                    InvokeSelectAllCheck(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}

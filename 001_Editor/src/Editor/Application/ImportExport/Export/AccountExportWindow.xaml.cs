/*
 * A modal export dialog that gathers what is needed to export an account's structure: the plans
 * and groups ticked in a tree, the data levels to include, the export structure, the file format
 * and the target path. Typing in the search box restarts a timer, so the tree is filtered once the
 * user pauses, and an input-method flag stops half-composed text from starting searches. Picking a
 * structure or a file type rewrites the visible options and hint labels, and two sub dialogs
 * supply extra idea types that are kept in two lists. Save checks the selection, asks for a path,
 * fills ReturnData and sets ReturnResult before closing, and callers read both after the window
 * closes.
 */
using Editor.Application.Manager;
using Editor.Application.MainWindow;
using Editor.Application.Operate.Advanced;
using Editor.BLL;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Export;
using Editor.Domain.Config;
using Microsoft.Win32;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using System.Windows.Threading;

namespace Editor.Application.ImportExport.Export
{
    /// <summary>
    /// AccountExportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AccountExportWindow : PopupWindow
    {
        /// <summary>
        /// 启动搜索定时器
        /// </summary>
        private DispatcherTimer mSearchTimer;

        /// <summary>
        /// 数据库Key
        /// </summary>
        private DBKey mKey;

        /// <summary>
        /// 树控件操作助手类
        /// </summary>
        private EditorSelectTreeHelper mTreeHelper;

        /// <summary>
        /// 导出选择结果
        /// </summary>
        public ExportSelectModel ReturnData;
        /// <summary>
        /// 高/中由概念类型限制的数据类型集合
        /// </summary>
        private List<EDataType> mAdvLimitDataType ;
        /// <summary>
        /// 创意（子链接）由概念类型限制的数据类型集合
        /// </summary>
        private List<EDataType> mIdeaLimitDataType;

        /// <summary>
        /// 导出文件类型(默认：Excel)
        /// </summary>
        private EExportFileType mFileType = EExportFileType.Excel;
        /// <summary>
        /// 导出结构类型
        /// </summary>
        private EExportSelectType mSelectType = EExportSelectType.AllSelect;

        /// <summary>
        /// 窗口返回结果，true：导出；false：取消
        /// </summary>
        public bool ReturnResult;

        /// <summary>
        /// True while an input method is composing text in the search box;
        /// textBox_Search_TextChanged ignores changes while it is set, so partly composed text is
        /// never searched.
        /// </summary>
        private bool isTextInput = false;
        /// <summary>
        /// 构造方法
        /// </summary>
        public AccountExportWindow(DBKey aKey)
        {
            // The two limit lists start empty rather than null, so counting them and AddRange work
            // before either sub dialog has been opened.
            this.mAdvLimitDataType = new List<EDataType>();
            this.mIdeaLimitDataType = new List<EDataType>();

            // InitializeComponent must run before InitControl, which attaches handlers to the
            // named XAML controls it creates.
            this.InitializeComponent();

            // The key is stored before the Loaded handler can fire, because that handler passes it
            // to the tree load; it also goes into each search task and into the export model built
            // on save.
            this.mKey = aKey;

            this.InitControl();
        }

        #region 各控件事件方法
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitControl()
        {
            // The tree helper wraps MySelectTree and limits it to account, plan and group nodes.
            // It later loads and filters the tree and reports the plan and group selections. If
            // any step throws, the exception is logged and the wiring after it is skipped, but the
            // constructor still returns.
            try
            {
                //树形结构控件绑定及初始化
                this.mTreeHelper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });

                // Only handlers are attached here; the tree itself is filled later, in
                // AccountExportWindow_Loaded.
                this.Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);
                this.Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
                this.Loaded += new RoutedEventHandler(AccountExportWindow_Loaded);
               
                // Both sub dialog buttons use PreviewMouseDown, so the dialog opens on the mouse
                // press, before the control handles the click itself.
                this.Level_ExpandIdea.PreviewMouseDown += new MouseButtonEventHandler(Level_ExpandIdea_MouseDown);
                this.Level_SeniorIdea.PreviewMouseDown += new MouseButtonEventHandler(Level_SeniorIdea_MouseDown);

                //绑定搜索类型
                this.comboBox_Search.SelectedValuePath = "类型";
                this.comboBox_Search.DisplayMemberPath = "Text";
                this.comboBox_Search.ItemsSource = CommonDataSource.ExportSearchSource;
                // The default index is set before SelectionChanged is subscribed, so no search
                // runs during construction.
                this.comboBox_Search.SelectedIndex = 0;
                this.comboBox_Search.SelectionChanged += new SelectionChangedEventHandler(Search_comboBox_SelectionChanged);

                //绑定导出结构
                this.Combox_ExportStructure.SelectedValuePath = "类型";
                this.Combox_ExportStructure.DisplayMemberPath = "Text";
                this.Combox_ExportStructure.ItemsSource = CommonDataSource.ExportStructureSource;
                // Index 2 is selected before the handler is attached, so
                // Combox_ExportStructure_SelectionChanged does not run at startup and mSelectType
                // and the hint labels keep their initial values until the user picks another
                // entry.
                this.Combox_ExportStructure.SelectedIndex = 2;
                this.Combox_ExportStructure.SelectionChanged += new SelectionChangedEventHandler(Combox_ExportStructure_SelectionChanged);

                //绑定文件类型
                this.Combox_ExportType.SelectedValuePath = "类型";
                this.Combox_ExportType.DisplayMemberPath = "Text";
                this.Combox_ExportType.ItemsSource = CommonDataSource.ExportFileTypeSource;
                // Same order here: the default is set before the handler is attached, so mFileType
                // keeps its Excel initializer at startup.
                this.Combox_ExportType.SelectedIndex = 0;
                this.Combox_ExportType.SelectionChanged += new SelectionChangedEventHandler(Combox_ExportType_SelectionChanged);

                //搜索框输入法事件
                TextCompositionManager.AddPreviewTextInputHandler(this.textBox_Search, new TextCompositionEventHandler(OnPreviewTextInput));
                // Start, update and input handlers together maintain isTextInput: the start
                // handler sets it, and either an update with empty composition text or committed
                // input clears it.
                TextCompositionManager.AddPreviewTextInputStartHandler(this.textBox_Search, new TextCompositionEventHandler(OnPreviewTextStartInput));
                TextCompositionManager.AddPreviewTextInputUpdateHandler(this.textBox_Search, new TextCompositionEventHandler(OnPreviewTextUpdate));

                // Debounce timer: each accepted text change restarts it, and its tick runs one
                // tree search and stops it, so a burst of keystrokes produces one search.
                this.mSearchTimer = new DispatcherTimer();
                // This five-argument TimeSpan constructor takes days, hours, minutes, seconds and
                // milliseconds, so TextSearchDelay is read as milliseconds; a value of 500 fires
                // the search half a second after the last accepted change.
                this.mSearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                this.mSearchTimer.Tick += new EventHandler(ExecuteSearch);
                this.textBox_Search.TextChanged += new TextChangedEventHandler(textBox_Search_TextChanged);

				// Plan, group and keyword start checked; mSetNormalIdeaVisibility applies the same
				// three checks each time the structure changes.
				this.Level_Plan.IsChecked = true;
				this.Level_Group.IsChecked = true;
				this.Level_Keyword.IsChecked = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        /// <summary>
        /// TextInput输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Committed text ends the composition, so the flag is cleared and the text change that
            // follows is searched.
            this.isTextInput = false;
        }

        /// <summary>
        /// PreviewTextInputStart输入开始事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewTextStartInput(object sender, TextCompositionEventArgs e)
        {
            // From here on, text changes are skipped until the composition is committed or
            // emptied.
            this.isTextInput = true;
        }

        /// <summary>
        /// PreviewTextInputUpdate输入更新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewTextUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Empty composition text means nothing is left being composed, so text changes are
                // acted on again.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    this.isTextInput = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("[OnPreviewTextUpdate]", ex);
            }
        }
        /// <summary>
        /// Tick handler for the debounce timer. The finally block stops the timer, so the search
        /// runs once per pause even when it throws.
        /// </summary>
        private void ExecuteSearch(object sender, EventArgs e)
        {
            try
            {
                this.mSearchThreadRun();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                mSearchTimer.Stop();
            }
        }

        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (this.isTextInput) return;
                string tSearch = this.textBox_Search.Text;
                // Stopping an enabled timer before Start restarts its countdown, so only the last
                // change in a burst leads to a search.
                if (mSearchTimer.IsEnabled) mSearchTimer.Stop();
                mSearchTimer.Start();
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 树形搜索
        /// </summary>
        private void mSearchThreadRun()
        {
            try
            {
                // Builds a search task from the database key, the trimmed text and the chosen
                // search type, then hands it to the tree helper, which does the filtering. It is
                // called by the timer tick and, with no delay, by the search type combo.
                TreeViewSearchTask tTask = new TreeViewSearchTask();
                tTask.Key = mKey;

                // Trimming means surrounding spaces alone do not change the result; an empty
                // string is still passed as the text condition.
                string tSearch = this.textBox_Search.Text.Trim();
                tTask.Search[TreeViewSearchType.Text] = tSearch;

                if (this.comboBox_Search.SelectedItem != null)
                {
                    // The selected item is read as CommonControlItem and its Value is cast to int
                    // to choose extra conditions.
                    int tSearchValue = (int)(this.comboBox_Search.SelectedItem as CommonControlItem).Value;
                    // Search type 1 adds a condition that shows only entries that are paused;
                    // every other value searches by text alone.
                    switch (tSearchValue)
                    {
                        case 1://暂停
                            tTask.Search[TreeViewSearchType.Pause] = EPause.Pause;
                            break;
                        default:
                            break;
                    }
                }
                // Focus is recorded before disabling, because a disabled WPF element loses
                // keyboard focus. It is restored afterwards only if the box had it, so a search
                // started from the combo does not pull focus into the text box.
                bool isFocus = this.textBox_Search.IsFocused;
                this.textBox_Search.IsEnabled = false;

                this.mTreeHelper.ToSearch(tTask);

                this.textBox_Search.IsEnabled = true;
                if (isFocus) this.textBox_Search.Focus();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 复制导出选择对象
        /// </summary>
        /// <param name="aKey"></param>
        /// <returns></returns>
        private ExportSelectModel GetExportQuery(DBKey aKey)
        {
            // Builds the export model from the key, the structure from the combo, the ID flag, the
            // plan and group selections and a new report filter. If anything throws, it is logged
            // and the model is returned with the fields set before the failure. Button_Save_Click
            // adds the data types and the file path.
            ExportSelectModel tResult = new ExportSelectModel();
            try
            {
                tResult.Key = aKey;

                CommonControlItem tItem = this.Combox_ExportStructure.SelectedItem as CommonControlItem;
                // The structure is read from the combo's current item, not from mSelectType.
                tResult.ExportType = (EExportSelectType)tItem.Value;

                // IsChecked is a nullable bool, so an indeterminate checkbox counts as unchecked.
                if (this.checkBox_ID.IsChecked == true) tResult.NeedID = true;
                else tResult.NeedID = false;

                tResult.SelectUuids = this.mTreeHelper.GetSelectPlanIndex();

                tResult.SelectGroupUuids = this.mTreeHelper.GetSelectGroupIndex();

                // The new filter object receives only the start date, end date and show-report
                // flag of FilterManager.ReportFilter; its other fields keep their defaults.
                tResult.ReportFilter = new Domain.Common.Report.GridReportFilter();
                tResult.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                tResult.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                tResult.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            return tResult;
        }

        /// <summary>
        /// 获取需要导出的数据类型
        /// </summary>
        /// <returns></returns>
        private List<EDataType> GetExportDataType()
        {
            // Collects the levels to export: sub dialog idea types, then the checked sublink, idea
            // and keyword boxes, then plan and group as parents. It then sorts by numeric value
            // and swaps idea and keyword. Example: with only Level_Keyword checked and both lists
            // empty, Keyword pulls in Plan and Group, and the sort orders the three. With nothing
            // checked and both lists empty, the result is empty and Save shows a warning. Account
            // is never added.
            List<EDataType> tResultValue = new List<EDataType>();
            try
            {
                // High-level and extended idea types picked in the sub dialogs are added first; the
                // sort below sets their final position.
                if (this.mAdvLimitDataType != null && this.mAdvLimitDataType.Count > 0)
                {
                    tResultValue.AddRange(this.mAdvLimitDataType);
                }
                if (this.mIdeaLimitDataType != null && this.mIdeaLimitDataType.Count > 0)
                {
                    tResultValue.AddRange(this.mIdeaLimitDataType);
                }
                // None of these three adds checks for an existing entry, so a type that a sub
                // dialog list already holds can appear twice.
                if (Level_Sublink.IsChecked == true) tResultValue.Add(EDataType.Sublink);
                if (Level_Idea.IsChecked == true) tResultValue.Add(EDataType.Idea);
                if (Level_Keyword.IsChecked == true) tResultValue.Add(EDataType.Keyword);
                // Any type collected so far pulls in Plan and Group, each added only if it is
                // missing.
                if (tResultValue != null && tResultValue.Count > 0)
                {
                    if (!tResultValue.Contains(EDataType.Plan))
                        tResultValue.Add(EDataType.Plan);
                    if (!tResultValue.Contains(EDataType.Group))
                        tResultValue.Add(EDataType.Group);
                }
                // Group alone still brings in Plan, while Plan alone adds only Plan, so checking
                // just Level_Plan gives a one-element list.
                if (Level_Group.IsChecked == true)
                {
                    if (!tResultValue.Contains(EDataType.Plan))
                        tResultValue.Add(EDataType.Plan);
                    if (!tResultValue.Contains(EDataType.Group))
                        tResultValue.Add(EDataType.Group);
                }
                if (Level_Plan.IsChecked == true)
                {
                    if (!tResultValue.Contains(EDataType.Plan))
                        tResultValue.Add(EDataType.Plan);
                }
                  // Orders ascending by the underlying integer of each EDataType, the same as
                  // comparing the two values directly.
                  tResultValue.Sort((xm, ym) =>
                {
                    int x = (int)xm;
                    int y = (int)ym;

                    if (x < y)
                    {
                        return -1;
                    }
                    else if (x > y)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                });
                // Idea and Keyword trade places after sorting. For example, if sorting gave Plan,
                // Group, Idea, Keyword, the result becomes Plan, Group, Keyword, Idea. FindIndex
                // takes the first match, so with duplicates only the first of each is swapped.
                if(tResultValue.Contains(EDataType.Idea) && tResultValue.Contains(EDataType.Keyword))
                {
                    int ideaIndex = tResultValue.FindIndex(x => x == EDataType.Idea);
                    int keywordIndex = tResultValue.FindIndex(x => x == EDataType.Keyword);
                    tResultValue[ideaIndex]=EDataType.Keyword;
                    tResultValue[keywordIndex] = EDataType.Idea;
                }

            }
            catch (Exception ex)
            {
                // On an exception the list built up to that point is returned.
                LogHelper.Log.Print.Error("获取需要导出的数据类型", ex);
            }
            return tResultValue;
        }

        #region 控件事件方法
        /// <summary>
        /// 搜索类型切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Search_comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new search type is applied at once, without going through the debounce timer.
            this.mSearchThreadRun();
        }

        /// <summary>
        /// 导出结构切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Combox_ExportStructure_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.Combox_ExportStructure.SelectedItem != null)
                {
                    CommonControlItem tItem = this.Combox_ExportStructure.SelectedItem as CommonControlItem;
                    // mSelectType changes only here; with no selected item it keeps its previous
                    // value.
                    this.mSelectType = (EExportSelectType)tItem.Value;
                }

                // Each structure change first restores the keyword, idea, sublink and high-level
                // idea controls and the default plan, group and keyword checks, so each branch
                // below starts from the same state.
                InvokeHelper.Invoke(this, () =>
                {
                    this.mSetNormalIdeaVisibility();
                });

                // Exactly one hint label is shown: LabelForAll for AllSelect, LabelForAccount for
                // BasicInfo and LabelForBasic for any other structure.
                if (this.mSelectType == EExportSelectType.AllSelect)
                {
                    InvokeHelper.Invoke(this, () =>
                    {
                        this.LabelForAll.Visibility = Visibility.Visible;

                        this.LabelForBasic.Visibility = Visibility.Hidden;
                        this.LabelForAccount.Visibility = Visibility.Hidden;
                    });
                }
                else if (this.mSelectType == EExportSelectType.BasicInfo)
                {
                    InvokeHelper.Invoke(this, () =>
                    {
                        this.LabelForAll.Visibility = Visibility.Hidden;
                        this.LabelForAccount.Visibility = Visibility.Visible;

                        this.LabelForBasic.Visibility = Visibility.Hidden;

                        // In this branch only the 创意 and 子链接 checkboxes are kept and checked. All
                        // other checkboxes in the panel are unchecked and hidden.
                        foreach (var element in NormalIdeas.Children)
                        {
                            if (element is CheckBox)
                            {
                                CheckBox cb = element as CheckBox;
                                // Checkboxes are matched by their Name, so renaming either one in
                                // XAML changes which boxes stay visible and checked.
                                if (cb.Name.Equals("Level_Idea") ||
                                    cb.Name.Equals("Level_Sublink"))
                                {
                                    cb.IsChecked = true;
                                }
                                else
                                {
                                    cb.IsChecked = false;
                                    cb.Visibility = Visibility.Hidden;
                                }
                            }
                        }
                        // With the high-level idea entry hidden and both lists cleared, no sub
                        // dialog idea types reach GetExportDataType for this structure.
                        this.Level_SeniorIdea.Visibility = Visibility.Hidden;
                        mIdeaLimitDataType.Clear();
                        mAdvLimitDataType.Clear();
                    });
                }
                else
                {
                    // Any other structure only switches the hint label; the checks set by
                    // mSetNormalIdeaVisibility are kept.
                    InvokeHelper.Invoke(this, () =>
                    {
                        this.LabelForAll.Visibility = Visibility.Hidden;
                        this.LabelForAccount.Visibility = Visibility.Hidden;

                        this.LabelForBasic.Visibility = Visibility.Visible;
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("导出结构切换事件", ex);
            }
        }
        /// <summary>
        /// 导出文件类型切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Combox_ExportType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.Combox_ExportType.SelectedItem != null)
                {
                    CommonControlItem tItem = this.Combox_ExportType.SelectedItem as CommonControlItem;
                    // mFileType keeps its previous value when nothing is selected; Save reads it
                    // to pick the file extension.
                    this.mFileType = (EExportFileType)tItem.Value;
                }
                // Excel shows LabelForCSV and hides LabelForJBK; every other file type does the
                // reverse.
                if (this.mFileType == EExportFileType.Excel)
                {
                    InvokeHelper.Invoke(this, () =>
                    {
                        this.LabelForCSV.Visibility = Visibility.Visible;
                        this.LabelForJBK.Visibility = Visibility.Hidden;
                    });
                }
                else
                {
                    InvokeHelper.Invoke(this, () =>
                    {
                        this.LabelForCSV.Visibility = Visibility.Hidden;
                        this.LabelForJBK.Visibility = Visibility.Visible;
                    });
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("导出文件类型切换事件", ex);
            }
        }
        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AccountExportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree loads once the window has loaded rather than in the constructor, using
                // mKey and the id list { -1 }.
                this.mTreeHelper.ToLoadAsyn(this.mKey, new List<long>() { -1 });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing here leaves ReturnResult false and ReturnData null.
                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checks run in order: a plan must be selected in the tree, then at least one
                // export level. Each failure shows a message and returns, leaving the window open.
                List<long> tSelects = this.mTreeHelper.GetSelectPlanIndex();
                if (tSelects == null || tSelects.Count == 0)
                {
                    MessageDialog.Show("请选择推广计划。", "提示", MessageBoxButton.OK);
                    return;
                }


                List<EDataType> tExportDataType = this.GetExportDataType();
                if (tExportDataType == null || tExportDataType.Count == 0)
                {
                    MessageDialog.Show("请选择需要导出的账户结构层级。", "提示", MessageBoxButton.OK);
                    return;
                }

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                // The default name is the account name, a fixed suffix and a yyyyMMddHHmmss
                // timestamp, so exports made in different seconds get different names; the dialog
                // starts on the desktop.
                saveFileDialog.FileName = MainManager.CurrentUser.AccName + "_账户结构_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                saveFileDialog.DefaultExt = ".xls";
                saveFileDialog.Filter = "Excel 文档 (.xls)|*.xls";
                // AccFile replaces the .xls extension and filter set above with .jbk; every other
                // file type is saved as .xls.
                if (this.mFileType == EExportFileType.AccFile)
                {
                    saveFileDialog.DefaultExt = ".jbk";
                    saveFileDialog.Filter = "百度凤巢账户文件 (.jbk)|*.jbk";
                }
                saveFileDialog.RestoreDirectory = true;
                // The result is built only when a path is confirmed; if the file dialog is
                // cancelled, this window stays open with its choices unchanged.
                if (saveFileDialog.ShowDialog() == true)
                {
                    this.ReturnData = this.GetExportQuery(this.mKey);
                    // The data types computed before the file dialog are reused, not computed
                    // again.
                    this.ReturnData.DataTypes = tExportDataType;
                    this.ReturnData.FilePath = saveFileDialog.FileName;
                    // ReturnResult is true exactly when ReturnData has been filled with the query,
                    // data types and path.
                    this.ReturnResult = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 选择创意类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Level_ExpandIdea_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the extended idea dialog modally with the HighLimit level type and the
                // current list, then shows the returned count on the button.
                ExpandIdeaOrSeniorIdea tWindow = new ExpandIdeaOrSeniorIdea(IdeaLevelType.HighLimit, this.mIdeaLimitDataType);
                tWindow.Owner = System.Windows.Application.Current.MainWindow;
                tWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                tWindow.ShowDialog();
                // Whatever the dialog returns replaces the list, including null; the count below
                // and GetExportDataType treat null as empty.
                this.mIdeaLimitDataType = tWindow.mReturnData;

                // multi-thread limit
                InvokeHelper.Invoke(this, () =>
                {
                    int tCount = 0;
                    if (this.mIdeaLimitDataType != null && this.mIdeaLimitDataType.Count > 0)
                    {
                        tCount = this.mIdeaLimitDataType.Count;
                    }
                    this.Level_ExpandIdea.Content = "扩展创意（共" + tCount.ToString() + "项）";
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("选择创意类型", ex);
            }
        }
        /// <summary>
        /// 选择高级创意类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Level_SeniorIdea_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same flow for high-level ideas: the AdvLimit level type, with the result stored
                // in mAdvLimitDataType and counted on Level_SeniorIdea.
                ExpandIdeaOrSeniorIdea tWindow = new ExpandIdeaOrSeniorIdea(IdeaLevelType.AdvLimit, this.mAdvLimitDataType);
                tWindow.Owner = System.Windows.Application.Current.MainWindow;
                tWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                tWindow.ShowDialog();
                this.mAdvLimitDataType = tWindow.mReturnData;

                // multi-thread limit
                InvokeHelper.Invoke(this, () =>
                {
                    int tCount = 0;
                    if (this.mAdvLimitDataType != null && this.mAdvLimitDataType.Count > 0)
                    {
                        tCount = this.mAdvLimitDataType.Count;
                    }
                    this.Level_SeniorIdea.Content = "高级创意（共" + tCount.ToString() + "项）";
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("选择高级创意类型", ex);
            }
        }
        #endregion

        /// <summary>
        /// 选择扩展创意/高级创意显隐
        /// </summary>
        private void mSetNormalIdeaVisibility()
        {
              // Resets the option panel: keyword, idea, sublink and high-level idea become
              // visible, and plan, group and keyword become checked. The idea and sublink checks
              // are not touched, so they stay checked after BasicInfo has set them.
              this.Level_Keyword.Visibility = Visibility.Visible;
                this.Level_Idea.Visibility = Visibility.Visible;
                this.Level_Sublink.Visibility = Visibility.Visible;


                this.Level_SeniorIdea.Visibility = Visibility.Visible;

                this.Level_Plan.IsChecked = true;
                this.Level_Group.IsChecked = true;
                this.Level_Keyword.IsChecked = true;


                // The count falls back to 0 when the list is null, for example after a sub dialog
                // returned null.
                int tCount = 0;
                if (this.mAdvLimitDataType != null)
                {
                    tCount = this.mAdvLimitDataType.Count;
                }
                this.Level_SeniorIdea.Content = "高级创意（共" + tCount.ToString() + "项）";
        }
        #endregion
  }
}

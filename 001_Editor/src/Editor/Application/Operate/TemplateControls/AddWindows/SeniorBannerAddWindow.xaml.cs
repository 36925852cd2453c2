/*
 * A popup window that adds a senior banner under plans the user picks in a tree of accounts, plans
 * and groups. When the window loads, the tree is filled asynchronously. A search box and four
 * radio buttons then filter it through ToSearchTree, and typing is debounced by a timer that waits
 * while IME composition is in progress. Save takes the selected group indexes, validates the model
 * from MyControl, applies the add defaults and sends the add command. The command's completion
 * callback closes the window on the dispatcher.
 */
namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Editor.Domain.Common;
    using Editor.Domain.CommEnum;
    using Editor.Domain.Config;
    using Editor.Application.MainWindow;
    using Pro.ExControls.Windows;
    

    /// <summary>
    /// SeniorBannerAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBannerAddWindow : PopupWindow
    {
        /// <summary>
        /// Used for tree loading, search tasks, control setup, validation and the add command.
        /// </summary>
        private DBKey AKey;
        /// <summary>
        /// Starts as the parents passed to the initial tree load and is replaced on save by the
        /// selected group indexes.
        /// </summary>
        private List<long> AParents;

        /// <summary>
        /// The selection tree is restricted to Account, Plan and Group nodes.
        /// </summary>
        private EditorSelectTreeHelper SelectTreeHelper;
        private DispatcherTimer SearchTimer; //搜索延时
        /// <summary>
        /// Set true when composition starts, and false when text is committed or the composition
        /// text becomes empty.
        /// </summary>
        private bool IsComposition; //是否正处于编辑构成状态

        public SeniorBannerAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            AKey = aKey;
            AParents = aParents;
            this.InitControl();
        }

        private void InitControl()
        {
            try
            {
                SelectTreeHelper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });
                // This is set before the Checked handlers are attached, so no search runs during
                // construction, before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += radioButton_All_Checked;
                radioButton_Empty.Checked += radioButton_Empty_Checked;
                radioButton_Effective.Checked += radioButton_Effective_Checked;
                radioButton_Pause.Checked += radioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                Loaded += EditPlanChannel_Loaded;
                MyControl.InitControl(AKey, this);

                // These three handlers track IME composition state, so TextChanged can skip
                // searching on uncommitted text.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, textBox_Search_PreviewTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, textBox_Search_PreviewTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, textBox_Search_PreviewTextInputUpdate);
                SearchTimer = new DispatcherTimer();
                // TextSearchDelay is read as milliseconds and is the quiet period that must pass
                // before a search runs.
                SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                SearchTimer.Tick += SearchTimer_Tick;
                textBox_Search.TextChanged += textBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void textBox_Search_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Committed text ends any composition, so later TextChanged events can start the timer
            // again.
            IsComposition = false;
        }

        private void textBox_Search_PreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
            IsComposition = true;
        }

        private void textBox_Search_PreviewTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An empty composition string means the composition was cleared, so it is treated
                // as ended.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    IsComposition = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("未知的构成编辑", ex);
            }
        }

        private void SearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                ToSearchTree();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping the timer in finally makes it one-shot: it searches once per quiet
                // period, even when the search throws.
                SearchTimer.Stop();
            }
        }

        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (IsComposition)    //正处于输入文字组合中，暂不搜索
                {
                    return;
                }
                // Restarting resets the countdown. With a delay of 300, keystrokes at 0, 100 and
                // 200 ms give a single search at about 500 ms.
                if (SearchTimer.IsEnabled)
                {
                    SearchTimer.Stop();
                }
                SearchTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void ToSearchTree()
        {
            try
            {
                TreeViewSearchTask tTask = new TreeViewSearchTask();
                tTask.Key = AKey;
                // The trimmed name is always added as a criterion, even when it is empty.
                string tName = textBox_Search.Text.Trim();
                tTask.Search[TreeViewSearchType.Name] = tName;
                // All adds no criterion beyond the name. Each other button adds exactly one extra
                // filter.
                if (radioButton_All.IsChecked == true)
                {
                    //全部
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // Empty filters on an existence criterion with status 0 for SeniorBanner data.
                    tTask.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist() { ExistStatus = 0, Type = EDataType.SeniorBanner };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    tTask.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    tTask.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                // Focus is captured first because disabling the box removes it. The box is
                // disabled while the search runs to block input, and focus is restored afterwards.
                bool tIsFocused = textBox_Search.IsFocused;
                textBox_Search.IsEnabled = false;
                SelectTreeHelper.ToSearch(tTask);
                textBox_Search.IsEnabled = true;
                if (tIsFocused)
                {
                    textBox_Search.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            ToSearchTree();
        }

        private void radioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            ToSearchTree();
        }

        private void radioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            ToSearchTree();
        }

        private void radioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            ToSearchTree();
        }

        /// <summary>
        /// The add command calls this when it finishes. Close is dispatched through InvokeHelper so
        /// it runs on the window's dispatcher.
        /// </summary>
        private void Add_Completed(List<long> obj)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    Close();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 窗口加载完毕
        /// </summary>
        private void EditPlanChannel_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree loads asynchronously, starting from the key and parent list passed to
                // the constructor.
                SelectTreeHelper.ToLoadAsyn(AKey, AParents);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The current tree selection overwrites the parents. A null or empty selection
                // shows a message and aborts the save.
                AParents = SelectTreeHelper.GetSelectGroupIndex();
                if (AParents == null || AParents.Count == 0)
                {
                    MessageDialog.Show("选择失败", "请选择要添加的计划！", System.Windows.MessageBoxButton.OK);
                    return;
                }
                var tModel = MyControl.GetDataModel();
                // Validation runs only after a selection exists. A null result counts as passing.
                var tValidResult = Editor.Bll.Validate.Template.SeniorBannerValidate.Validate(AKey, tModel);
                if (tValidResult != null && tValidResult.IsError)
                {
                    string tMessage = "";
                    // A missing message falls back to an empty string, so the dialog still
                    // appears.
                    if (!string.IsNullOrEmpty(tValidResult.Message))
                    {
                        tMessage = tValidResult.Message;
                    }
                    MessageDialog.Show(tMessage);
                    return;
                }
                // SetDefault mutates and returns the same model instance that was validated.
                var tResult = SetDefault(AKey, tModel);
                // Add_Completed is passed as the callback, so the window stays open until the
                // command reports completion.
                Command.AddCommand.AddSeniorBanner(AKey, AParents, tResult, Add_Completed);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// This applies the add defaults, then UpdateRepeat, then UpdateBak, in that order. If any
        /// step throws, the error is logged, the remaining steps are skipped, and the model is
        /// returned as it stands, so the add still goes ahead.
        /// </summary>
        private Editor.Domain.EditorDB.MSeniorBanner SetDefault(DBKey aKey, Editor.Domain.EditorDB.MSeniorBanner aModel)
        {
            try
            {
                Editor.BLL.EditorDB.BSeniorBanner.SetAddDefault(aKey, aModel);
                Editor.BLL.EditorDB.BSeniorBanner.UpdateRepeat(aModel);
                Editor.BLL.EditorDB.BSeniorBanner.UpdateBak(aModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return aModel;
        }
    }
}

/*
 * Runs a popup dialog that adds a senior booth item under folders the user picks in a selection
 * tree. The tree helper loads asynchronously once the window has loaded. The search box and four
 * radio buttons build a TreeViewSearchTask that filters the tree. Typing is debounced by a
 * DispatcherTimer, and no search is scheduled while an input method composition is in progress. On
 * save, the checked folders are read back, the model from the embedded control is validated and
 * given add defaults, and it is handed to AddCommand, whose completion callback closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Pro.ExControls.Windows;
using Editor.Application.MainWindow;
using Editor.Domain.Config;
using Editor.Domain.CommEnum;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Application.Command;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Bll.Validate.Template;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorBoothAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBoothAddWindow : Pro.ExControls.Windows.PopupWindow
    {
        /// <summary>
        /// Database key shared by the tree helper, the embedded control, validation, default
        /// setting and the add command.
        /// </summary>
        Editor.Domain.Common.DBKey m_Key;
        /// <summary>
        /// Holds the constructor's parent ids, which are used to load the tree, until save replaces
        /// them with the folders checked in the tree.
        /// </summary>
        List<Int64> m_Parents;
        EditorSelectTreeHelper m_SelectHelper;
        /// <summary>
        /// Debounce timer that delays the search until typing pauses.
        /// </summary>
        DispatcherTimer m_SearchTimer;
        /// <summary>
        /// True from composition start until final text arrives or an update carries empty
        /// composition text; while true, text changes schedule no search.
        /// </summary>
        bool m_IsCompositionText = false;

        public SeniorBoothAddWindow(Editor.Domain.Common.DBKey aKey, List<Int64> aParents)
        {
            // Must run before InitControl, which uses the named controls this creates.
            InitializeComponent();
            
            this.m_Key = aKey;
            this.m_Parents = aParents;

            InitControl();
        }

        private void InitControl()
        {
            try
            {
                m_SelectHelper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });

                // All is checked before the Checked handlers are attached, so this initial check
                // does not start a search.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += new RoutedEventHandler(OnSearchTypeChanged);
                radioButton_Empty.Checked += new RoutedEventHandler(OnSearchTypeChanged);
                radioButton_Effective.Checked += new RoutedEventHandler(OnSearchTypeChanged);
                radioButton_Pause.Checked += new RoutedEventHandler(OnSearchTypeChanged);

                Button_Save.Click += new RoutedEventHandler(OnSavedClick);
                Button_Cancel.Click += new RoutedEventHandler(OnCancelClick);

                // Tree loading waits for Loaded rather than running in the constructor.
                this.Loaded += new RoutedEventHandler(OnLoaded);

                MyControl.InitControl(m_Key, this);

                // These preview handlers on the search box drive m_IsCompositionText.
                TextCompositionManager.AddPreviewTextInputHandler(this.textBox_Search, OnPreviewTextInputHandler);
                TextCompositionManager.AddPreviewTextInputStartHandler(this.textBox_Search, OnTextInputStartHandler);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(this.textBox_Search, OnPreviewTextInputUpdateHandler);

                m_SearchTimer = new DispatcherTimer();
                // Uses the five-argument TimeSpan constructor, so EditorConfig.TextSearchDelay is
                // read as milliseconds.
                m_SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                m_SearchTimer.Tick += new EventHandler(OnSearchTimeUp);
                textBox_Search.TextChanged += new TextChangedEventHandler(OnTextChanged);
            }
            catch (Exception ex)
            {
                // A failure here is only logged, and only the wiring done before the exception
                // stays in place.
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPreviewTextInputHandler(object sender, TextCompositionEventArgs args)
        {
            // Final text has been committed, so the next TextChanged can schedule a search.
            m_IsCompositionText = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnTextInputStartHandler(object sender, TextCompositionEventArgs args)
        {
            m_IsCompositionText = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPreviewTextInputUpdateHandler(object sender, TextCompositionEventArgs args)
        {

            try
            {
                // An empty candidate string also ends the composition, for example when it is
                // cancelled.
                if (args.TextComposition.CompositionText.Length == 0)
                {
                    //如果候选字符为空 则标记为输入已完成
                    m_IsCompositionText = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("维护站点的查询输入框候选字段输入开始事件：OnPreviewTextInputUpdateHandler:", ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSearchTimeUp(object sender, EventArgs e)
        {
            try
            {
                // The finally block stops the timer even after this return, so each pause in
                // typing runs one search.
                DoSearch();
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                m_SearchTimer.Stop();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                //如果候选文字尚未输入完成
                if (m_IsCompositionText == true)
                {
                    // Changes made mid-composition are ignored; a later change schedules the
                    // search once the flag clears.
                    return;
                }

                // Restarting resets the countdown; with a 300 ms delay, three keys typed 100 ms
                // apart give one search 300 ms after the last key.
                if (m_SearchTimer.IsEnabled)
                {
                    m_SearchTimer.Stop();
                }

                m_SearchTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DoSearch()
        {
            try
            {
                // The task carries the key, the trimmed name text and at most one extra filter
                // chosen by the radio buttons.
                TreeViewSearchTask a_Task = new TreeViewSearchTask();

                a_Task.Key = m_Key;

                String a_SelectText = textBox_Search.Text.Trim();

                a_Task.Search[TreeViewSearchType.Name] = a_SelectText;

                // All adds no filter, so only the name text is matched.
                if (radioButton_All.IsChecked == true)
                {

                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    //空置状态设置
                    TreeViewSearchExist a_Exist = new TreeViewSearchExist()
                    {
                        ExistStatus = 0,
                        Type = EDataType.SeniorBooth
                    };
                    // Empty folders are those where no booth item exists (ExistStatus 0 for
                    // EDataType.SeniorBooth).
                    a_Task.Search[TreeViewSearchType.Exist] = a_Exist;
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    // Effective filters by online status.
                    a_Task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    // Pause filters by the pause flag.
                    a_Task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                // Focus is recorded first because disabling the box can take focus away; it is
                // restored after the search.
                bool a_IsFocus = textBox_Search.IsFocused;

                this.textBox_Search.IsEnabled = false;
                // The search box stays disabled while ToSearch runs so it takes no input in the
                // meantime.
                m_SelectHelper.ToSearch(a_Task);
                this.textBox_Search.IsEnabled = true;

                if (a_IsFocus)
                {
                    textBox_Search.Focus();
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSearchTypeChanged(object sender, RoutedEventArgs e)
        {
            // Checked fires only for the newly checked button, so each switch searches at once
            // without the debounce timer.
            DoSearch();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCompleted(List<Int64> obj)
        {
            try
            {
                // Passes OnCallback to InvokeHelper with this window and
                // DispatcherPriority.Normal, so closing goes through the window's dispatcher.
                InvokeHelper.InvokeOnCheck(this, new Action(OnCallback), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads the tree with the key and the parent ids given to the constructor.
                m_SelectHelper.ToLoadAsyn(m_Key, m_Parents);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSavedClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // A null or empty folder selection stops the save with a dialog, and nothing is
                // added.
                m_Parents = this.m_SelectHelper.GetSelectGroupIndex();
                if (m_Parents == null || m_Parents.Count == 0)
                {
                    MessageDialog.Show("未选择文件夹", "请选择文件夹。", MessageBoxButton.OK);
                    return;
                }

                MSeniorBooth aModel = this.MyControl.GetDataModel();

                // A null result counts as valid; an error with no message shows an empty dialog.
                ValidResult a_Result = Editor.Bll.Validate.Template.SeniorBoothValidate.Validate(m_Key, aModel);

                if (a_Result != null && a_Result.IsError)
                {
                    String a_Message = "";
                    if (!String.IsNullOrEmpty(a_Result.Message)) { a_Message = a_Result.Message; }
                    MessageDialog.Show(a_Message);
                    return;
                }

                // PrepareNewModel changes aModel in place and returns the same instance.
                MSeniorBooth a_NewModel = PrepareNewModel(m_Key, aModel);

                // The window stays open after this call and closes only when the command calls
                // OnCompleted.
                AddCommand.AddSeniorBooth(m_Key, m_Parents, a_NewModel, OnCompleted);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MSeniorBooth PrepareNewModel(Editor.Domain.Common.DBKey aKey, MSeniorBooth aModel)
        {
            try
            {
                // The steps run in order. If one throws, the later steps are skipped, the error is
                // logged, and the partly prepared model is still returned and saved.
                BSeniorBooth.SetAddDefault(aKey, aModel);
                BSeniorBooth.UpdateRepeat(aModel);
                BSeniorBooth.UpdateBak(aModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            return aModel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCallback()
        {
            // Called only through OnCompleted after the add command finishes.
            Close();
        }

    }
}

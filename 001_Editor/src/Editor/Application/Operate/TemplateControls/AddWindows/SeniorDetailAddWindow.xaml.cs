/*
 * A popup window for adding a senior-detail record under one or more folders picked from a tree of
 * accounts, plans and groups. When the window loads, the tree helper fills the tree asynchronously
 * from the key and the initial parent ids. The search box and four filter radio buttons feed a
 * TreeViewSearchTask to the same helper. Typing is debounced by a DispatcherTimer, and text
 * changes made during IME composition are ignored. Save reads the selected groups, validates the
 * model from the embedded control and applies defaults, then passes it to AddCommand with a
 * callback that closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Pro.ExControls.Windows;
using Editor.Application.MainWindow;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.Error;
using Editor.Domain.EditorDB;
using Editor.Bll.Validate.Template;
using Editor.BLL.EditorDB;
using Editor.Application.Command;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    public partial class SeniorDetailAddWindow : PopupWindow
    {
        /// <summary>
        /// Database key shared by the tree helper, the embedded control, validation, defaulting and
        /// the add command.
        /// </summary>
        DBKey myKey = null;
        /// <summary>
        /// Parent ids used only for the first tree load; Button_Save_Click replaces them with the
        /// tree's selected group indices.
        /// </summary>
        List<long> myParent = null;

        EditorSelectTreeHelper myTreeHelper = null;

        /// <summary>
        /// Debounce timer: each text change restarts it, and TSearch_Tick runs one search and then
        /// stops it.
        /// </summary>
        DispatcherTimer TSearch = null;
        /// <summary>
        /// True while an IME composition is in progress, so textBox_Search_TextChanged skips
        /// intermediate composition text.
        /// </summary>
        bool IME_Input = false;
        #region 构造

        public SeniorDetailAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            myKey = aKey;
            myParent = aParents;
            InitWindow();
        }

        private void InitWindow()
        {
            try
            {
                this.myTreeHelper = new EditorSelectTreeHelper(this.MySelectTree, new EDataType[]
                {
                    EDataType.Account,
                    EDataType.Plan,
                    EDataType.Group
                });
                // The check is set before the Checked handlers are attached, so it does not start
                // a search before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += radioButton_All_Checked;
                radioButton_Empty.Checked += radioButton_Empty_Checked;
                radioButton_Effective.Checked += radioButton_Effective_Checked;
                radioButton_Pause.Checked += radioButton_Pause_Checked;
                this.Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
                this.Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);
                this.Loaded += new RoutedEventHandler(SeniorDetailAddWindow_Loaded);
                this.MyControl.InitControl(myKey, this);
                #region 搜索框
                // Preview handlers track the start, update and commit of IME composition to keep
                // IME_Input current.
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, TextCompositionManager_PreviewTextInputHandler);
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, TextCompositionManager_PreviewTextInputStartHandler);
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, TextCompositionManager_PreviewTextInputUpdateHandler);

                TSearch = new DispatcherTimer();
                // The interval is EditorConfig.TextSearchDelay, in milliseconds.
                TSearch.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                TSearch.Tick += new EventHandler(TSearch_Tick);
                textBox_Search.TextChanged += textBox_Search_TextChanged;
                #endregion

            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// A committed text input ends the composition, so the TextChanged event for that text
        /// restarts the timer as normal.
        /// </summary>
        private void TextCompositionManager_PreviewTextInputHandler(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            IME_Input = false;
        }
        private void TextCompositionManager_PreviewTextInputStartHandler(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            IME_Input = true;
        }

        private void TextCompositionManager_PreviewTextInputUpdateHandler(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // An update with empty composition text means the composition was cleared, so
                // typing is treated as normal again.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    IME_Input = false;
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error("TextCompositionManager_PreviewTextInputUpdateHandler Error", exp);
            }
        }

        /// <summary>
        /// Stopping the timer in finally makes each burst of typing produce a single search, even
        /// when DoTreeSearch throws.
        /// </summary>
        private void TSearch_Tick(object sender, EventArgs e)
        {
            try
            {
                DoTreeSearch();
                return;
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
                return;
            }
            finally
            {
                TSearch.Stop();
            }
        }

        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (IME_Input)
                {
                    return;
                }

                // Stop then Start resets the countdown. With a 300 ms delay and keystrokes 100 ms
                // apart, only one search runs, 300 ms after the last keystroke.
                if (TSearch.IsEnabled)
                {
                    TSearch.Stop();
                }
                TSearch.Start();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void DoTreeSearch()
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = myKey;
                // The trimmed text is always set, so an empty box searches with an empty text
                // criterion.
                string text = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Text] = text;
                // "All" adds no criterion beyond the text. Each other button adds exactly one
                // extra criterion to task.Search.
                if (radioButton_All.IsChecked == true)
                {

                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // The "Empty" filter adds an Exist criterion on SeniorDetail with ExistStatus
                    // 0.
                    task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        Type = EDataType.SeniorDetail,
                        ExistStatus = 0
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                // Focus is remembered because the box is disabled while the search runs, and it is
                // restored afterwards.
                bool isFocus = textBox_Search.IsFocused;
                textBox_Search.IsEnabled = false;
                myTreeHelper.ToSearch(task);
                textBox_Search.IsEnabled = true;
                if (isFocus)
                {
                    textBox_Search.Focus();
                }


            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// The four handlers share DoTreeSearch. Only a button becoming checked triggers it, so one
        /// click gives one search.
        /// </summary>
        private void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            DoTreeSearch();
        }

        private void radioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            DoTreeSearch();
        }

        private void radioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            DoTreeSearch();
        }

        private void radioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            DoTreeSearch();
        }

        /// <summary>
        /// The id list passed back by AddCommand is not used; the callback only closes the window
        /// through InvokeOnCheck.
        /// </summary>
        void AddKeyCallBack(List<long> obj)
        {
            try
            {
                this.InvokeOnCheck(() =>
                {
                    Close();
                });
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        void SeniorDetailAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The asynchronous load uses the constructor's parent ids, presumably to preselect
                // or expand them.
                myTreeHelper.ToLoadAsyn(myKey, myParent);
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }
        #endregion
        void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The save target is whatever groups are selected now, not the ids the window was
                // opened with.
                myParent = myTreeHelper.GetSelectGroupIndex();
                if (myParent == null || myParent.Count == 0)
                {
                    // Saving is blocked when the selection is null or empty.
                    MessageDialog.Show("请选择文件夹", "提示", MessageBoxButton.OK);
                    return;
                }
                MSeniorDetail Senior = this.MyControl.GetDataModel();

                ValidResult result = SeniorDetailValidate.Validate(myKey, Senior);
                // A null result counts as valid. An error with no message shows an empty dialog.
                if (result != null && result.IsError)
                {
                    string message = "";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        message = result.Message;
                    }
                    MessageDialog.Show(message);
                    return;
                }
                // AddSenior changes the same model object in place and returns it.
                MSeniorDetail detail = AddSenior(myKey, Senior);
                // The add command receives the key, the selected parents and the defaulted model.
                // The window stays open until the callback runs.
                AddCommand.AddSeniorDetail(myKey, myParent, detail, new Action<List<long>>(AddKeyCallBack));
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// Applies add defaults, then the repeat and backup updates, in that order. If one step
        /// throws, it is logged and the later steps are skipped, but the model is still returned.
        /// </summary>
        private MSeniorDetail AddSenior(DBKey key, MSeniorDetail senior)
        {
            try
            {
                BSeniorDetail.SetAddDefault(key, senior);
                BSeniorDetail.UpdateRepeat(senior);
                BSeniorDetail.UpdateBak(senior);
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
            return senior;

        }
    }//end class
}//end namespace

/*
 * Provides a popup for adding a senior image link record under a chosen node of a selection tree.
 * The tree is limited to account, plan and group nodes, is loaded asynchronously once the window
 * is shown, and is filtered by search text plus one of four radio-button states. Text changes are
 * debounced through a dispatcher timer, and text still being composed by an input method does not
 * restart it. On save, the selected node path comes from the tree, the form's model is validated
 * and given its defaults, and the add command runs with a callback that closes the window.
 */
using Editor.Application.MainWindow;
using Editor.BLL.EditorDB;
using Editor.Bll.Validate.Template;
using Editor.Application.Command;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
 
 using System.Windows.Controls;
 using System.Windows.Documents;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorImgLinkAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorImgLinkAddWindow : PopupWindow
    {
        /// <summary>
        /// Database key shared by the form control, tree loading, searching, validation and the add
        /// command.
        /// </summary>
        DBKey MyKey;
        /// <summary>
        /// Starts as the parent path given to the constructor, which is used to load the tree; Save
        /// replaces it with the path selected in the tree.
        /// </summary>
        List<long> MyParent;

        EditorSelectTreeHelper mSelectTreeHelper;
        /// <summary>
        /// 搜索文本时使用延时搜索
        /// </summary>
        DispatcherTimer MySearchTimer;
        /// <summary>
        /// True from the start of an input-method composition until it is committed or emptied;
        /// while it is true, text changes do not trigger a search.
        /// </summary>
        bool mCompositionText = false;
        public SeniorImgLinkAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            MyKey = aKey;
            MyParent = aParents;
            InitWindow();
        }
        private void InitWindow()
        {
            try
            {
                mSelectTreeHelper = new EditorSelectTreeHelper(MySelectTree, new Editor.Domain.CommEnum.EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });
                // Set before the Checked handlers are attached, so initializing the default choice
                // does not start a search before the tree has loaded.
                this.radioButton_All.IsChecked = true;
                this.radioButton_All.Checked += RadioButton_All_Checked;
                this.radioButton_Empty.Checked += RadioButton_Empty_Checked;
                this.radioButton_Effective.Checked += RadioButton_Effective_Checked;
                this.radioButton_Pause.Checked += RadioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                // Tree loading waits for Loaded, so the constructor returns before any data is
                // fetched.
                this.Loaded += SeniorImgLinkAddWindow_Loaded;
                MyControl.InitControl(MyKey, this);
                // These three handlers track composition on the search box, so partial
                // input-method text is never searched.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, this.OnPreviewTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, this.OnPreviewTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, this.OnPreviewTextInputUpdate);
                MySearchTimer = new DispatcherTimer();
                MySearchTimer.Interval = TimeSpan.FromMilliseconds(EditorConfig.TextSearchDelay);
                MySearchTimer.Tick += MySearchTimer_Tick;
                textBox_Search.TextChanged += TextBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }


        }
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Preview input arrives with the committed text, so clearing the flag here lets the
            // text change that follows restart the timer.
            mCompositionText = false;
        }

        private void OnPreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
            mCompositionText = true;
        }

        private void OnPreviewTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An empty composition means the user deleted or cancelled the composing
                // characters; clearing the flag keeps later edits from being ignored.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    mCompositionText = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("Text input weidaima :", ex);
            }

        }
        private void MySearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                ToSearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes each restart yield exactly one search, even when the
                // search throws.
                MySearchTimer.Stop();
            }
        }

        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (mCompositionText) return;
                string search = this.textBox_Search.Text;
                // Stopping and starting again resets the countdown: with a 300 ms delay,
                // keystrokes at 0, 100 and 200 ms give a single search at about 500 ms.
                if (MySearchTimer.IsEnabled)
                    MySearchTimer.Stop();
                MySearchTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }


        }
        private void ToSearch()
        {
            try
            {
                TreeViewSearchTask Task = new TreeViewSearchTask();
                Task.Key = MyKey;
                //搜索文本
                string search = this.textBox_Search.Text.Trim();
                // The trimmed text is always set, so an empty box searches with an empty string
                // alongside any state filter.
                Task.Search[TreeViewSearchType.Text] = search;
                // At most one radio button is checked; All adds no condition beyond the text, and
                // each other choice adds exactly one.
                if (this.radioButton_All.IsChecked == true)
                {
                    //搜索所有文件
                }
                else if (this.radioButton_Empty.IsChecked == true)
                {
                    // Empty asks for nodes whose existence status for the senior image link type
                    // is 0.
                    Task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        ExistStatus = 0,
                        Type = EDataType.SeniorImgLink,
                    };
                }
                else if (this.radioButton_Effective.IsChecked == true)
                {
                    Task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (this.radioButton_Pause.IsChecked == true)
                {
                    Task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }
                //遍历展开搜索
                bool textFocus = this.textBox_Search.IsFocused;
                // Disabling the box during the search removes its focus, so the focus state is
                // read first and restored afterwards.
                this.textBox_Search.IsEnabled = false;
                mSelectTreeHelper.ToSearch(Task);
                //还原焦点

                this.textBox_Search.IsEnabled = true;

                if (textFocus)
                {
                    this.textBox_Search.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }
        private void RadioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            this.ToSearch();
        }

        private void RadioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            this.ToSearch();
        }

        private void RadioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            this.ToSearch();
        }

        private void RadioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            this.ToSearch();
        }

        private void CloseWindow(List<long> obj)
        {
            try
            {
                // Passed to the add command as its completion callback; the list argument is not
                // read, and closing goes through the invoke helper at normal priority.
                InvokeHelper.InvokeOnCheck(this, () => this.Close(), DispatcherPriority.Normal);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        private void SeniorImgLinkAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads the tree with the key and the parent path from the constructor.
                mSelectTreeHelper.ToLoadAsyn(MyKey, MyParent);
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
                this.Close();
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
                // Overwrites the constructor's parent path, so the record is added under whatever
                // node is selected now.
                MyParent = mSelectTreeHelper.GetSelectGroupIndex();
                if (MyParent == null || MyParent.Count == 0)
                {
                    MessageDialog.Show("请选择文件存储节点！", "错误", MessageBoxButton.OK);
                    return;
                }

                MSeniorImgLink mData = MyControl.GetDataModel();
                var vaResult = SeniorImgLinkValidate.Validate(MyKey, mData);
                // A null result counts as a pass; an error without a message still shows a dialog,
                // with empty text.
                if (vaResult != null && vaResult.IsError)
                {
                    string errMsg = "";
                    if (!string.IsNullOrEmpty(vaResult.Message))
                    {
                        errMsg = vaResult.Message;
                    }

                    MessageDialog.Show(errMsg);
                    return;
                }

                // The returned model is the same instance that was validated, now with defaults
                // and derived fields filled in.
                MSeniorImgLink NewData = ToSave(MyKey, mData);
                AddCommand.AddSeniorImgLink(MyKey, MyParent, NewData, CloseWindow);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

        }

        private MSeniorImgLink ToSave(DBKey aKey, MSeniorImgLink aModel)
        {
            try
            {

                // Defaults are set first, and the repeat and backup updates then work on the
                // filled model.
                BSeniorImgLink.SetAddDefault(aKey, aModel);
                BSeniorImgLink.UpdateRepeat(aModel);
                BSeniorImgLink.UpdateBak(aModel);
            }
            catch (Exception ex)
            {
                // If a step throws, the error is logged and the partly prepared model is still
                // returned, so Save goes on to the add command.
                LogHelper.Log.Print.Error(ex);
            }

            return aModel;
        }
    }
}

/*
 * Shows a popup for adding a phone record under one or more ad groups chosen in a tree of
 * accounts, plans and groups. Init wires the filter radio buttons, the buttons, the Loaded event
 * and a timer-debounced search box, and the tree is filled asynchronously once the window loads.
 * Typing restarts a DispatcherTimer so DoSearch runs once after a pause, and IME composition holds
 * off restarts until text is committed. Save takes the selected groups, validates the phone model
 * from MyControl, applies BPhone defaults and hands it to AddCommand.AddPhone with a callback that
 * closes the window.
 */
namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    using Editor.Application.MainWindow;
    using Editor.Application.Operate.TemplateControls;
    using Editor.Application.Command;
    using Editor.Domain.CommEnum;
    using Editor.Domain.Common;
    using Editor.Domain.Config;
    using Editor.BLL.EditorDB;
    using Editor.Bll.Validate.Template;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Pro.ExControls.Windows;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using Editor.Domain.EditorDB;
    using Editor.Domain.Error;

    public partial class PhoneAddWindow : PopupWindow
    {
        /// <summary>
        /// Database key shared by the tree helper, MyControl, the validator, BPhone and the add
        /// command.
        /// </summary>
        private DBKey mKey;
        /// <summary>
        /// Parent ids used to load the tree; on save it is replaced by the groups selected in the
        /// tree.
        /// </summary>
        private List<long> mParents;
        private EditorSelectTreeHelper mEditorHelper;
        /// <summary>
        /// Debounce timer that runs as a one-shot: its Tick handler searches and then stops it.
        /// </summary>
        private DispatcherTimer mSearchHelper;
        /// <summary>
        /// Set while an IME composition is in progress so that the search box's TextChanged does
        /// not start a search on partial input.
        /// </summary>
        private bool mInTextComposition = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhoneAddWindow(DBKey aKey, List<long> aParents)
            : base()
        {
            // Must run before Init, which uses the named XAML controls.
            this.InitializeComponent();
            mKey = aKey;
            mParents = aParents;
            this.Init();
        }
	    
	    [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init()
        {
            try
            {
                mEditorHelper = new EditorSelectTreeHelper(MySelectTree, new EDataType[]{
                      EDataType.Account,
                      EDataType.Plan,
                      EDataType.Group
                });

                // The default is set before the Checked handlers are attached, so it does not
                // trigger DoSearch before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += radioButton_All_Checked;
                radioButton_Empty.Checked += radioButton_Empty_Checked;
                radioButton_Effective.Checked += radioButton_Effective_Checked;
                radioButton_Pause.Checked += radioButton_Pause_Checked;
                Button_Save.Click += ButtonSave_Click;
                Button_Cancel.Click += ButtonCancel_Click;
                this.Loaded += PhoneAddWindow_Loaded;
                MyControl.InitControl(mKey, this);
                // These composition handlers maintain mInTextComposition for textBox_Search.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, OnPreviewTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, OnPreviewTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, OnPreviewTextInputUpdate);
                mSearchHelper = new DispatcherTimer();
                // Interval is taken as milliseconds; for example a TextSearchDelay of 500 runs the
                // search half a second after the last keystroke.
                mSearchHelper.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                mSearchHelper.Tick += mSearchHelper_Tick;
                textBox_Search.TextChanged += textBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Committed text ends the composition, and preview input comes before the text change,
            // so the resulting TextChanged can restart the timer.
            mInTextComposition = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
            mInTextComposition = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPreviewTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An update whose composition text is empty leaves nothing pending, so the flag is
                // cleared and later edits search again.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    mInTextComposition = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("PreviewTextInputUpdate error", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void mSearchHelper_Tick(object sender, EventArgs e)
        {
            try
            {
                DoSearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally {
                // Stopping in finally keeps the timer one-shot even if the search fails.
                mSearchHelper.Stop();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Edits during composition neither start nor reset the timer.
                if (mInTextComposition)
                {
                    return;
                }
                // Stopping and restarting resets the interval, so rapid typing pushes the search
                // back until typing pauses.
                if (mSearchHelper.IsEnabled)
                    mSearchHelper.Stop();
                mSearchHelper.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoSearch()
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = mKey;
                // The trimmed text is always added as a criterion, even when it is empty.
                string value = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Text] = value;
                // Only one filter branch applies; "All" adds no criterion beyond the text.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // The "Empty" filter adds an Exist criterion on the Phone type with
                    // ExistStatus 0.
                    task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        ExistStatus = 0,
                        Type = EDataType.Phone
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
                // Disabling a focused box takes focus away from it, so focus is captured first and
                // given back after the search.
                bool focus = textBox_Search.IsFocused;
                textBox_Search.IsEnabled = false;
                mEditorHelper.ToSearch(task);
                textBox_Search.IsEnabled = true;
                if (focus)
                {
                    textBox_Search.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Each radio button handler searches at once instead of going through the debounce timer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            DoSearch();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            DoSearch();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            DoSearch();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            DoSearch();
        }

        /// <summary>
        /// The list argument is not used; the callback only schedules the window to close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateTreeCheckState(List<long> obj)
        {
            try
            {
                // The close is dispatched through InvokeHelper at normal priority, not called
                // directly.
                InvokeHelper.InvokeOnCheck(this, _Close, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void PhoneAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree is loaded after the window is shown, using the key and the parent ids
                // passed to the constructor.
                mEditorHelper.ToLoadAsyn(mKey, mParents);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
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

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The current tree selection replaces the constructor's parents and becomes the
                // target groups for the add.
                mParents = mEditorHelper.GetSelectGroupIndex();
                if (mParents == null || mParents.Count == 0)
                {
                    MessageDialog.Show("Please select at least one ad group.", "Tip", MessageBoxButton.OK);
                    return;
                }

                MPhone phone = MyControl.GetDataModel();
                ValidResult result = PhoneValidate.Validate(mKey, phone);
                // A null result counts as a pass; an error with no message still shows a dialog,
                // but an empty one.
                if (result != null && result.IsError)
                {
                    string error = "";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        error = result.Message;
                    }
                    MessageDialog.Show(error);
                    return;
                }

                // AddDataBase returns the same model after applying defaults, and the window
                // closes only when UpdateTreeCheckState is called back.
                MPhone addPhone = AddDataBase(mKey, phone);
                AddCommand.AddPhone(mKey, mParents, addPhone, UpdateTreeCheckState);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Applies defaults, then the repeat update, then the backup update, all to the passed
        /// model. Any exception is logged and the model is still returned, so the add goes ahead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MPhone AddDataBase(DBKey key, MPhone phone)
        {
            try
            {
                BPhone.SetAddDefault(key, phone);
                BPhone.UpdateRepeat(phone);
                BPhone.UpdateBak(phone);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return phone;
        }

        /// <summary>
        /// A parameterless wrapper so Close can be passed as a delegate to InvokeHelper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _Close()
        {
            Close();
        }
    }
}

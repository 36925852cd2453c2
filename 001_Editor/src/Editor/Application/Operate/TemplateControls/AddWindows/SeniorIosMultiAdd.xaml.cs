/*
 * A WPF dialog that adds one MSeniorIosMulti record under groups picked in a tree. The constructor
 * stores the key and parent ids, then Init wires everything up. The tree shows accounts, plans and
 * groups, and it loads on Loaded. Radio filters and a debounced, IME-aware search box both feed
 * SearchAfter, which rebuilds a TreeViewSearchTask. Save takes the selected groups, validates the
 * form model, applies defaults and hands the record to AddCommand, whose OnAdded callback closes
 * the window.
 */
using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Application.MainWindow;
using Editor.Application.Command;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using log4net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Editor.Domain.CommEnum;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    ///     SeniorIosMultiAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorIosMultiAddWindow
    {
        /// <summary>
        /// Key passed to tree loading, control setup, validation, default filling and the add
        /// command.
        /// </summary>
        private Editor.Domain.Common.DBKey   mAdd;
        /// <summary>
        /// Holds the caller's parent ids for the first tree load; Save overwrites it with the
        /// selected group indexes.
        /// </summary>
        private List<long>                   mFolder;
        private EditorSelectTreeHelper       mSelectTreeHelper;
        private System.Windows.Threading.DispatcherTimer mSearchTimer;
        /// <summary>
        /// True while an IME composition is open, so TextChanged does not search on half-typed
        /// text.
        /// </summary>
        private bool                         mIsComposing;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SeniorIosMultiAddWindow(Editor.Domain.Common.DBKey aKey, List<long> aParents)
        {
            // 构建组件
            InitializeComponent();

            mAdd    = aKey;
            mFolder = aParents;

            // Init uses named controls, so it must run after InitializeComponent.
            Init();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init()
        {
            try
            {
                mSelectTreeHelper    = new EditorSelectTreeHelper(MySelectTree, new[] {EDataType.Account, EDataType.Plan, EDataType.Group});
                // The All option is checked before any Checked handler is attached, so this first
                // check starts no search.
                radioButton_All.IsChecked = true;

                // 注册选中状态变更事件 - 改用RadioButton控件
                radioButton_All.Checked += (a, b) => { SearchAfter(); };
                // Each filter option reruns the search at once, with no debounce delay.
                radioButton_Empty.Checked += (a, b) => { SearchAfter(); };
                radioButton_Effective.Checked += (a, b) => { SearchAfter(); };
                radioButton_Pause.Checked += (a, b) => { SearchAfter(); };

                // 注册确认按钮事件
                Button_Save.Click += (a, b) => { Save(); };

                // 注册取消按钮事件
                Button_Cancel.Click += (a, b) =>
                {
                    try
                    {
                        Close();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                };

                // 初始化加载树结构
                Loaded += (a, b) => 
                {
                    try
                    {
                        // The tree loads with the stored key and parent ids only once the window
                        // has loaded.
                        mSelectTreeHelper.ToLoadAsyn(mAdd, mFolder);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                };

                // 初始化控件
                MyControl.InitControl(mAdd, this);

                // Committed input ends a composition.
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, (a, b) =>
                {
                    mIsComposing = false;
                });
                // The start of a composition sets the flag that TextChanged checks.
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, (a, b) =>
                {
                    mIsComposing = true;
                });
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, (a, b) =>
                {
                    try
                    {
                        // An update with empty composition text also ends the composition, so
                        // later edits search again.
                        if (b.TextComposition.CompositionText.Length == 0)
                        {
                            mIsComposing = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error("", ex);
                    }
                });

                mSearchTimer          = new System.Windows.Threading.DispatcherTimer();
                // The delay is in milliseconds from config; with 300, a search runs 300 ms after
                // the last accepted change.
                mSearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                mSearchTimer.Tick += (a, b) =>
                {
                    try
                    {
                        SearchAfter();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                    finally
                    {
                        // Stopping in finally makes the timer fire only once, even when the search
                        // throws.
                        mSearchTimer.Stop();
                    }
                };

                textBox_Search.TextChanged += (a, b) =>
                {
                    try
                    {
                        if (mIsComposing)
                        {
                            return;
                        }
                        string sText = textBox_Search.Text;

                        // Stop then Start restarts the countdown; three keystrokes inside the
                        // interval give one search after the last one.
                        if (mSearchTimer.IsEnabled)
                        {
                            mSearchTimer.Stop();
                        }

                        mSearchTimer.Start();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                };
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SearchAfter()
        {
            try
            {
                var sSearch = new TreeViewSearchTask();

                sSearch.Key = mAdd;

                // Trimmed, so a box holding only spaces searches with empty text.
                string sText = textBox_Search.Text.Trim();

                sSearch.Search[TreeViewSearchType.Text] = sText;

                // All adds no criterion beyond the text.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // The Empty option adds an Exist criterion with status 0 on the SeniorIosMulti
                    // type.
                    sSearch.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist() { ExistStatus = 0, Type = EDataType.SeniorIosMulti };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    sSearch.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    sSearch.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                // Focus is read before the box is disabled, because disabling drops it; it is
                // restored only if the box had it.
                bool bFocus = textBox_Search.IsFocused;

                textBox_Search.IsEnabled = false;
                // The search runs between disable and enable, so typing is blocked while it runs.
                mSelectTreeHelper.ToSearch(sSearch);
                textBox_Search.IsEnabled = true;


                if (bFocus)
                {
                    textBox_Search.Focus();
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Save()
        {
            try
            {
                // The tree selection replaces mFolder; a null or empty selection shows a dialog
                // and adds nothing.
                mFolder = mSelectTreeHelper.GetSelectGroupIndex();

                if (mFolder == null || mFolder.Count == 0)
                {
                    Pro.ExControls.Windows.MessageDialog.Show("", "", MessageBoxButton.OK);
                    return;
                }

                var mAddData = MyControl.GetDataModel();

                // Validation takes the key and the form model; a null result counts as valid.
                var sValid = Editor.Bll.Validate.Template.SeniorIosMultiValidate.Validate(mAdd, mAddData);

                if (sValid != null && sValid.IsError)
                {
                    // Falls back to an empty string when the result has no message.
                    string sMessage = "";
                    if (!string.IsNullOrEmpty(sValid.Message))
                    {
                        sMessage = sValid.Message;
                    }

                    Pro.ExControls.Windows.MessageDialog.Show(sMessage);
                    return;
                }

                // Defaults are filled into the same object, which is returned.
                var mNew = AddDefault(mAdd, mAddData);

                // The window is not closed here; OnAdded closes it when the command calls back
                // with the new ids.
                AddCommand.AddSeniorIosMulti(mAdd, mFolder, mNew, OnAdded);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAdded(List<long> aIds)
        {
            try
            {
                // Close goes through InvokeHelper on this window at Normal priority; the ids are
                // not used.
                InvokeHelper.InvokeOnCheck(this, new Action(() => { Close(); }), System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MSeniorIosMulti AddDefault(Editor.Domain.Common.DBKey mInfo, MSeniorIosMulti mCurr)
        {
            try
            {
                // The record gets add defaults first, then UpdateRepeat, then UpdateBak, in that
                // order. If any step throws, the error is logged and the partly updated object is
                // still returned to Save.
                Editor.BLL.EditorDB.BSeniorIosMulti.SetAddDefault(mInfo, mCurr);

                Editor.BLL.EditorDB.BSeniorIosMulti.UpdateRepeat(mCurr);

                Editor.BLL.EditorDB.BSeniorIosMulti.UpdateBak(mCurr);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            return mCurr;
        }
    }
}

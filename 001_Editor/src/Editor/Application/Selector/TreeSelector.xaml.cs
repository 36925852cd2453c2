/*
 * Modal picker that shows the account and plan tree of one database key, plus groups unless plans
 * are asked for, and returns the UUIDs the user ticks. A search box filters the tree. Its edits
 * are debounced with a DispatcherTimer, and they are ignored while an input method is composing
 * text. The tree is loaded asynchronously once the window has loaded. After closing, callers read
 * ReturnResult and ReturnUuids.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Editor.Domain.Common;
using Editor.Application.Manager;
using Editor.Domain.Config;
using Editor.Domain.CommEnum;
using Editor.Application.MainWindow;
using Pro.ExControls.Windows;

namespace Editor.Application.Selector {
    /// <summary>
    /// TreeSelector.xaml 的交互逻辑
    /// </summary>
    public partial class TreeSelector : PopupWindow {
        #region Filed

        public bool ReturnResult = false;
        /// <summary>
        /// Starts as an empty list. Save replaces it with the helper's result and only closes when
        /// that result is non-empty.
        /// </summary>
        public List<long> ReturnUuids = null;
        DBKey dbKey_;
        EDataType selectType_;
        EditorSelectTreeHelper editorSelectTree_;
        /// <summary>
        /// Restarted on every accepted text change, so a search runs only after the box has been
        /// still for the configured delay.
        /// </summary>
        System.Windows.Threading.DispatcherTimer searchDelayTimer_;

        /// <summary>
        /// 文本框内容是否改变
        /// 当输入汉字时这个值为true减少输入校准导致的搜索
        /// </summary>
        bool textSearchIsChanged_ = false;
        #endregion

        #region 构造

        public TreeSelector(DBKey aKey, EDataType aSelectType) {
            ReturnUuids = new List<long>();
            InitializeComponent();
            selectType_ = aSelectType;
            dbKey_ = aKey;
            // selectType_ and dbKey_ are set first because the setup reads selectType_ to choose
            // the tree levels. InitializeComponent runs before it so that the named controls
            // exist.
            _IntiEditorSelectTree();
        }

        void Button_Cancel_Click(object sender, RoutedEventArgs e) {
            ReturnResult = false;
            Close();
        }

        void Button_Save_Click(object sender, RoutedEventArgs e) {
            // If the host is disposed, Save does nothing and the window stays open.
            if(MyHostDisposable.CheckHostDispose()) return;
            try {
                if(selectType_ == EDataType.Plan) {
                    ReturnUuids = editorSelectTree_.GetSelectPlanIndex();
                    if(ReturnUuids == null || ReturnUuids.Count == 0) {
                        MessageDialog.Show("提示", "请选择计划", MessageBoxButton.OK);
                        return;
                    }
                } else {
                    // In the group mode, the helper's group result is used, and the prompt asks
                    // for a group or a plan.
                    ReturnUuids = editorSelectTree_.GetSelectGroupIndex();
                    if(ReturnUuids == null || ReturnUuids.Count == 0) {
                        MessageDialog.Show("提示", "请选择组或计划", MessageBoxButton.OK);
                        return;
                    }
                }
                ReturnResult = true; Close();
            } catch(Exception ex) {
                LogHelper.Log.Print.Error("树形结果选择窗体！", ex);
            }
        }

        void MySelectTree_Loaded(object sender, RoutedEventArgs e) {
            try {
                // Loading waits for the Loaded event so the tree control is ready, and it is
                // passed a null second argument.
                editorSelectTree_.ToLoadAsyn(dbKey_, null);
            } catch(Exception ex) {
                LogHelper.Log.Print.Error("窗口载入树形结构出错！", ex);
            }
        }
        #endregion

        #region 窗口初始化

        /// <summary>
        /// 初始化编辑树形结果
        /// </summary>
        void _IntiEditorSelectTree() {
            // An early return here leaves no handlers wired and editorSelectTree_ null, so the
            // buttons, search and loading all do nothing.
            if(MyHostDisposable.CheckHostDispose()) return;
            try {
                this.Loaded += MySelectTree_Loaded;//窗口加载完成后

                if(selectType_ == EDataType.Plan) {
                    // Plan mode shows only two levels, accounts and plans; the other mode adds
                    // groups as a third level.
                    editorSelectTree_ = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan });
                } else {
                    editorSelectTree_ = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });
                }
                //文本框的输入事件  为了屏蔽中文转汉字时候的非人为修改
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, TextBox_PreviewInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, TextBox_PreviewTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, TextBox_PreviewTextInputUpdate);

                // The interval comes from EditorConfig.TextSearchDelay in milliseconds.
                searchDelayTimer_ = new System.Windows.Threading.DispatcherTimer();
                searchDelayTimer_.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                searchDelayTimer_.Tick += _searchDelayTimer_Tick;
                textBox_Search.TextChanged += TextBox_Search_TextChanged;

                Button_Save.Click += Button_Save_Click;//按钮绑定事件
                Button_Cancel.Click += Button_Cancel_Click;

            } catch(Exception ex) {
                LogHelper.Log.Print.Error("编辑器选择窗体设置出错！", ex);
            }
        }

        #region 文本输入

        // 组合文字输入法预处理事件。在TextChanged前执行   

        void TextBox_PreviewInput(object sender, TextCompositionEventArgs e) {
            // Fires for committed text before TextChanged, so the flag is cleared and the
            // resulting change is searched.
            this.textSearchIsChanged_ = false;
        }

        void TextBox_PreviewTextInputStart(object sender, TextCompositionEventArgs e) {
            // The start of an IME composition sets the flag, so TextChanged events caused by the
            // intermediate text are ignored.
            this.textSearchIsChanged_ = true;
        }

        /// <summary>
        /// 文字输入过程中处理事件 输入结束后执行TextChanged
        /// </summary>
        void TextBox_PreviewTextInputUpdate(object sender, TextCompositionEventArgs e) {
            try {
                // An empty composition string means the composition was cleared, so searching
                // resumes.
                if(e.TextComposition.CompositionText.Length == 0) {
                    this.textSearchIsChanged_ = false;
                }
            } catch(Exception ex) {
                LogHelper.Log.Print.Error("文本框PreviewTextInputUpdate出错！", ex);
            }
        }
        #endregion


        #region 查询框延时

        void _searchDelayTimer_Tick(object sender, EventArgs e) {
            try {
                _doSearch();
                return;
            } catch(Exception ex) {
                LogHelper.Log.Print.Error(ex);
                return;
            } finally {
                // The finally block stops the timer even after the early return or an error, so
                // each quiet period triggers exactly one search.
                searchDelayTimer_.Stop();
            }
        }

        void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e) {
            try {
                if(textSearchIsChanged_) {
                    return;
                }
                // Stopping before starting resets the countdown. Example: with a 500 ms delay and
                // keystrokes at 0, 200 and 400 ms, a single search runs at about 900 ms.
                if(searchDelayTimer_.IsEnabled) { searchDelayTimer_.Stop(); }
                searchDelayTimer_.Start();
            } catch(Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        void _doSearch() {
            try {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = dbKey_;
                // Leading and trailing spaces are removed before the text is used as the tree
                // filter.
                string searchText = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Text] = searchText;
                bool textSearchIsFocused = textBox_Search.IsFocused;//有没有获取焦点查询时间
                // Disabling the box takes keyboard focus away from it, so focus is returned
                // afterwards only if the box had it before the search.
                textBox_Search.IsEnabled = false;//搜索过程中不可用防止出错
                editorSelectTree_.ToSearch(task);
                textBox_Search.IsEnabled = true;
                if(textSearchIsFocused) {
                    textBox_Search.Focus();
                }
            } catch(Exception ex) {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #endregion
	}
}

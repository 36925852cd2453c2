/*
 * Sets up a batch-edit window for one of three data types (Group, Idea or Keyword), chosen in
 * Load, with a selection tree and a text editor that receives batch text. Text reaches the editor
 * in two ways: importing a .txt file through BatchImportHelper, or exporting the rows held by
 * CopyCutPasteHelper through the matching ExportBatch class. Each way runs as a TaskCommand
 * callback behind a modal TaskProgressBar and writes its result to the editor through
 * InvokeHelper. Typing in the search box restarts a DispatcherTimer, so the tree search runs only
 * after a pause; IME composition holds off restarts until the composition ends. Load must run
 * before the buttons or search box are used, because it creates the tree helper and the timer and
 * attaches every handler.
 */
using Editor.Application.MainWindow;
using Editor.BLL.ImportExport.Batch;
using Editor.BLL.ImportExport.Export;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Import;
using Editor.Domain.Config;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CustomProgressBar = Editor.Application.CustomControls.CustomProgressBar;

namespace Editor.Application.ImportExport.Batch
{
    /// <summary>
    /// BatchEditSelect.xaml 的交互逻辑
    /// </summary>
    public partial class BatchEditSelect
    {
        /// <summary>
        /// Key set by Load and passed to tree loading, tree search, command creation and the export
        /// classes.
        /// </summary>
        private DBKey mKey;

        /// <summary>
        /// Chooses the tree levels, the prompt texts and the export task, and must equal the copied
        /// data's type for a grid paste to proceed.
        /// </summary>
        private EDataType mEditDataType;

        /// <summary>
        /// Assigned in Load only for Group, Idea and Keyword.
        /// </summary>
        public EditorSelectTreeHelper mTreeHelper;

        public System.Windows.Window mOwnerWindow;

        /// <summary>
        /// 延时搜索定时器
        /// </summary>
        private DispatcherTimer _textSearchTimer;

        /// <summary>
        /// 是否输入法输入 True：输入法输入
        /// </summary>
        private bool _isInput = false;
        /// <summary>
        /// Only builds the XAML controls; nothing is usable until Load is called.
        /// </summary>
        public BatchEditSelect()
        {
            InitializeComponent();
        }

        #region method

        /// <summary>
        /// Stores the arguments, attaches the button handlers, sets the tree levels and the
        /// supported-field prompt for the data type, starts loading the tree, then wires the search
        /// box and its delay timer.
        /// </summary>
        internal void Load(DBKey key, EDataType batchEditSelectType, System.Windows.Window ownerWindow)
        {
            try
            {
                mKey = key;
                mEditDataType = batchEditSelectType;
                mOwnerWindow = ownerWindow;

                // Handlers are added on each call, so calling Load twice would run each click
                // handler twice.
                this.Button_Import.Click += Button_Import_Click;
                this.Button_GridCopy.Click += Button_GridCopy_Click;

                string tips = "";
                // Group shows Account and Plan levels in the tree; Idea and Keyword add the Group
                // level. Each case joins its column titles into tips.
                switch (mEditDataType)
                {
                    case EDataType.Group:
                        {
                            mTreeHelper = new EditorSelectTreeHelper(MySelectTree, EDataType.Account, EDataType.Plan);
                            CheckBox_Replace.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.TabGroupPromptField);

                            // Group titles are separated by one space and Idea and Keyword titles
                            // by three; for titles A and B, Group gives "A B".
                            foreach (var item in BatchColumnSource.Select_Group_Source)
                            {
                                if (!string.IsNullOrEmpty(tips))
                                {
                                    tips += " ";
                                }
                                tips += item.Title;
                            }
                        }
                        break;
                    case EDataType.Idea:
                        {
                            mTreeHelper = new EditorSelectTreeHelper(MySelectTree, EDataType.Account, EDataType.Plan, EDataType.Group);
                            CheckBox_Replace.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.TabIdeaPromptField);

                            foreach (var item in BatchColumnSource.Select_Idea_Source)
                            {
                                if (!string.IsNullOrEmpty(tips))
                                {
                                    tips += "   ";
                                }
                                tips += item.Title;
                            }
                        }
                        break;
                    case EDataType.Keyword:
                        {
                            mTreeHelper = new EditorSelectTreeHelper(MySelectTree, EDataType.Account, EDataType.Plan, EDataType.Group);
                            CheckBox_Replace.Content = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.TabKeywordPromptField);

                            foreach (var item in BatchColumnSource.Select_Keyword_Source)
                            {
                                if (!string.IsNullOrEmpty(tips))
                                {
                                    tips += "   ";
                                }
                                tips += item.Title;
                            }
                        }
                        break;
                }

                // The joined titles fill the placeholder of the localized supported-field prompt.
                this.Label_Format.Content = string.Format(Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.TxtPromptSupportedFieldUnit), tips);

                // Starts loading the tree for the key, with null as the second argument.
                mTreeHelper.ToLoadAsyn(mKey, null);


                #region 搜索文本框

                // These three handlers track IME composition so that BindTxtSearch_TextChanged can
                // skip the partial text typed while a composition is open.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, bindTxtSearch_PreviewTextInputHandler);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, bindTxtSearch_PreviewTextInputStartHandler);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, bindTxtSearch_PreviewTextInputUpdateHandler);

                // The interval is EditorConfig.TextSearchDelay in milliseconds; the timer is only
                // started by text changes.
                _textSearchTimer = new DispatcherTimer();
                _textSearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                _textSearchTimer.Tick += _textSearchTimer_Tick; ;


                // Attached after the timer exists, because the handler calls Stop and Start on it.
                this.textBox_Search.TextChanged += BindTxtSearch_TextChanged;

                #endregion


            }
            catch (System.Exception e)
            {
                // A failure here is only logged, so the window can stay partly set up.
                LogHelper.Log.Print.Error(this.GetType().Name + "_load", e);
            }
        }

        /// <summary>
        /// 输入法输入完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bindTxtSearch_PreviewTextInputHandler(object sender, TextCompositionEventArgs e)
        {
            // Runs when composed text is committed; clearing the flag lets the following
            // TextChanged schedule a search.
            _isInput = false;
        }

        /// <summary>
        /// 输入法输入开始预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bindTxtSearch_PreviewTextInputStartHandler(object sender, TextCompositionEventArgs e)
        {
            // While this flag is set, TextChanged events from uncommitted composition text do not
            // restart the timer.
            _isInput = true;
        }

        /// <summary>
        /// 输入法输入开始更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bindTxtSearch_PreviewTextInputUpdateHandler(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Empty composition text means the composition was cleared without committing;
                // resetting the flag keeps later typing from being ignored.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    _isInput = false;
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(this.GetType().Name + "_bindTxtSearch_PreviewTextInputUpdateHandler", ex);
            }
        }

        /// <summary>
        /// The timer fires once per pause: the search runs and the timer is stopped in finally, so
        /// an exception in toSearch does not make it fire again.
        /// </summary>
        private void _textSearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                toSearch();
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                _textSearchTimer.Stop();
            }
        }

        /// <summary>
        /// 搜索文本框值变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BindTxtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Text changes during IME composition are skipped so the search does not run on
                // partial input.
                if (_isInput) //输入法输入
                {
                    return;
                }

                string currText = this.textBox_Search.Text;

                // Stopping and starting restarts the full interval, which debounces input: with a
                // 500 ms delay and keystrokes at 0 and 300 ms, the search runs about 800 ms after
                // the first keystroke.
                if (_textSearchTimer.IsEnabled)
                {
                    _textSearchTimer.Stop();
                }
                _textSearchTimer.Start();
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        /// <summary>
        /// Turns the grid rows last copied through CopyCutPasteHelper into batch text, but only if
        /// they are of this window's data type and at least one index was copied; otherwise a
        /// prompt asks the user to copy first.
        /// </summary>
        private void Button_GridCopy_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CopyCutPasteModel copyModel = CopyCutPasteHelper.GetModel();
            if (copyModel == null || copyModel.DataType != mEditDataType || copyModel.Indexs == null || copyModel.Indexs.Count == 0)
            {
                MessageDialog.Show("请先复制表格中的" + mEditDataType.GetAttachBinderData() + "，然后粘贴！");
                return;
            }

            // Each case creates a batch command bound to its task method and passes the copy model
            // to ShowDialog; the task method reads it back as pars[0]. When CreateCommand returns
            // null, no dialog is shown.
            switch (mEditDataType)
            {
                case EDataType.Group:
                    TaskCommand groupTask = Application.Manager.CommandManager.CreateCommand(
                        mKey, 
                        this.GetType().Name + "_groupTask",
                        this.groupTask,
                        ETaskType.Batch,
                        true);
                    if (groupTask != null)
                    {
                        CustomProgressBar.TaskProgressBar pro = new CustomProgressBar.TaskProgressBar(groupTask);
                        pro.ShowDialog(copyModel);
                    }
                    break;
                case EDataType.Idea:
                    TaskCommand ideaTask = Application.Manager.CommandManager.CreateCommand(
                        mKey, 
                        this.GetType().Name + "_ideaTask",
                        this.ideaTask,
                        ETaskType.Batch, 
                        true);
                    if (ideaTask != null)
                    {
                        CustomProgressBar.TaskProgressBar pro = new CustomProgressBar.TaskProgressBar(ideaTask);
                        pro.ShowDialog(copyModel);
                    }
                    break;
                case EDataType.Keyword:
                    TaskCommand KeywordTask = Application.Manager.CommandManager.CreateCommand(
                        mKey, 
                        this.GetType().Name + "_KeywordTask", 
                        this.keywordTask,
                        ETaskType.Batch,
                        true);
                    if (KeywordTask != null)
                    {
                        CustomProgressBar.TaskProgressBar pro = new CustomProgressBar.TaskProgressBar(KeywordTask);
                        pro.ShowDialog(copyModel);
                    }

                    break;
            }


        }

        /// <summary>
        /// Checks for cancellation first, exports the copied keyword indexes with
        /// EBatchEditSelectType.All into text, completes the task with the export result, and
        /// writes the text to the editor only if the export succeeded.
        /// </summary>
        private void keywordTask(TaskCommand task, object[] pars)
        {
            try
            {
                KeywordExportBatch expBatch = null;
                string oBatchText = "";

                if (task.IsCancel)
                {
                    task.Complate(null, null, "任务已取消", 0);
                    return;
                }

                CopyCutPasteModel copyModel = pars[0] as CopyCutPasteModel;

                expBatch = new KeywordExportBatch(task, mKey, copyModel.Indexs, EBatchEditSelectType.All);

                bool ok = expBatch.ExportToBatch(ref oBatchText);
                task.Complate(ok, null, "", 0);

                if (ok)
                {
                    // The editor is updated through InvokeHelper on the editor's dispatcher rather
                    // than directly from the task callback.
                    InvokeHelper.Invoke(this.MyTextEditor, () =>
                    {
                        this.MyTextEditor.Text = oBatchText;
                    }, System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (System.Exception ee)
            {
                LogHelper.Log.Print.Error(this.GetType().Name + "_批量_粘贴Keyword", ee);
            }
        }

        /// <summary>
        /// Same flow as keywordTask, with IdeaExportBatch producing the text.
        /// </summary>
        private void ideaTask(TaskCommand task, object[] pars)
        {
            try
            {
                IdeaExportBatch expBatch = null;
                string oBatchText = "";

                if (task.IsCancel)
                {
                    task.Complate(null, null, "任务已取消", 0);
                    return;
                }

                CopyCutPasteModel copyModel = pars[0] as CopyCutPasteModel;

                expBatch = new IdeaExportBatch(task, mKey, copyModel.Indexs, EBatchEditSelectType.All);//Idea清单基础数据

                bool ok = expBatch.ExportToBatch(ref oBatchText);
                task.Complate(ok, null, "", 0);

                if (ok)
                {
                    InvokeHelper.Invoke(this.MyTextEditor, () =>
                    {
                        this.MyTextEditor.Text = oBatchText;
                    }, System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (System.Exception ee)
            {
                LogHelper.Log.Print.Error(this.GetType().Name + "_批量_粘贴Idea", ee);
            }
        }

        /// <summary>
        /// Same flow as keywordTask, with GroupExportBatch producing the text.
        /// </summary>
        private void groupTask(TaskCommand task, object[] pars)
        {
            try
            {
                GroupExportBatch expBatch = null;
                string oBatchText = "";

                if (task.IsCancel)
                {
                    task.Complate(null, null, "任务已取消", 0);
                    return;
                }

                CopyCutPasteModel copyModel = pars[0] as CopyCutPasteModel;

                expBatch = new GroupExportBatch(task, mKey, copyModel.Indexs, EBatchEditSelectType.All);

                bool ok = expBatch.ExportToBatch(ref oBatchText);
                task.Complate(ok, null, "", 0);

                if (ok)
                {
                    InvokeHelper.Invoke(this.MyTextEditor, () =>
                    {
                        this.MyTextEditor.Text = oBatchText;
                    }, System.Windows.Threading.DispatcherPriority.Normal);
                }
            }
            catch (System.Exception ee)
            {
                LogHelper.Log.Print.Error(this.GetType().Name + "_批量_粘贴Group", ee);
            }
        }


        /// <summary>
        /// Lets the user pick a text file, starting on the Desktop, then runs the import task
        /// behind a progress dialog; the key and file path passed to ShowDialog arrive in task as
        /// pars[0] and pars[1].
        /// </summary>
        private void Button_Import_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                string filePath = "";

                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                // With DereferenceLinks false, picking a shortcut returns the path of the .lnk
                // file itself, not of its target.
                openFileDialog.DereferenceLinks = false;
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                openFileDialog.DefaultExt = ".txt";
                openFileDialog.Filter = Domain.Lang.LangModelHelper.GetUiLangByKey(Domain.CommEnum.LangKey.FileFilterTxt); ;
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes.
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == true)
                {
                    filePath = openFileDialog.FileName;

                    TaskCommand task = Application.Manager.CommandManager.CreateCommand(
                        mKey,
                        this.GetType().Name + "_task",
                        this.task,
                        ETaskType.Batch,
                        true);
                    if (task != null)
                    {
                        CustomProgressBar.TaskProgressBar pro = new CustomProgressBar.TaskProgressBar(task);
                        pro.ShowDialog(mKey, filePath);
                    }
                }
            }
            catch (System.Exception ee)
            {
                LogHelper.Log.Print.Error(this.GetType().Name + "_btnImport_Click", ee);
            }

        }
      
        /// <summary>
        /// Searches the tree for the trimmed search text. The box is disabled while
        /// mTreeHelper.ToSearch runs and enabled again afterwards.
        /// </summary>
        private void toSearch()
        {
            try
            {
                TreeViewSearchTask treeSearchTask = new TreeViewSearchTask();
                treeSearchTask.Key = mKey;
                string txtSearch = textBox_Search.Text.Trim();
                treeSearchTask.Search[TreeViewSearchType.Text] = txtSearch;
                // Focus is read before disabling, because a disabled control loses keyboard focus;
                // it is restored afterwards only if the box had it.
                bool isFocus = this.textBox_Search.IsFocused;
                this.textBox_Search.IsEnabled = false;
                mTreeHelper.ToSearch(treeSearchTask);
                this.textBox_Search.IsEnabled = true;
                if (isFocus)
                {
                    this.textBox_Search.Focus();
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 批量编辑Task

        /// <summary>
        /// Import task: after the cancellation check, BatchImportHelper reads the file at pars[1]
        /// into a StringBuilder and returns an ImportResult that decides between an error message
        /// and filling the editor.
        /// </summary>
        private void task(TaskCommand task, object[] pars)
        {
            try
            {

                if (task.IsCancel)
                {
                    task.Complate(null, null, "任务已取消", 0);
                    return;
                }
                object dataObj = pars[0];
                string file = pars[1] as string;


                BatchImportHelper helper = new BatchImportHelper();

                // The initial capacity of 204800 characters is only a starting size; the builder
                // grows if the import writes more.
                StringBuilder _Sb = new StringBuilder(1024 * 200);

                ImportResult result = helper.Import(task, file, ref _Sb);


                // On failure the task completes as false, then a dialog shows result.Message, or a
                // default message when that is empty.
                if (!result.Result)
                {
                    task.Complate(false, null, "错误", 0);

                    string _message = "初始化数据失败！";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        _message = result.Message;
                    }
                    InvokeHelper.Invoke(this.MyTextEditor, () =>
                    {
                        MessageDialog.Show(_message);

                    }, System.Windows.Threading.DispatcherPriority.Normal);
                }
                else
                {
                    // On success the task completes first and then the editor receives the whole
                    // imported text.
                    task.Complate(true, null, "完成！", 0);
                    InvokeHelper.Invoke(this.MyTextEditor, () =>
                    {

                        this.MyTextEditor.Text = _Sb.ToString();

                    }, System.Windows.Threading.DispatcherPriority.Normal);
                }
                return;
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(this.GetType().Name + "_批量_导入", ex);
                // After an exception the task is still completed, with a null result, once the
                // error is logged.
                task.Complate(null, null, "", 0);
            }
        }


        #endregion
    }
}

/*
 * A popup window for editing the negative words and exact negative words of a set of selected
 * items, with one text editor per kind and one word per line. The constructor calls UpdateEnabled,
 * which wires the handlers and starts a BackgroundWorker. The worker fetches the uuid lists that
 * GetSameNegativeWord fills for the selected uuids, turns each uuid back into its word and loads
 * the words into the two editors, keeping the inputs disabled until it completes. Every text
 * change rebuilds a dictionary of the distinct non-empty lines. On confirm the dictionaries are
 * validated and turned into ReturnData, either as a full replacement or as add and delete lists
 * measured against the loaded uuids. The caller reads ReturnResult and ReturnData after the window
 * closes.
 */
using Editor.Application;
using Editor.BLL;
using Editor.Domain.Common;
using Editor.Domain.Error;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Editor.Application.Operate.Advanced
{
    public partial class PlanNegativeWord : Pro.ExControls.Windows.PopupWindow
    {
        #region <<<<<<<<<<<<外部属性>>>>>>>>>>>>
        /// <summary>
        /// 单匹配否定词Lst
        /// </summary>
        public Editor.Domain.Common.NegativeWordModel ReturnData;
        /// <summary>
        /// 出口参数
        /// </summary>
        public bool ReturnResult;
        #endregion

        #region <<<<<<<<<<<<私有字段>>>>>>>>>>>>
        /// <summary>
        /// 共用的精确否定uuid队列
        /// </summary>
        List<long> sameExactNegativeList = new List<long>();
        /// <summary>
        /// 共用的参数uuid队列
        /// </summary>
        List<long> sameNegativeList = new List<long>();
        //最大否定词数
        int maxCount = 200;
        /// <summary>
        /// Runs the initial load off the UI thread; it is started once, from UpdateEnabled, and its
        /// completion re-enables the inputs.
        /// </summary>
        BackgroundWorker backgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Maps each distinct non-empty line of the exact negative editor to the 1-based number of
        /// the line where it first appears. It is cleared and rebuilt on every text change, so its
        /// Count is the distinct-word count that validation checks against maxCount and the record
        /// control displays.
        /// </summary>
        private ConcurrentDictionary<string, Int32> exactNegativeDictionary = new ConcurrentDictionary<string, Int32>(); //提供线程安全的操作Concurrent是并发的意思 
        private DBKey dbkey;
        /// <summary>
        /// Same mapping as exactNegativeDictionary, but for the negative editor.
        /// </summary>
        private ConcurrentDictionary<string, Int32> nagativeDictionary = new ConcurrentDictionary<string, Int32>(); //提供线程安全的操作Concurrent是并发的意思 
        #endregion

        #region <<<<<<<<<<<<GUI构造函数>>>>>>>>>>>>
        /// <summary>
        /// 构造
        /// </summary>
        public PlanNegativeWord(Editor.Domain.Common.DBKey aKey, List<long> aSelectedUuid)
        {
            // InitializeComponent must run before UpdateEnabled, because UpdateEnabled touches the
            // named controls and starts the load that fills them.
            InitializeComponent();
            dbkey = aKey;
            this.UpdateEnabled(aSelectedUuid);
        }
        #endregion

        #region <<<<<<<<<<<<控件事件入口>>>>>>>>>>>>
        /// <summary>
        /// Builds ReturnData from the current editor contents and closes the window only when
        /// validation passes; any exception is logged and leaves the window open with ReturnResult
        /// unchanged.
        /// </summary>
        private void btnSure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both error boxes are cleared first, because the two-line ToValidation overload
                // appends to the existing text rather than replacing it.
                TextBox_NegativeError.Text = "";
                TextBox_ExactNegativeError.Text = "";
                if (!this.ToValidation())
                {
                    return;
                }
                ReturnData = new Editor.Domain.Common.NegativeWordModel();
                // IsChecked is a nullable bool, so comparing with true treats an indeterminate
                // state the same as unchecked, which selects Add mode.
                if (CheckBox_Replace.IsChecked == true)
                {
                    ReturnData.EditType = Domain.Common.NegativeWordEditType.Replace;
                    ReturnData.ReplaceNegative = new List<long>();
                    ReturnData.ReplaceExactNegative = new List<long>();

                    // In Replace mode every distinct word in each editor becomes a uuid through
                    // GetNegativeUUID, and the loaded lists are ignored. The order follows the
                    // dictionary's enumeration, which ConcurrentDictionary does not guarantee.
                    foreach (string item in nagativeDictionary.Keys)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            long valuesuuid = Editor.BLL.Factory.NegativeWordFactory.GetNegativeUUID(dbkey, item);
                            ReturnData.ReplaceNegative.Add(valuesuuid);
                        }
                    }
                    foreach (string item in this.exactNegativeDictionary.Keys)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            long valuesuuid = Editor.BLL.Factory.NegativeWordFactory.GetNegativeUUID(dbkey, item);
                            ReturnData.ReplaceExactNegative.Add(valuesuuid);
                        }
                    }
                }
                else
                {
                    // Add mode sends only the difference from the loaded lists. For example,
                    // loaded {1,2,3} and editor words mapping to {2,3,4} give CommonNegativeDelete
                    // {1} and CommonNegativeAdd {4}; uuids present in both lists are not sent.
                    this.ReturnData.EditType = Domain.Common.NegativeWordEditType.Add;
                    //共用的单匹配行
                    List<long> resultNegative = new List<long>();
                    foreach (string item in nagativeDictionary.Keys)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            long itemUUID = Editor.BLL.Factory.NegativeWordFactory.GetNegativeUUID(dbkey, item);
                            resultNegative.Add(itemUUID);
                        }
                    }
                    // The ref call in the worker may leave this list null; an empty list then
                    // makes every current word count as an addition and nothing as a deletion.
                    if (this.sameNegativeList == null)
                    {
                        this.sameNegativeList = new List<long>();
                    }
                    if (ReturnData.CommonNegativeDelete == null)
                    {
                        ReturnData.CommonNegativeDelete = new List<long>();
                    }
                    // A loaded uuid whose word is no longer in the editor is scheduled for
                    // deletion. List.Contains is linear, so this pass costs loaded times current
                    // comparisons, which the 200-word limit keeps small.
                    foreach (long sn in this.sameNegativeList)
                    {
                        if (!resultNegative.Contains(sn))
                        {
                            ReturnData.CommonNegativeDelete.Add(sn);
                        }
                    }
                    if (ReturnData.CommonNegativeAdd == null)
                    {
                        ReturnData.CommonNegativeAdd = new List<long>();
                    }
                    // A current uuid that was not loaded is scheduled for addition, the mirror of
                    // the deletion pass above.
                    foreach (long sn in resultNegative)
                    {
                        if (!this.sameNegativeList.Contains(sn))
                        {
                            ReturnData.CommonNegativeAdd.Add(sn);
                        }
                    }
                    //共用的精确否定词
                    List<long> resultExactNegative = new List<long>();
                    // The exact negative words go through the same uuid conversion and two-way
                    // difference as the negative words.
                    foreach (string item in this.exactNegativeDictionary.Keys)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            long itemUUID = Editor.BLL.Factory.NegativeWordFactory.GetNegativeUUID(dbkey, item);
                            resultExactNegative.Add(itemUUID);
                        }
                    }
                    // Same null guard as for sameNegativeList: with nothing loaded, every exact
                    // word is added and none is deleted.
                    if (sameExactNegativeList == null)
                    {
                        sameExactNegativeList = new List<long>();
                    }
                    if (ReturnData.CommonExactNegativeDelete == null)
                    {
                        ReturnData.CommonExactNegativeDelete = new List<long>();
                    }
                    foreach (long sn in sameExactNegativeList)
                    {
                        if (!resultExactNegative.Contains(sn))
                        {
                            ReturnData.CommonExactNegativeDelete.Add(sn);
                        }
                    }
                    if(ReturnData.CommonExactNegativeAdd == null)
                    {
                        ReturnData.CommonExactNegativeAdd = new List<long>();
                    }
                    foreach (long sn in resultExactNegative)
                    {
                        if (!sameExactNegativeList.Contains(sn))
                        {
                            ReturnData.CommonExactNegativeAdd.Add(sn);
                        }
                    }
                }
                // ReturnResult becomes true only on this path; closing through Cancel or after a
                // failed validation leaves it at its previous value.
                ReturnResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Rebuilds exactNegativeDictionary from every line of the exact editor and refreshes the
        /// displayed count.
        /// </summary>
        private void TextEditor_ExactNegative_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The load assigns editor text while the window may still be opening; events
                // before Loaded are skipped and the Loaded handler rebuilds from the current text.
                if (this.IsLoaded == false) return;
                IList<ICSharpCode.AvalonEdit.Document.DocumentLine> Lines = this.TextEditor_ExactNegative.TextArea.Document.Lines;
                string pattern = "";
                // The dictionary is cleared before the rebuild, so deleted lines disappear from it
                // on the next change.
                exactNegativeDictionary.Clear();
                for (int i = 0; i < Lines.Count; i++)
                {
                    ICSharpCode.AvalonEdit.Document.DocumentLine line = Lines[i];
                    string text = this.TextEditor_ExactNegative.Document.GetText(line.Offset, line.Length);
                    text = Regex.Replace(text, pattern, "");
                    if (!string.IsNullOrEmpty(text))
                    {
                        var index = 0;
                        // TryGetValue keeps the first line number of a repeated word. For example,
                        // lines "a", "b", "a" give {a:1, b:2} and a count of 2.
                        if (!exactNegativeDictionary.TryGetValue(text, out index))
                        {
                            exactNegativeDictionary[text] = (i + 1);
                        }
                    }
                }
                // The count shows distinct non-empty lines, not raw lines, so duplicates and blank
                // lines are not counted.
                this.Record_ExactNegative.SelectedCountTextStr = exactNegativeDictionary.Count.ToString();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Mirror of the exact editor handler for the negative editor: it skips events raised
        /// before Loaded, rebuilds nagativeDictionary with first-occurrence line numbers and
        /// refreshes Record_Negative.
        /// </summary>
        private void TextEditor_Negative_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.IsLoaded == false) return;
                IList<ICSharpCode.AvalonEdit.Document.DocumentLine> Lines = this.TextEditor_Negative.TextArea.Document.Lines;
                string pattern = "";
                nagativeDictionary.Clear();
                for (int i = 0; i < Lines.Count; i++)
                {
                    ICSharpCode.AvalonEdit.Document.DocumentLine line = Lines[i];
                    string text = this.TextEditor_Negative.Document.GetText(line.Offset, line.Length);
                    text = Regex.Replace(text, pattern, "");
                    if (!string.IsNullOrEmpty(text))
                    {
                        var index = 0;
                        if (!nagativeDictionary.TryGetValue(text, out index))
                        {
                            nagativeDictionary[text] = (i + 1);
                        }
                    }
                }
                this.Record_Negative.SelectedCountTextStr = nagativeDictionary.Count.ToString();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region <<<<<<<<<<<<内部属性/字段>>>>>>>>>>>>        
        /// <summary>
        /// 更新选中的关键字队列
        /// </summary>
        private List<long> SelectedUuidList;

        #endregion

        #region <<<<<<<<<<<<界面处理Helper>>>>>>>>>>>>
        /// <summary>
        /// 更新队列
        /// </summary>
        private void UpdateEnabled(List<long> aSelectedUuid)
        {
            // Everything runs through InvokeHelper on the window's dispatcher, because it touches
            // controls and subscribes handlers.
            InvokeHelper.Invoke(this, (Action)delegate
            {
                // Kept for the worker, which returns early when the list is null or empty.
                SelectedUuidList = aSelectedUuid;

                btnCancle.Click += new RoutedEventHandler(CancelBtn_Click);
                btnSure.Click += new RoutedEventHandler(btnSure_Click);
                TextEditor_Negative.TextChanged += new EventHandler(TextEditor_Negative_TextChanged);
                TextEditor_ExactNegative.TextChanged += new EventHandler(TextEditor_ExactNegative_TextChanged);
                // Re-runs both rebuilds once the window is loaded, so text assigned before Loaded,
                // which the handlers ignored, still reaches the dictionaries.
                this.Loaded += (s, args) =>
                {
                    TextEditor_Negative_TextChanged(TextEditor_Negative, EventArgs.Empty);
                    TextEditor_ExactNegative_TextChanged(TextEditor_ExactNegative, EventArgs.Empty);
                };
                Record_Negative.RecordCountTextStr = "";
                Record_ExactNegative.RecordCountTextStr = "";
                this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(doWork_ProgressChanged); //参数更改情况  
                this.backgroundWorker.DoWork += new DoWorkEventHandler(doWorker_DoWork);               //doWork方法  
                this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(doWorker_RunWorkerCompleted);//完成方法  
                this.backgroundWorker.WorkerSupportsCancellation = true;                        //支持异步取消  
                this.backgroundWorker.WorkerReportsProgress = true;                             //执行进度报告  
                // The worker starts right after the handlers are attached, so text it loads later
                // raises TextChanged and rebuilds the dictionaries.
                this.backgroundWorker.RunWorkerAsync();
                // aSelectedUuid is dereferenced here, so callers pass a non-null list; with
                // exactly one selected item the Replace checkbox is hidden, which leaves confirm
                // in Add mode.
                if (aSelectedUuid.Count == 1)
                {
                    CheckBox_Replace.Visibility = Visibility.Collapsed;
                }
            }, DispatcherPriority.Normal);
        }
        /// <summary>
        /// Re-enables both editor areas, the Replace checkbox and the confirm button, and hides the
        /// loading tips; it is reached from the worker's completion.
        /// </summary>
        private void BGView()
        {
            InvokeHelper.Invoke(this, (Action)delegate
            {
                this.Border_Negative.IsEnabled = true;
                this.Label_NegativeTip.Visibility = Visibility.Collapsed;
                this.Border_ExactNegative.IsEnabled = true;
                this.Label_ExactNegativeTip.Visibility = Visibility.Collapsed;
                this.CheckBox_Replace.IsEnabled = true;
                this.btnSure.IsEnabled = true;
            }, DispatcherPriority.Normal);
        }
        /// <summary>
        /// Puts the window into its loading state: inputs and confirm are disabled, the tips are
        /// shown and any earlier error boxes are hidden.
        /// </summary>
        private void BGView2()
        {
            InvokeHelper.Invoke(this, (Action)delegate
            {
                this.Border_Negative.IsEnabled = false;
                this.Label_NegativeTip.Visibility = Visibility.Visible;
                this.Border_ExactNegative.IsEnabled = false;
                this.Label_ExactNegativeTip.Visibility = Visibility.Visible;
                this.CheckBox_Replace.IsEnabled = false;
                this.btnSure.IsEnabled = false;
                this.TextBox_NegativeError.Visibility = Visibility.Collapsed;
                this.TextBox_ExactNegativeError.Visibility = Visibility.Collapsed;
            }, DispatcherPriority.Normal);
        }
        /// <summary>
        /// Runs on a worker thread, so every control access is marshalled through InvokeHelper. An
        /// early return or a caught exception still ends DoWork normally, so RunWorkerCompleted
        /// fires and the inputs are re-enabled.
        /// </summary>
        private void doWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BGView2();
                if (this.SelectedUuidList == null || this.SelectedUuidList.Count == 0)
                {
                    return;
                }
                // Fills both shared lists by ref; these same lists are the baseline that Add mode
                // later compares against.
                Editor.BLL.EditorDB.BPlan.GetSameNegativeWord(dbkey, this.SelectedUuidList, ref this.sameNegativeList, ref this.sameExactNegativeList);
                if (this.sameNegativeList != null && this.sameNegativeList.Count > 0)
                {
                    StringBuilder _Negativesb = new StringBuilder();
                    foreach (long item in sameNegativeList)
                    {

                        // Each uuid is turned back into its word and written on its own line with
                        // AppendLine, so line numbers in the editor follow the order of the loaded
                        // list.
                        _Negativesb.AppendLine(Editor.BLL.Factory.NegativeWordFactory.GetNegativeWord(dbkey, item));
                    }
                    InvokeHelper.Invoke(this, () =>
                    {
                        // Assigning the text on the UI thread raises TextChanged; if the window is
                        // already loaded, the dictionaries are rebuilt at once, otherwise the
                        // Loaded handler does it.
                        TextEditor_Negative.Text = _Negativesb.ToString();
                    }, DispatcherPriority.Normal);
                }
                if (this.sameExactNegativeList != null && this.sameExactNegativeList.Count > 0)
                {
                    StringBuilder _ExactNegativesb = new StringBuilder();
                    foreach (long item in sameExactNegativeList)
                    {
                        _ExactNegativesb.AppendLine(Editor.BLL.Factory.NegativeWordFactory.GetNegativeWord(dbkey, item));
                    }
                    InvokeHelper.Invoke(this, () =>
                    {
                        TextEditor_ExactNegative.Text = _ExactNegativesb.ToString();
                    }, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        private void doWork_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Fires once DoWork returns, which the surrounding try/catch in DoWork always lets it do,
        /// and restores the enabled state.
        /// </summary>
        private void doWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.dowork_Completed();
        }
        /// <summary>
        /// 参数修改完成
        /// </summary>
        private void dowork_Completed()
        {
            BGView();
        }
        #endregion

        #region <<<<<<<<<<<<验证方法>>>>>>>>>>>>
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which shows one message:
        /// first the distinct counts against maxCount (200 passes, 201 fails), then each negative
        /// word's byte length and overlap with the exact list, then each exact word's byte length.
        /// An exception also returns false, so confirm does nothing.
        /// </summary>
        public bool ToValidation()
        {
            try
            {
                if (nagativeDictionary.Count > maxCount)
                {
                    this.TipsNegative(new List<ValidResult> { ErrorManager.GetValidationResult(901441) }, this.TextBox_NegativeError);
                    return false;
                }
                if (exactNegativeDictionary.Count > maxCount)
                {
                    this.TipsNegative(new List<ValidResult> { ErrorManager.GetValidationResult(901442) }, this.TextBox_ExactNegativeError);
                    return false;
                }
                foreach (string item in nagativeDictionary.Keys)
                {
                    // The length limit is in bytes under Encoding.Default, not in characters, so
                    // how many characters fit in 40 bytes depends on that encoding's byte width
                    // per character.
                    if (System.Text.Encoding.Default.GetByteCount(item) > 40)
                    {
                        this.ToValidation(new List<ValidResult> { ErrorManager.GetValidationResult(901443) }, nagativeDictionary[item], this.TextBox_NegativeError);
                        return false;
                    }
                    int index = -1;
                    // A word present in both editors is rejected, and the message gets its line
                    // number in each editor: the negative line first, the exact line second.
                    if (exactNegativeDictionary.TryGetValue(item, out index))
                    {
                        this.ToValidation(new List<ValidResult> { ErrorManager.GetValidationResult(901259) }, nagativeDictionary[item], index, this.TextBox_NegativeError);
                        return false;
                    }
                }
                foreach (string item in exactNegativeDictionary.Keys)
                {
                    if (System.Text.Encoding.Default.GetByteCount(item) > 40)
                    {
                        this.ToValidation(new List<ValidResult> { ErrorManager.GetValidationResult(901444) }, exactNegativeDictionary[item], this.TextBox_ExactNegativeError);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Shows only the first message of ErrorsList in the given box and makes the box visible.
        /// It returns true only for an empty list, and false otherwise or on an exception.
        /// </summary>
        private bool TipsNegative(List<ValidResult> ErrorsList, TextBox DisplayLable)
        {
            try
            {
                if (ErrorsList.Count <= 0)
                {
                    return true;
                }
                InvokeHelper.Invoke(this, (Action)delegate
                {
                    if (DisplayLable.Visibility != Visibility.Visible) { DisplayLable.Visibility = Visibility.Visible; }
                    foreach (var item in ErrorsList)
                    {
                        DisplayLable.Text = item.Message;
                        break;
                    }
                }, DispatcherPriority.Normal);
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Single-line variant: it replaces the box text with a row-based prefix plus the first
        /// message only, and returns false whenever there is an error to show.
        /// </summary>
        private bool ToValidation(List<ValidResult> ErrorsList, int RowIndex, TextBox DisplayLable)
        {
            try
            {
                if (ErrorsList.Count <= 0)
                {
                    return true;
                }
                InvokeHelper.Invoke(this, (Action)delegate
                {
                    if (DisplayLable.Visibility != Visibility.Visible) { DisplayLable.Visibility = Visibility.Visible; }
                    foreach (var item in ErrorsList)
                    {
                        string content = string.Format("", RowIndex);
                        content = string.Format(content, RowIndex);
                        DisplayLable.Text = content + item.Message;
                        break;
                    }
                }, DispatcherPriority.Normal);
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Two-line variant: unlike the others it appends every message to the box's current text,
        /// which is why btnSure_Click clears both boxes before validating.
        /// </summary>
        private bool ToValidation(List<ValidResult> ErrorsList, int LeftIndex, int RightIndex, TextBox DisplayLable)
        {
            try
            {
                if (ErrorsList.Count <= 0)
                {
                    return true;
                }
                InvokeHelper.Invoke(this, (Action)delegate
                {
                    if (DisplayLable.Visibility != Visibility.Visible) { DisplayLable.Visibility = Visibility.Visible; }
                    foreach (var item in ErrorsList)
                    {
                        string conident = string.Format("", LeftIndex, RightIndex) + item.Message;
                        conident += "";
                        DisplayLable.Text = DisplayLable.Text + conident;
                    }
                }, DispatcherPriority.Normal);
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }
        #endregion
    }
}

/*
 * A user control that gathers batch edit input on one of two tabs, packs it into a
 * BatchEditSelectInfo and passes it to the owning BatchWindow's check step. InitControl must run
 * first: it stores the parent key, data type and owner window, sets the tab headers by data type,
 * loads both child editors and wires the button and window-closing handlers. On Next, the selected
 * tab picks the path. The select tab needs at least one plan or group chosen in the tree plus
 * non-blank text. The contain tab needs only non-blank text. Both paths copy the replace checkbox
 * and every trimmed editor line, then switch the owner window to the check step. Each handler logs
 * exceptions instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Editor.BLL;
using Editor.Domain.Common.StringCache;
using Editor.Domain.Common.Batch;
using ICSharpCode.AvalonEdit.Document;
using Pro.ExControls.Windows;

namespace Editor.Application.ImportExport.Batch
{
    /// <summary>
    /// BatchEdit.xaml 的交互逻辑
    /// </summary>
    public partial class BatchEdit : UserControl
    {
        /// <summary>
        /// Owner window supplied by InitControl; the Next, Cancel and Closing handlers all use it,
        /// so they depend on InitControl having run.
        /// </summary>
        private BatchWindow mOwnerWindow;
        private EDataType mDataType;
        private DBKey mParentKey;
        private StringReference mCheckSameNodeName;

        public BatchEdit()
        {
            this.InitializeComponent();
        }

        public void InitControl(DBKey aKey, EDataType aDataType, StringReference aSameString, BatchWindow aOwnerWindow)
        {
            try
            {
                this.mParentKey = aKey;
                this.mDataType = aDataType;
                this.mCheckSameNodeName = aSameString;
                this.mOwnerWindow = aOwnerWindow;

                // Only EDataType.Plan gets the first pair of header texts; every other data type
                // gets the second pair.
                if (this.mDataType == EDataType.Plan)
                {
                    this.TabItem_Select.Header = (object)Obfuscator.Hidden.Text(157);
                    this.TabItem_Contain.Header = (object)Obfuscator.Hidden.Text(177);
                }
                else
                {
                    this.TabItem_Select.Header = (object)Obfuscator.Hidden.Text(193);
                    this.TabItem_Contain.Header = (object)Obfuscator.Hidden.Text(221);
                }
                // The select tab is loaded with the parent key for its tree, while the contain tab
                // only has its data type reset.
                this.MyBatchEditSelect.Load(this.mParentKey, this.mDataType, this.mOwnerWindow);
                this.MyBatchEditContain.ResetDataType(this.mParentKey, this.mDataType, this.mOwnerWindow);
                this.Button_Edit_Next.Click += Button_Edit_Next_Click;
                this.Button_Edit_Cancel.Click += Button_Edit_Cancel_Click;
                this.mOwnerWindow.Closing += MOwnerWindow_Closing;
            }
            catch (Exception ex)
            {
                // If an earlier step throws, the lines after it are skipped, so the buttons may be
                // left without handlers.
                LogHelper.Log.Print.Error((object)Obfuscator.Hidden.Text(245), ex);
            }
        }

        private void Button_Edit_Next_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BatchEditSelectInfo info = new BatchEditSelectInfo();
                info.DataType = this.mDataType;//数据库树形结构标识计划/分组/产品/task
                // The select tab is checked first; if it is not selected, the contain-tab branch
                // runs.
                if (this.TabItem_Select.IsSelected)
                {
                    //先校验是否选中计划/分组
                    info.BatchType = EBatchEditSelectType.All;//按照树型结构选择
                    List<long> mPlanIndex = null; 
                    // For Plan the tree gives selected plan indexes, otherwise group indexes; a
                    // null or empty result stops here with a message, before the text is checked.
                    if (this.mDataType == EDataType.Plan)
                    {
                        mPlanIndex = this.MyBatchEditSelect.mTreeHelper.GetSelectPlanIndex();
                    }
                    else
                    {
                        mPlanIndex = this.MyBatchEditSelect.mTreeHelper.GetSelectGroupIndex();
                    }
                    if (mPlanIndex == null || mPlanIndex.Count == 0)
                    {
                        MessageDialog.Show(Obfuscator.Hidden.Text(273));
                        return;
                    }
                    info.SelectParent = mPlanIndex;
                    //校验是否有不为空的行
                    if (this.MyBatchEditSelect.MyTextEditor.Text.Trim() == "")
                    {
                        MessageDialog.Show(Obfuscator.Hidden.Text(297));
                        return;
                    }

                    // IsChecked is a nullable bool, so an unset (null) state falls through to
                    // Replace = false.
                    if (this.MyBatchEditSelect.CheckBox_Replace.IsChecked == true)//是否替换
                    {
                        info.Replace = true;
                    }
                    else
                    {
                        info.Replace = false;
                    }
                    // Lines are trimmed but not filtered, so blank lines remain as empty strings
                    // and line positions are kept; for example "a", "", " b" becomes "a", "", "b".
                    List<string> Arry_String = new List<string>();
                    // 逐行处理文档
                    IList<DocumentLine> lines = this.MyBatchEditSelect.MyTextEditor.Document.Lines;
                    for (int i = 0; i < lines.Count; i++)
                    {
                        DocumentLine line = lines[i];

                        // 获取行文本（不含换行符）
                        string lineText = this.MyBatchEditSelect.MyTextEditor.Document.GetText(line.Offset, line.Length);
                        lineText = lineText.Trim();
                        Arry_String.Add(lineText);
                    }
                    info.Document = Arry_String.ToArray();

                }
                else //按照包含方式进行编辑
                {
                    // This branch never sets SelectParent, so no tree selection is passed on for
                    // the contain mode.
                    info.BatchType = EBatchEditSelectType.Copy;
                    if (this.MyBatchEditContain.MyTextEditor.Text.Trim() == "")
                    {
                        MessageDialog.Show(Obfuscator.Hidden.Text(337));
                        return;
                    }

                    if (this.MyBatchEditContain.CheckBox_Replace.IsChecked == true)//是否替换
                    {
                        info.Replace = true;
                    }
                    else
                    {
                        info.Replace = false;
                    }
                    List<string> Arry_String = new List<string>();
                    // 逐行处理文档
                    IList<DocumentLine> lines = this.MyBatchEditContain.MyTextEditor.Document.Lines;
                    for (int i = 0; i < lines.Count; i++)
                    {
                        DocumentLine line = lines[i];

                        // 获取行文本（不含换行符）
                        string lineText = this.MyBatchEditContain.MyTextEditor.Document.GetText(line.Offset, line.Length);
                        lineText = lineText.Trim();
                        Arry_String.Add(lineText);
                    }
                    info.Document = Arry_String.ToArray();
                }

                //调入校验方法
                this.mOwnerWindow.SetStep(EBatchStep.Check);
                this.mOwnerWindow.MyBatchCheck.Check(info);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error((object)Obfuscator.Hidden.Text(355), ex);
            }
        }
        /// <summary>
        /// Attached to the owner's Closing event in InitControl; it never sets e.Cancel, so closing
        /// goes ahead in every case.
        /// </summary>
        private void MOwnerWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {

                if (this.mOwnerWindow.GlobalTransactionError != null)
                {

                    return;
                }

                
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error((object)Obfuscator.Hidden.Text(385), ex);
            }
        }
        private void Button_Edit_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing the owner window raises its Closing event, which runs
                // MOwnerWindow_Closing.
                this.mOwnerWindow.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error((object)Obfuscator.Hidden.Text(437), ex);
            }
        }

    }
}

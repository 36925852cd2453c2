/*
 * A WPF control for batch editing one kind of data (keyword, idea or group), whose text lives in
 * MyTextEditor. ResetDataType must run first: it stores the database key, data type and owner
 * window, hooks up both buttons and fills the format label from that type's column list. The copy
 * button checks the shared copy model against the current type, then runs a matching export task
 * in a modal progress dialog, and the task writes the exported batch text into the editor. The
 * import button picks a .txt file and runs an import task the same way, which either fills the
 * editor or shows a message. Task callbacks report through TaskCommand.Complate and change the UI
 * through InvokeHelper on MyTextEditor.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using Editor.Domain.Common;
using Pro.Common;

namespace Editor.Application.ImportExport.Batch
{
    public partial class BatchEditContain : UserControl
    {
        /// <summary>
        /// Set only by ResetDataType, then passed to every CreateCommand call and to each exporter.
        /// </summary>
        private DBKey mDBKey;
        /// <summary>
        /// Picks the column list, the exporter and the task callback, and must equal the copy
        /// model's DataType before a copy export is allowed.
        /// </summary>
        private Editor.Domain.CommEnum.EDataType mEditType;
        public Window mOwnerWindow;

        public BatchEditContain()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(Loaded_Control);
        }

        private void Loaded_Control(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Until this runs, the buttons have no Click handlers and the key and type keep their
        /// defaults, so it must be called before the user can press either button. A type other
        /// than the three handled cases leaves the checkbox text unchanged and the field list
        /// empty.
        /// </summary>
        internal void ResetDataType(DBKey key, Editor.Domain.CommEnum.EDataType editType, Window window)
        {
            try
            {
                mDBKey = key;
                mEditType = editType;
                mOwnerWindow = window;
                this.Button_Import.Click += new RoutedEventHandler(Button_Import_Click);
                this.Button_GridCopy.Click += new RoutedEventHandler(Button_GridCopy_Click);
                // Built by joining the column titles with a full-width comma, e.g. titles A, B, C
                // give "A，B，C".
                string strFormat = "";
                switch (mEditType)
                {
                    case Domain.CommEnum.EDataType.Keyword:
                        this.CheckBox_Replace.Content = "用批量修改替换原有数据";
                        foreach (Editor.BLL.ImportExport.Batch.BatchColumnItem Item in Editor.BLL.ImportExport.Batch.BatchColumnSource.Contain_Keyword_Source)
                        {
                            // A separator is added only once text already exists, so the result
                            // never starts with a comma.
                            if (!String.IsNullOrEmpty(strFormat)) { strFormat += "，"; }
                            strFormat += Item.Title;
                        }
                        break;
                    case Domain.CommEnum.EDataType.Idea:
                        this.CheckBox_Replace.Content = "用批量修改替换原有数据";
                        foreach (Editor.BLL.ImportExport.Batch.BatchColumnItem Item in Editor.BLL.ImportExport.Batch.BatchColumnSource.Contain_Idea_Source)
                        {
                            if (!String.IsNullOrEmpty(strFormat)) { strFormat += "，"; }
                            strFormat += Item.Title;
                        }
                        break;
                    case Domain.CommEnum.EDataType.Group:
                        this.CheckBox_Replace.Content = "用批量修改替换原有数据";
                        foreach (Editor.BLL.ImportExport.Batch.BatchColumnItem Item in Editor.BLL.ImportExport.Batch.BatchColumnSource.Contain_Group_Source)
                        {
                            if (!String.IsNullOrEmpty(strFormat)) { strFormat += "，"; }
                            strFormat += Item.Title;
                        }
                        break;
                }
                // The label always gets set, even when the list is empty.
                this.Label_Format.Content = string.Format("支持以下字段（顺序不限制，缺少的列为空）： {0}", strFormat);
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so fields assigned before the error keep
                // their new values.
                LogHelper.Log.Print.Error("初始化错误", ex);
            }
        }

        private void Button_GridCopy_Click(object sender, RoutedEventArgs e)
        {
            CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
            // The export is refused when there is no copy model, when it holds another data type,
            // or when it has no row indexes. In each case a message is shown and no task is
            // created.
            if (model == null || model.DataType != mEditType || model.Indexs == null || model.Indexs.Count == 0)
            {
                Pro.ExControls.Windows.MessageDialog.Show("复制" + this.mEditType.GetAttachBinderData() + "为空时背景色为黄色，不能粘贴。");
                return;

            }
            switch (mEditType)
            {
                case Domain.CommEnum.EDataType.Keyword:
                    // The keyword export callback is run as a task. When CreateCommand returns
                    // null, nothing is shown.
                    Domain.Common.TaskCommand tcKeyword = Manager.CommandManager.CreateCommand(
                        this.mDBKey, "批量修改导出", source_ExportKeywordData, Domain.CommEnum.ETaskType.SubSelect, true);
                    if (tcKeyword != null)
                    {
                        CustomControls.CustomProgressBar.TaskProgressBar progress
                            = new CustomControls.CustomProgressBar.TaskProgressBar(tcKeyword, true, false, false);
                        // The array passed here reaches the callback as argObject, so the model is
                        // argObject[0].
                        progress.ShowDialog(new Object[] { model });
                    }
                    break;
                case Domain.CommEnum.EDataType.Idea:
                    Domain.Common.TaskCommand tcCreative = Manager.CommandManager.CreateCommand(
                        this.mDBKey, "批量修改导出", source_ExportCreativeData, Domain.CommEnum.ETaskType.SubSelect, true);
                    if (tcCreative != null)
                    {
                        CustomControls.CustomProgressBar.TaskProgressBar progress
                            = new CustomControls.CustomProgressBar.TaskProgressBar(tcCreative, true, false, false);
                        progress.ShowDialog(new Object[] { model });
                    }
                    break;
                case Domain.CommEnum.EDataType.Group:
                    Domain.Common.TaskCommand tcWord = Manager.CommandManager.CreateCommand(
                        this.mDBKey, "批量修改导出", source_ExportWordData, Domain.CommEnum.ETaskType.SubSelect, true);
                    if (tcWord != null)
                    {
                        CustomControls.CustomProgressBar.TaskProgressBar progress
                            = new CustomControls.CustomProgressBar.TaskProgressBar(tcWord, true, false, false);
                        progress.ShowDialog(new Object[] { model });
                    }
                    break;
            }
        }
        private void source_ExportKeywordData(TaskCommand argTask, Object[] argObject)
        {
            try
            {
                // Cancellation is checked only once, before the export starts. A cancelled task
                // completes with a null result and a message.
                if (argTask.IsCancel)
                {
                    argTask.Complate(null, null, "导出操作已被取消！", 0);
                    return;
                }
                // The model came from the copy button handler, which already checked that it is
                // non-null with a non-empty Indexs list.
                Editor.Domain.Common.CopyCutPasteModel model = argObject[0] as Editor.Domain.Common.CopyCutPasteModel;
                Editor.BLL.ImportExport.Export.KeywordExportBatch import = new Editor.BLL.ImportExport.Export.KeywordExportBatch(
                    argTask, this.mDBKey, model.Indexs, Editor.Domain.CommEnum.EBatchEditSelectType.Copy);
                String oBatchText = "";
                // ExportToBatch fills oBatchText by reference and returns success. The task is
                // completed before the editor text is set, and the editor changes only on success.
                Boolean bResult = import.ExportToBatch(ref oBatchText);
                argTask.Complate(bResult, null, "", 0);
                if (bResult)
                {
                    // Goes through InvokeHelper on the editor's dispatcher, so the text is set by
                    // the element's own dispatcher, not directly from inside the task callback.
                    InvokeHelper.Invoke(this.MyTextEditor, () =>
                    {
                        this.MyTextEditor.Text = oBatchText;
                    }, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                // An error is logged only. This path does not call Complate.
                LogHelper.Log.Print.Error("批量修改导出关键词数据异常！", ex);
            }
        }
        /// <summary>
        /// Same flow as the keyword export, but uses IdeaExportBatch over the copied row indexes.
        /// </summary>
        private void source_ExportCreativeData(TaskCommand argTask, Object[] argObject)
        {
            try
            {
                if (argTask.IsCancel)
                {
                    argTask.Complate(null, null, "导出操作已被取消！", 0);
                    return;
                }
                Editor.Domain.Common.CopyCutPasteModel model = argObject[0] as Editor.Domain.Common.CopyCutPasteModel;
                // EBatchEditSelectType.Copy is passed, as in the other exporters, because the rows
                // come from the copy model.
                Editor.BLL.ImportExport.Export.IdeaExportBatch import = new Editor.BLL.ImportExport.Export.IdeaExportBatch(
                    argTask, this.mDBKey, model.Indexs, Editor.Domain.CommEnum.EBatchEditSelectType.Copy);
                String oBatchText = "";
                Boolean bResult = import.ExportToBatch(ref oBatchText);
                argTask.Complate(bResult, null, "", 0);
                if (bResult)
                {
                    InvokeHelper.Invoke(this.MyTextEditor, () =>
                    {
                        this.MyTextEditor.Text = oBatchText;
                    }, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("批量修改导出创意数据异常！", ex);
            }
        }
        /// <summary>
        /// Same flow again, with GroupExportBatch for the Group type.
        /// </summary>
        private void source_ExportWordData(TaskCommand argTask, Object[] argObject)
        {
            try
            {
                if (argTask.IsCancel)
                {
                    argTask.Complate(null, null, "导出操作已被取消！", 0);
                    return;
                }
                Editor.Domain.Common.CopyCutPasteModel model = argObject[0] as Editor.Domain.Common.CopyCutPasteModel;
                Editor.BLL.ImportExport.Export.GroupExportBatch import = new Editor.BLL.ImportExport.Export.GroupExportBatch(
                    argTask, this.mDBKey, model.Indexs, Editor.Domain.CommEnum.EBatchEditSelectType.Copy);
                String oBatchText = "";
                Boolean bResult = import.ExportToBatch(ref oBatchText);
                argTask.Complate(bResult, null, "", 0);
                if (bResult)
                {
                    InvokeHelper.Invoke(this.MyTextEditor, () =>
                    {
                        this.MyTextEditor.Text = oBatchText;
                    }, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("批量修改导出关键词请求数据异常！", ex);
            }
        }

        /// <summary>
        /// Opens a .txt file chosen by the user and runs the import as a task with a modal progress
        /// dialog. Cancelling the file dialog does nothing.
        /// </summary>
        private void Button_Import_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strFilePath = "";
                OpenFileDialog dlg = new OpenFileDialog();
                // With DereferenceLinks off, picking a shortcut returns the shortcut's own path,
                // not its target's.
                dlg.DereferenceLinks = false;
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                dlg.DefaultExt = ".txt";
                dlg.Filter = "文本文件|*.txt";
                // RestoreDirectory puts the process working directory back after the dialog
                // closes.
                dlg.RestoreDirectory = true;
                bool? bflag = dlg.ShowDialog();
                if (bflag == true)
                {
                    strFilePath = dlg.FileName;
                    TaskCommand tcKeyword = Manager.CommandManager.CreateCommand(
                        this.mDBKey, "批量修改-导入", source_ImportBatchText, Domain.CommEnum.ETaskType.SubSelect, true);
                    if (tcKeyword != null)
                    {
                        CustomControls.CustomProgressBar.TaskProgressBar progress
                            = new CustomControls.CustomProgressBar.TaskProgressBar(tcKeyword, true, false, false);
                        // argObject[0] is the key and argObject[1] the file path. The callback
                        // reads only the path and relies on this order.
                        progress.ShowDialog(new Object[] { this.mDBKey, strFilePath });
                    }
                }

            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error("批量修改导入异常！", ex);
            }
        }
        private void source_ImportBatchText(TaskCommand argTask, Object[] argObject)
        {
            try
            {
                if (argTask.IsCancel)
                {
                    argTask.Complate(null, null, "导入批量修改数据已被取消！", 0);
                    return;
                }
                // The path is read by position from the array built in Button_Import_Click.
                String strFilePath = argObject[1] as String;
                Editor.BLL.ImportExport.Batch.BatchImportHelper helper = new Editor.BLL.ImportExport.Batch.BatchImportHelper();
                // The initial capacity is 200 × 1024 = 204,800 characters. The builder still grows
                // past that if the imported text is longer.
                StringBuilder sb = new StringBuilder(200 * 1024);
                // The helper reads the file and appends the resulting batch text to sb by
                // reference. Its ImportResult reports success and an optional message.
                Editor.Domain.Common.Import.ImportResult sResult = helper.Import(argTask, strFilePath, ref sb);
                // On failure the task completes with false, and the helper's message, when
                // non-empty, replaces the default text in the dialog shown to the user.
                if (sResult.Result == false)
                {
                    argTask.Complate(false, null, "导入批量修改数据失败！", 0);
                    String strMessage = "导入批量修改数据失败！";
                    if (!String.IsNullOrEmpty(sResult.Message))
                    {
                        strMessage = sResult.Message;
                    }
                    InvokeHelper.Invoke(this.MyTextEditor, () =>
                    {
                        Pro.ExControls.Windows.MessageDialog.Show(strMessage);
                    }, DispatcherPriority.Normal);
                    // Returns early so the editor keeps its previous text after a failed import.
                    return;
                }
                else
                {
                    // On success the task completes before the editor receives the text built by
                    // the helper.
                    argTask.Complate(true, null, "导入批量修改成功,数据已经刷新到页面！", 0);
                    InvokeHelper.Invoke(this.MyTextEditor, () =>
                    {
                        this.MyTextEditor.Text = sb.ToString();
                    }, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the task completes with a null result, so the progress
                // dialog still gets its final message.
                LogHelper.Log.Print.Error("导入批量修改数据失败！", ex);
                argTask.Complate(null, null, "导入批量修改数据失败！", 0);
            }
        }
    }
}

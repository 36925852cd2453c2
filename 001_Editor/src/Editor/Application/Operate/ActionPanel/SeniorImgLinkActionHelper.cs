/*
 * Wires the buttons and search combo box of a SeniorImgLink action panel to editor commands for
 * add, paste, copy, cut, delete, restore, upload, URL, word and image edits, export, and template
 * search. Each click handler forwards to an internal method of the same name, so other callers can
 * run the same action without a click event. Those methods run the same gate chain: a general
 * check, then any permission checks, then a non-null DBKey from GetKey, then usually a selection
 * check. Only after the gates pass does a method build its model, open any dialog and call the
 * command class. The owner must assign the three delegates before any action runs, and every
 * method catches and logs its own exceptions rather than letting them reach the UI.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Application.Manager;
using Editor.Application.Operate.Advanced;
using Editor.Application.Search;
using Editor.Application.Selector;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.CommEnum;
using Microsoft.Win32;
using Pro.Common;
using Pro.ExControls;
using Pro.ExControls.Windows;


namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// Holds no data of its own beyond the view and the search index; the selection, the full id
    /// list and the key all come from the owner through the delegates below.
    /// </summary>
    public class SeniorImgLinkActionHelper
    {
        /// <summary>
        /// Supplies the ids of the rows currently selected in the grid; most actions read it once
        /// per click and pass the list straight to a command.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        /// <summary>
        /// Supplies every id in the grid; it is read only when the user leaves the selection empty
        /// and then agrees to act on all rows in Upload or Export.
        /// </summary>
        public Func<List<long>> GetAllUuid;

        /// <summary>
        /// Supplies the key the commands work against; a null result makes every action return
        /// silently.
        /// </summary>
        public Func<DBKey> GetKey;

        /// <summary>
        /// The panel whose buttons and combo box this helper subscribes to; set once in the
        /// constructor.
        /// </summary>
        private SeniorImgLinkAction View;

        /// <summary>
        /// Passed as it stands to AdvancedSearchTool.SetNewAdvancedWindows when the advanced search
        /// entry is picked.
        /// </summary>
        private TemplateSearchAdd templateSearchAdd;

        /// <summary>
        /// Remembers the combo index of the last search that was applied, so the advanced search
        /// branch can put the combo back to it. It starts at 0.
        /// </summary>
        private int searchIndex;

        /// <summary>
        /// An exception thrown while storing the view or subscribing is logged and swallowed, so a
        /// helper can exist with only some of its handlers attached.
        /// </summary>
        public SeniorImgLinkActionHelper(SeniorImgLinkAction aControl)
        {
            try
            {
                this.View = aControl;

                Init();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Subscribes each handler once; calling Init again would attach each one a second time and
        /// run each action twice per click.
        /// </summary>
        private void Init()
        {
            try
            {
                View.Button_Add.Click += this.view_Add_Click;
                View.Button_Copy.Click += this.view_Copy_Click;
                View.Button_Cut.Click += this.view_Cut_Click;
                View.Button_Delete.Click += this.view_Delete_Click;
                View.Button_DeleteReAdd.Click += this.view_DeleteReAdd_Click;
                View.Button_Paste.Click += this.view_Paste_Click;
                View.Button_BatchPaste.Click += this.view_BatchPaste_Click;
                View.Button_Restore.Click += this.view_Restore_Click;
                View.Button_Upload.Click += this.view_Upload_Click;
                View.Button_URL.Click += this.view_URL_Click;
                View.Button_WordEdit.Click += this.view_WordEdit_Click;
                View.Button_Image.Click += this.view_Image_Click;
                View.Button_Export.Click += this.view_Export_Click;
                // The combo items are bound through their Value and Text members, and the search
                // handler later reads Value back as an ETemplateSearch.
                View.comboBox_Search.SelectedValuePath = "Value";
                View.comboBox_Search.DisplayMemberPath = "Text";
                View.comboBox_Search.ItemsSource = CommonDataSource.SeniorImgLinkSearchSource;
                View.comboBox_Search.SelectedItem = 0;
                // The handler is attached after ItemsSource is set, so filling the combo does not
                // start a search.
                View.comboBox_Search.SelectionChanged += this.view_Search_SelectionChanged;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Each event handler below only forwards to the internal method of the same name, which
        /// holds all the logic.
        /// </summary>
        private void view_Add_Click(object sender, RoutedEventArgs e)
        {
            this.view_Add_Click();
        }

        private void view_Copy_Click(object sender, RoutedEventArgs e)
        {
            this.view_Copy_Click();
        }

        private void view_Cut_Click(object sender, RoutedEventArgs e)
        {
            this.view_Cut_Click();
        }

        private void view_Delete_Click(object sender, RoutedEventArgs e)
        {
            this.view_Delete_Click();
        }

        private void view_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            this.view_DeleteReAdd_Click();
        }

        private void view_Paste_Click(object sender, RoutedEventArgs e)
        {
            this.view_Paste_Click();
        }

        private void view_BatchPaste_Click(object sender, RoutedEventArgs e)
        {
            this.view_BatchPaste_Click();
        }

        /// <summary>
        /// Restore is the one button whose logic method is not named after its handler.
        /// </summary>
        private void view_Restore_Click(object sender, RoutedEventArgs e)
        {
            this.Restore();
        }

        private void view_Upload_Click(object sender, RoutedEventArgs e)
        {
            this.view_Upload_Click();
        }

        private void view_URL_Click(object sender, RoutedEventArgs e)
        {
            this.view_URL_Click();
        }

        private void view_WordEdit_Click(object sender, RoutedEventArgs e)
        {
            this.view_WordEdit_Click();
        }

        private void view_Image_Click(object sender, RoutedEventArgs e)
        {
            this.view_Image_Click();
        }

        private void view_Export_Click(object sender, RoutedEventArgs e)
        {
            this.view_Export_Click();
        }

        /// <summary>
        /// Opens the add dialog for the key, seeded with the groups selected in the tree, which may
        /// be empty or null. No grid selection is required.
        /// </summary>
        internal void view_Add_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }

                // Reads the tree selection, not the grid selection from GetSelectedUuid, because
                // new items are placed into groups.
                List<long> selectSrcUuid = MainManager.GetTreeSelectGroupIndex();

                Editor.Application.Command.AddCommand.ShowSeniorImgLinkAdd(key, selectSrcUuid);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Pastes only when the clipboard model holds SeniorImgLink data with at least one index.
        /// The target is a single group: the one selected in the tree, or else one the user picks.
        /// </summary>
        internal void view_Paste_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }
                CopyCutPasteModel clipboardModel = CopyCutPasteHelper.GetModel();
                // A clipboard of any other data type, or an empty one, makes paste do nothing,
                // with no message shown.
                if (clipboardModel != null && clipboardModel.DataType == EDataType.SeniorImgLink)
                {
                    if (clipboardModel.Indexs.Count > 0)
                    {
                        List<long> groupuuids = MainManager.GetTreeSelectPlanIndex();

                        List<long> uuids = MainManager.GetTreeSelectGroupIndex();
                        // With exactly one group selected in the tree, the paste goes there with
                        // no dialog. With zero or several selected, the user must choose.
                        if (uuids != null && uuids.Count == 1)
                        {
                            Editor.Application.Command.CopyCutPasteCommand.PasteImgLink(key, new List<long>() { uuids[0] }, clipboardModel);
                        }
                        else
                        {
                            GroupSelector selector = null;
                            // When exactly one plan is selected, its id seeds the group picker;
                            // otherwise the picker gets 0. For example, two plans selected gives
                            // GroupSelector(key, 0).
                            if (groupuuids != null && groupuuids.Count == 1)
                            {
                                selector = new GroupSelector(key, groupuuids[0]);
                            }
                            else
                            {
                                selector = new GroupSelector(key, 0);
                            }

                            selector.ShowDialog();
                            // Closing or cancelling the picker leaves ReturnResult false and
                            // nothing is pasted.
                            if (!selector.ReturnResult)
                            {
                                return;
                            }
                            long selectUuid = selector.ReturnGroupuuid;
                            Editor.Application.Command.CopyCutPasteCommand.PasteImgLink(key, new List<long>() { selectUuid }, clipboardModel);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Unlike plain paste, this always opens a tree picker of groups and pastes the same
        /// clipboard content into every group returned.
        /// </summary>
        internal void view_BatchPaste_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }
                CopyCutPasteModel clipboardModel = CopyCutPasteHelper.GetModel();
                if (clipboardModel != null && clipboardModel.DataType == EDataType.SeniorImgLink)
                {
                    if (clipboardModel.Indexs.Count > 0)
                    {
                        // The picker works at Group level, so ReturnUuids holds group ids, and all
                        // of them go to one PasteImgLink call.
                        TreeSelector selector = new TreeSelector(key, EDataType.Group);
                        selector.ShowDialog();
                        if (!selector.ReturnResult)
                        {
                            return;
                        }
                        List<long> selectUuid = selector.ReturnUuids;
                        Editor.Application.Command.CopyCutPasteCommand.PasteImgLink(key, selectUuid, clipboardModel);
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Copies the selected rows to the editor clipboard model. The export model stores the key
        /// and a snapshot of the current report filter dates and flag, with NeedID false.
        /// </summary>
        internal void view_Copy_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // The id list is passed by ref, so the permission check may replace the list
                // before it reaches CopyImgLink; a false result cancels the copy.
                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }
                ExportSelectModel model = new ExportSelectModel();
                model.Key = key;
                model.NeedID = false;
                // A new GridReportFilter is built with values copied from FilterManager, so a
                // later change to the global filter does not change the clipboard model.
                model.ReportFilter = new GridReportFilter()
                {
                    StartDate = FilterManager.ReportFilter.StartDate,
                    EndDate = FilterManager.ReportFilter.EndDate,
                    IsShowReport = FilterManager.ReportFilter.IsShowReport
                };
                Editor.Application.Command.CopyCutPasteCommand.CopyImgLink(key, uuids, model);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Follows the same gates and builds the same model as copy, but hands it to CutImgLink
        /// instead.
        /// </summary>
        internal void view_Cut_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = GetSelectedUuid();

                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }
                // NeedID is false here as in copy, while export sets it to true.
                ExportSelectModel model = new ExportSelectModel();
                model.Key = key;
                model.NeedID = false;
                model.ReportFilter = new GridReportFilter()
                {
                    StartDate = FilterManager.ReportFilter.StartDate,
                    EndDate = FilterManager.ReportFilter.EndDate,
                    IsShowReport = FilterManager.ReportFilter.IsShowReport
                };
                Editor.Application.Command.CopyCutPasteCommand.CutImgLink(key, uuids, model);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Deletes the selected rows only after the selection check passes and the user answers Yes
        /// to a confirmation dialog; any other answer leaves the data unchanged.
        /// </summary>
        internal void view_Delete_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                if (MessageDialog.Show("DelSelectItem", "Prompt", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Editor.Application.Command.DeleteCommand.DeleteSeniorImgLink(key, uuids);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Runs the delete-and-re-add command on the selection with no confirmation dialog. It has
        /// its own permission gate, checked before the key is read.
        /// </summary>
        internal void view_DeleteReAdd_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                // This permission check runs before GetKey, so a user without the permission is
                // stopped before the key or selection is read.
                if (!CheckManager.Permission_DeleteAdd())
                {
                    return;
                }

                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                Editor.Application.Command.DeleteCommand.DeleteSeniorImgLinkReAdd(key, uuids);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Restores the selected rows after a Yes answer to a confirmation dialog; No or closing
        /// the dialog makes it a no-op.
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                if (MessageDialog.Show("ConfirmRestore", "Prompt", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Editor.Application.Command.RestoreCommand.RestoreSeniorImglink(key, uuids);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Uploads the selection. An empty or null selection is not rejected: the user is asked
        /// whether to use every row instead.
        /// </summary>
        internal void view_Upload_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = GetSelectedUuid();
                // For example, with no rows selected and a Yes answer, the ids come from
                // GetAllUuid; a No answer returns without uploading.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("ConfirmSelectAllPrompt", "ConfirmSelectAllTitle", MessageBoxButton.YesNo))
                    {
                        uuids = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }

                // The key and ids go to UploadCommand.UploadNegativeKeyword as they stand.
                Editor.Application.Command.UploadCommand.UploadNegativeKeyword(key, uuids);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Batch-edits the URLs of the selected rows through a dialog. This needs both advanced
        /// edit and template batch permission on top of the general check.
        /// </summary>
        internal void view_URL_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // Both permission gates are checked before GetKey, so a user lacking either one is
                // never asked for a selection.
                if (!CheckManager.Permission_AdvancedEdit())
                {
                    return;
                }

                if (!CheckManager.Permission_TemplateBatch())
                {
                    return;
                }

                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // URLEdit is reached through GetInstance and shown as a dialog for SeniorImgLink
                // data; its ReturnResult and ReturnData are read right after it closes.
                Editor.Application.Operate.Advanced.URLEdit panel = Editor.Application.Operate.Advanced.URLEdit.GetInstance();
                panel.ToShowDialog(EDataType.SeniorImgLink);
                // A false ReturnResult means the dialog was not confirmed, so no edit is applied.
                if (!panel.ReturnResult)
                {
                    return;
                }
                URLEditModel model = panel.ReturnData;
                Editor.Application.Command.URLEditCommand.BSeniorImgLinkURLEdit(key, uuids, model);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Opens the word edit dialog and passes the chosen kind of edit to the matching
        /// WordEditCommand method, casting EditModel to the model type that kind uses.
        /// </summary>
        internal void view_WordEdit_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                if (!CheckManager.Permission_AdvancedEdit())
                {
                    return;
                }

                if (!CheckManager.Permission_TemplateBatch())
                {
                    return;
                }

                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                WordEdit panel = WordEdit.GetInstance();
                panel.ToShowDialog(EDataType.SeniorImgLink);
                if (!panel.ReturnResult)
                {
                    return;
                }

                // A confirmed dialog with a null model is treated like a cancel.
                WordEditModel model = panel.ReturnData;
                if (model == null)
                {
                    return;
                }
                // Each EditType has its own EditModel type; an EditType outside these four cases
                // falls through the switch and nothing is applied.
                switch (model.EditType)
                {
                    case EWordEditType.Insert:
                        Editor.Application.Command.WordEditCommand.WordInsert(key, uuids, (WordInsertEditModel)model.EditModel);
                        break;
                    case EWordEditType.Replace:
                        Editor.Application.Command.WordEditCommand.WordReplace(key, uuids, (WordReplaceEditModel)model.EditModel);
                        break;
                    case EWordEditType.Delete:
                        Editor.Application.Command.WordEditCommand.WordDelete(key, uuids, (WordDeleteEditModel)model.EditModel);
                        break;
                    case EWordEditType.Common:
                        Editor.Application.Command.WordEditCommand.WordCommonNewGolden(key, uuids, (WordCommonEditModel)model.EditModel);
                        break;
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Batch-edits the images of the selected rows. It has the same three gates as the URL and
        /// word edits.
        /// </summary>
        internal void view_Image_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                if (!CheckManager.Permission_AdvancedEdit())
                {
                    return;
                }

                if (!CheckManager.Permission_TemplateBatch())
                {
                    return;
                }

                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                Editor.Application.Operate.Advanced.ImageEdit panel = Editor.Application.Operate.Advanced.ImageEdit.GetInstance();
                // Unlike the URL and word dialogs, the image dialog also receives the key.
                panel.ToShowDialog(EDataType.SeniorImgLink, key);
                if (!panel.ReturnResult)
                {
                    return;
                }
                ImageEditModel model = panel.ReturnData;

                Editor.Application.Command.ImageEditCommand.SeniorImgLinkImageEdit(key, uuids, model);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Exports rows to a file the user names. It needs export permission, and an empty
        /// selection can be widened to all rows after a Yes answer, as in Upload.
        /// </summary>
        internal void view_Export_Click()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                if (!CheckManager.Permission_Export())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }
                
                List<long> uuids = GetSelectedUuid();
                // A No answer, or closing the prompt, returns before any file dialog opens.
                if (uuids == null || uuids.Count == 0)
                {
                    MessageBoxResult answer = MessageDialog.Show("SelectAllConfirm", "ConfirmSelectAllTitle", MessageBoxButton.YesNo);
                    if (MessageBoxResult.Yes == answer)
                    {
                        uuids = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }
                // The save dialog starts on the desktop, and RestoreDirectory puts the process's
                // working directory back after it closes.
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                // The default name is the current account name, then the literal "_SeniorImgURL",
                // then a timestamp with an underscore, the date as yyyyMMdd, another underscore
                // and the time as HHmmss.
                saveFileDialog.FileName = MainManager.CurrentUser.AccName + "_SeniorImgURL" + DateTime.Now.ToString("_yyyyMMdd_HHmmss");
                saveFileDialog.DefaultExt = ".xlsx";
                // The filter pairs offer .xlsx first and .csv second; the path the user picks goes
                // into the model as it is.
                saveFileDialog.Filter = "ExcelFilter(*.xlsx)|*.xlsx|CSV(*.csv)|*.csv";
                saveFileDialog.RestoreDirectory = true;
                // ShowDialog returns a nullable bool, so comparing with true treats both Cancel
                // and null as "do not export".
                if (saveFileDialog.ShowDialog() == true)
                {
                    ExportSelectModel model = new ExportSelectModel();
                    model.FilePath = saveFileDialog.FileName;
                    model.Key = key;
                    // NeedID is true for export, unlike copy and cut, and the current report
                    // filter is copied in as a snapshot as in those methods.
                    model.NeedID = true;
                    model.ReportFilter = new GridReportFilter()
                    {
                        StartDate = FilterManager.ReportFilter.StartDate,
                        EndDate = FilterManager.ReportFilter.EndDate,
                        IsShowReport = FilterManager.ReportFilter.IsShowReport
                    };
                    Editor.Application.Command.ExportCommand.ExportTemplate(key, uuids, model, EDataType.SeniorImgLink);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// Applies the template search picked in the combo to SeniorImgLink data, then asks
        /// MainManager to redisplay the key and records the combo index that is now shown.
        /// </summary>
        private void view_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }
                if (View.comboBox_Search.SelectedItem != null)
                {
                    CommonControlItem item = View.comboBox_Search.SelectedItem as CommonControlItem;
                    ETemplateSearch newSearch = (ETemplateSearch)item.Value;
                    // The "All" entry clears any template search for this data type instead of
                    // setting one.
                    if (newSearch == ETemplateSearch.All)
                    {
                        FilterManager.CloseTemplateSearch(EDataType.SeniorImgLink);
                    }
                    else if (newSearch == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached so that restoring the previous index below does
                        // not re-enter this method and start a second search.
                        View.comboBox_Search.SelectionChanged -= this.view_Search_SelectionChanged;
                        AdvancedSearchTool tool = new AdvancedSearchTool();
                        bool result = tool.SetNewAdvancedWindows(this.templateSearchAdd, EDataType.SeniorImgLink);
                        // The combo goes back to the last applied index, so the advanced search
                        // entry never stays selected after its window closes.
                        View.comboBox_Search.SelectedIndex = this.searchIndex;
                        View.comboBox_Search.SelectionChanged += this.view_Search_SelectionChanged;
                        // If the advanced window reports failure, the method returns before the
                        // display refresh and before searchIndex is updated.
                        if (!result)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // The search text defaults to the data attached to the enum value; an item
                        // that carries a saved advanced search replaces it with that search's
                        // name.
                        string text = newSearch.GetAttachBinderData();
                        // The stored advanced search for this data type is removed and the item's
                        // search is added in its place, so the dictionary keeps at most one entry
                        // per type.
                        if (item.AdSearch != null)
                        {
                            MAdSearch template;
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.SeniorImgLink, out template);
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.SeniorImgLink, item.AdSearch);
                            text = item.AdSearch.Name;
                        }
                        FilterManager.SetTemplateSearch(EDataType.SeniorImgLink, newSearch, text);
                    }

                    if (key != null)
                    {
                        MainManager.ToDisplayCenter(key);
                    }
                    // After a successful advanced search, the combo was already restored above, so
                    // this stores the earlier index again.
                    this.searchIndex = this.GetSearchIndex();
                }
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        /// <summary>
        /// Reads the combo's current SelectedIndex, which is -1 when nothing is selected.
        /// </summary>
        private int GetSearchIndex()
        {
            return View.comboBox_Search.SelectedIndex;
        }

        /// <summary>
        /// Shows the selected count and total record count in the panel's record counter as plain
        /// integer text, for example 3 and 120 become "3" and "120".
        /// </summary>
        internal void SetSelectRecordCount(int aSelectCount, int aRecordCount)
        {
            try
            {
                // The two text updates are handed to InvokeHelper with the view and Normal
                // dispatcher priority instead of being set directly on the view.
                InvokeHelper.Invoke(View, () =>
                {
                    View.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    View.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                }, DispatcherPriority.Normal);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
    }
}

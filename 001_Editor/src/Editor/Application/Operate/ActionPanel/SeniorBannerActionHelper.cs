/*
 * Binds the senior-banner action panel's buttons and search combo box to editing, clipboard,
 * upload and export commands, and shows selection counts on the panel. Each action runs the same
 * gate before doing anything: CheckManager.GeneralCheck, any permission checks, a key from GetKey,
 * and uuids from GetSelectedUuid or GetAllUuid. It may then show a confirmation or editor dialog,
 * and it ends with one static command call; a failed check returns early without effect. The host
 * must assign the three delegate fields before the buttons are used, since every action reads
 * them. The combo box handler switches between no filter, a predefined or saved filter held in
 * FilterManager, and an advanced search dialog, and uses lastSearchIndex to put the combo back
 * after that dialog. Every action method wraps its body in try/catch and logs exceptions instead
 * of passing them to the caller.
 */
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Editor.Application.Manager;
using Editor.Domain;
using Microsoft.Win32;
using Editor.Application.Search;
using Editor.Application.Command;
using Editor.Application.Operate.Advanced;
using Editor.Application.Selector;
using Editor.Domain.Common.Export;
using Pro.Common;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// 高级Banner 功能操作
    /// </summary>
    public class SeniorBannerActionHelper
    {
        /// <summary>
        /// 获取界面选择的Uuid
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// 获取当前Key下所有的UUid
        /// </summary>
        public Func<List<long>> GetAllUuid;
        /// <summary>
        /// Like the two delegates above, this is assigned by the hosting code after construction.
        /// When it returns null, each action stops without a message. A delegate that was never
        /// assigned throws NullReferenceException inside the action's try block, where it is
        /// logged.
        /// </summary>
        public Func<DBKey> GetKey;

        /// <summary>
        /// The panel whose buttons, search combo and record-count display this helper drives; set
        /// once in the constructor and read by every handler and by ChangeSelectCount.
        /// </summary>
        private SeniorBannerAction control;

        /// <summary>
        /// Passed, together with the senior-banner data type, to
        /// AdvancedSearchTool.SetNewAdvancedWindows when the advanced search entry is picked in the
        /// combo.
        /// </summary>
        private TemplateSearchAdd templateSearchAdd;

        /// <summary>
        /// Index of the last search entry that was applied. The advanced-search branch puts the
        /// combo back to this index, so that entry, which opens a dialog instead of filtering, does
        /// not stay selected. Starts at 0.
        /// </summary>
        private int lastSearchIndex;

        public SeniorBannerActionHelper(SeniorBannerAction aControl)
        {
            try
            {
                // The control must be stored before InitEvent runs, because InitEvent reads every
                // button and the combo box from it.
                this.control = aControl;
                this.InitEvent();
            }
            catch(Exception e)
            {
                // Construction errors are logged and not rethrown, so the helper can still exist
                // with only some handlers bound.
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 初始化事件绑定
        /// </summary>
        private void InitEvent()
        {
            try
            {
                // Each button maps to one internal action method below. The click handlers ignore
                // sender and args, so other code can trigger the same actions by calling those
                // internal methods directly.
                this.control.Button_Add.Click += this.Button_Add_Click;
                this.control.Button_Copy.Click += this.Button_Copy_Click;
                this.control.Button_Cut.Click += this.Button_Cut_Click;
                this.control.Button_Delete.Click += this.Button_Delete_Click;
                this.control.Button_DeleteReAdd.Click += this.Button_DeleteReAdd_Click;
                this.control.Button_Paste.Click += this.Button_Paste_Click;
                this.control.Button_BatchPaste.Click += this.Button_BatchPaste_Click;
                this.control.Button_Restore.Click += this.Button_Restore_Click;
                this.control.Button_Upload.Click += this.Button_Upload_Click;
                this.control.Button_URL.Click += this.Button_URL_Click;
                this.control.Button_WordEdit.Click += this.Button_WordEdit_Click;
                this.control.Button_Image.Click += this.Button_Image_Click;
                this.control.Button_Export.Click += this.Button_Export_Click;

                // Items are bound by their Value (an ETemplateSearch) and shown by Text; the
                // selection handler casts SelectedItem to CommonControlItem and reads Value.
                this.control.comboBox_Search.SelectedValuePath = "Value";
                this.control.comboBox_Search.DisplayMemberPath = "Text";
                this.control.comboBox_Search.ItemsSource = CommonDataSource.SeniorBannerSearchSource;
                this.control.comboBox_Search.SelectedItem = 0;
                // The handler is subscribed only after ItemsSource and the initial selection are
                // set, so that setup does not run the filter logic or refresh the display.
                this.control.comboBox_Search.SelectionChanged += this.ComboBox_Search_SelectionChanged;


            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }


        /// <summary>
        /// 等于click事件，添加
        /// </summary>
        private void Button_Add_Click(object a, RoutedEventArgs b)
        {
            AddBanner();
        }

        /// <summary>
        /// 等于click事件，拷贝
        /// </summary>
        private void Button_Copy_Click(object a, RoutedEventArgs b)
        {
            CopyBanner();
        }

        /// <summary>
        /// 等于click事件，剪切
        /// </summary>
        private void Button_Cut_Click(object a, RoutedEventArgs b)
        {
            CutBanner();
        }

        /// <summary>
        /// 等于click事件，删除
        /// </summary>
        private void Button_Delete_Click(object a, RoutedEventArgs b)
        {
            DeleteBanner();
        }

        /// <summary>
        /// 等于click事件，删除重建
        /// </summary>
        private void Button_DeleteReAdd_Click(object a, RoutedEventArgs b)
        {
            DeleteAndAddBanner();
        }

        /// <summary>
        /// 等于click事件，粘贴
        /// </summary>
        private void Button_Paste_Click(object a, RoutedEventArgs b)
        {
            PasteBanner();
        }

        /// <summary>
        /// 等于click事件，批量粘贴
        /// </summary>
        private void Button_BatchPaste_Click(object a, RoutedEventArgs b)
        {
            BatchPasteBanner();
        }

        /// <summary>
        /// 等于click事件，撤销删除
        /// </summary>
        private void Button_Restore_Click(object a, RoutedEventArgs b)
        {
            Restore();
        }

        /// <summary>
        /// 等于click事件，上传
        /// </summary>
        private void Button_Upload_Click(object a, RoutedEventArgs b)
        {
            UploadBanner();
        }

        /// <summary>
        /// 等于click事件，URL替换
        /// </summary>
        private void Button_URL_Click(object a, RoutedEventArgs b)
        {
            BatchUrlEdit();
        }

        /// <summary>
        /// 等于click事件，词包编辑
        /// </summary>
        private void Button_WordEdit_Click(object a, RoutedEventArgs b)
        {
            WordEditBanner();
        }

        /// <summary>
        /// 等于click事件，图片编辑
        /// </summary>
        private void Button_Image_Click(object a, RoutedEventArgs b)
        {
            ImageEditBanner();
        }

        /// <summary>
        /// 等于click事件，导出
        /// </summary>
        private void Button_Export_Click(object a, RoutedEventArgs b)
        {
            ExportBanner();
        }

        #region  方法 添加

        /// <summary>
        /// 添加Banner
        /// </summary>
        internal void AddBanner()
        {
            try
            {
                // Every action starts with GeneralCheck and returns without doing anything when it
                // fails.
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                {
                    return;
                }
                // The new banner is aimed at the groups currently selected in the tree. The list
                // is handed to AddCommand as it is, whether it holds several groups, none, or is
                // null.
                var groupuuids = MainManager.GetTreeSelectGroupIndex();
                // From here the add dialog and command take over; this method only supplies the
                // key and the target groups.
                AddCommand.ShowSeniorBannerAdd(key, groupuuids);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        #endregion

        #region  方法 拷贝
        /// <summary>
        /// 粘贴banner
        /// </summary>
        internal void PasteBanner()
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

                // A paste happens only when the shared copy/cut model holds senior-banner data
                // with at least one index. No model, a model of another data type, or an empty one
                // makes the paste a no-op.
                var copymodel = Editor.Domain.Common.CopyCutPasteHelper.GetModel();
                if (copymodel != null && copymodel.DataType == EDataType.SeniorBanner && copymodel.Indexs.Count > 0)
                {
                    var planuuids = MainManager.GetTreeSelectPlanIndex();
                    var groupuuids = MainManager.GetTreeSelectGroupIndex();
                    // When exactly one group is selected, it becomes the target with no prompt.
                    // Two selected groups, or none, fall through to the group picker below.
                    if (groupuuids != null && groupuuids.Count == 1)
                    {
                        CopyCutPasteCommand.PasteExtensionsGroup(key, new List<long>() { groupuuids[0] }, copymodel);
                    }
                    else
                    {
                        GroupSelector groupselect = null;
                        // The picker is scoped to the selected plan when exactly one plan is
                        // selected; with zero or several plans it is given 0 as the plan.
                        if (planuuids != null && planuuids.Count == 1)
                        {
                            groupselect = new GroupSelector(key, planuuids[0]);
                        }
                        else
                        {
                            groupselect = new GroupSelector(key, 0);
                        }
                        groupselect.ShowDialog();

                        // Closing the picker without confirming cancels the paste; nothing is
                        // written.
                        if (!groupselect.ReturnResult)
                        {
                            return;
                        }
                        var newgroupuuid = groupselect.ReturnGroupuuid;
                        // Only the one group chosen in the picker receives the paste, wrapped in a
                        // one-element list to match PasteExtensionsGroup.
                        CopyCutPasteCommand.PasteExtensionsGroup(key, new List<long>() { newgroupuuid }, copymodel);
                    }

                }

            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 批量粘贴banner
        /// </summary>
        internal void BatchPasteBanner()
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

                var copymodel = Editor.Domain.Common.CopyCutPasteHelper.GetModel();
                if (copymodel != null && copymodel.DataType == EDataType.SeniorBanner && copymodel.Indexs.Count > 0)
                {
                    // Unlike PasteBanner, this selector can return several groups, and the same
                    // copied banners go into each of them through one PasteExtensionsGroup call.
                    TreeSelector selector = new TreeSelector(key, EDataType.Group);
                    selector.ShowDialog();
                    if (!selector.ReturnResult)
                    {
                        return;
                    }
                    var groupuuids = selector.ReturnUuids;
                    CopyCutPasteCommand.PasteExtensionsGroup(key, groupuuids, copymodel);
                }

            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 拷贝Banner
        /// </summary>
        internal void CopyBanner()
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
                // SelectCheck rejects a missing or empty selection before anything is put on the
                // copy model.
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // The list is passed by ref, so the count check can replace it before it is
                // copied; a false result stops the copy.
                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }
                // NeedID is false for copy and cut and true for export. The report filter is a new
                // object built from the current global start date, end date and show-report flag.
                ExportSelectModel filter = new ExportSelectModel()
                {
                    Key = key,
                    NeedID = false,
                    ReportFilter = new Editor.Domain.Common.Report.GridReportFilter()
                    {
                        StartDate = FilterManager.ReportFilter.StartDate,
                        EndDate = FilterManager.ReportFilter.EndDate,
                        IsShowReport = FilterManager.ReportFilter.IsShowReport
                    },
                };
                CopyCutPasteCommand.CopyExtensionsGroup(key, uuids, filter);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        #endregion

        #region  方法 剪切

        /// <summary>
        /// 剪切Banner
        /// </summary>
        internal void CutBanner()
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
                // Cut runs the same selection and count checks as copy and builds the same filter;
                // only the final command differs.
                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }
                ExportSelectModel filter = new ExportSelectModel()
                {
                    Key = key,
                    NeedID = false,
                    ReportFilter = new Editor.Domain.Common.Report.GridReportFilter()
                    {
                        StartDate = FilterManager.ReportFilter.StartDate,
                        EndDate = FilterManager.ReportFilter.EndDate,
                        IsShowReport = FilterManager.ReportFilter.IsShowReport
                    },
                };
                CopyCutPasteCommand.CutExtensionsGroup(key, uuids, filter);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        #endregion

        #region  方法 删除

        /// <summary>
        /// 删除banner
        /// </summary>
        internal void DeleteBanner()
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
                // Deletion needs an explicit Yes; any other answer leaves the data untouched. The
                // prompt steers the user toward delete-and-rebuild.
                if (MessageBoxResult.Yes == MessageDialog.Show("删除不可恢复，请考虑删除重建，确认要删除?", "删除确认", MessageBoxButton.YesNo))
                {
                    DeleteCommand.DeleteSeniorBanner(key, uuids);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 删除后添加
        /// </summary>
        internal void DeleteAndAddBanner()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                // Unlike plain delete, delete-and-rebuild asks no confirmation. Instead it needs
                // its own permission, which is checked before the key is read.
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
                DeleteCommand.DeleteSeniorBannerReAdd(key, uuids);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 撤销删除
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
                // Restore also needs a Yes, and it is applied only to the selected uuids.
                if (MessageBoxResult.Yes == MessageDialog.Show("撤销删除，恢复推广单元到上次删除状态，确认要执行吗?", "撤销删除确认", MessageBoxButton.YesNo))
                {
                    RestoreCommand.RestoreSeniorBanner(key, uuids);
                }

            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        #endregion

        #region  方法 上传

        /// <summary>
        /// 触发上传方法
        /// </summary>
        internal void UploadBanner()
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
                // For upload, an empty or null selection prompts the user instead of failing: Yes
                // widens the scope to every uuid from GetAllUuid, and No aborts. A non-empty
                // selection is used as it is, without SelectCheck.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("您没有选择“单元”，是否直接对直接对当前方案下所有单元进行修改？", "无单元信息确认", MessageBoxButton.YesNo))
                    {
                        uuids = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }

                UploadCommand.UploadStabilize(key, uuids);

            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion

        #region  方法 URL编辑
        /// <summary>
        /// 触发URL编辑方法
        /// </summary>
        internal void BatchUrlEdit()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                // The URL, word and image editors share this gate order: general check,
                // advanced-edit permission, template-batch permission, then key and selection.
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
                // The editor is obtained through GetInstance; its ReturnResult and ReturnData are
                // read after the modal call returns.
                URLEdit urleditor = URLEdit.GetInstance();
                urleditor.ToShowDialog(EDataType.SeniorBanner);

                // ReturnResult false means the dialog was cancelled, so no URL edit is sent.
                if (!urleditor.ReturnResult)
                {
                    return;
                }

                URLEditModel returnModel = urleditor.ReturnData;
                URLEditCommand.BSeniorBannerURLEdit(key, uuids, returnModel);

            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion

        #region 方法 词包编辑
        /// <summary>
        /// 触发词包编辑方法
        /// </summary>
        internal void WordEditBanner()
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
                WordEdit worditor = WordEdit.GetInstance();
                worditor.ToShowDialog(EDataType.SeniorBanner);

                if (!worditor.ReturnResult)
                {
                    return;
                }

                WordEditModel returnModel = worditor.ReturnData;
                // The dialog reports which kind of word edit was chosen, and EditModel is cast to
                // the matching model class. For example, EWordEditType.Replace is handled with a
                // WordReplaceEditModel and WordReplace_Banner.
                if (returnModel != null)
                {
                    switch (returnModel.EditType)
                    {
                        case EWordEditType.Insert:
                            WordEditCommand.WordInsert_Banner(key, uuids, (WordInsertEditModel)returnModel.EditModel);
                            break;
                        case EWordEditType.Replace:
                            WordEditCommand.WordReplace_Banner(key, uuids, (WordReplaceEditModel)returnModel.EditModel);
                            break;
                        case EWordEditType.Delete:
                            WordEditCommand.WordDelete_Banner(key, uuids, (WordDeleteEditModel)returnModel.EditModel);
                            break;
                        case EWordEditType.Common:
                            WordEditCommand.WordCommon_Banner(key, uuids, (WordCommonEditModel)returnModel.EditModel);
                            break;
                        // Any other edit type, like a null result, ends the method without
                        // changes.
                        default:
                            break;
                    }
                }

            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion

        #region 方法 图片编辑
        /// <summary>
        /// 触发图片编辑方法
        /// </summary>
        internal void ImageEditBanner()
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
                ImageEdit worditor = ImageEdit.GetInstance();
                // Unlike the URL and word editors, the image editor also receives the key.
                worditor.ToShowDialog(EDataType.SeniorBanner, key);

                if (!worditor.ReturnResult)
                {
                    return;
                }

                ImageEditModel returnModel = worditor.ReturnData;
                // The selected uuids and the dialog result go to the command in a single call.
                ImageEditCommand.SeniorBannerImageEdit(key, uuids, returnModel);

            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion

        #region 方法 导出

        /// <summary>
        /// 触发导出方法
        /// </summary>
        internal void ExportBanner()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                // Export needs its own permission, which is checked before the key and the
                // selection are examined.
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
                // As in upload, an empty selection can be widened to every uuid from GetAllUuid
                // after a Yes; a No ends the export.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("您没有选择“单元”，是否直接对直接对当前方案下所有单元导出下载？", "无单元信息确认", MessageBoxButton.YesNo))
                    {
                        uuids = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }

                // The default file name is the account name, then "banner", then a 14-digit
                // timestamp to the second, and the dialog opens on the desktop. RestoreDirectory
                // puts the working directory back after the dialog closes.
                var save = new SaveFileDialog() { InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop), FileName = $"{MainManager.CurrentUser.AccName}banner{DateTime.Now.ToString("yyyyMMddHHmmss")}", DefaultExt = ".csv", Filter = "CSV格式(*.csv)|*.csv", RestoreDirectory = true };
                // ShowDialog returns bool?, so comparing with true treats both a cancel and a null
                // result as no export.
                if (save.ShowDialog() == true)
                {
                    // NeedID is true here, unlike copy and cut, and FilePath carries the file name
                    // the user picked.
                    ExportSelectModel filter = new ExportSelectModel()
                    {
                        FilePath = save.FileName,
                        Key = key,
                        NeedID = true,
                        ReportFilter = new Editor.Domain.Common.Report.GridReportFilter()
                        {
                            StartDate = FilterManager.ReportFilter.StartDate,
                            EndDate = FilterManager.ReportFilter.EndDate,
                            IsShowReport = FilterManager.ReportFilter.IsShowReport
                        },

                    };
                    ExportCommand.ExportTemplate(key, uuids, filter, EDataType.SeniorBanner);
                }


            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }

        }
        #endregion

        /// <summary>
        /// 改变过滤方式
        /// </summary>
        private void ComboBox_Search_SelectionChanged(object a, System.Windows.Controls.SelectionChangedEventArgs b)
        {

            try
            {
                // The key is read first. Without one, the selection change is ignored: no filter
                // is applied and lastSearchIndex keeps its old value.
                var planuuid = GetKey();
                if (planuuid == null)
                {
                    return;
                }

                if (this.control.comboBox_Search.SelectedItem != null)
                {
                    var itemmodel = this.control.comboBox_Search.SelectedItem as Editor.Domain.Common.CommonControlItem;
                    // Value holds an ETemplateSearch. The branches below either close the filter,
                    // open the advanced search dialog, or apply a predefined or saved filter.
                    var searchtype = (ETemplateSearch)itemmodel.Value;

                    //判断是不是打开选择框架
                    if (searchtype == ETemplateSearch.All)
                    {
                        // The All entry removes the senior-banner template search, so the display
                        // is no longer filtered.
                        Editor.Application.Manager.FilterManager.CloseTemplateSearch(EDataType.SeniorBanner);
                    }
                    else if (searchtype == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached so that resetting SelectedIndex below does not
                        // call this method again, and it is reattached right after. Without this,
                        // the reset would raise SelectionChanged and run this handler a second
                        // time.
                        this.control.comboBox_Search.SelectionChanged -= this.ComboBox_Search_SelectionChanged;

                        AdvancedSearchTool tool = new AdvancedSearchTool();
                        bool result = tool.SetNewAdvancedWindows(this.templateSearchAdd, EDataType.SeniorBanner);
                        // The combo goes back to the last applied entry. For example, if entry 2
                        // was active and the advanced entry was picked, entry 2 is shown again
                        // once the dialog returns.
                        this.control.comboBox_Search.SelectedIndex = this.lastSearchIndex;
                        this.control.comboBox_Search.SelectionChanged += this.ComboBox_Search_SelectionChanged;
                        // A false result from the advanced search skips the display refresh and
                        // leaves lastSearchIndex as it was.
                        if(!result)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // By default the search text is data attached to the enum value. An item
                        // that carries a saved advanced search replaces it with that search's
                        // name.
                        string aSeachString = searchtype.GetAttachBinderData();
                        if (itemmodel.AdSearch != null)
                        {
                            Editor.Domain.Common.Filter.MAdSearch oldmodel;
                            // Any earlier saved search for SeniorBanner is removed first, so that
                            // TryAdd can store the new one under the same key.
                            Editor.Application.Manager.FilterManager.SelecedMadSearch.TryRemove(EDataType.SeniorBanner, out oldmodel);
                            Editor.Application.Manager.FilterManager.SelecedMadSearch.TryAdd(EDataType.SeniorBanner, itemmodel.AdSearch);
                            aSeachString = itemmodel.AdSearch.Name;
                        }
                        Editor.Application.Manager.FilterManager.SetTemplateSearch(EDataType.SeniorBanner, searchtype, aSeachString);
                        
                    }
                    // Every path that reaches this line refreshes the display for the current key.
                    if (planuuid != null)
                        Editor.Application.Manager.MainManager.ToDisplayCenter(planuuid);

                    // The index is recorded after the refresh. In the advanced branch this reads
                    // the restored index, so the stored value stays the same.
                    this.lastSearchIndex = GetSelectedSearchIndex();
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private int GetSelectedSearchIndex()
        {
            return this.control.comboBox_Search.SelectedIndex;
        }

        /// <summary>
        /// 改变选择数量
        /// </summary>
        /// <param name="aSelectCount">'选择数量</param>
        /// <param name="aRecordCount">记录数量</param>
        internal void ChangeSelectCount(int aSelectCount, int aRecordCount)
        {
            try
            {
                // Both counters are set as text inside one delegate passed to InvokeHelper.Invoke
                // together with the control. For example, 3 selected out of 120 records shows "3"
                // and "120".
                InvokeHelper.Invoke(this.control, () =>
                {
                    this.control.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    this.control.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                });
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
    }
}

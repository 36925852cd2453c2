using Editor.Domain;
using Editor.Domain.Common;
using Microsoft.Win32;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CommEnum = Editor.Domain.CommEnum;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// 绗琫绱氭寜閽婦elper
    /// </summary>
    public class SeniorGoldenActionHelper
    {
        /// <summary>
        /// 闇€瑕佷紶鍏ョ殑鍑芥暟
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        public Func<List<long>> GetAllUuid;
        public Func<DBKey> GetKey;

        /// <summary>
        /// 缂栬緫绗琫绾ф寜閽帶浠?
        /// </summary>
        private SeniorGoldenAction ActionControl;
        /// <summary>
        /// 楂樼骇妯℃澘妗嗘悳绱㈠璞?
        /// </summary>
        private Search.TemplateSearchAdd _templateSearchAdd;

        /// <summary>
        /// 璁板綍鍙栨秷楂樼骇妯℃澘鎼滅储鎿嶄綔瀵硅薄
        /// </summary>
        private int _lastIndex = 0;

        /// <summary>
        /// 闂ㄥ菜UserControl鏋勯€犲嚱鏁?
        /// </summary>
        /// <param name="aControl">闂ㄥ菜UserControl</param>
        public SeniorGoldenActionHelper(SeniorGoldenAction aControl)
        {
            try
            {
                ActionControl = aControl;
                ActionButtonInvoke();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 缁戝畾瑙﹀彂浜嬩欢
        /// </summary>
        private void ActionButtonInvoke()
        {
#if ServerLess
#else
            try
            {
                ActionControl.Button_Add.Click += AddClickInvoke;
                ActionControl.Button_Copy.Click += CopyClickInvoke;
                ActionControl.Button_Cut.Click += CutClickInvoke;

                ActionControl.Button_Delete.Click += DeleteClickInvoke;
                ActionControl.Button_DeleteReAdd.Click += DeleteReAddClickInvoke;
                ActionControl.Button_Paste.Click += PasteClickInvoke;
                ActionControl.Button_BatchPaste.Click += BatchPasteClickInvoke;
                ActionControl.Button_Restore.Click += Restore;

                ActionControl.Button_Upload.Click += UploadClickInvoke;

                ActionControl.Button_URL.Click += URLClickInvoke;
                ActionControl.Button_WordEdit.Click += WordEditClickInvoke;
                ActionControl.Button_Image.Click += ImageEditClickInvoke;

                ActionControl.Button_Export.Click += ExportClickInvoke;

                ActionControl.comboBox_Search.SelectedValuePath = "Value";
                ActionControl.comboBox_Search.DisplayMemberPath = "Text";
                ActionControl.comboBox_Search.ItemsSource = Domain.Common.CommonDataSource.SeniorGoldenSearchSource;
                this.ActionControl.comboBox_Search.SelectedItem = 0;
                ActionControl.comboBox_Search.SelectionChanged += MadSearchCombox_SelectionChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
#endif
        }

        /// <summary>
        /// 娣诲姞
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void AddClickInvoke(object a, RoutedEventArgs b)
        {
            AddClick();
        }
        /// <summary>
        /// 澶嶅埗
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CopyClickInvoke(object a, RoutedEventArgs b)
        {
            CopyClick();
        }
        /// <summary>
        /// 鍓垏
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CutClickInvoke(object a, RoutedEventArgs b)
        {
            CutClick();
        }
        /// <summary>
        /// 鍒犻櫎
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void DeleteClickInvoke(object a, RoutedEventArgs b)
        {
            DeleteClick();
        }
        /// <summary>
        /// 鍒犻櫎鏂板
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void DeleteReAddClickInvoke(object a, RoutedEventArgs b)
        {
            DeleteReAddClick();
        }
        /// <summary>
        /// 绮樿创
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void PasteClickInvoke(object a, RoutedEventArgs b)
        {
            PasteClick();
        }
        /// <summary>
        /// 鎵归噺绮樿创
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void BatchPasteClickInvoke(object a, RoutedEventArgs b)
        {
            BatchPasteClick();
        }
        /// <summary>
        /// 杩樺師
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void Restore(object a, RoutedEventArgs b)
        {
            Restore();
        }
        /// <summary>
        /// 涓婁紶
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void UploadClickInvoke(object a, RoutedEventArgs b)
        {
            UploadClick();
        }
        /// <summary>
        /// 璁剧疆閾炬帴
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void URLClickInvoke(object a, RoutedEventArgs b)
        {
            URLClick();
        }
        /// <summary>
        /// 鏂囨湰缂栬緫
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void WordEditClickInvoke(object a, RoutedEventArgs b)
        {
            WordEditClick();
        }
        /// <summary>
        /// 鍥剧墖缂栬緫
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void ImageEditClickInvoke(object a, RoutedEventArgs b)
        {
            ImageEditClick();
        }
        /// <summary>
        /// 瀵煎嚭
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void ExportClickInvoke(object a, RoutedEventArgs b)
        {
            ExportClick();
        }

        /// <summary>
        /// Adds a new item to the selected groups.
        /// </summary>
        internal void AddClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> groupIndexs = Manager.MainManager.GetTreeSelectGroupIndex();
                Command.AddCommand.ShowSeniorGoldenAdd(key, groupIndexs);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Pastes the copied items into one group.
        /// </summary>
        internal void PasteClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
                if (model != null && model.DataType == CommEnum.EDataType.SeniorGolden && model.Indexs.Count > 0)
                {
                    List<long> planIndexs = Manager.MainManager.GetTreeSelectPlanIndex();
                    List<long> groupIndexs = Manager.MainManager.GetTreeSelectGroupIndex();
                    if (groupIndexs != null && groupIndexs.Count == 1)
                    {
                        Command.CopyCutPasteCommand.PasteGolden(key, new List<long>() { groupIndexs[0] }, model);
                    }
                    else
                    {
                        Selector.GroupSelector selector = null;
                        if (planIndexs != null && planIndexs.Count == 1)
                        {
                            selector = new Selector.GroupSelector(key, planIndexs[0]);
                        }
                        else
                        {
                            selector = new Selector.GroupSelector(key, 0L);
                        }
                        selector.ShowDialog();
                        if (!selector.ReturnResult)
                        {
                            return;
                        }
                        long groupUuid = selector.ReturnGroupuuid;
                        Command.CopyCutPasteCommand.PasteGolden(key, new List<long>() { groupUuid }, model);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Pastes the copied items into several chosen groups.
        /// </summary>
        internal void BatchPasteClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
                if (model != null && model.DataType == CommEnum.EDataType.SeniorGolden && model.Indexs.Count > 0)
                {
                    Selector.TreeSelector selector = new Selector.TreeSelector(key, CommEnum.EDataType.Group);
                    selector.ShowDialog();
                    if (!selector.ReturnResult)
                    {
                        return;
                    }
                    List<long> targetUuids = selector.ReturnUuids;
                    Command.CopyCutPasteCommand.PasteGolden(key, targetUuids, model);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Copies the selected items.
        /// </summary>
        internal void CopyClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> selected = GetSelectedUuid();
                if (!Manager.CheckManager.SelectCheck(selected))
                {
                    return;
                }
                if (!Manager.CheckManager.Permission_CopyCount(ref selected, null, true))
                {
                    return;
                }
                Domain.Common.Export.ExportSelectModel selectModel = new Domain.Common.Export.ExportSelectModel();
                selectModel.Key = key;
                selectModel.NeedID = false;
                selectModel.ReportFilter = new Domain.Common.Report.GridReportFilter();
                selectModel.ReportFilter.StartDate = Manager.FilterManager.ReportFilter.StartDate;
                selectModel.ReportFilter.EndDate = Manager.FilterManager.ReportFilter.EndDate;
                selectModel.ReportFilter.IsShowReport = Manager.FilterManager.ReportFilter.IsShowReport;
                Command.CopyCutPasteCommand.CopyGolden(key, selected, selectModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Cuts the selected items.
        /// </summary>
        internal void CutClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> selected = GetSelectedUuid();
                if (!Manager.CheckManager.SelectCheck(selected))
                {
                    return;
                }
                if (!Manager.CheckManager.Permission_CopyCount(ref selected, null, true))
                {
                    return;
                }
                Domain.Common.Export.ExportSelectModel selectModel = new Domain.Common.Export.ExportSelectModel();
                selectModel.Key = key;
                selectModel.NeedID = false;
                selectModel.ReportFilter = new Domain.Common.Report.GridReportFilter();
                selectModel.ReportFilter.StartDate = Manager.FilterManager.ReportFilter.StartDate;
                selectModel.ReportFilter.EndDate = Manager.FilterManager.ReportFilter.EndDate;
                selectModel.ReportFilter.IsShowReport = Manager.FilterManager.ReportFilter.IsShowReport;
                Command.CopyCutPasteCommand.CutGolden(key, selected, selectModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Deletes the selected items after confirmation.
        /// </summary>
        internal void DeleteClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> selected = GetSelectedUuid();
                if (!Manager.CheckManager.SelectCheck(selected))
                {
                    return;
                }
                if (MessageDialog.Show("Delete the selected items?", "Confirm", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Command.DeleteCommand.DeleteSeniorGolden(key, selected);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Deletes the selected items and adds them again.
        /// </summary>
        internal void DeleteReAddClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                if (!Manager.CheckManager.Permission_DeleteAdd(null, true))
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> selected = GetSelectedUuid();
                if (!Manager.CheckManager.SelectCheck(selected))
                {
                    return;
                }
                Command.DeleteCommand.DeleteSeniorGoldenReAdd(key, selected);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Restores the selected items after confirmation.
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> selected = GetSelectedUuid();
                if (!Manager.CheckManager.SelectCheck(selected))
                {
                    return;
                }
                if (MessageDialog.Show("Restore the selected items?", "Confirm", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Command.RestoreCommand.RestoreSeniorGolden(key, selected);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Uploads the selected items, or all items when nothing is selected.
        /// </summary>
        internal void UploadClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> selected = GetSelectedUuid();
                if (selected == null || selected.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("Nothing is selected. Upload all items?", "Confirm", MessageBoxButton.YesNo))
                    {
                        selected = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }
                Command.UploadCommand.UploadUnitKeywordLimit(key, selected);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Batch edits the links of the selected items.
        /// </summary>
        internal void URLClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                if (!Manager.CheckManager.Permission_AdvancedEdit(null, true))
                {
                    return;
                }
                if (!Manager.CheckManager.Permission_TemplateBatch(null, true))
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> selected = GetSelectedUuid();
                if (!Manager.CheckManager.SelectCheck(selected))
                {
                    return;
                }
                Advanced.URLEdit urlEdit = Advanced.URLEdit.GetInstance();
                urlEdit.ToShowDialog(CommEnum.EDataType.SeniorGolden);
                if (!urlEdit.ReturnResult)
                {
                    return;
                }
                URLEditModel editModel = urlEdit.ReturnData;
                Command.URLEditCommand.BSeniorGoldenURLEdit(key, selected, editModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Batch edits the text of the selected items.
        /// </summary>
        internal void WordEditClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                if (!Manager.CheckManager.Permission_AdvancedEdit(null, true))
                {
                    return;
                }
                if (!Manager.CheckManager.Permission_TemplateBatch(null, true))
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> selected = GetSelectedUuid();
                if (!Manager.CheckManager.SelectCheck(selected))
                {
                    return;
                }
                Advanced.WordEdit wordEdit = Advanced.WordEdit.GetInstance();
                wordEdit.ToShowDialog(CommEnum.EDataType.SeniorGolden);
                if (!wordEdit.ReturnResult)
                {
                    return;
                }
                WordEditModel editModel = wordEdit.ReturnData;
                if (editModel != null)
                {
                    switch (editModel.EditType)
                    {
                        case CommEnum.EWordEditType.Insert:
                            Command.WordEditCommand.WordInsertNewGolden(key, selected, (WordInsertEditModel)editModel.EditModel);
                            break;
                        case CommEnum.EWordEditType.Replace:
                            Command.WordEditCommand.WordReplaceNewGolden(key, selected, (WordReplaceEditModel)editModel.EditModel);
                            break;
                        case CommEnum.EWordEditType.Delete:
                            Command.WordEditCommand.WordDeleteNewGolden(key, selected, (WordDeleteEditModel)editModel.EditModel);
                            break;
                        case CommEnum.EWordEditType.Common:
                            Command.WordEditCommand.WordCommonOld(key, selected, (WordCommonEditModel)editModel.EditModel);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Batch edits the images of the selected items.
        /// </summary>
        internal void ImageEditClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                if (!Manager.CheckManager.Permission_AdvancedEdit(null, true))
                {
                    return;
                }
                if (!Manager.CheckManager.Permission_TemplateBatch(null, true))
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> selected = GetSelectedUuid();
                if (!Manager.CheckManager.SelectCheck(selected))
                {
                    return;
                }
                Advanced.ImageEdit imageEdit = Advanced.ImageEdit.GetInstance();
                imageEdit.ToShowDialog(CommEnum.EDataType.SeniorGolden, key);
                if (!imageEdit.ReturnResult)
                {
                    return;
                }
                ImageEditModel editModel = imageEdit.ReturnData;
                Command.ImageEditCommand.SeniorGoldenImageEdit(key, selected, editModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Exports the selected items, or all items when nothing is selected.
        /// </summary>
        internal void ExportClick()
        {
            try
            {
                if (!Manager.CheckManager.GeneralCheck())
                {
                    return;
                }
                if (!Manager.CheckManager.Permission_Export(null, true))
                {
                    return;
                }
                var key = GetKey();
                if (key == null)
                {
                    return;
                }
                List<long> selected = GetSelectedUuid();
                if (selected == null || selected.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("Nothing is selected. Export all items?", "Confirm", MessageBoxButton.YesNo))
                    {
                        selected = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                dialog.FileName = Manager.MainManager.CurrentUser.AccName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                dialog.DefaultExt = "csv";
                dialog.Filter = "CSV (*.csv)|*.csv";
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog() == true)
                {
                    Domain.Common.Export.ExportSelectModel selectModel = new Domain.Common.Export.ExportSelectModel();
                    selectModel.FilePath = dialog.FileName;
                    selectModel.Key = key;
                    selectModel.NeedID = true;
                    selectModel.ReportFilter = new Domain.Common.Report.GridReportFilter();
                    selectModel.ReportFilter.StartDate = Manager.FilterManager.ReportFilter.StartDate;
                    selectModel.ReportFilter.EndDate = Manager.FilterManager.ReportFilter.EndDate;
                    selectModel.ReportFilter.IsShowReport = Manager.FilterManager.ReportFilter.IsShowReport;
                    Command.ExportCommand.ExportTemplate(key, selected, selectModel, CommEnum.EDataType.SeniorGolden);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 杩涢樁妯″紡鍒囨崲
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void MadSearchCombox_SelectionChanged(object a, SelectionChangedEventArgs b)
        {
#if ServerLess

#else
            try
            {
                var nowplan = GetKey();
                if (nowplan == null)
                {
                    return;
                }
                if (this.ActionControl.comboBox_Search.SelectedItem == null)
                {
                    return;
                }

                var value = this.ActionControl.comboBox_Search.SelectedItem as CommonControlItem;

                var searchType = (CommEnum.ETemplateSearch)value.Value;

                //鍙栨秷鎼滅储
                if (searchType == CommEnum.ETemplateSearch.All)
                {
                    Manager.FilterManager.CloseTemplateSearch(CommEnum.EDataType.SeniorGolden);
                }
                //楂樼骇鎼滅储
                else if (searchType == CommEnum.ETemplateSearch.AdvancedSearch)
                {
                    this.ActionControl.comboBox_Search.SelectionChanged -= MadSearchCombox_SelectionChanged;

                    Search.AdvancedSearchTool ast = new Search.AdvancedSearchTool();

                    var fuse = ast.SetNewAdvancedWindows(_templateSearchAdd, CommEnum.EDataType.SeniorGolden);

                    this.ActionControl.comboBox_Search.SelectedIndex = _lastIndex;
                    this.ActionControl.comboBox_Search.SelectionChanged += MadSearchCombox_SelectionChanged;

                    if (!fuse)
                    {
                        return;
                    }
                }
                //鏅€氾紙鑷畾涔夋悳绱級
                else
                {
                    string showStr = searchType.GetAttachBinderData();
                    if (value.AdSearch != null)
                    {
                        Domain.Common.Filter.MAdSearch viewModel;
                        Manager.FilterManager.SelecedMadSearch.TryRemove(CommEnum.EDataType.SeniorGolden, out viewModel);
                        Manager.FilterManager.SelecedMadSearch.TryAdd(CommEnum.EDataType.SeniorGolden, value.AdSearch);
                        showStr = value.AdSearch.Name;
                    }

                    Manager.FilterManager.SetTemplateSearch(CommEnum.EDataType.SeniorGolden, searchType, showStr);
                }

                if (nowplan != null)
                {
                    Manager.MainManager.ToDisplayCenter(nowplan);
                }

                _lastIndex = this.ActionControl.comboBox_Search.SelectedIndex;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
#endif

        }

        /// <summary>
        /// 璁剧疆鍒楄〃缁檛ext
        /// </summary>
        /// <param name="selectCount">閫変腑鏁伴噺</param>
        /// <param name="recordCount">璁板綍鏁伴噺</param>
        internal void SetShowCount(int selectCount, int recordCount)
        {
            try
            {
                InvokeHelper.Invoke(ActionControl, () =>
                {
                    ActionControl.RecordCount.SelectedCountTextStr = selectCount.ToString();
                    ActionControl.RecordCount.RecordCountTextStr = recordCount.ToString();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}

/*
 * Connects the buttons of a SeniorIos action panel to editing commands, and also drives its search
 * combo box and record counter. The constructor stores the panel and wires each button's Click to
 * an internal method, which can also be called directly. Each command method runs the same gates
 * in order: the general check, any permission checks, a non-null key from GetKey, then the
 * selection from GetSelectedUuid. Only then does it open a dialog or call a command class. The
 * three delegates must be assigned by the owner before any button is used, because every method
 * invokes them without a null check.
 */
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.CommEnum;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Search;

namespace Editor.Application.Operate.ActionPanel
{
    public class SeniorIosActionHelper
    {
        /// <summary>
        /// 获取表格选中项的ID列表(UUID)
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        /// <summary>
        /// 获取本组所有项的ID列表（UUID）
        /// </summary>
        public Func<List<long>> GetAllUuid;

        /// <summary>
        /// 获取数据库Key
        /// </summary>
        public Func<DBKey> GetKey;

        /// <summary>
        /// The panel whose buttons, search combo box and record counter this helper drives. It is
        /// assigned once in the constructor, and every handler and RefreshCount dereferences it.
        /// </summary>
        SeniorIosAction mAction;

        /// <summary>
        /// Handed to the advanced-search window builder each time the advanced entry is chosen in
        /// the search combo box. Nothing in this class assigns it.
        /// </summary>
        TemplateSearchAdd mAdvSearch;

        /// <summary>
        /// Index of the combo box entry that was last applied. It starts at 0, and the handler uses
        /// it to put the selection back after the advanced-search dialog closes.
        /// </summary>
        int lastSelectIndex;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aControl"></param>
        public SeniorIosActionHelper(SeniorIosAction aControl)
        {
            // Any exception is logged and not rethrown, so the helper is still constructed even if
            // wiring stopped partway.
            try
            {
                // mAction must be set before Init runs, because Init reaches every control through
                // it. A null panel makes Init throw, and Init logs that itself.
                mAction = aControl;
                Init();
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        void Init()
        {
            try
            {
                // Each Click handler just forwards to the internal method of the same name, so the
                // checks live in one place for both button and direct calls. Building two helpers
                // over one panel would attach two handlers, and each action would then run twice.
                mAction.Button_Add.Click += Button_Add_Click;
                mAction.Button_Copy.Click += Button_Copy_Click;
                mAction.Button_Cut.Click += Button_Cut_Click;
                mAction.Button_Delete.Click += Button_Delete_Click;
                mAction.Button_DeleteReAdd.Click += Button_DeleteReAdd_Click;
                mAction.Button_Paste.Click += Button_Paste_Click;
                mAction.Button_BatchPaste.Click += Button_BatchPaste_Click;
                mAction.Button_Restore.Click += Button_Restore_Click;
                mAction.Button_Upload.Click += Button_Upload_Click;
                mAction.Button_URL.Click += Button_URL_Click;
                mAction.Button_WordEdit.Click += Button_WordEdit_Click;
                mAction.Button_Image.Click += Button_Image_Click;
                mAction.Button_Export.Click += Button_Export_Click;
                // The value and display member paths are set before ItemsSource, so items are read
                // with the intended paths as soon as they are bound. Both path strings come from a
                // text lookup.
                mAction.comboBox_Search.SelectedValuePath = Obfuscator.Hidden.Text(75651);
                mAction.comboBox_Search.DisplayMemberPath = Obfuscator.Hidden.Text(75605);
                mAction.comboBox_Search.ItemsSource = CommonDataSource.SeniorIosSearchSource;
                mAction.comboBox_Search.SelectedItem = 0;
                // SelectionChanged is subscribed last, so filling ItemsSource and setting the
                // initial selection above do not run the search handler. That matters because the
                // handler invokes GetKey, which the owner has not assigned yet during
                // construction.
                mAction.comboBox_Search.SelectionChanged += comboBox_Search_SelectionChanged;
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        #region Init

        //创建按钮事件 
        void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            this.AddData();
        }

        //复制按钮事件
        void Button_Copy_Click(object sender, RoutedEventArgs e)
        {
            this.CopyData();
        }

        //剪切按钮事件
        void Button_Cut_Click(object sender, RoutedEventArgs e)
        {
            this.CutData();
        }

        //删除按钮事件
        void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteCompletely();
        }

        //删除再创建按钮事件
        void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteAndReAdd();
        }

        //粘贴按钮事件
        void Button_Paste_Click(object sender, RoutedEventArgs e)
        {
            this.PasteData();
        }

        //分解粘贴
        void Button_BatchPaste_Click(object sender, RoutedEventArgs e)
        {
            this.BatchPasteData();
        }

        //恢复按钮事件
        void Button_Restore_Click(object sender, RoutedEventArgs e)
        {
            this.Restore();
        }

        //上传按钮事件
        void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            this.UploadSOP();
        }

        //URL按钮事件
        void Button_URL_Click(object sender, RoutedEventArgs e)
        {
            this.URLSOP();
        }

        //修改内容按钮
        void Button_WordEdit_Click(object sender, RoutedEventArgs e)
        {
            this.WordEditSOP();
        }

        //修改图片按钮
        void Button_Image_Click(object sender, RoutedEventArgs e)
        {
            this.ImageEditSOP();
        }

        //导出按钮事件
        void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            this.ExportSOP();
        }

        //搜索框Change事件
        void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Without a key the handler leaves every filter alone, and it also leaves
                // lastSelectIndex unchanged.
                DBKey key = this.GetKey();
                if (key == null)
                    return;
                if (mAction.comboBox_Search.SelectedItem != null)
                {
                    var tmp = mAction.comboBox_Search.SelectedItem as CommonControlItem;
                    // The item's Value holds an ETemplateSearch. All clears the filter,
                    // AdvancedSearch opens a dialog, and every other value applies a named
                    // template filter.
                    var tmp2 = (ETemplateSearch)tmp.Value;
                    if (tmp2 == ETemplateSearch.All)
                    {
                        // Clears the SeniorIos template search, then falls through to the
                        // redisplay below.
                        FilterManager.CloseTemplateSearch(EDataType.SeniorIos);
                    }
                    else if (tmp2 == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached first so that resetting SelectedIndex two lines
                        // down does not re-enter it. It is attached again right after.
                        mAction.comboBox_Search.SelectionChanged -= comboBox_Search_SelectionChanged;
                        AdvancedSearchTool filter = new AdvancedSearchTool();
                        bool hasSeleced = filter.SetNewAdvancedWindows(mAdvSearch, EDataType.SeniorIos);
                        // Puts the combo box back on the previously applied entry instead of the
                        // advanced entry. Example: lastSelectIndex is 2 and the user picks the
                        // advanced entry at index 5. The dialog runs, the index returns to 2, and
                        // if the dialog was confirmed the display refreshes and lastSelectIndex
                        // stays 2.
                        mAction.comboBox_Search.SelectedIndex = lastSelectIndex;
                        mAction.comboBox_Search.SelectionChanged += comboBox_Search_SelectionChanged;
                        // When the dialog reports no selection, the method returns without
                        // refreshing the display.
                        if (!hasSeleced) return;
                    }
                    else
                    {
                        // The filter name defaults to the enum value's attached binder data. If
                        // the item carries a saved advanced search, that search's Name replaces
                        // it.
                        string strFilterName = tmp2.GetAttachBinderData();
                        if (tmp.AdSearch != null)
                        {
                            MAdSearch madSerach;
                            // Removing the entry before adding it replaces any stored advanced
                            // search for SeniorIos, since TryAdd alone would not overwrite an
                            // existing key.
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.SeniorIos, out madSerach);
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.SeniorIos, tmp.AdSearch);
                            strFilterName = tmp.AdSearch.Name;
                        }
                        FilterManager.SetTemplateSearch(EDataType.SeniorIos, tmp2, strFilterName);
                    }

                    if (key != null)
                    {
                        // Redisplays data for the current key so that the filter just set or
                        // cleared takes effect.
                        MainManager.ToDisplayCenter(key);
                    }

                    // The index is recorded only after a change was applied, and it is read back
                    // from the combo box itself.
                    lastSelectIndex = Getindexnum();
                }
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }

        }

        int Getindexnum()
        {
            return mAction.comboBox_Search.SelectedIndex;
        }

        #endregion

        #region Command

        /// <summary>
        /// 创建按钮事件
        /// </summary>
        internal void AddData()
        {
            try
            {
                // This general gate comes first in every command. When it fails, the method
                // returns with no further work.
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = this.GetKey();
                if (key == null)
                    return;
                // The tree's selected group list is passed unchanged to the add dialog, which
                // decides how to use it.
                var groupSeltect = MainManager.GetTreeSelectGroupIndex();
                AddCommand.ShowSeniorIosAdd(key, groupSeltect);
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 粘贴按钮事件
        /// </summary>
        internal void PasteData()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = this.GetKey();
                if (key == null)
                    return;
                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
                // Paste acts only when the copy/cut model holds SeniorIos data with at least one
                // index. Any other clipboard content is ignored silently.
                if (model != null && model.DataType == EDataType.SeniorIos && model.Indexs.Count > 0)
                {
                    var planSeltect = MainManager.GetTreeSelectPlanIndex();
                    var groupSeltect = MainManager.GetTreeSelectGroupIndex();
                    // With exactly one group selected in the tree, the paste goes straight there.
                    // With zero or several groups selected, the user picks a target group in a
                    // dialog.
                    if (groupSeltect != null && groupSeltect.Count == 1)
                    {
                        List<long> newUuids = new List<long>() { groupSeltect[0] };

                        //粘贴配置到选择的组，出循环后将当前组跳转至新选择的组；
                        CopyCutPasteCommand.PasteIos(key, newUuids, model);
                    }
                    else
                    {
                        //选择对话框
                        Selector.GroupSelector serach = null;
                        // The group picker is scoped to the plan when exactly one plan is
                        // selected. Otherwise it is built with 0 as the plan argument.
                        if (planSeltect != null && planSeltect.Count == 1)
                        {
                            serach = new Selector.GroupSelector(key, planSeltect[0]);
                        }
                        else
                        {
                            serach = new Selector.GroupSelector(key, 0);
                        }

                        serach.ShowDialog();
                        // If the picker is cancelled, nothing is pasted.
                        if (!serach.ReturnResult)
                        {
                            return;
                        }
                        long newUuid = serach.ReturnGroupuuid;
                        List<long> newUuids = new List<long>() { newUuid };

                        //粘贴配置到选择的组，出循环后将当前组跳转至新选择的组；
                        CopyCutPasteCommand.PasteIos(key, newUuids, model);
                    }
                }
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        ///  分解粘贴
        /// </summary>
        internal void BatchPasteData()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = this.GetKey();
                if (key == null)
                    return;
                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
                if (model != null && model.DataType == EDataType.SeniorIos && model.Indexs.Count > 0)
                {
                    // Unlike PasteData, this always opens a plan tree selector. The full list of
                    // uuids it returns goes to PasteIos together with the same model.
                    Selector.TreeSelector tree = new Selector.TreeSelector(key, EDataType.Plan);
                    tree.ShowDialog();
                    if (!tree.ReturnResult)
                    {
                        return;
                    }
                    var newUuids = tree.ReturnUuids;
                    CopyCutPasteCommand.PasteIos(key, newUuids, model);
                }
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 复制按钮事件
        /// </summary>
        internal void CopyData()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                    return;
                // SelectCheck stops the copy when the selection is not acceptable.
                // Permission_CopyCount takes the list by ref, so it may replace or trim the uuids
                // before they reach CopyIos.
                var uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }
                // A fresh GridReportFilter is built from the current report filter's start date,
                // end date and show flag, rather than reusing FilterManager.ReportFilter itself.
                // NeedID is false for copy.
                var tmp = new ExportSelectModel()
                {
                    Key = key,
                    NeedID = false,
                    ReportFilter = new GridReportFilter()
                    {
                        StartDate = FilterManager.ReportFilter.StartDate,
                        EndDate = FilterManager.ReportFilter.EndDate,
                        IsShowReport = FilterManager.ReportFilter.IsShowReport
                    }
                };

                CopyCutPasteCommand.CopyIos(key, uuids, tmp);
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 剪切按钮事件
        /// </summary>
        internal void CutData()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                    return;
                var uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }
                // CutData builds the same model as CopyData. The two differ only in calling CutIos
                // instead of CopyIos.
                var tmp = new ExportSelectModel()
                {
                    Key = key,
                    NeedID = false,
                    ReportFilter = new GridReportFilter()
                    {
                        StartDate = FilterManager.ReportFilter.StartDate,
                        EndDate = FilterManager.ReportFilter.EndDate,
                        IsShowReport = FilterManager.ReportFilter.IsShowReport
                    }
                };

                CopyCutPasteCommand.CutIos(key, uuids, tmp);
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 永久删除按钮事件
        /// </summary>
        internal void DeleteCompletely()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                    return;
                var uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                // Permanent deletion runs only when the confirmation dialog returns Yes. The
                // dialog's text and caption come from a text lookup.
                if (MessageBoxResult.Yes == MessageDialog.Show(Obfuscator.Hidden.Text(75681), Obfuscator.Hidden.Text(75692), MessageBoxButton.YesNo))
                {
                    DeleteCommand.DeleteSeniorIos(key, uuids);
                }
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 删除再创建按钮事件
        /// </summary>
        internal void DeleteAndReAdd()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                // Delete-and-recreate needs its own permission, checked before the key is fetched.
                // Unlike DeleteCompletely, it asks for no confirmation.
                if (!CheckManager.Permission_DeleteAdd())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                    return;
                var uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                DeleteCommand.DeleteSeniorIosReAdd(key, uuids);
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 恢复按钮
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
                    return;
                var uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                // Restore also requires a Yes answer before RestoreSeniorIos is called.
                if (MessageBoxResult.Yes == MessageDialog.Show(Obfuscator.Hidden.Text(75700), Obfuscator.Hidden.Text(75716), MessageBoxButton.YesNo))
                {
                    RestoreCommand.RestoreSeniorIos(key, uuids);
                }
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 上传按钮事件
        /// </summary>
        internal void UploadSOP()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                    return;
                var uuids = GetSelectedUuid();
                // Upload does not use SelectCheck. When nothing is selected, the user is asked
                // whether to use every item in the group. Yes swaps in GetAllUuid, and No cancels.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show(Obfuscator.Hidden.Text(75724), Obfuscator.Hidden.Text(75762), MessageBoxButton.YesNo))
                    {
                        uuids = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }
                // uuids is now either the table selection or, after a Yes answer, all items of the
                // group.
                UploadCommand.UploadCreativeAccelerate(key, uuids);
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// URL按钮事件
        /// </summary>
        internal void URLSOP()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                // URL, word and image editing each require the advanced-edit permission and then
                // the template-batch permission, before the key and selection are checked.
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
                    return;
                var uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                // The dialog comes from GetInstance and reports a cancel through ReturnResult, in
                // which case nothing is edited.
                Editor.Application.Operate.Advanced.URLEdit serach = Operate.Advanced.URLEdit.GetInstance();
                serach.ToShowDialog(EDataType.SeniorIos);
                if (!serach.ReturnResult)
                {
                    return;
                }
                URLEditModel model = serach.ReturnData;
                // The edit returned by the dialog is applied through URLEditCommand to every
                // selected uuid passed in.
                URLEditCommand.BSeniorIosURLEdit(key, uuids, model);
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 字符修改按钮事件
        /// </summary>
        internal void WordEditSOP()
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
                    return;
                var uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                Editor.Application.Operate.Advanced.WordEdit serach = Operate.Advanced.WordEdit.GetInstance();
                serach.ToShowDialog(EDataType.SeniorIos);
                if (!serach.ReturnResult)
                {
                    return;
                }
                // A null model does nothing. Otherwise EditType picks the command, and EditModel
                // is cast to the matching model type. An EditType outside the four cases falls
                // through the switch with no effect.
                WordEditModel model = serach.ReturnData;
                if (model != null)
                {
                    switch (model.EditType)
                    {
                        case EWordEditType.Insert:
                            WordEditCommand.IosWordInsert(key, uuids, (WordInsertEditModel)model.EditModel);
                            break;

                        case EWordEditType.Replace:
                            WordEditCommand.IosWordReplace(key, uuids, (WordReplaceEditModel)model.EditModel);
                            break;

                        case EWordEditType.Common:
                            WordEditCommand.IosWordCommon(key, uuids, (WordCommonEditModel)model.EditModel);
                            break;

                        case EWordEditType.Delete:
                            WordEditCommand.IosWordDelete(key, uuids, (WordDeleteEditModel)model.EditModel);
                            break;
                    }
                }
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 图片修改按钮事件
        /// </summary>
        internal void ImageEditSOP()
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
                DBKey key = this.GetKey();
                if (key == null)
                    return;
                var uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                Editor.Application.Operate.Advanced.ImageEdit serach = Operate.Advanced.ImageEdit.GetInstance();
                // Unlike the URL and word dialogs, the image dialog also receives the database
                // key.
                serach.ToShowDialog(EDataType.SeniorIos, key);
                if (!serach.ReturnResult)
                {
                    return;
                }
                ImageEditModel model = serach.ReturnData;
                ImageEditCommand.SeniorIosImageEdit(key, uuids, model);
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        /// <summary>
        /// 导出按钮事件
        /// </summary>
        internal void ExportSOP()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                // Export needs the export permission on top of the general check.
                if (!CheckManager.Permission_Export())
                {
                    return;
                }
                DBKey key = GetKey();
                if (key == null)
                    return;
                var uuids = GetSelectedUuid();
                // Same fallback as UploadSOP: an empty or null selection leads to a prompt, Yes
                // exports every item in the group, and No cancels.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show(Obfuscator.Hidden.Text(75770), Obfuscator.Hidden.Text(75808), MessageBoxButton.YesNo))
                    {
                        uuids = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The suggested file name is the current account name, then a fixed text piece,
                // then the current local time formatted by a looked-up format string.
                dlg.FileName = $"{MainManager.CurrentUser.AccName}{Obfuscator.Hidden.Text(75816)}{DateTime.Now.ToString(Obfuscator.Hidden.Text(75822))}";
                dlg.DefaultExt = Obfuscator.Hidden.Text(75852); ;
                dlg.Filter = Obfuscator.Hidden.Text(75864);
                // RestoreDirectory makes the dialog restore the process's current directory after
                // it closes.
                dlg.RestoreDirectory = true;
                // ShowDialog returns a nullable bool, and comparing with true treats both null and
                // false as a cancel.
                if (dlg.ShowDialog() == true)
                {
                    // The model is shaped like the copy and cut models, but it carries the chosen
                    // file path and sets NeedID to true.
                    var exportModel = new ExportSelectModel()
                    {
                        FilePath = dlg.FileName,
                        Key = key,
                        NeedID = true,
                        ReportFilter = new GridReportFilter()
                        {
                            StartDate = FilterManager.ReportFilter.StartDate,
                            EndDate = FilterManager.ReportFilter.EndDate,
                            IsShowReport = FilterManager.ReportFilter.IsShowReport
                        }
                    };

                    ExportCommand.ExportTemplate(key, uuids, exportModel, EDataType.SeniorIos);

                }
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }

        #endregion

        #region ExControls RecordCount
        /// <summary>
        /// 选择数、记录数更新
        /// </summary>
        /// <param name="aSelectCount"></param>
        /// <param name="aRecordCount"></param>
        internal void RefreshCount(int aSelectCount, int aRecordCount)
        {
            try
            {
                // Both text properties are set inside one delegate passed to InvokeHelper.Invoke
                // with mAction and Normal dispatcher priority. Each count is shown as its decimal
                // string; for example, 3 selected of 120 gives "3" and "120".
                InvokeHelper.Invoke(mAction, delegate
                {
                    mAction.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    mAction.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception er)
            {
                LogHelper.Log.Print.Error(er);
            }
        }
        #endregion
    }
}

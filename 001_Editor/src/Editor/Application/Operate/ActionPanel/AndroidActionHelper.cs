/*
 * Connects the buttons and search combo box of an AndroidAction panel to the edit operations on
 * Android-type records, handing each one to a command class. Most operations run the same gate in
 * order: CheckManager.GeneralCheck, then any extra permission checks, then the DBKey from GetKey,
 * then usually the grid selection from GetSelectedUuid. The owner must assign the three public
 * delegates before any action runs, because every handler invokes them without a null check. Every
 * method catches its exceptions and only logs them. The search combo box switches the active
 * template filter and refreshes the display, and OldSearchIndex records the last applied choice so
 * the combo box can return to it.
 */
namespace Editor.Application.Operate.ActionPanel
{
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Operate.Advanced;
using Editor.Application.Search;
using Editor.Application.Selector;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

public class AndroidActionHelper
  {
    /// <summary>
    /// Supplies the ids of the rows selected in the owner's grid. Every action that works on a
    /// selection reads it fresh when it runs.
    /// </summary>
    public Func<List<long>> GetSelectedUuid;
    /// <summary>
    /// Supplies the ids of every row in the current search result. Only Upload reads it, as a
    /// fallback when nothing is selected.
    /// </summary>
    public Func<List<long>> GetAllUuid;
    /// <summary>
    /// Supplies the database key the actions target. Each action and the search handler return
    /// quietly when it yields null.
    /// </summary>
    public Func<DBKey> GetKey;
    private AndroidAction Control;
    /// <summary>
    /// Handed to AdvancedSearchTool.SetNewAdvancedWindows when the advanced-search entry is picked.
    /// </summary>
    private TemplateSearchAdd TemplateSearchAdd;
    /// <summary>
    /// Index of the search option last applied, starting at 0. After the advanced-search window
    /// closes, the combo box is set back to this index so the advanced-search entry never stays
    /// selected.
    /// </summary>
    private int OldSearchIndex;

    /// <summary>
    /// Stores the panel and wires its events at once. A failure is logged and can leave the helper
    /// only partly wired.
    /// </summary>
    public AndroidActionHelper(AndroidAction aControl)
    {
      try
      {
        this.Control = aControl;
        this.Regist();
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Subscribes one click handler per button and fills the search combo box from
    /// CommonDataSource.AndRoidSearchSource. The empty paths make the combo box use each item
    /// itself as its value and display.
    /// </summary>
    private void Regist()
    {
      try
      {
        this.Control.Button_Add.Click += new RoutedEventHandler(this.Button_Add_Click);
        this.Control.Button_Copy.Click += new RoutedEventHandler(this.Button_Copy_Click);
        this.Control.Button_Cut.Click += new RoutedEventHandler(this.Button_Cut_Click);
        this.Control.Button_Delete.Click += new RoutedEventHandler(this.Button_Delete_Click);
        this.Control.Button_DeleteReAdd.Click += new RoutedEventHandler(this.Button_DeleteReAdd_Click);
        this.Control.Button_Paste.Click += new RoutedEventHandler(this.Button_Paste_Click);
        this.Control.Button_BatchPaste.Click += new RoutedEventHandler(this.Button_BatchPaste_Click);
        this.Control.Button_Restore.Click += new RoutedEventHandler(this.Button_Restore_Click);
        this.Control.Button_Upload.Click += new RoutedEventHandler(this.Button_Upload_Click);
        this.Control.Button_URL.Click += new RoutedEventHandler(this.Button_URL_Click);
        this.Control.Button_WordEdit.Click += new RoutedEventHandler(this.Button_WordEdit_Click);
        this.Control.Button_Image.Click += new RoutedEventHandler(this.Button_Image_Click);
        this.Control.comboBox_Search.SelectedValuePath = "";
        this.Control.comboBox_Search.DisplayMemberPath = "";
        this.Control.comboBox_Search.ItemsSource = CommonDataSource.AndRoidSearchSource;
        this.Control.comboBox_Search.SelectedItem = (object) 0;
        // The handler is attached only after the initial selection is set, so that first
        // assignment triggers no filter change or refresh.
        this.Control.comboBox_Search.SelectionChanged += new SelectionChangedEventHandler(this.comboBox_Search_SelectionChanged);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// The click handlers only forward to the internal methods, so other code in the assembly can
    /// run the same actions without a click.
    /// </summary>
    private void Button_Add_Click(object sender, RoutedEventArgs e) => this.Add();

    private void Button_Copy_Click(object sender, RoutedEventArgs e) => this.Copy();

    private void Button_Cut_Click(object sender, RoutedEventArgs e) => this.Cut();

    private void Button_Delete_Click(object sender, RoutedEventArgs e) => this.Delete();

    private void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e) => this.DeleteReAdd();

    private void Button_Paste_Click(object sender, RoutedEventArgs e) => this.Paste();

    private void Button_BatchPaste_Click(object sender, RoutedEventArgs e) => this.BatchPaste();

    private void Button_Restore_Click(object sender, RoutedEventArgs e) => this.Restore();

    private void Button_Upload_Click(object sender, RoutedEventArgs e) => this.Upload();

    private void Button_URL_Click(object sender, RoutedEventArgs e) => this.URL();

    private void Button_WordEdit_Click(object sender, RoutedEventArgs e) => this.WordEdit();

    private void Button_Image_Click(object sender, RoutedEventArgs e) => this.Image();

    /// <summary>
    /// Opens the Android add dialog with the group ids selected in the tree. No grid selection is
    /// needed.
    /// </summary>
    internal void Add()
    {
      try
      {
        if (!CheckManager.GeneralCheck())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        List<long> selectTreeGroupIndex = MainManager.GetTreeSelectGroupIndex();
        AddCommand.ShowAndroidAdd(dbKey, selectTreeGroupIndex);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Pastes the clipboard model only when it holds Android data with at least one index.
    /// </summary>
    internal void Paste()
    {
      try
      {
        if (!CheckManager.GeneralCheck())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
        if (model == null || model.DataType != EDataType.Android || model.Indexs.Count <= 0)
          return;
        List<long> selectTreePlanIndex = MainManager.GetTreeSelectPlanIndex();
        List<long> selectTreeGroupIndex = MainManager.GetTreeSelectGroupIndex();
        // With exactly one tree group selected, that group is the target and no dialog is shown.
        if (selectTreeGroupIndex != null && selectTreeGroupIndex.Count == 1)
        {
          List<long> longList = new List<long>();
          longList.Add(selectTreeGroupIndex[0]);
          CopyCutPasteCommand.AndroidPaste(dbKey, longList, model);
        }
        else
        {
          // Otherwise a group picker opens. It is scoped to the one selected plan, or to 0 when no
          // plan or several plans are selected. For example, two groups and one plan selected
          // opens the picker for that plan.
          GroupSelector groupSelector;
          if (selectTreePlanIndex != null && selectTreePlanIndex.Count == 1)
          {
            groupSelector = new GroupSelector(dbKey, selectTreePlanIndex[0]);
          }
          else
          {
            groupSelector = new GroupSelector(dbKey, 0L);
          }
          groupSelector.ShowDialog();
          if (!groupSelector.ReturnResult)
            return;
          long returnGroupuuid = groupSelector.ReturnGroupuuid;
          List<long> rows = new List<long>();
          rows.Add(returnGroupuuid);
          CopyCutPasteCommand.AndroidPaste(dbKey, rows, model);
        }
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Unlike Paste, this ignores the tree selection and always asks through a TreeSelector. The
    /// same clipboard model is then pasted into every group id returned.
    /// </summary>
    internal void BatchPaste()
    {
      try
      {
        if (!CheckManager.GeneralCheck())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
        if (model == null || model.DataType != EDataType.Android || model.Indexs.Count <= 0)
          return;
        TreeSelector treeSelector = new TreeSelector(dbKey, EDataType.Group);
        treeSelector.ShowDialog();
        if (!treeSelector.ReturnResult)
          return;
        List<long> returnUuids = treeSelector.ReturnUuids;
        CopyCutPasteCommand.AndroidPaste(dbKey, returnUuids, model);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Copies the selected Android rows into the clipboard model.
    /// </summary>
    internal void Copy()
    {
      try
      {
        if (!CheckManager.GeneralCheck())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        List<long> selectedUuid = this.GetSelectedUuid();
        // Permission_CopyCount takes the list by ref, so it can replace the selection before it is
        // copied. Either failed check ends the copy.
        if (!CheckManager.SelectCheck(selectedUuid) || !CheckManager.Permission_CopyCount(ref selectedUuid))
          return;
        ExportSelectModel model = new ExportSelectModel()
        {
          Key = dbKey,
          NeedID = false,
          ReportFilter = new GridReportFilter()
        };
        // The global report filter's start date, end date and IsShowReport are copied onto a new
        // GridReportFilter rather than sharing FilterManager's instance.
        model.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
        model.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
        model.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
        CopyCutPasteCommand.AndroidCopy(dbKey, selectedUuid, model);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Uses the same gate and export model as Copy and differs only in calling AndroidCut.
    /// </summary>
    internal void Cut()
    {
      try
      {
        if (!CheckManager.GeneralCheck())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        List<long> selectedUuid = this.GetSelectedUuid();
        if (!CheckManager.SelectCheck(selectedUuid) || !CheckManager.Permission_CopyCount(ref selectedUuid))
          return;
        ExportSelectModel model = new ExportSelectModel()
        {
          Key = dbKey,
          NeedID = false,
          ReportFilter = new GridReportFilter()
        };
        model.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
        model.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
        model.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
        CopyCutPasteCommand.AndroidCut(dbKey, selectedUuid, model);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// The confirmation dialog appears only after SelectCheck passes, because of the short-circuit.
    /// Any answer other than Yes cancels the delete.
    /// </summary>
    internal void Delete()
    {
      try
      {
        if (!CheckManager.GeneralCheck())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        List<long> selectedUuid = this.GetSelectedUuid();
        if (!CheckManager.SelectCheck(selectedUuid) || MessageDialog.Show("提示", "请确认您要删除当前搜索结果的数据吗?", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
          return;
        DeleteCommand.DeleteAndroid(dbKey, selectedUuid);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Also requires Permission_DeleteAdd, checked before the key is fetched. Unlike Delete and
    /// Restore, it asks for no confirmation.
    /// </summary>
    internal void DeleteReAdd()
    {
      try
      {
        if (!CheckManager.GeneralCheck() || !CheckManager.Permission_DeleteAdd())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        List<long> selectedUuid = this.GetSelectedUuid();
        if (!CheckManager.SelectCheck(selectedUuid))
          return;
        DeleteCommand.DeleteAndroidReAdd(dbKey, selectedUuid);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Asks for Yes/No confirmation after the selection check, then passes the selected ids to
    /// RestoreAndroid.
    /// </summary>
    internal void Restore()
    {
      try
      {
        if (!CheckManager.GeneralCheck())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        List<long> selectedUuid = this.GetSelectedUuid();
        if (!CheckManager.SelectCheck(selectedUuid) || MessageDialog.Show("提示", "请确认您要还原当前搜索结果的数据吗?那么删除时间在此搜索结果的数据将被还原至失效前状态", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
          return;
        RestoreCommand.RestoreAndroid(dbKey, selectedUuid);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Uploads the selection. When the selection is null or empty, the user is offered an upload of
    /// the whole search result, and No cancels.
    /// </summary>
    internal void Upload()
    {
      try
      {
        if (!CheckManager.GeneralCheck())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        List<long> longList = this.GetSelectedUuid();
        if (longList == null || longList.Count == 0)
        {
          // On Yes, GetAllUuid's list replaces the empty selection and goes straight to the upload
          // command.
          if (MessageBoxResult.Yes == MessageDialog.Show("提示", "没有选中任何数据!是否上传所有搜索结果的数据?", MessageBoxButton.YesNo))
            longList = this.GetAllUuid();
          else
            return;
        }
        UploadCommand.UploadLittleFlowUnmout(dbKey, longList);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Requires the advanced-edit and template-batch permissions in addition to GeneralCheck.
    /// </summary>
    internal void URL()
    {
      try
      {
        if (!CheckManager.GeneralCheck() || !CheckManager.Permission_AdvancedEdit() || !CheckManager.Permission_TemplateBatch())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        List<long> selectedUuid = this.GetSelectedUuid();
        if (!CheckManager.SelectCheck(selectedUuid))
          return;
        // URLEdit is obtained through GetInstance and shown for Android data. A false ReturnResult
        // ends the action with no change.
        URLEdit instance = URLEdit.GetInstance();
        instance.ToShowDialog(EDataType.Android);
        if (!instance.ReturnResult)
          return;
        URLEditModel returnData = instance.ReturnData;
        URLEditCommand.BAndroidURLEdit(dbKey, selectedUuid, returnData);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Shows the word-edit dialog and dispatches on the returned EditType to one of four Android
    /// word commands, all using the same selection.
    /// </summary>
    internal void WordEdit()
    {
      try
      {
        if (!CheckManager.GeneralCheck() || !CheckManager.Permission_AdvancedEdit() || !CheckManager.Permission_TemplateBatch())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        List<long> selectedUuid = this.GetSelectedUuid();
        if (!CheckManager.SelectCheck(selectedUuid))
          return;
        WordEdit instance = Editor.Application.Operate.Advanced.WordEdit.GetInstance();
        instance.ToShowDialog(EDataType.Android);
        if (!instance.ReturnResult)
          return;
        WordEditModel returnData = instance.ReturnData;
        if (returnData == null)
          return;
        // Each case casts EditModel to the model type of its edit kind; a model of another type
        // throws InvalidCastException, which is caught and logged. EditType values not listed do
        // nothing.
        switch (returnData.EditType)
        {
          case EWordEditType.Insert:
            WordEditCommand.WordAndroidInsert(dbKey, selectedUuid, (WordInsertEditModel) returnData.EditModel);
            break;
          case EWordEditType.Replace:
            WordEditCommand.WordAndroidReplace(dbKey, selectedUuid, (WordReplaceEditModel) returnData.EditModel);
            break;
          case EWordEditType.Delete:
            WordEditCommand.WordAndroidDelete(dbKey, selectedUuid, (WordDeleteEditModel) returnData.EditModel);
            break;
          case EWordEditType.Common:
            WordEditCommand.WordAndroidCommon(dbKey, selectedUuid, (WordCommonEditModel) returnData.EditModel);
            break;
        }
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Same permission gate as URL and WordEdit. This dialog also receives the DBKey, unlike the
    /// other two edit dialogs.
    /// </summary>
    internal void Image()
    {
      try
      {
        if (!CheckManager.GeneralCheck() || !CheckManager.Permission_AdvancedEdit() || !CheckManager.Permission_TemplateBatch())
          return;
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        List<long> selectedUuid = this.GetSelectedUuid();
        if (!CheckManager.SelectCheck(selectedUuid))
          return;
        ImageEdit instance = ImageEdit.GetInstance();
        instance.ToShowDialog(EDataType.Android, dbKey);
        if (!instance.ReturnResult)
          return;
        ImageEditModel returnData = instance.ReturnData;
        ImageEditCommand.AndroidImageEdit(dbKey, selectedUuid, returnData);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Applies the chosen template search and refreshes the display, with three branches: All,
    /// AdvancedSearch, or a specific template.
    /// </summary>
    private void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        DBKey dbKey = this.GetKey();
        if (dbKey == null)
          return;
        if (this.Control.comboBox_Search.SelectedItem == null)
          return;
        CommonControlItem item = this.Control.comboBox_Search.SelectedItem as CommonControlItem;
        ETemplateSearch search = (ETemplateSearch) item.Value;
        // All closes the Android template search so the view is no longer filtered.
        if (search == ETemplateSearch.All)
        {
          FilterManager.CloseTemplateSearch(EDataType.Android);
        }
        else if (search == ETemplateSearch.AdvancedSearch)
        {
          // The handler is detached while the advanced window runs and the index is reset, so
          // setting SelectedIndex back does not re-enter this method. It is then reattached.
          this.Control.comboBox_Search.SelectionChanged -= new SelectionChangedEventHandler(this.comboBox_Search_SelectionChanged);
          AdvancedSearchTool searchTool = new AdvancedSearchTool();
          bool result = searchTool.SetNewAdvancedWindows(this.TemplateSearchAdd, EDataType.Android);
          this.Control.comboBox_Search.SelectedIndex = this.OldSearchIndex;
          this.Control.comboBox_Search.SelectionChanged += new SelectionChangedEventHandler(this.comboBox_Search_SelectionChanged);
          // A rejected advanced search returns before the refresh. An accepted one falls through
          // to refresh with the reverted index.
          if (!result)
            return;
        }
        else
        {
          // The name defaults to the enum's attached binder data. A saved advanced search on the
          // item overrides it with its own name.
          string searchName = EnumExtensions.GetAttachBinderData(search);
          if (item.AdSearch != null)
          {
            MAdSearch removed;
            // TryAdd never overwrites an existing key, so any earlier Android entry is removed
            // first to let the new search take its place.
            FilterManager.SelecedMadSearch.TryRemove(EDataType.Android, out removed);
            FilterManager.SelecedMadSearch.TryAdd(EDataType.Android, item.AdSearch);
            searchName = item.AdSearch.Name;
          }
          FilterManager.SetTemplateSearch(EDataType.Android, search, searchName);
        }
        // The index is recorded after the refresh succeeds, so a later advanced-search pick
        // returns to this entry. For the advanced branch it stays the old index.
        MainManager.ToDisplayCenter(dbKey);
        this.OldSearchIndex = this.GetSearchIndex();
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }

    /// <summary>
    /// Reads the combo box's current SelectedIndex, which is -1 when nothing is selected.
    /// </summary>
    private int GetSearchIndex() => this.Control.comboBox_Search.SelectedIndex;

    /// <summary>
    /// Writes the selected and total counts into the panel's RecordCount display as text. For
    /// example, (3, 120) shows "3" selected and "120" records.
    /// </summary>
    internal void ShowResultAndRecordCount(int aSelectCount, int aRecordCount)
    {
      try
      {
        // The update goes through InvokeHelper with the panel and Normal dispatcher priority, so
        // it is handed to the panel's dispatcher rather than run directly.
        InvokeHelper.Invoke(this.Control, () =>
        {
          this.Control.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
          this.Control.RecordCount.RecordCountTextStr = aRecordCount.ToString();
        }, DispatcherPriority.Normal);
      }
      catch (Exception ex)
      {
        LogHelper.Log.Print.Error((object) ex);
      }
    }
  }
}

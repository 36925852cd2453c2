/*
 * Connects a WPF data grid of image-text link rows to a shared DataGridHelper, an action panel and
 * an edit panel, and feeds them the callbacks they use to query, load, copy and select rows.
 * Display requests from ToDisplayCenter and ToClearDisplayCenter are queued on a LIFOTaskTimer,
 * which runs LoadDisplayMain. LoadDisplayMain compares the requested project, report filter, sort
 * and header/text filters with the values it remembered from the last run. If anything differs it
 * rebuilds the row index; otherwise it only refreshes the rows already bound. Header filter
 * popups, the text search box and column sorting all write new conditions to FilterManager or to
 * `_DataGridSorts` and then ask for a redisplay, so every grid reload passes through
 * LoadDisplayMain. The remembered project `_PrevSelectProject` and the static
 * `mRecordReportFilter` are shared with the data-loading callbacks and the panels.
 */
using Editor.Application.AppSystem;
using Editor.Application.Center.Convert;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Manager;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.EditPanel;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Pro.Common;
using Pro.ExControls.AttachedProperty;
using Pro.ExControls.UserControls.Filter;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Editor.Application.Center
{
	/// <summary>
	/// 高级图文链接
	/// </summary>
	public class CenterSeniorImgLinkHelper
	{
		//通用表格
		private DataGridHelper _Helper;

		//选中项目操作面板
		private SeniorImgLinkActionHelper _ActionHelper;

		//编辑功能面板
		private SeniorImgLinkEditHelper _EditHelper;

		//高级图文链接UI
		private CenterSeniorImgLink _Control;

		//自定义过滤控件
		private PopupFilter _CommPopupFilter;

		//Grid排序
		private List<SqlSort> _DataGridSorts;

		//之前选中项目
		private DBKey _PrevSelectProject;

		//上一次报表过滤条件
		public static GridReportFilter mRecordReportFilter = new GridReportFilter();

		//上一次排序
		private List<SqlSort> _GridSorts;

		//上一次搜索条件
		private List<SqlWhere> _GridWheres;

		//是否需要刷新
		private bool _NeedReload;

		//表格检索顺序队列
		private LIFOTaskTimer _TaskTimer;



		//表格随机应用时间命令
		private RoutedCommand rc_ApplyRandomTimeCommand;
		//表格复制命令
		private RoutedCommand rc_CopyCommand;
		//表格剪切命令
		private RoutedCommand rc_CutCommand;
		//表格删除命令
		private RoutedCommand rc_DeleteCommand;
		//表格粘贴命令
		private RoutedCommand rc_PasteCommand;
		//表格恢复命令
		private RoutedCommand rc_RestoreCommand;
		//表格全选命令
		private RoutedCommand rc_SelectAllCommand;

		//是否取消选中操作
		private bool _CancelCheck;


		/// <summary>
		/// 高级图文链接
		/// </summary>
		/// <param name="aControl">高级图文链接UI</param>
		public CenterSeniorImgLinkHelper(CenterSeniorImgLink aControl)
		{
			// Both sort fields start from the same default, so the first LoadDisplayMain run finds
			// no sort change and takes its reload decision from the project, report filter and
			// filters only.
			this._CommPopupFilter = new PopupFilter();
			this._DataGridSorts = DataGridConfig.SeniorImgLink.DefaultSort;
			this._GridSorts = DataGridConfig.SeniorImgLink.DefaultSort;

			// The commands are always created. A command only gets an Executed handler and a key
			// in InitControl when HotkeyManager returns a hotkey for it.
			this.rc_ApplyRandomTimeCommand = new RoutedCommand();
			this.rc_CopyCommand = new RoutedCommand();
			this.rc_CutCommand = new RoutedCommand();
			this.rc_DeleteCommand = new RoutedCommand();
			this.rc_PasteCommand = new RoutedCommand();
			this.rc_RestoreCommand = new RoutedCommand();
			this.rc_SelectAllCommand = new RoutedCommand();

			// `_Control` must be set before InitControl, because InitControl reads the grid,
			// panels and menus from it.
			this._Control = aControl;
			this.InitControl();
		}


		/// <summary>
		/// 初始化控件
		/// </summary>
		private void InitControl()
		{
			try
			{
				// Freezes the first four columns and caps each of those four at 600 wide. The loop
				// bound is the frozen count, so changing the count changes how many columns get
				// the cap.
				this._Control.CenterSeniorImgLinkGrid.FrozenColumnCount = 4;
				for (int i = 0; i < this._Control.CenterSeniorImgLinkGrid.FrozenColumnCount; i++)
				{
					this._Control.CenterSeniorImgLinkGrid.Columns[i].MaxWidth = 600;
				}

				// The timer calls LoadDisplayMain with each LIFOTaskState queued through AddTask.
				// It must exist before ToDisplayCenter, ToClearDisplayCenter or
				// DataGridSortBindingDataIndex run, since they all add tasks to it.
				this._TaskTimer = new LIFOTaskTimer(this.LoadDisplayMain);
				this._ActionHelper = new SeniorImgLinkActionHelper(this._Control.ActionPanel_SeniorImgLink);
				this._EditHelper = new SeniorImgLinkEditHelper(this._Control.Edit_SeniorImgLink);
				// The grid helper also receives the scroll bar and busy sign, and owns the row
				// index, the selection and the binding state that the rest of this class queries.
				this._Helper = new DataGridHelper(this._Control, this._Control.CenterSeniorImgLinkGrid, this._Control.MyScrollBar, this._Control.BusySign);
				this._Control.SelectAllCheck.Checked += new RoutedEventHandler(this.SelectAllCheck_Checked);
				this._Control.SelectAllCheck.Unchecked += new RoutedEventHandler(this.SelectAllCheck_Unchecked);

				// These callbacks are how the generic helper reaches this grid's data. It builds
				// the index query with GridSelectIndexCommand, loads row data with GridLoadData,
				// and reports selection and count changes back here.
				this._Helper.GridCopyItem = new Action<object, object>(this.DataGridCopyItem);
				this._Helper.GridDoubleClick = new Action<object>(this.DataGridDoubleClick);
				this._Helper.GridEditorLoad = new Action(this.DataGridEditorLoad);
				this._Helper.GridLoadData = new Func<DBKey, List<long>, SqlColumn[], List<object>>(this.DataGridLoadData);
				this._Helper.GridSelectCountChanged = new Action<int, int>(this.DataGridSelectCountChanged);
				this._Helper.GridSelectIndexCommand = new Func<DBKey, List<SqlWhere>, List<SqlSort>, SqlColumn, DbCommand>(this.DataGridSelectIndexCommand);
				this._Helper.GridSetSelectValue = new Action<object, bool>(this.DataGridSetSelectValue);
				this._Helper.GridSortBindingDataIndex = new Action<string, ListSortDirection?>(this.DataGridSortBindingDataIndex);
				this._Helper.GridUpdateEditData = new Action(this.DataGridUpdateEditData);
				this._Helper.GridUpdateRecordCount = new Action(this.DataGridUpdateRecordCount);
				this._Helper.GridClearMateInfo = new Action(this.DataGridClearMateInfo);
				// The helper receives the `_GridSorts` list held at this moment. Later
				// reassignments of `_GridSorts` in LoadDisplayMain do not change this property.
				this._Helper.DefaultSorts = this._GridSorts;
				this._Helper.ShowColumns = DataGridConfig.SeniorImgLink.GridShowColumns.ToArray();
				this._Helper.IndexColumn = DataGridConfig.SeniorImgLink.IndexColumn;
				// The helper is initialised only after every callback and column setting is
				// assigned, so they are all in place when it starts.
				this._Helper.InitControl();

				this._Control.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(this.FilterClear);
				this._Control.Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(this.FilterHeaderCloseEvent);
				this._Control.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(this.FilterTextCloseEvent);
				this._Control.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(this.FilterTemplateCloseEvent);
				// Registered with AddHandler on the grid, so Checked events bubbling from any
				// ToggleButton inside the grid reach FilterHeader_Click, which then filters by the
				// button's name.
				this._Control.CenterSeniorImgLinkGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(this.FilterHeader_Click));
				this._Control.TextBox_Search.Search += new RoutedEventHandler(this.TextBox_Search_Search);
				this._Control.Menu_Copy.Click += new RoutedEventHandler(this.Menu_Copy_Click);
				this._Control.Menu_Cut.Click += new RoutedEventHandler(this.Menu_Cut_Click);
				this._Control.Menu_Paste.Click += new RoutedEventHandler(this.Menu_Paste_Click);
				this._Control.Menu_Delete.Click += new RoutedEventHandler(this.Menu_Delete_Click);
				this._Control.Menu_DeleteReAdd.Click += new RoutedEventHandler(this.Menu_DeleteReAdd_Click);
				this._Control.Menu_Restore.Click += new RoutedEventHandler(this.Menu_Restore_Click);
				this._Control.Menu_Upload.Click += new RoutedEventHandler(this.Menu_Upload_Click);
				this._Control.Menu_SelectAll.Click += new RoutedEventHandler(this.Menu_SelectAll_Click);
				this._Control.Menu_Export.Click += new RoutedEventHandler(this.Menu_Export_Click);
				this._Control.h_Column_Config.Click += new RoutedEventHandler(this.HeaderColumnConfigClick);

				// Each block below wires one command only when HotkeyManager returns a hotkey for
				// its name. Without one, the matching CommandBinding and KeyBinding are left
				// untouched and the shortcut does nothing.
				HotkeyModel hotkeyModel = null;
				hotkeyModel = HotkeyManager.GetHotkey("SeniorImgLink_SelectAll");
				if (hotkeyModel != null)
				{
					this._Control.CommandBinding_SelectAll.Command = this.rc_SelectAllCommand;
					this._Control.CommandBinding_SelectAll.Executed += new ExecutedRoutedEventHandler(this.Cmd_SelectAll_Executed);
					this._Control.KeyBinding_SelectAll.Key = hotkeyModel.Key;
					this._Control.KeyBinding_SelectAll.Modifiers = hotkeyModel.Modifier;
					this._Control.KeyBinding_SelectAll.Command = this._Control.CommandBinding_SelectAll.Command;
				}

				// The ApplyRandomTime shortcut is bound to Cmd_ApplyRandomTime_Executed, which
				// calls the action panel's view_DeleteReAdd_Click.
				hotkeyModel = HotkeyManager.GetHotkey("SeniorImgLink_ApplyRandomTime");
				if (hotkeyModel != null)
				{
					this._Control.CommandBinding_ApplyRandomTime.Command = this.rc_ApplyRandomTimeCommand;
					this._Control.CommandBinding_ApplyRandomTime.Executed += new ExecutedRoutedEventHandler(this.Cmd_ApplyRandomTime_Executed);
					this._Control.KeyBinding_ApplyRandomTime.Key = hotkeyModel.Key;
					this._Control.KeyBinding_ApplyRandomTime.Modifiers = hotkeyModel.Modifier;
					this._Control.KeyBinding_ApplyRandomTime.Command = this._Control.CommandBinding_ApplyRandomTime.Command;
				}

				hotkeyModel = HotkeyManager.GetHotkey("SeniorImgLink_Delete");
				if (hotkeyModel != null)
				{
					this._Control.CommandBinding_Delete.Command = this.rc_DeleteCommand;
					this._Control.CommandBinding_Delete.Executed += new ExecutedRoutedEventHandler(this.Cmd_Delete_Executed);
					this._Control.KeyBinding_Delete.Key = hotkeyModel.Key;
					this._Control.KeyBinding_Delete.Modifiers = hotkeyModel.Modifier;
					this._Control.KeyBinding_Delete.Command = this._Control.CommandBinding_Delete.Command;
				}

				hotkeyModel = HotkeyManager.GetHotkey("SeniorImgLink_Restore");
				if (hotkeyModel != null)
				{
					this._Control.CommandBinding_Restore.Command = this.rc_RestoreCommand;
					this._Control.CommandBinding_Restore.Executed += new ExecutedRoutedEventHandler(this.Cmd_Restore_Executed);
					this._Control.KeyBinding_Restore.Key = hotkeyModel.Key;
					this._Control.KeyBinding_Restore.Modifiers = hotkeyModel.Modifier;
					this._Control.KeyBinding_Restore.Command = this._Control.CommandBinding_Restore.Command;
				}

				hotkeyModel = HotkeyManager.GetHotkey("SeniorImgLink_Copy");
				if (hotkeyModel != null)
				{
					this._Control.CommandBinding_Copy.Command = this.rc_CopyCommand;
					this._Control.CommandBinding_Copy.Executed += new ExecutedRoutedEventHandler(this.Cmd_Copy_Executed);
					this._Control.KeyBinding_Copy.Key = hotkeyModel.Key;
					this._Control.KeyBinding_Copy.Modifiers = hotkeyModel.Modifier;
					this._Control.KeyBinding_Copy.Command = this._Control.CommandBinding_Copy.Command;
				}

				hotkeyModel = HotkeyManager.GetHotkey("SeniorImgLink_Paste");
				if (hotkeyModel != null)
				{
					this._Control.CommandBinding_Paste.Command = this.rc_PasteCommand;
					this._Control.CommandBinding_Paste.Executed += new ExecutedRoutedEventHandler(this.Cmd_Paste_Executed);
					this._Control.KeyBinding_Paste.Key = hotkeyModel.Key;
					this._Control.KeyBinding_Paste.Modifiers = hotkeyModel.Modifier;
					this._Control.KeyBinding_Paste.Command = this._Control.CommandBinding_Paste.Command;
				}

				hotkeyModel = HotkeyManager.GetHotkey("SeniorImgLink_Cut");
				if (hotkeyModel != null)
				{
					this._Control.CommandBinding_Cut.Command = this.rc_CutCommand;
					this._Control.CommandBinding_Cut.Executed += new ExecutedRoutedEventHandler(this.Cmd_Cut_Executed);
					this._Control.KeyBinding_Cut.Key = hotkeyModel.Key;
					this._Control.KeyBinding_Cut.Modifiers = hotkeyModel.Modifier;
					this._Control.KeyBinding_Cut.Command = this._Control.CommandBinding_Cut.Command;
				}

				// The panels pull the current selection, the full index and the current project
				// through these delegates instead of holding their own copies.
				this._EditHelper.GetSelectedUuid = new Func<List<long>>(this.GetSelectedUuid);
				this._ActionHelper.GetSelectedUuid = new Func<List<long>>(this.GetSelectedUuid);
				this._ActionHelper.GetAllUuid = new Func<List<long>>(this.GetAllUuid);
				this._ActionHelper.GetKey = new Func<DBKey>(this.GetProject);
			}
			catch (Exception e)
			{
				// A failure anywhere above is only logged. Any helper or timer not yet created
				// stays null, and later calls that use it raise exceptions that their own catch
				// blocks log.
				LogHelper.Log.Print.Error(e);
			}
		}



		/// <summary>
		/// 获取Grid选中项
		/// </summary>
		/// <returns>项目UUID</returns>
		private List<long> GetSelectedUuid()
		{
			// Returns the UUIDs the grid helper currently marks as selected.
			return (this._Helper.ToGetSelected());
		}

		/// <summary>
		/// 获取Grid所有Uuid
		/// </summary>
		/// <returns>Grid所有Uuid</returns>
		private List<long> GetAllUuid()
		{
			// Returns every UUID in the grid helper's current index, whether or not the row is
			// selected.
			return (this._Helper.ToGetIndexAll());
		}

		/// <summary>
		/// 获取当前项目
		/// </summary>
		/// <returns>项目</returns>
		private DBKey GetProject()
		{
			// Returns the shared DBKey instance that LoadDisplayMain updates in place. It is null
			// before the first load and after ToClearGrid.
			return (this._PrevSelectProject);
		}


		/// <summary>
		/// 表格指令复制值
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Menu_Copy_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Each menu handler forwards to a private method that also catches and logs its
				// own exceptions.
				this.Copy();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令剪切值
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Menu_Cut_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.Cut();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令删除值
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Menu_Delete_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.Delete();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令删除并重新添加
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Menu_DeleteReAdd_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.DeleteReAdd();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令粘贴值
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Menu_Paste_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.Paste();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令恢复项目
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Menu_Restore_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.Restore_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令全选
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Menu_SelectAll_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.SelectAll();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令上传
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Menu_Upload_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.SaveGrid();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令导出
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Menu_Export_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.Export_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}


		/// <summary>
		/// 搜索清空
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void FilterClear(object sender, RoutedEventArgs e)
		{
			try
			{
				this.FilterClear();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 关闭表头搜索
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				// The sender's string form is used as the header-search key to close, so the label
				// control must raise this event with a sender whose ToString gives the column's
				// search name.
				this.FilterHeaderCloseEvent(sender.ToString());
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 关闭文本搜索
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void FilterTextCloseEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				this.FilterTextCloseEvent();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 关闭模板搜索
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				this.FilterTemplateCloseEvent();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// Excel列编辑
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void FilterHeader_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// This handler sees every ToggleButton Checked event in the grid. Only the header
				// filter button named "FilterButtonSearch" is acted on.
				ToggleButton ExcelFilter = e.OriginalSource as ToggleButton;//表头过滤按钮
				if (ExcelFilter != null
					&& ExcelFilter.Name == "FilterButtonSearch")
				{
					// The filter button keeps its column header in Tag. Without that header, or
					// without a column on it, no popup is shown.
					DataGridColumnHeader header = ExcelFilter.Tag as DataGridColumnHeader;
					if (header == null)
					{
						return;
					}
					DataGridColumn column = header.Column;
					if (column == null)
					{
						return;
					}
					string sortPath = column.SortMemberPath.ToLower();
					string ColumnHeader = column.Header.ToString();

					ConcurrentDictionary<string, MHeaderSearch> headerSearch = new ConcurrentDictionary<string, MHeaderSearch>();

					// With four or more header searches already stored for this data type, only a
					// tip popup is shown and no new filter can be added. The dictionary created
					// above is replaced by TryGetValue's out value.
					if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorImgLink, out headerSearch) == true
						&& headerSearch != null
						&& headerSearch.Count >= 4)
					{
						//如果过滤器已经到达上限，则客户端提示
						_CommPopupFilter.Popup(string.Empty, ColumnHeader, ExcelFilter, FilterEnum.TipFilter, 2, false);
						return;
					}

					//设置过滤确认回调
					this._CommPopupFilter.Sure_Delegate = this.MyFilterClick;
					// Columns are chosen by their displayed header text, so a column whose header
					// is renamed, for example through HeaderColumnConfigClick, falls into the
					// default branch and shows no popup.
					switch (ColumnHeader)
					{
						case "操作状态":
							// Enum filters list fixed choices from an item source. The popup
							// object is shared, so a source set here stays on it for later columns
							// that do not set their own.
							_CommPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLink.OnlineStatus), ColumnHeader, ExcelFilter, FilterEnum.EnumFilter, 2, false);
							break;
						case "审核状态":
							_CommPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLink.Pause), ColumnHeader, ExcelFilter, FilterEnum.EnumFilter, 2, false);
							break;
						case "链接标题":
							// Text filters supply the list of comparison signs that the user can
							// choose.
							this._CommPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLink.Title), ColumnHeader, ExcelFilter, FilterEnum.TextFilter, 2, false);
							break;
						case "URL链接":
							this._CommPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLink.Link), ColumnHeader, ExcelFilter, FilterEnum.TextFilter, 2, false);
							break;
						case "创建时间":
							// Several columns pass the same "EditStateFilter" name, so in
							// MyFilterClick they end up with the same search name and
							// header-search key.
							_CommPopupFilter.Popup("EditStateFilter", ColumnHeader, ExcelFilter, FilterEnum.DateFilter, 2, false);
							break;
						case "均价":
							_CommPopupFilter.Popup("EditStateFilter", ColumnHeader, ExcelFilter, FilterEnum.DigitFilter, 2, false);
							break;
						case "点击":
							// Click, impression, CTR and CPC are report columns, so MyFilterClick
							// stores their conditions with an empty table name.
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLinkRpt.Click), ColumnHeader, ExcelFilter, FilterEnum.DigitFilter, 0, false);
							break;
						case "展现":
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLinkRpt.Impression), ColumnHeader, ExcelFilter, FilterEnum.DigitFilter, 0, false);
							break;
						case "点击率":
							_CommPopupFilter.Popup("Ctr", ColumnHeader, ExcelFilter, FilterEnum.DigitFilter, 0, false);
							break;
						case "CPC":
							_CommPopupFilter.Popup("Cpc", ColumnHeader, ExcelFilter, FilterEnum.DigitFilter, 0, false);
							break;
						case "备注":
							this._CommPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
							_CommPopupFilter.Popup("EditStateFilter", ColumnHeader, ExcelFilter, FilterEnum.TextFilter, 2, false);
							break;
						case "测试链接":
							this._CommPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
							_CommPopupFilter.Popup("EditStateFilter", ColumnHeader, ExcelFilter, FilterEnum.TextFilter, 2, false);
							break;
						case "活动标题":
							this._CommPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLink.SubpathText1), ColumnHeader, ExcelFilter, FilterEnum.TextFilter, 2, false);
							break;
						case "头条标题":
							this._CommPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLink.SubpathText2), ColumnHeader, ExcelFilter, FilterEnum.TextFilter, 2, false);
							break;
						case "活动链接":
							this._CommPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLink.SubpathUrl1), ColumnHeader, ExcelFilter, FilterEnum.TextFilter, 2, false);
							break;
						case "头条链接":
							this._CommPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLink.SubpathUrl2), ColumnHeader, ExcelFilter, FilterEnum.TextFilter, 2, false);
							break;
						case "素材名称":
							this._CommPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
							_CommPopupFilter.Popup("EditStateFilter", ColumnHeader, ExcelFilter, FilterEnum.TextFilter, 2, false);
							break;
						case "ALT":
							this._CommPopupFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
							_CommPopupFilter.Popup("EditStateFilter", ColumnHeader, ExcelFilter, FilterEnum.TextFilter, 2, false);
							break;
						case "Tag":
							this._CommPopupFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
							// The Tag column filters the local status. Its last argument is true,
							// unlike every other column.
							_CommPopupFilter.Popup(nameof(JW_SeniorImgLink.LocalStatus), ColumnHeader, ExcelFilter, FilterEnum.EditStateFilter, 0, true);
							break;
						default:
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
		/// Header全选
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
		{
			try
			{
				// Checking the header box selects every indexed row. Checks made by
				// DataGridSelectAllChange are ignored through `_CancelCheck`.
				this.CheckedAll();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// Header取消全选
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
		{
			try
			{
				// Unchecking the header box clears the selection, unless the change came from
				// DataGridSelectAllChange.
				this.CheckedNone();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 响应是否刷新
		/// </summary>
		private bool IsNeedReload
		{
			get => this._NeedReload;
			set => this._NeedReload = value;
        }


		/// <summary>
		/// 设置更新要求
		/// </summary>
		public void SetNeedReload()
		{
			try
			{
				// LoadDisplayMain reads this flag and clears it, so the next display rebuilds the
				// row index even when the project, filters and sort are unchanged.
				this.IsNeedReload = true;
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 清空链接
		/// </summary>
		public void ToClearDisplayCenter()
		{
			try
			{
				if (this._Control != null)
				{
					// Queues a task with no project. Tasks are handled by LoadDisplayMain on the
					// timer's schedule, not during this call.
					LIFOTaskState taskState = new LIFOTaskState(null);
					this._TaskTimer.AddTask(taskState);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 显示当前选中草稿详细数据
		/// </summary>
		/// <param name="akey">项目</param>
		public void ToDisplayCenter(DBKey akey)
		{
			try
			{
				if (this._Control != null)
				{
					// A null key queues the same empty task as ToClearDisplayCenter.
					if (akey == null)
					{
						LIFOTaskState taskState = new LIFOTaskState(null);
						this._TaskTimer.AddTask(taskState);
					}
					else
					{
						LIFOTaskState taskState = new LIFOTaskState(akey);
						this._TaskTimer.AddTask(taskState);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 清空
		/// </summary>
		public void ToClearCenter()
		{
			try
			{
				// Clears at once instead of going through the task queue.
				this.ToClearGrid();
				// Blocks the calling thread, polling every 10 ms, until the helper reports that
				// binding is complete. There is no timeout.
				while (this._Helper.BindingComplate != true)
				{
					Thread.Sleep(10);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 清空表格
		/// </summary>
		private void ToClearGrid()
		{
			try
			{
				// The same lock guards the updates to `_PrevSelectProject` in LoadDisplayMain.
				lock (this)
				{
					this._PrevSelectProject = null;
				}
				// Setting the flag forces the next display to rebuild the index, even when the
				// same project is shown again.
				this.IsNeedReload = true;
				this._Helper.ToBindingDataClear();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 执行展示
		/// </summary>
		/// <param name="state">任务状态</param>
		private void LoadDisplayMain(LIFOTaskState state)
		{
			try
			{
				if (state != null
					&& state.TaskParam != null)
				{
					//如果任务已经放弃则不响应
					if (state.TaskCancel == true)
					{
						return;
					}

					// The task parameter is expected to be an object array whose first element is
					// the requested DBKey.
					DBKey aKey = ((object[])state.TaskParam)[0] as DBKey;//传入的值
					// Each check below runs only while no change has been found yet. The
					// remembered report filter, sort and filters are still overwritten every time,
					// so the next run always compares against this run.
					bool isChanged = false;//判断更改的变量

					//如果更新界面
					if (this.IsNeedReload == true)
					{
						this.IsNeedReload = false;//要更新数据
						isChanged = true;
					}

					//跳转项目
					if (isChanged != true
						&& DataGridCompare.CompareDBKey(aKey, this._PrevSelectProject) != true)//判断传进的值和表格项目是否不一样
					{
						isChanged = true;
					}

					//刷新项目
					lock (this)
					{
						if (this._PrevSelectProject == null)
						{
							this._PrevSelectProject = new DBKey();
						}
						if (aKey != null)
						{
							this._PrevSelectProject.DBType = aKey.GetDBType();
							this._PrevSelectProject.Key = aKey.Key;
						}
					}

					//判断报表过滤
					if (isChanged != true
						&& DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter) != true)
					{
						isChanged = true;
					}

					mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
					mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
					mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

					//判断排序
					if (isChanged != true
						&& DataGridCompare.CompareSqlSort(this._GridSorts, this._DataGridSorts) != true)
					{
						isChanged = true;
					}
					// From here `_GridSorts` holds the same list instance as `_DataGridSorts`.
					this._GridSorts = this._DataGridSorts;

					// The current header, text and template conditions are read fresh from
					// FilterManager on every run.
					List<SqlWhere> wheres = FilterManager.GetFilterSql(EDataType.SeniorImgLink);
					//判断过滤器
					if (isChanged != true
						&& DataGridCompare.CompareSqlWhere(this._GridWheres, wheres) != true)
					{
						isChanged = true;
					}

					this._GridWheres = wheres;

					//如果有变化则重新加载索引
					if (isChanged == true)
					{
						this._Helper.ToLoadBindingDataIndex(this._PrevSelectProject, this._GridWheres, this._GridSorts);
					}
					else
					{
						this._Helper.ToBindingDataUpdate(this._PrevSelectProject);
					}

					//刷新编辑区信息
					this._EditHelper.ToLoadData(this._PrevSelectProject);
				}
				else
				{
					//如果任务已经放弃则不响应
					if (state.TaskCancel == true)
					{
						return;
					}

					// For a task that carries no parameter and is not cancelled, the grid is
					// cleared.
					this.ToClearGrid();
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}


		/// <summary>
		/// 刷新展示项目下链接
		/// </summary>
		/// <param name="aKey">项目</param>
		/// <param name="aAddDatas">新增项目</param>
		/// <param name="aDeleteUuids">删除项目</param>
		public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
		{
			// Hands incremental row changes to the grid helper without going through the task
			// queue or the change checks.
			this._Helper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
		}


		/// <summary>
		/// 显示报告列
		/// </summary>
		/// <param name="aShow">是否显示报表</param>
		public void ShowReportColumn(bool aShow)
		{
			try
			{
				// Runs on the control's dispatcher. Each column's Visibility is assigned only when
				// it differs from the target value.
				InvokeHelper.InvokeOnCheck(this._Control, () =>
				{
					Visibility visibility = Visibility.Collapsed;
					if (aShow == true)
					{
						visibility = Visibility.Visible;
					}
					else
					{
						visibility = Visibility.Collapsed;
						// Hiding the report columns also removes sorts and header filters on them,
						// so the grid is not left sorted or filtered by columns it no longer
						// shows.
						this.ClearReportSortAndHeader();
					}

					if (this._Control.RCost.Visibility != visibility)
					{
						this._Control.RCost.Visibility = visibility;
					}

					if (this._Control.RClick.Visibility != visibility)
					{
						this._Control.RClick.Visibility = visibility;
					}

					if (this._Control.RImpression.Visibility != visibility)
					{
						this._Control.RImpression.Visibility = visibility;
					}

					if (this._Control.RCtr.Visibility != visibility)
					{
						this._Control.RCtr.Visibility = visibility;
					}

					if (this._Control.RCpc.Visibility != visibility)
					{
						this._Control.RCpc.Visibility = visibility;
					}
				}, DispatcherPriority.Normal);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 清空报告列排序
		/// </summary>
		public void ClearReportSortAndHeader()
		{
			try
			{
				if (this._GridSorts != null)
				{
					// Drops every sort whose column is a report column, whether or not the report
					// columns are currently visible.
					this._GridSorts.RemoveAll((s => DataGridConfig.SeniorImgLink.ReportColumns.Contains(s.ColumnName)));
				}

				// Example: a sort on only the Click column leaves an empty list, so the default
				// sort is restored. `_DataGridSorts` is reset only when it is also null or empty.
				if (this._GridSorts == null || this._GridSorts.Count == 0)
				{
					this._GridSorts = DataGridConfig.SeniorImgLink.DefaultSort;
					if (this._DataGridSorts == null || this._DataGridSorts.Count == 0) this._DataGridSorts = this._GridSorts;
				}

				// Closes any header search stored for a report column. No redisplay is queued
				// here, so the change takes effect on the next LoadDisplayMain run.
				if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorImgLink) == true
					&& FilterManager.MainFilter.HeaderSearch[EDataType.SeniorImgLink] != null)
				{
					foreach (string column in DataGridConfig.SeniorImgLink.ReportColumns)
					{
						if (FilterManager.MainFilter.HeaderSearch[EDataType.SeniorImgLink].ContainsKey(column) == true)
						{
							FilterManager.CloseHeaderSearch(EDataType.SeniorImgLink, column);
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}


		/// <summary>
		/// 表格指令随机应用时间
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Cmd_ApplyRandomTime_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				// This command calls view_DeleteReAdd_Click, the same action panel method as the
				// Delete-and-re-add menu item.
				this._ActionHelper.view_DeleteReAdd_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令复制
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Cmd_Copy_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				this._ActionHelper.view_Copy_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令剪切
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Cmd_Cut_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				this._ActionHelper.view_Cut_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令删除
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Cmd_Delete_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				this._ActionHelper.view_Delete_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令粘贴
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Cmd_Paste_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				this._ActionHelper.view_Paste_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令恢复
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Cmd_Restore_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				this._ActionHelper.Restore();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令全选
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void Cmd_SelectAll_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				// The select-all shortcut goes through the same path as checking the header box,
				// including the `_CancelCheck` guard.
				this.CheckedAll();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}




		/// <summary>
		/// 改变全选状态
		/// </summary>
		/// <param name="value">全选值</param>
		private void DataGridSelectAllChange(bool? value)
		{
			// Does nothing when there is no control to update.
			if (this._Control != null)
			{
				// `_CancelCheck` is raised around the assignment so the Checked and Unchecked
				// handlers return early, instead of selecting or clearing rows again. A null value
				// shows the box as indeterminate.
				InvokeHelper.Invoke(this._Control, () =>
				{
					this._CancelCheck = true;
					this._Control.SelectAllCheck.IsChecked = value;
					this._CancelCheck = false;
				}, DispatcherPriority.Normal);
			}
		}

		/// <summary>
		/// 全选
		/// </summary>
		private void CheckedAll()
		{
			try
			{
				if (this._CancelCheck == true)
				{
					return;
				}
				// Binding state is read before the selection changes. When binding was still
				// running, the index may be incomplete, so the header box is set to indeterminate
				// rather than checked.
				bool isWrited = this._Helper.BindingComplate;
				this._Helper.ToClearSelect();

				// Every UUID in the current index is selected, including rows not yet loaded into
				// view. An empty or null index leaves nothing selected.
				List<long> uuids = this._Helper.ToGetIndexAll();
				if (uuids != null
					&& uuids.Count > 0)
				{
					foreach (long uuid in uuids)
					{
						this._Helper.ToSetSelect(uuid);
					}
				}

				this._Helper.ToBindingDataUpdate(this._PrevSelectProject);
				this._EditHelper.ToLoadData(this._PrevSelectProject);

				if (isWrited == true)
				{
					this.DataGridSelectAllChange(true);
				}
				else
				{
					this.DataGridSelectAllChange(null);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 取消全选
		/// </summary>
		private void CheckedNone()
		{
			try
			{
				if (this._CancelCheck == true)
				{
					return;
				}
				// Only acts when at least one row is selected, so unchecking with no selection
				// does not refresh the grid or the edit panel.
				int n = this._Helper.ToGetSelectCount();

				if (n != 0)
				{
					this._Helper.ToClearSelect();
					this._Helper.ToBindingDataUpdate(this._PrevSelectProject);
					this._EditHelper.ToLoadData(this._PrevSelectProject);
					this.DataGridSelectAllChange(false);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}



		/// <summary>
		/// 清空搜索
		/// </summary>
		private void FilterClear()
		{
			// Each filter-close path changes FilterManager first, then asks MainManager for a
			// redisplay. The grid reloads when LoadDisplayMain sees that the conditions differ.
			FilterManager.CloseAll(EDataType.SeniorImgLink);//关闭全部的搜索控件
			MainManager.ToDisplayCenter(this._PrevSelectProject);
		}

		/// <summary>
		/// 关闭Filter
		/// </summary>
		/// <param name="searchFilter">搜索条件</param>
		private void FilterHeaderCloseEvent(string searchFilter)
		{
			FilterManager.CloseHeaderSearch(EDataType.SeniorImgLink, searchFilter);
			MainManager.ToDisplayCenter(this._PrevSelectProject);
		}

		/// <summary>
		/// 关闭Text搜索
		/// </summary>
		private void FilterTextCloseEvent()
		{
			FilterManager.CloseTextSearch(EDataType.SeniorImgLink);
			MainManager.ToDisplayCenter(this._PrevSelectProject);
		}

		/// <summary>
		/// 关闭Template搜索
		/// </summary>
		private void FilterTemplateCloseEvent()
		{
			FilterManager.CloseTemplateSearch(EDataType.SeniorImgLink);
			MainManager.ToDisplayCenter(this._PrevSelectProject);
		}

		/// <summary>
		/// 设置表头搜索
		/// </summary>
		/// <param name="filter">搜索域</param>
		/// <param name="sign">检索方式</param>
		/// <param name="values">检索值</param>
		/// <param name="aValueType">检索值类型</param>
		/// <param name="header">列标题</param>
		private void MyFilterClick(string filter, FilterSign sign, List<FilterItem> values, FilterEnum aValueType, string header)
		{
			//搜索控件的值改为，公共控件下拉菜单
			List<CommonControlItem> commItems = HeaderSearchFilterConvert.HeaderItemToControlItem(values);
			ESqlSearchSign aSignType = HeaderSearchFilterConvert.HeaderSignToSearchSign(sign);

			MHeaderSearchItem headerSearchItem = new MHeaderSearchItem();
			// Union and report columns get an empty table name. Other fields are qualified with
			// the link table, the same rule DataGridSortBindingDataIndex uses for sorts.
			if (DataGridConfig.SeniorImgLink.UnionColumns.Contains(filter) == true || DataGridConfig.SeniorImgLink.ReportColumns.Contains(filter))
			{
				headerSearchItem.TableName = "";
			}
			else
			{
				headerSearchItem.TableName = JW_SeniorImgLink.TableName;
			}

			headerSearchItem.SearchName = filter;
			headerSearchItem.SearchType = EDataType.SeniorImgLink;
			headerSearchItem.SearchSign = aSignType;

			headerSearchItem.ValueList = new List<object>();
			headerSearchItem.TextList = new List<string>();
			// Items with a null Value are skipped, and text is added only for kept items, so
			// ValueList and TextList stay the same length.
			foreach (CommonControlItem item in commItems)
			{
				if (item != null
					&& item.Value != null)
				{
					headerSearchItem.ValueList.Add(item.Value);
					headerSearchItem.TextList.Add(item.Text.ToString());
				}
			}

			string textValue = string.Empty;
			switch (aSignType)
			{
				case ESqlSearchSign.IsNull:
					// The IsNull and IsNotNull labels are produced only when at least one value
					// was kept. The value text is passed to Format but not used in the label.
					if (headerSearchItem.ValueList.Count >= 1)
					{
						textValue = string.Format("{0}:为空", header, headerSearchItem.TextList[0]);
					}
					break;
				case ESqlSearchSign.IsNotNull:
					if (headerSearchItem.ValueList.Count >= 1)
					{
						textValue = string.Format("{0}:不为空", header, headerSearchItem.TextList[0]);
					}
					break;
				case ESqlSearchSign.Between:
					// A Between label needs at least two values. With fewer, the label stays
					// empty.
					if (headerSearchItem.ValueList.Count > 1)
					{
						textValue = string.Format("{0}:在{1}和{2}之间", header, headerSearchItem.TextList[0], headerSearchItem.TextList[1]);
					}
					break;
				default:
					if (headerSearchItem.ValueList.Count > 0)
					{
						// Example: header "链接标题", two values "a" and "b" give a label of the
						// header, a colon, the sign's attached text followed by 于, then the quoted
						// "a、b". With no values the label stays empty.
						string textContain = string.Join("、", headerSearchItem.TextList.ToArray());
						textValue = string.Format("{0}:{1}于\"{2}\"", header, aSignType.GetAttachBinderData(), textContain);
					}
					break;
			}
			MHeaderSearch searcyBox = new MHeaderSearch();
			searcyBox = new MHeaderSearch();
			searcyBox.Name = textValue;
			searcyBox.SearchItems = new List<MHeaderSearchItem>() { headerSearchItem };
			// The filter name is both the search box Uuid and the key passed to SetHeaderSearch.
			searcyBox.Uuid = filter;
			FilterManager.SetHeaderSearch(EDataType.SeniorImgLink, searcyBox, filter, textValue);
			MainManager.ToDisplayCenter(this._PrevSelectProject);
		}

		/// <summary>
		/// 文本搜索
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">事件</param>
		private void TextBox_Search_Search(object sender, RoutedEventArgs e)
		{
			try
			{
				// Exact matching follows the search box's IsExact flag.
				bool isExact = false;//是否精确搜索
				if (this._Control.TextBox_Search.IsExact == true)
				{
					isExact = true;
				}
				else
				{
					isExact = false;
				}
				//判断文本框
				List<string> lines = this._Control.TextBox_Search.GetLines();
				// Any non-empty set of lines replaces the text search. An empty box closes it.
				if (lines != null && lines.Count > 0)//有搜索内容则设置文本搜索
				{
					FilterManager.SetTextSearch(EDataType.SeniorImgLink, lines, isExact);
				}
				else
				{
					FilterManager.CloseTextSearch(EDataType.SeniorImgLink);
				}
				DBKey project = this.GetProject();//获取项目
				// A redisplay is requested only when a project is already remembered. Otherwise
				// the changed text search waits for the next display.
				if (project != null)
				{
					MainManager.ToDisplayCenter(project);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}







		/// <summary>
		/// 清理表格修改值
		/// </summary>
		private void DataGridClearMateInfo()
		{
			try
			{
				// Resets the edit panel, shows zero selected of zero, and unchecks the header box
				// without triggering the select-all handlers.
				this._EditHelper.ToLoadData(null);
				this._ActionHelper.SetSelectRecordCount(0, 0);
				this.DataGridSelectAllChange(false);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// Grid拷贝Item值
		/// </summary>
		/// <param name="clone">克隆</param>
		/// <param name="origin">原本</param>
		private void DataGridCopyItem(Object clone, Object origin)
		{
			try
			{
				// Both objects must be MSeniorImgLink. Anything else leaves a null here, and the
				// resulting exception is only logged.
				MSeniorImgLink tempClone = clone as MSeniorImgLink;
				MSeniorImgLink tempOrigin = origin as MSeniorImgLink;
				tempClone.Copy(tempOrigin);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 双击修改项目
		/// </summary>
		/// <param name="obj">表格数据</param>
		private void DataGridDoubleClick(object obj)
		{
			try
			{
				MSeniorImgLink tempOrigin = obj as MSeniorImgLink;
				if (tempOrigin != null)
				{
					// The row's GroupUUID is sent to MainManager to select the matching tree item.
					// The row is not opened here.
					MainManager.ToSelectTreeItem(((JW_SeniorImgLink)tempOrigin).GroupUUID);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 查找数据
		/// </summary>
		private void DataGridEditorLoad()
		{
			this.PopulateData();
		}

		/// <summary>
		/// 获取表格数据
		/// </summary>
		/// <param name="aKey">项目ID</param>
		/// <param name="aUUIDs">链接UUID</param>
		/// <param name="aColumns">Sql字段</param>
		/// <returns>结果</returns>
		private List<object> DataGridLoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] aColumns)
		{
			// Rows are loaded with the static report filter last recorded by LoadDisplayMain, so
			// report values follow the date range of the last display run.
			return (BSeniorImgLink.GridLoadData(aKey, aUUIDs, mRecordReportFilter, aColumns));
		}

		/// <summary>
		/// 修改选中项目
		/// </summary>
		/// <param name="y">当前选中值</param>
		/// <param name="z">全部值</param>
		private void DataGridSelectCountChanged(int y, int z)
		{
			try
			{
				// Example: 0 of 10 selected unchecks the header box, 10 of 10 checks it, and 3 of
				// 10 makes it indeterminate. An empty index (z = 0) always unchecks it.
				this._ActionHelper.SetSelectRecordCount(y, z);
				if (z == 0
					|| y == 0)
				{
					this.DataGridSelectAllChange(false);
				}
				else if (y == z)
				{
					DataGridSelectAllChange(true);
				}
				else
				{

					this.DataGridSelectAllChange(null);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格查询索引
		/// </summary>
		/// <param name="aKey">项目</param>
		/// <param name="aWheres">过滤</param>
		/// <param name="aSorts">排序</param>
		/// <param name="aColumn">查询列</param>
		/// <returns>查询语句</returns>
		private DbCommand DataGridSelectIndexCommand(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn aColumn)
		{
			// Like the row load, the index query uses the static report filter recorded by the
			// last LoadDisplayMain run.
			return (BSeniorImgLink.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, aColumn));
		}

		/// <summary>
		/// Grid绑定SetSelectValue值
		/// </summary>
		/// <param name="ao">结果</param>
		/// <param name="value">值</param>
		private void DataGridSetSelectValue(object ao, bool value)
		{
			try
			{
				(ao as MSeniorImgLink).ProSelected = value;
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// Grid列排序
		/// </summary>
		/// <param name="x">列</param>
		/// <param name="sortDirection">排序类型</param>
		private void DataGridSortBindingDataIndex(string x, ListSortDirection? sortDirection)
		{
			try
			{
				// A missing column name or a cleared sort direction returns the grid to the
				// default sort.
				if (String.IsNullOrEmpty(x) || sortDirection.HasValue == false)//如果排序的值为空
				{
					this._DataGridSorts = DataGridConfig.SeniorImgLink.DefaultSort;//排序是默认的
				}
				else//如果排序的值不为空
				{
					this._DataGridSorts = new List<SqlSort>();//创建新的排序
					ESqlOrder selectimg = ESqlOrder.Asc;
					switch (sortDirection)
					{
						case ListSortDirection.Ascending:
							selectimg = ESqlOrder.Asc;
							break;
						case ListSortDirection.Descending:
							selectimg = ESqlOrder.Desc;
							break;
						default:
							selectimg = ESqlOrder.Asc;
							break;
					}
					// Sorting by CreateTime adds Status as a second key in the same direction.
					// Example: CreateTime descending gives CreateTime Desc, then Status Desc.
					if (x == "CreateTime")
					{
						SqlSort asc1 = new SqlSort();
						asc1.ColumnName = "CreateTime";
						asc1.Order = selectimg;//将排序方向传入ESqlOrder.Asc/ESqlOrder.Desc
						asc1.TableName = JW_SeniorImgLink.TableName;
						this._DataGridSorts.Add(asc1);
						SqlSort asc2 = new SqlSort();
						asc2.ColumnName = "Status";
						asc2.Order = selectimg;
						asc2.TableName = JW_SeniorImgLink.TableName;
						this._DataGridSorts.Add(asc2);
					}
					else
					{
						SqlSort asc = new SqlSort();
						asc.ColumnName = x;
						asc.Order = selectimg;
						// Union and report columns are sorted without a table name. Other columns
						// are qualified with the link table.
						if (DataGridConfig.SeniorImgLink.UnionColumns.Contains(x) == true || DataGridConfig.SeniorImgLink.ReportColumns.Contains(x))
						{
							asc.TableName = "";
						}
						else
						{
							asc.TableName = JW_SeniorImgLink.TableName;
						}
						this._DataGridSorts.Add(asc);//将新的项目添加到表格排序
					}
				}

				// Only `_DataGridSorts` changes here. LoadDisplayMain compares it with
				// `_GridSorts` on the queued run and rebuilds the index when they differ.
				this.ToDisplayCenter(this._PrevSelectProject);//刷新显示
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格选中后刷新链接数据
		/// </summary>
		private void DataGridUpdateEditData()
		{
			try
			{
				// The edit panel is cleared only when nothing is selected. A non-empty selection
				// leaves it unchanged.
				if (this._Helper.ToGetSelectCount() == 0)
				{
					this._EditHelper.ToLoadData(null);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 修改数量统计
		/// </summary>
		private void DataGridUpdateRecordCount()
		{
			try
			{
				// Shows the selected count against the size of the whole index, not just the rows
				// in view.
				this._ActionHelper.SetSelectRecordCount(this._Helper.ToGetSelectCount(), this._Helper.ToGetIndexCount());
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 更新表格相关数据
		/// </summary>
		private void PopulateData()
		{
			try
			{
				// Reloads the edit panel for the remembered project when the grid helper asks for
				// editor data.
				this._EditHelper.ToLoadData(this._PrevSelectProject);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令复制值
		/// </summary>
		private void Copy()
		{
			try
			{
				this._ActionHelper.view_Copy_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令剪切值
		/// </summary>
		private void Cut()
		{
			try
			{
				this._ActionHelper.view_Cut_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令粘贴值
		/// </summary>
		private void Paste()
		{
			try
			{
				this._ActionHelper.view_Paste_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令删除值
		/// </summary>
		private void Delete()
		{
			try
			{
				this._ActionHelper.view_Delete_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令删除并重新添加
		/// </summary>
		private void DeleteReAdd()
		{
			try
			{
				this._ActionHelper.view_DeleteReAdd_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令恢复项目
		/// </summary>
		private void Restore_Click()
		{
			try
			{
				this._ActionHelper.Restore();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令全选
		/// </summary>
		private void SelectAll()
		{
			try
			{
				this.CheckedAll();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令上传
		/// </summary>
		private void SaveGrid()
		{
			try
			{
				// The upload menu item forwards to the action panel's view_Upload_Click.
				this._ActionHelper.view_Upload_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 表格指令导出
		/// </summary>
		internal void Export_Click()
		{
			try
			{
				// Internal so code elsewhere in the assembly can start an export through the
				// action panel.
				this._ActionHelper.view_Export_Click();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 修改列表头
		/// </summary>
		/// <param name="sender">指令发送者</param>
		/// <param name="e">消息体</param>
		private void HeaderColumnConfigClick(object sender, RoutedEventArgs e)
		{
			try
			{
				int i = 0;
				List<ColumnItem> indexColumns = new List<ColumnItem>();
				foreach (DataGridColumn column in this._Control.CenterSeniorImgLinkGrid.Columns)
				{
					i++;
					// Only columns with a non-empty string header are offered. Template or
					// checkbox columns with other header types are left out.
					if (column.Header.GetType() == typeof(string))
					{
						string header = column.Header.ToString().Trim();
						if (String.IsNullOrEmpty(header) == false)
						{
							// CanEdit comes from the ExColumn attached property, and Index holds
							// the column's current display position.
							ColumnItem ide = new ColumnItem()
							{
								IsShow = column.Visibility == Visibility.Visible ? true : false,
								CanEdit = ExColumn.GetVisible(column),
								ColumnName = column.SortMemberPath,
								DisplayName = header,
								ColumnWidth = column.ActualWidth,
								Column = column,
								Index = column.DisplayIndex
							};

							indexColumns.Add(ide);
						}
					}
				}

				// Columns are listed in on-screen order. Only those with CanEdit set reach the
				// dialog.
				List<ColumnItem> columnSortlist = indexColumns.OrderBy(c => c.Index).ToList();
				ObservableCollection<ColumnItem> list = new ObservableCollection<ColumnItem>();

				foreach (ColumnItem column in columnSortlist)
				{
					if (column.CanEdit)
					{
						list.Add(column);
					}
				}

				SystemColumnOption SystemColumnWindow = new SystemColumnOption(ref list);
				SystemColumnWindow.Owner = System.Windows.Application.Current.MainWindow;
				SystemColumnWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				bool? result = SystemColumnWindow.ShowDialog();
				// Changes are applied only when the dialog returns true.
				if (result.Value)
				{
					//修改表格项目配置
					foreach (ColumnItem column in list)
					{
						column.Column.Visibility = column.IsShow ? Visibility.Visible : Visibility.Collapsed;
						// Each edited column is placed at its dialog Index plus 2, so a column at
						// Index 0 gets DisplayIndex 2.
						column.Column.DisplayIndex = column.Index + 2;
						column.Column.Width = new DataGridLength(column.ColumnWidth);
						// Renaming a header here changes the text that FilterHeader_Click switches
						// on, so a renamed column no longer opens its filter popup.
						column.Column.Header = column.DisplayName;
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error("PlatformDataGridHelper.ViewLayoutLoaded", ex);
			}
		}
	}
}

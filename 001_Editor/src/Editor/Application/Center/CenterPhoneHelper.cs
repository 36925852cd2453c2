/*
 * Runs the phone-record grid on a CenterPhone control. It connects the grid's DataGridHelper
 * callbacks, the context menu, hotkeys, header filter popups and the search box, and sends user
 * actions to PhoneActionHelper and PhoneEditHelper. Display requests are posted as tasks to a
 * LIFOTaskTimer. Its callback, RefreshDisplayCenter, compares the requested key, report filter,
 * sort and filter clauses with the values it used last time. It then either rebuilds the grid
 * index or only refreshes the bound rows. Filter and sort changes store their new state and then
 * request a redisplay with the current key, which _nowKey holds under lock(this).
 */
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
using Editor.Application.AppSystem;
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

namespace Editor.Application.Center
{
	public class CenterPhoneHelper
	{
		/// <summary>
		/// Drives the grid, its scrollbar and busy sign; Init supplies all of its data, selection
		/// and count callbacks from this class.
		/// </summary>
		private DataGridHelper CenterHelper;

		private PhoneActionHelper ActionHelper;

		private PhoneEditHelper EditHelper;

		private CenterPhone ThisControl;

		/// <summary>
		/// One popup is reused for every column header filter; its Sure_Delegate is assigned before
		/// each editor popup, but not before the tip popup.
		/// </summary>
		private PopupFilter popupFilter = new PopupFilter();

		/// <summary>
		/// Sort requested from the grid header; RefreshDisplayCenter copies this reference into
		/// _lastSorts and compares the two to detect a sort change.
		/// </summary>
		private List<SqlSort> _sorts = DataGridConfig.Phone.DefaultSort;

		/// <summary>
		/// Key of the data currently shown; null after a clear. It is written under lock(this) and
		/// handed to the edit and action helpers through ToGetKey.
		/// </summary>
		private DBKey _nowKey;

		/// <summary>
		/// Snapshot of FilterManager.ReportFilter taken at the last keyed refresh; the index and
		/// load callbacks pass it to BPhone. Being static, it is shared by every instance of this
		/// class.
		/// </summary>
		public static GridReportFilter mRecordReportFilter = new GridReportFilter();

		/// <summary>
		/// Sort used for the last index load, compared against _sorts on each refresh.
		/// </summary>
		private List<SqlSort> _lastSorts = DataGridConfig.Phone.DefaultSort;

		/// <summary>
		/// Filter clauses used for the last index load, compared against the fresh FilterManager
		/// clauses on each refresh.
		/// </summary>
		private List<SqlWhere> _lastWheres = new List<SqlWhere>();

		/// <summary>
		/// When true, the next keyed refresh rebuilds the grid index even if nothing else changed;
		/// RefreshDisplayCenter clears it once used.
		/// </summary>
		private bool _needReload;

		private LIFOTaskTimer mLIFOTaskTimer;

		/// <summary>
		/// These command objects are attached to the control's command bindings only when a
		/// matching hotkey is configured.
		/// </summary>
		private RoutedCommand _RoutedCommand_Add = new RoutedCommand();

		private RoutedCommand _RoutedCommand_Copy = new RoutedCommand();

		private RoutedCommand _RoutedCommand_Cut = new RoutedCommand();

		private RoutedCommand _RoutedCommand_Delete = new RoutedCommand();

		private RoutedCommand _RoutedCommand_Paste = new RoutedCommand();

		private RoutedCommand _RoutedCommand_Restore = new RoutedCommand();

		private RoutedCommand _RoutedCommand_SelectAll = new RoutedCommand();

		/// <summary>
		/// True while code itself sets SelectAllCheck.IsChecked, so the Checked/Unchecked handlers
		/// this raises return at once instead of changing the selection again.
		/// </summary>
		private bool _busySelectAll;

		public CenterPhoneHelper(CenterPhone aControl)
		{
			ThisControl = aControl;
			Init();
		}

		/// <summary>
		/// Everything is wired here once, from the constructor. The task timer and helpers are
		/// created first because later steps use them. An exception is logged and leaves the rest
		/// of the wiring undone.
		/// </summary>
		private void Init()
		{
			try
			{
				// The first four columns are frozen, and the loop caps each frozen column at 600
				// pixels of width.
				ThisControl.CenterPhoneGrid.FrozenColumnCount = 4;
				for (int i = 0; i < ThisControl.CenterPhoneGrid.FrozenColumnCount; i++)
				{
					ThisControl.CenterPhoneGrid.Columns[i].MaxWidth = 600.0;
				}
				mLIFOTaskTimer = new LIFOTaskTimer(RefreshDisplayCenter);
				ActionHelper = new PhoneActionHelper(ThisControl.ActionPanel_Phone);
				EditHelper = new PhoneEditHelper(ThisControl.Edit_Phone);
				// Every grid callback, the default sorts and the column lists are assigned before
				// InitControl runs.
				CenterHelper = new DataGridHelper(ThisControl, ThisControl.CenterPhoneGrid, ThisControl.MyScrollBar, ThisControl.BusySign);
				ThisControl.SelectAllCheck.Checked += SelectAllCheck_Checked;
				ThisControl.SelectAllCheck.Unchecked += SelectAllCheck_UnChecked;
				CenterHelper.GridCopyItem = CenterGrid_CopyItem;
				CenterHelper.GridDoubleClick = CenterGrid_DoubleClick;
				CenterHelper.GridEditorLoad = EditPanel_Load;
				CenterHelper.GridLoadData = CenterGrid_LoadData;
				CenterHelper.GridSelectCountChanged = CenterGrid_SelectCountChanged;
				CenterHelper.GridSelectIndexCommand = CenterGrid_IndexCommand;
				CenterHelper.GridSetSelectValue = CenterGrid_SetSelectValue;
				CenterHelper.GridSortBindingDataIndex = CenterGrid_SortBindingDataIndex;
				CenterHelper.GridUpdateEditData = ActionPanel_UpdateEditData;
				CenterHelper.GridUpdateRecordCount = CenterGrid_UpdateRecordCount;
				CenterHelper.GridClearMateInfo = ClearDisplayMateInfo;
				CenterHelper.DefaultSorts = _lastSorts;
				CenterHelper.ShowColumns = DataGridConfig.Phone.GridShowColumns.ToArray();
				CenterHelper.IndexColumn = DataGridConfig.Phone.IndexColumn;
				CenterHelper.InitControl();
				ThisControl.Filter_LabelControl.FilterClearEvent += HeaderFilter_FilterClearEvent;
				ThisControl.Filter_LabelControl.FilterHeaderCloseEvent += HeaderFilter_FilterHeaderCloseEvent;
				ThisControl.Filter_LabelControl.FilterTextCloseEvent += HeaderFilter_FilterTextCloseEvent;
				ThisControl.Filter_LabelControl.FilterTemplateCloseEvent += HeaderFilter_FilterTemplateCloseEvent;
				// Listens for any ToggleButton checked inside the grid; DataGrid_SortMenuClick
				// then keeps only the header menu button by its name.
				ThisControl.CenterPhoneGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(DataGrid_SortMenuClick));
				ThisControl.TextBox_Search.Search += TextBox_Search_Search;
				ThisControl.Menu_Copy.Click += CenterMenu_Copy_Click;
				ThisControl.Menu_Cut.Click += CenterMenu_Cut_Click;
				ThisControl.Menu_Paste.Click += CenterMenu_Paste_Click;
				ThisControl.Menu_Delete.Click += CenterMenu_Del_Click;
				ThisControl.Menu_DeleteReAdd.Click += CenterMenu_DelReAdd_Click;
				ThisControl.Menu_Restore.Click += CenterMenu_Restore_Click;
				ThisControl.Menu_Upload.Click += CenterMenu_Upload_Click;
				ThisControl.Menu_SelectAll.Click += CenterMenu_SelectAll_Click;
				ThisControl.h_Column_Config.Click += ColumnConfig_OnClick;
				// Each hotkey is looked up by name. When it is missing, its command, handler and
				// gesture stay unset and the action is reachable only through its menu item. Add
				// has no menu item here, so it works only through its hotkey.
				HotkeyModel hotkey = null;
				hotkey = HotkeyManager.GetHotkey("Phone_SelectAll");
				if (hotkey != null)
				{
					ThisControl._RoutedCommand_SelectAll.Command = _RoutedCommand_SelectAll;
					ThisControl._RoutedCommand_SelectAll.Executed += CenterMenu_SelectAll_Click;
					ThisControl.HotKeyGesture_SelectAll.Key = hotkey.Key;
					ThisControl.HotKeyGesture_SelectAll.Modifiers = hotkey.Modifier;
					ThisControl.HotKeyGesture_SelectAll.Command = ThisControl._RoutedCommand_SelectAll.Command;
				}
				hotkey = HotkeyManager.GetHotkey("Phone_Add");
				if (hotkey != null)
				{
					ThisControl._RoutedCommand_Add.Command = _RoutedCommand_Add;
					ThisControl._RoutedCommand_Add.Executed += CenterMenu_Add_Click;
					ThisControl.HotKeyGesture_Add.Key = hotkey.Key;
					ThisControl.HotKeyGesture_Add.Modifiers = hotkey.Modifier;
					ThisControl.HotKeyGesture_Add.Command = ThisControl._RoutedCommand_Add.Command;
				}
				hotkey = HotkeyManager.GetHotkey("Phone_Delete");
				if (hotkey != null)
				{
					ThisControl._RoutedCommand_Delete.Command = _RoutedCommand_Delete;
					ThisControl._RoutedCommand_Delete.Executed += CenterMenu_Del_Click;
					ThisControl.HotKeyGesture_Delete.Key = hotkey.Key;
					ThisControl.HotKeyGesture_Delete.Modifiers = hotkey.Modifier;
					ThisControl.HotKeyGesture_Delete.Command = ThisControl._RoutedCommand_Delete.Command;
				}
				hotkey = HotkeyManager.GetHotkey("Phone_Restore");
				if (hotkey != null)
				{
					ThisControl._RoutedCommand_Restore.Command = _RoutedCommand_Restore;
					ThisControl._RoutedCommand_Restore.Executed += CenterMenu_Restore_Click;
					ThisControl.HotKeyGesture_Restore.Key = hotkey.Key;
					ThisControl.HotKeyGesture_Restore.Modifiers = hotkey.Modifier;
					ThisControl.HotKeyGesture_Restore.Command = ThisControl._RoutedCommand_Restore.Command;
				}
				hotkey = HotkeyManager.GetHotkey("Phone_Copy");
				if (hotkey != null)
				{
					ThisControl._RoutedCommand_Copy.Command = _RoutedCommand_Copy;
					ThisControl._RoutedCommand_Copy.Executed += CenterMenu_Copy_Click;
					ThisControl.HotKeyGesture_Copy.Key = hotkey.Key;
					ThisControl.HotKeyGesture_Copy.Modifiers = hotkey.Modifier;
					ThisControl.HotKeyGesture_Copy.Command = ThisControl._RoutedCommand_Copy.Command;
				}
				hotkey = HotkeyManager.GetHotkey("Phone_Paste");
				if (hotkey != null)
				{
					ThisControl._RoutedCommand_Paste.Command = _RoutedCommand_Paste;
					ThisControl._RoutedCommand_Paste.Executed += CenterMenu_Paste_Click;
					ThisControl.HotKeyGesture_Paste.Key = hotkey.Key;
					ThisControl.HotKeyGesture_Paste.Modifiers = hotkey.Modifier;
					ThisControl.HotKeyGesture_Paste.Command = ThisControl._RoutedCommand_Paste.Command;
				}
				hotkey = HotkeyManager.GetHotkey("Phone_Cut");
				if (hotkey != null)
				{
					ThisControl._RoutedCommand_Cut.Command = _RoutedCommand_Cut;
					ThisControl._RoutedCommand_Cut.Executed += CenterMenu_Cut_Click;
					ThisControl.HotKeyGesture_Cut.Key = hotkey.Key;
					ThisControl.HotKeyGesture_Cut.Modifiers = hotkey.Modifier;
					ThisControl.HotKeyGesture_Cut.Command = ThisControl._RoutedCommand_Cut.Command;
				}
				// The helpers read the current selection, the full index and the key through these
				// delegates whenever they need them.
				EditHelper.GetSelectedUuid = ToGetSelectUUID;
				ActionHelper.GetSelectedUuid = ToGetSelectUUID;
				ActionHelper.GetAllUuid = ToGetIndexUUIDAll;
				ActionHelper.GetKey = ToGetKey;
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private List<long> ToGetSelectUUID()
		{
			return CenterHelper.ToGetSelected();
		}

		private List<long> ToGetIndexUUIDAll()
		{
			return CenterHelper.ToGetIndexAll();
		}

		/// <summary>
		/// Returns _nowKey without taking the lock that guards its writes.
		/// </summary>
		private DBKey ToGetKey()
		{
			return _nowKey;
		}

		/// <summary>
		/// Menu click handlers call the parameterless CenterMenu_* methods, which forward to
		/// ActionHelper; both layers catch and log exceptions.
		/// </summary>
		private void CenterMenu_Copy_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CenterMenu_Copy();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Cut_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CenterMenu_Cut();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Del_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CenterMenu_Del();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_DelReAdd_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CenterMenu_DelReAdd();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Paste_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CenterMenu_Paste();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Restore_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CenterMenu_Restore();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_SelectAll_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CenterMenu_SelectAll();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Upload_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CenterMenu_Upload();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void HeaderFilter_FilterClearEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				FilterClear();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// The sender's string form is used as the header text that identifies which header filter
		/// to close.
		/// </summary>
		private void HeaderFilter_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				FilterHeaderClose(sender.ToString());
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void HeaderFilter_FilterTextCloseEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				FilterTextClose();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void HeaderFilter_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
		{
			try
			{
				FilterSelectTemplateClose();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Opens the header filter popup for a column when its header menu toggle is checked. Any
		/// other toggle, or a header with no column, is ignored.
		/// </summary>
		private void DataGrid_SortMenuClick(object sender, RoutedEventArgs e)
		{
			try
			{
				ToggleButton toggleButton = e.OriginalSource as ToggleButton;
				if (toggleButton != null && toggleButton.Name == "MenuItem_SortMenuClick")
				{
					DataGridColumnHeader column_Header_Tag = toggleButton.Tag as DataGridColumnHeader;
					if (column_Header_Tag == null)
					{
						return;
					}
					DataGridColumn column = column_Header_Tag.Column;
					if (column == null)
					{
						return;
					}
					string SortMemberPath = column.SortMemberPath.ToLower();
					string @header = column.Header.ToString();
					ConcurrentDictionary<string, MHeaderSearch> concurrentDictionary = new ConcurrentDictionary<string, MHeaderSearch>();
					// Once four or more Phone header filters exist, only a tip popup is shown, so
					// no fifth header filter can be added from here.
					if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.Phone, out concurrentDictionary) && concurrentDictionary != null && concurrentDictionary.Count >= 4)
					{
						popupFilter.Popup("", @header, toggleButton, FilterEnum.TipFilter, 2, false);
						return;
					}
					popupFilter.Sure_Delegate = PopupFilter_Sure_Delegate;
					// The header text picks the filter kind and the tag that
					// PopupFilter_Sure_Delegate later stores as the search column. Some headers
					// pass an empty tag, and headers not listed open no popup.
					switch (@header)
					{
					case "创编状态":
						popupFilter.FilterItemSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TemplateOnlineStatus);
						popupFilter.Popup(nameof(JW_Phone.OnlineStatus), @header, toggleButton, FilterEnum.EnumFilter, 2, false);
						break;
					case "开关状态":
						popupFilter.FilterItemSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.PauseSource);
						popupFilter.Popup(nameof(JW_Phone.Pause), @header, toggleButton, FilterEnum.EnumFilter, 2, false);
						break;
					case "关键词":
						popupFilter.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
						popupFilter.Popup("", @header, toggleButton, FilterEnum.TextFilter, 2, false);
						break;
					case "标题":
						popupFilter.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
						popupFilter.Popup("", @header, toggleButton, FilterEnum.TextFilter, 2, false);
						break;
					case "更新时间":
						popupFilter.Popup(nameof(JW_Phone.LastUpdateTime), @header, toggleButton, FilterEnum.DateFilter, 2, false);
						break;
					case "出价":
						popupFilter.Popup("", @header, toggleButton, FilterEnum.DigitFilter, 2, false);
						break;
					case "消费":
						popupFilter.Popup(nameof(JW_PhoneRpt.Cost), @header, toggleButton, FilterEnum.DigitFilter, 0, false);
						break;
					case "点击":
						popupFilter.Popup(nameof(JW_PhoneRpt.Click), @header, toggleButton, FilterEnum.DigitFilter, 0, false);
						break;
					case "曝光":
						popupFilter.Popup(nameof(JW_PhoneRpt.Impression), @header, toggleButton, FilterEnum.DigitFilter, 0, false);
						break;
					case "消费计费价CPC":
						// This tag is a literal column name, not taken from a JW_Phone or
						// JW_PhoneRpt property as the other cases are.
						popupFilter.Popup("Cpc", @header, toggleButton, FilterEnum.DigitFilter, 0, false);
						break;
					case "URL":
						popupFilter.FilterSignSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.SearchSignToHeaderSign(CommonDataSource.HeaderSearchSign);
						popupFilter.Popup(nameof(JW_Phone.LinkUrl), @header, toggleButton, FilterEnum.TextFilter, 2, false);
						break;
					case "态度":
						popupFilter.FilterItemSource = Editor.Application.Center.Convert.HeaderSearchFilterConvert.ControlItemToHeaderItem(CommonDataSource.TagSource);
						popupFilter.Popup(nameof(JW_Phone.LocalStatus), @header, toggleButton, FilterEnum.EditStateFilter, 0, true);
						break;
					}
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Ticking the header checkbox by hand selects every row; ticks made by Center_SetSelectAll
		/// are ignored through _busySelectAll.
		/// </summary>
		private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
		{
			try
			{
				CenterMenu_SelectAll();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void SelectAllCheck_UnChecked(object sender, RoutedEventArgs e)
		{
			try
			{
				SelectAllCheck_UnChecked();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Makes the next keyed refresh rebuild the index, whatever the comparisons in
		/// RefreshDisplayCenter find.
		/// </summary>
		public void SetNeedReload()
		{
			try
			{
				_needReload = true;
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// A task with no parameter is read by RefreshDisplayCenter as a clear request.
		/// </summary>
		public void ToClearDisplayCenter()
		{
			try
			{
				if (ThisControl != null)
				{
					LIFOTaskState aState = new LIFOTaskState(null);
					mLIFOTaskTimer.AddTask(aState);
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// A null key queues a clear. Otherwise the key is wrapped in a one-element array, the
		/// shape RefreshDisplayCenter reads back at index 0.
		/// </summary>
		public void ToDisplayCenter(DBKey akey)
		{
			try
			{
				if (ThisControl != null)
				{
					if (akey == null)
					{
						LIFOTaskState aState = new LIFOTaskState(null);
						mLIFOTaskTimer.AddTask(aState);
					}
					else
					{
						LIFOTaskState aState2 = new LIFOTaskState(new object[1] { akey });
						mLIFOTaskTimer.AddTask(aState2);
					}
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Clears at once on the caller's thread, then polls BindingComplate every 10 ms and
		/// returns only after the grid reports binding finished.
		/// </summary>
		public void ToClearCenter()
		{
			try
			{
				CenterorSet();
				while (!CenterHelper.BindingComplate)
				{
					Thread.Sleep(10);
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Drops the current key under the lock and sets _needReload so the next keyed display
		/// rebuilds the index. It then asks the grid to clear its bound data.
		/// </summary>
		private void CenterorSet()
		{
			try
			{
				lock (this)
				{
					_nowKey = null;
				}
				_needReload = true;
				CenterHelper.ToBindingDataClear();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Timer callback that turns a queued request into a grid update. flag becomes true when
		/// anything differs from the last load: a pending reload, another key, another report
		/// filter, another sort or other where clauses. Later comparisons are skipped once flag is
		/// set, but every snapshot is still updated. Example: same key and filters but a new column
		/// sort makes CompareSqlSort fail, so the index is reloaded with the new sort. With no
		/// change at all, only the bound rows are refreshed.
		/// </summary>
		private void RefreshDisplayCenter(LIFOTaskState aState)
		{
			try
			{
				// A task without a parameter is a clear request and runs CenterorSet unless it was
				// cancelled.
				if (aState != null && (object[])aState.TaskParam != null)
				{
					if (!aState.TaskCancel)
					{
						DBKey key = ((object[])aState.TaskParam)[0] as DBKey;
						bool flag = false;
						// Reads and resets the reload request set by SetNeedReload or CenterorSet.
						if (_needReload)
						{
							_needReload = false;
							flag = true;
						}
						// The key is compared before _nowKey is overwritten below, so the
						// comparison sees the previously shown key.
						if (!flag && !DataGridCompare.CompareDBKey(key, _nowKey))
						{
							flag = true;
						}
						// _nowKey is updated in place under the lock rather than replaced by the
						// caller's object. If the parameter is not a DBKey, a new empty key is
						// kept, or the previous values if a key already existed.
						lock (this)
						{
							if (_nowKey == null)
							{
								_nowKey = new DBKey();
							}
							if (key != null)
							{
								_nowKey.DBType = key.GetDBType();
								_nowKey.Key = key.Key;
							}
						}
						if (!flag && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
						{
							flag = true;
						}
						// Copies the three report settings field by field, so the next refresh
						// compares against what this load used and the BPhone queries read the
						// same dates.
						mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
						mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
						mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
						if (!flag && !DataGridCompare.CompareSqlSort(_lastSorts, _sorts))
						{
							flag = true;
						}
						// From here on _lastSorts and _sorts refer to the same list.
						_lastSorts = _sorts;
						List<SqlWhere> filterSql = FilterManager.GetFilterSql(EDataType.Phone);
						if (!flag && !DataGridCompare.CompareSqlWhere(_lastWheres, filterSql))
						{
							flag = true;
						}
						_lastWheres = filterSql;
						if (flag)
						{
							CenterHelper.ToLoadBindingDataIndex(_nowKey, _lastWheres, _lastSorts);
						}
						else
						{
							CenterHelper.ToBindingDataUpdate(_nowKey);
						}
						// The edit panel reloads with the current key on both the reload and the
						// update path.
						EditHelper.ToLoadData(_nowKey);
					}
				}
				else
				{
					if (aState.TaskCancel)
					{
						return;
					}
					CenterorSet();
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
		{
			CenterHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
		}

		/// <summary>
		/// Runs on the control's thread via InvokeOnCheck. Hiding also removes report-column sorts
		/// and header filters, so hidden columns no longer order or filter the grid. Each
		/// visibility is set only when it differs from the target.
		/// </summary>
		public void ShowReportColumn(bool aShow)
		{
			try
			{
				InvokeHelper.InvokeOnCheck(ThisControl, delegate
				{
					Visibility visibility = Visibility.Collapsed;
					if (aShow)
					{
						visibility = Visibility.Visible;
					}
					else
					{
						visibility = Visibility.Collapsed;
						ClearReportSortAndHeader();
					}
					if (ThisControl.RCost.Visibility != visibility)
					{
						ThisControl.RCost.Visibility = visibility;
					}
					if (ThisControl.RClick.Visibility != visibility)
					{
						ThisControl.RClick.Visibility = visibility;
					}
					if (ThisControl.RImpression.Visibility != visibility)
					{
						ThisControl.RImpression.Visibility = visibility;
					}
					if (ThisControl.RCtr.Visibility != visibility)
					{
						ThisControl.RCtr.Visibility = visibility;
					}
					if (ThisControl.RCpc.Visibility != visibility)
					{
						ThisControl.RCpc.Visibility = visibility;
					}
				});
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Removes sorts on report columns and falls back to the default sort when none remain.
		/// Example: after a refresh sorted by Cost, _lastSorts and _sorts are the same list [Cost];
		/// RemoveAll empties both, so both become DefaultSort. No redisplay is queued here.
		/// </summary>
		public void ClearReportSortAndHeader()
		{
			try
			{
				if (_lastSorts != null)
				{
					_lastSorts.RemoveAll((SqlSort s) => DataGridConfig.Phone.ReportColumns.Contains(s.ColumnName));
				}
				if (_lastSorts == null || _lastSorts.Count == 0)
				{
					_lastSorts = DataGridConfig.Phone.DefaultSort;
					if (_sorts == null || _sorts.Count == 0)
					{
						_sorts = _lastSorts;
					}
				}
				// Each report column name is checked as a key in the Phone header-search map and
				// closed when present.
				if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.Phone) && FilterManager.MainFilter.HeaderSearch[EDataType.Phone] != null)
				{
					string[] reportColumns = DataGridConfig.Phone.ReportColumns;
					foreach (string text in reportColumns)
					{
						if (FilterManager.MainFilter.HeaderSearch[EDataType.Phone].ContainsKey(text))
						{
							FilterManager.CloseHeaderSearch(EDataType.Phone, text);
						}
					}
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Executed handlers for the hotkey commands call ActionHelper directly; these overloads
		/// differ from the menu handlers only by their event-args type.
		/// </summary>
		private void CenterMenu_Copy_Click(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				ActionHelper.ToClickCopy();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Paste_Click(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				ActionHelper.ToClickPaste();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Cut_Click(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				ActionHelper.ToClickCut();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Del_Click(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				ActionHelper.ToClickDelete();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Add_Click(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				ActionHelper.ToClickAdd();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Restore_Click(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				ActionHelper.Restore();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_SelectAll_Click(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				CenterMenu_SelectAll();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Sets the three-state header checkbox on the control's thread; null shows it as
		/// indeterminate. _busySelectAll brackets the change so the Checked/Unchecked handlers it
		/// raises do nothing.
		/// </summary>
		private void Center_SetSelectAll(bool? value)
		{
			if (ThisControl == null)
			{
				return;
			}
			InvokeHelper.Invoke(ThisControl, delegate
			{
				_busySelectAll = true;
				ThisControl.SelectAllCheck.IsChecked = value;
				_busySelectAll = false;
			});
		}

		/// <summary>
		/// Selects every row in the grid index, refreshes the rows and the edit panel, then sets
		/// the checkbox. BindingComplate is read before the selection. The box shows ticked if
		/// binding was complete at that moment, indeterminate otherwise.
		/// </summary>
		private void CenterMenu_SelectAll()
		{
			try
			{
				if (_busySelectAll)
				{
					return;
				}
				bool bindingComplate = CenterHelper.BindingComplate;
				CenterHelper.ToClearSelect();
				List<long> list = CenterHelper.ToGetIndexAll();
				if (list != null && list.Count > 0)
				{
					foreach (long item in list)
					{
						CenterHelper.ToSetSelect(item);
					}
				}
				CenterHelper.ToBindingDataUpdate(_nowKey);
				EditHelper.ToLoadData(_nowKey);
				if (bindingComplate)
				{
					Center_SetSelectAll(true);
				}
				else
				{
					Center_SetSelectAll(null);
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Clears the selection only when something is selected; with nothing selected, unchecking
		/// changes nothing.
		/// </summary>
		private void SelectAllCheck_UnChecked()
		{
			try
			{
				if (_busySelectAll)
				{
					return;
				}
				if (CenterHelper.ToGetSelectCount() != 0)
				{
					CenterHelper.ToClearSelect();
					CenterHelper.ToBindingDataUpdate(_nowKey);
					EditHelper.ToLoadData(_nowKey);
					Center_SetSelectAll(false);
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Each of these closes one kind of Phone filter in FilterManager and then asks MainManager
		/// to redisplay with the current key.
		/// </summary>
		private void FilterClear()
		{
			FilterManager.CloseAll(EDataType.Phone);
			MainManager.ToDisplayCenter(_nowKey);
		}

		private void FilterHeaderClose(string aHeaderText)
		{
			FilterManager.CloseHeaderSearch(EDataType.Phone, aHeaderText);
			MainManager.ToDisplayCenter(_nowKey);
		}

		private void FilterTextClose()
		{
			FilterManager.CloseTextSearch(EDataType.Phone);
			MainManager.ToDisplayCenter(_nowKey);
		}

		private void FilterSelectTemplateClose()
		{
			FilterManager.CloseTemplateSearch(EDataType.Phone);
			MainManager.ToDisplayCenter(_nowKey);
		}

		/// <summary>
		/// Turns a confirmed popup filter into a header search stored under the column tag. Union
		/// and report columns get an empty table name, as in CenterGrid_SortBindingDataIndex; other
		/// columns use the JW_Phone table. Only items with a non-null Value are kept, and ValueList
		/// and TextList stay index-aligned.
		/// </summary>
		private void PopupFilter_Sure_Delegate(string tag, FilterSign sign, List<FilterItem> values, FilterEnum filterType, string filterName)
		{
			List<CommonControlItem> values2 = Editor.Application.Center.Convert.HeaderSearchFilterConvert.HeaderItemToControlItem(values);
			ESqlSearchSign sqlSign = Editor.Application.Center.Convert.HeaderSearchFilterConvert.HeaderSignToSearchSign(sign);
			MHeaderSearchItem mHeaderSearchItem = new MHeaderSearchItem();
			if (DataGridConfig.Phone.UnionColumns.Contains(tag) || DataGridConfig.Phone.ReportColumns.Contains(tag))
			{
				mHeaderSearchItem.TableName = "";
			}
			else
			{
				mHeaderSearchItem.TableName = JW_Phone.TableName;
			}
			mHeaderSearchItem.SearchName = tag;
			mHeaderSearchItem.SearchType = EDataType.Phone;
			mHeaderSearchItem.SearchSign = sqlSign;
			mHeaderSearchItem.ValueList = new List<object>();
			mHeaderSearchItem.TextList = new List<string>();
			foreach (CommonControlItem item in values2)
			{
				if (item != null && item.Value != null)
				{
					mHeaderSearchItem.ValueList.Add(item.Value);
					mHeaderSearchItem.TextList.Add(item.Text.ToString());
				}
			}
			// Builds the label text shown for the filter. Equal and NotEqual need at least one
			// value, Between needs two and uses the first two, and other signs join all texts.
			// Example: texts A and B join to A','B, which sits inside the outer quotes as 'A','B'.
			// If too few values are kept, the label stays empty.
			string text = "";
			switch (sqlSign)
			{
			case ESqlSearchSign.Equal:
				if (mHeaderSearchItem.ValueList.Count >= 1)
				{
					text = $"【{filterName} = '{mHeaderSearchItem.TextList[0]}'】";
				}
				break;
			case ESqlSearchSign.NotEqual:
				if (mHeaderSearchItem.ValueList.Count >= 1)
				{
					text = $"【{filterName} != '{mHeaderSearchItem.TextList[0]}'】";
				}
				break;
			case ESqlSearchSign.Between:
				if (mHeaderSearchItem.ValueList.Count > 1)
				{
					text = $"【{filterName} 至 '{mHeaderSearchItem.TextList[0]}' -- '{mHeaderSearchItem.TextList[1]}'】";
				}
				break;
			default:
				if (mHeaderSearchItem.ValueList.Count > 0)
				{
					string text2 = string.Join("','", mHeaderSearchItem.TextList.ToArray());
					text = $"【{filterName} {EnumExtensions.GetAttachBinderData(sqlSign)} '{text2}'】";
				}
				break;
			}
			MHeaderSearch mHeaderSearch = new MHeaderSearch();
			mHeaderSearch.Name = text;
			mHeaderSearch.SearchItems = new List<MHeaderSearchItem>
			{
				mHeaderSearchItem
			};
			// The tag serves both as this search's Uuid and as the key passed to SetHeaderSearch.
			mHeaderSearch.Uuid = tag;
			FilterManager.SetHeaderSearch(EDataType.Phone, mHeaderSearch, tag, text);
			MainManager.ToDisplayCenter(_nowKey);
		}

		/// <summary>
		/// A non-empty set of search lines sets the Phone text search with the exact-match flag; an
		/// empty box closes it. A redisplay is requested only when a key is set.
		/// </summary>
		private void TextBox_Search_Search(object sender, RoutedEventArgs e)
		{
			try
			{
				bool isExact;
				if (ThisControl.TextBox_Search.IsExact)
				{
					isExact = true;
				}
				else
				{
					isExact = false;
				}
				List<string> lines = ThisControl.TextBox_Search.GetLines();
				if (lines != null && lines.Count > 0)
				{
					FilterManager.SetTextSearch(EDataType.Phone, lines, isExact);
				}
				else
				{
					FilterManager.CloseTextSearch(EDataType.Phone);
				}
				DBKey dBKey = ToGetKey();
				if (dBKey != null)
				{
					MainManager.ToDisplayCenter(dBKey);
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Grid callback that marks or unmarks one bound MPhone row as selected.
		/// </summary>
		private void CenterGrid_SetSelectValue(object ao, bool b)
		{
			try
			{
				(ao as MPhone).ProSelected = b;
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Double-clicking a row selects that row's group in the tree.
		/// </summary>
		private void CenterGrid_DoubleClick(object aData)
		{
			try
			{
				MPhone mPhone = aData as MPhone;
				if (mPhone != null)
				{
					MainManager.ToSelectTreeItem(mPhone.GroupUUID);
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterGrid_CopyItem(object aData, object aItem)
		{
			try
			{
				MPhone mPhone = aData as MPhone;
				mPhone.Copy(aItem as MPhone);
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Grid callback on clear: empties the edit panel, resets the action panel counts to zero
		/// and unticks the header checkbox.
		/// </summary>
		private void ClearDisplayMateInfo()
		{
			try
			{
				EditHelper.ToLoadData(null);
				ActionHelper.ChangedCount(0, 0);
				Center_SetSelectAll(false);
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Both data callbacks pass the static report snapshot, so index and row queries use the
		/// report dates captured at the last keyed refresh.
		/// </summary>
		private DbCommand CenterGrid_IndexCommand(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn aColumn)
		{
			return BPhone.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, aColumn);
		}

		private List<object> CenterGrid_LoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] aColumns)
		{
			return BPhone.GridLoadData(aKey, aUUIDs, mRecordReportFilter, aColumns);
		}

		/// <summary>
		/// Maps counts to the checkbox state. Example: 0 of 10 selected gives false, 10 of 10 gives
		/// true, 3 of 10 gives null (indeterminate); an empty index always gives false.
		/// </summary>
		private void CenterGrid_SelectCountChanged(int aSelect, int aIndex)
		{
			try
			{
				ActionHelper.ChangedCount(aSelect, aIndex);
				if (aIndex == 0 || aSelect == 0)
				{
					Center_SetSelectAll(false);
				}
				else if (aSelect == aIndex)
				{
					Center_SetSelectAll(true);
				}
				else
				{
					Center_SetSelectAll(null);
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Turns a header sort click into SQL sorts and queues a refresh, where the sort comparison
		/// forces an index reload. A missing name or direction restores the default sort, and if
		/// _nowKey is null the queued task is a clear.
		/// </summary>
		private void CenterGrid_SortBindingDataIndex(string aName, ListSortDirection? sortDirection)
		{
			try
			{
				if (string.IsNullOrEmpty(aName) || !sortDirection.HasValue)
				{
					_sorts = DataGridConfig.Phone.DefaultSort;
				}
				else
				{
					_sorts = new List<SqlSort>();
					ESqlOrder order;
					switch (sortDirection ?? ListSortDirection.Ascending)
					{
					case ListSortDirection.Ascending:
						order = ESqlOrder.Asc;
						break;
					default:
						order = ESqlOrder.Asc;
						break;
					case ListSortDirection.Descending:
						order = ESqlOrder.Desc;
						break;
					}
					// This column sorts by two stored fields, CheckingPlan then CheckingFact, both
					// in the chosen direction.
					if (aName == "ColumnQuality")
					{
						SqlSort sqlSort4 = new SqlSort();
						sqlSort4.ColumnName = "CheckingPlan";
						sqlSort4.Order = order;
						sqlSort4.TableName = JW_Phone.TableName;
						_sorts.Add(sqlSort4);
						SqlSort sqlSort5 = new SqlSort();
						sqlSort5.ColumnName = "CheckingFact";
						sqlSort5.Order = order;
						sqlSort5.TableName = JW_Phone.TableName;
						_sorts.Add(sqlSort5);
					}
					else
					{
						SqlSort sqlSort = new SqlSort();
						sqlSort.ColumnName = aName;
						sqlSort.Order = order;
						// Union and report columns get an empty table name; all other columns are
						// qualified with the JW_Phone table.
						if (DataGridConfig.Phone.UnionColumns.Contains(aName) || DataGridConfig.Phone.ReportColumns.Contains(aName))
						{
							sqlSort.TableName = "";
						}
						else
						{
							sqlSort.TableName = JW_Phone.TableName;
						}
						_sorts.Add(sqlSort);
					}
				}
				ToDisplayCenter(_nowKey);
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// After an action-panel update, the edit panel is emptied if no row remains selected.
		/// </summary>
		private void ActionPanel_UpdateEditData()
		{
			try
			{
				if (CenterHelper.ToGetSelectCount() == 0)
				{
					EditHelper.ToLoadData(null);
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Sends the current selected and total index counts to the action panel.
		/// </summary>
		private void CenterGrid_UpdateRecordCount()
		{
			try
			{
				ActionHelper.ChangedCount(CenterHelper.ToGetSelectCount(), CenterHelper.ToGetIndexCount());
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void EditPanel_Load()
		{
			try
			{
				EditHelper.ToLoadData(_nowKey);
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Parameterless actions behind the menu handlers, each forwarding to the matching
		/// ActionHelper method.
		/// </summary>
		private void CenterMenu_Copy()
		{
			try
			{
				ActionHelper.ToClickCopy();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Cut()
		{
			try
			{
				ActionHelper.ToClickCut();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Paste()
		{
			try
			{
				ActionHelper.ToClickPaste();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Del()
		{
			try
			{
				ActionHelper.ToClickDelete();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_DelReAdd()
		{
			try
			{
				ActionHelper.ToClickDeleteReAdd();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Restore()
		{
			try
			{
				ActionHelper.Restore();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		private void CenterMenu_Upload()
		{
			try
			{
				ActionHelper.ToClickUpload();
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error(exception);
			}
		}

		/// <summary>
		/// Opens the column options dialog for columns with a non-empty string header that ExColumn
		/// marks as editable, listed in display order. On OK, each edited item's visibility, width
		/// and header are written back. DisplayIndex becomes the item's Index plus 2, so Index 0
		/// becomes display position 2.
		/// </summary>
		private void ColumnConfig_OnClick(object sender, RoutedEventArgs e)
		{
			try
			{
				int num = 0;
				List<ColumnItem> list = new List<ColumnItem>();
				foreach (DataGridColumn column in ThisControl.CenterPhoneGrid.Columns)
				{
					num++;
					if (column.Header.GetType() != typeof(string))
					{
						continue;
					}
					string text = column.Header.ToString().Trim();
					if (string.IsNullOrEmpty(text))
					{
						continue;
					}
					list.Add(new ColumnItem
					{
						IsShow = (column.Visibility == Visibility.Visible),
						CanEdit = ExColumn.GetVisible(column),
						ColumnName = column.SortMemberPath,
						DisplayName = text,
						ColumnWidth = column.ActualWidth,
						Column = column,
						Index = column.DisplayIndex
					});
				}
				List<ColumnItem> list2 = list.OrderBy((ColumnItem a) => a.Index).ToList();
				ObservableCollection<ColumnItem> observableCollection = new ObservableCollection<ColumnItem>();
				foreach (ColumnItem item in list2)
				{
					if (item.CanEdit)
					{
						observableCollection.Add(item);
					}
				}
				SystemColumnOption systemColumnOption = new SystemColumnOption(ref observableCollection);
				systemColumnOption.Owner = System.Windows.Application.Current.MainWindow;
				systemColumnOption.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				if (systemColumnOption.ShowDialog().Value)
				{
					foreach (ColumnItem item2 in observableCollection)
					{
						item2.Column.Visibility = ((!item2.IsShow) ? Visibility.Collapsed : Visibility.Visible);
						item2.Column.DisplayIndex = item2.Index + 2;
						item2.Column.Width = new DataGridLength(item2.ColumnWidth);
						item2.Column.Header = item2.DisplayName;
					}
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log.Print.Error("CenterColumnConfig", exception);
			}
		}
	}
}

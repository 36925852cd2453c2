/*
 * Runs the grid page for SeniorBanner records. It ties one CenterSeniorBanner control to a
 * data-grid helper, an action-panel helper, an edit-panel helper, a popup header filter,
 * context-menu items and hotkey commands. Requests to show or clear a tree node are queued on a
 * LIFOTaskTimer and handled in DoTask. DoTask compares the node key, report filter, sort list and
 * filter SQL with the values it used last time, then either reloads the grid index or only
 * refreshes the bound rows, and always reloads the edit panel. Header filters, text search and
 * column sorting change FilterManager state or mUserSorts and then ask for a redisplay. Init must
 * run first, because it creates the helpers and the task timer that almost every other member
 * uses.
 */
using Editor.Application.AppSystem;
using Editor.Application.Center.Convert;
using Editor.Application.CustomControls.CustomDataGrid;
using Editor.Application.Manager;
using Editor.Application.Operate;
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
using Editor.Domain.SQL;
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
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Editor.Application.Center
{
	/// <summary>
	/// 二级库管理辅助类
	/// </summary>
	public class CenterSeniorBannerHelper
	{
		/// <summary>
		/// 列表管理辅助类
		/// </summary>
		private CustomControls.CustomDataGrid.DataGridHelper mGridHelper;
		/// <summary>
		/// 操作框管理辅助类
		/// </summary>
		private Operate.ActionPanel.SeniorBannerActionHelper mActionPanelHelper;
		/// <summary>
		/// 编辑框管理辅助类
		/// </summary>
		private Operate.EditPanel.SeniorBannerEditHelper mEditPanelHelper;

		/// <summary>
		/// 右侧用户组件(中部,二级库管理)
		/// </summary>
		private CenterSeniorBanner mControl;
		/// <summary>
		/// 筛选器
		/// </summary>
		private Pro.ExControls.UserControls.Filter.PopupFilter mFilter = new Pro.ExControls.UserControls.Filter.PopupFilter();

		/// <summary>
		/// 用户选择的排序
		/// </summary>
		private List<SqlSort> mUserSorts = DataGridConfig.SeniorBanner.DefaultSort;
		/// <summary>
		/// 用户选择树节点的Key
		/// </summary>
		private DBKey mUserKey = null;
		/// <summary>
		/// 报表模式筛选器
		/// </summary>
		public static GridReportFilter mRecordReportFilter = new GridReportFilter();
		/// <summary>
		/// 版本1筛选条件
		/// </summary>
		private List<SqlSort> mSorts = DataGridConfig.SeniorBanner.DefaultSort;
		/// <summary>
		/// 版本1搜索条件
		/// </summary>
		private List<SqlWhere> mWheres = null;
		/// <summary>
		/// 是否需要重新加载
		/// </summary>
		private bool mIsUpdateing = false;
		/// <summary>
		/// 后进先出任务队列
		/// </summary>
		private LIFOTaskTimer mQueueTimer = null;

		/// <summary>
		/// 上下文菜单复制命令
		/// </summary>
		private RoutedCommand cmd_Copy = new RoutedCommand();
		/// <summary>
		/// 上下文菜单剪切命令
		/// </summary>
		private RoutedCommand cmd_Cut = new RoutedCommand();
		/// <summary>
		/// 上下文菜单粘贴命令
		/// </summary>
		private RoutedCommand cmd_Paste = new RoutedCommand();
		/// <summary>
		/// 上下文菜单删除命令
		/// </summary>
		private RoutedCommand cmd_Delete = new RoutedCommand();
		/// <summary>
		/// 上下文菜单删除恢复命令
		/// </summary>
		private RoutedCommand cmd_DeleteRestore = new RoutedCommand();
		/// <summary>
		/// 上下文菜单刷新命令
		/// </summary>
		private RoutedCommand cmd_Restore = new RoutedCommand();
		/// <summary>
		/// 上下文菜单全选命令
		/// </summary>
		private RoutedCommand cmd_SelectAll = new RoutedCommand();

		/// <summary>
		/// 全选框是否脚本操作
		/// </summary>
		private bool mAllCheckByScript = false;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="aControl">右侧主界面控件</param>
		public CenterSeniorBannerHelper(CenterSeniorBanner aControl)
		{
			// The control is stored before Init runs, because Init reads every grid, menu, key
			// binding and panel element from it.
			this.mControl = aControl;

			Init();
		}

		/// <summary>
		/// 组件初始化
		/// </summary>
		private void Init()
		{
			// In union mode Init returns before anything is created, so mGridHelper, both panel
			// helpers and mQueueTimer stay null. Later calls that use them fail inside their own
			// try blocks and are only logged.
			if (WindowManager.IsUnion)
			{
				return;
			}
			// Any exception in the rest of Init is logged and swallowed. Every wiring step after
			// the failing line is then skipped, so the page can be only partly wired.
			try
			{
				// The first four columns are frozen. The loop caps each of them at 600 pixels
				// wide. This needs the grid to define at least four columns; otherwise Columns[i]
				// throws and the catch skips the rest of Init.
				this.mControl.CenterSeniorBannerGrid.FrozenColumnCount = 4;
				for (int i = 0; i < this.mControl.CenterSeniorBannerGrid.FrozenColumnCount; i++)
				{
					this.mControl.CenterSeniorBannerGrid.Columns[i].MaxWidth = 600;//最大宽度
				}

				// The timer gets DoTask as its callback, so every LIFOTaskState that
				// ToDisplayCenter or ToClearDisplayCenter adds ends up in DoTask. It has to exist
				// before those methods are called.
				this.mQueueTimer = new LIFOTaskTimer(DoTask);

				//操作框管理辅助类初始化
				this.mActionPanelHelper = new Operate.ActionPanel.SeniorBannerActionHelper(this.mControl.ActionPanel_SeniorBanner);
				//编辑框管理辅助类
				this.mEditPanelHelper = new Operate.EditPanel.SeniorBannerEditHelper(this.mControl.Edit_SeniorBanner);

				//列表管理辅助类初始化
				this.mGridHelper = new CustomControls.CustomDataGrid.DataGridHelper(this.mControl, this.mControl.CenterSeniorBannerGrid, this.mControl.MyScrollBar, this.mControl.BusySign);
				//列表全勾正控件勾选事件
				this.mControl.SelectAllCheck.Checked += new RoutedEventHandler(SelectAllCheck_Checked);
				//列表全勾反控件取消勾选事件
				this.mControl.SelectAllCheck.Unchecked += new RoutedEventHandler(SelectAllCheck_NoChecked);

				//列表复制项委托
				this.mGridHelper.GridCopyItem = new Action<object, object>(Center_GridCopyItem);
				//列表双击项委托
				this.mGridHelper.GridDoubleClick = new Action<object>(Center_GridDoubleClick);
				//编辑框加载事件委托
				this.mGridHelper.GridEditorLoad = new Action(Center_GridEditorLoad);
				//列表加载数据委托
				this.mGridHelper.GridLoadData = new Func<DBKey, List<long>, SqlColumn[], List<object>>(Center_GridLoadData);
				//列表选择行重排
				this.mGridHelper.GridSelectCountChanged = new Action<int, int>(Center_OnSelectCountChanged);
				//列表加载索引时指令
				this.mGridHelper.GridSelectIndexCommand = new Func<DBKey, List<SqlWhere>, List<SqlSort>, SqlColumn, DbCommand>(Center_GridSelectIndexCommand);
				//设置列表选择行
				this.mGridHelper.GridSetSelectValue = new Action<object, bool>(Center_SetSelectValue);
				//排序列表索引事件
				this.mGridHelper.GridSortBindingDataIndex = new Action<string, ListSortDirection?>(Center_SortBindingDataIndex);
				//更新右侧编辑界面
				this.mGridHelper.GridUpdateEditData = new Action(Center_UpdateEditData);
				//更新右侧记录数显示
				this.mGridHelper.GridUpdateRecordCount = new Action(Center_UpdateRecordCount);
				//清除当前遮罩数据
				this.mGridHelper.GridClearMateInfo = new Action(Center_GridClearMateInfo);

				//列初始排序
				this.mGridHelper.DefaultSorts = this.mSorts;
				//列表初始显示列集合
				this.mGridHelper.ShowColumns = DataGridConfig.SeniorBanner.GridShowColumns.ToArray();

				//编辑框与筛序框标识
				this.mGridHelper.IndexColumn = DataGridConfig.SeniorBanner.IndexColumn;

				//初始化列表辅助类
				this.mGridHelper.InitControl();

				//筛选框清除按钮事件
				this.mControl.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Center_SeniorBanner_FilterClear_Event);
				//筛选框关闭按钮事件
				this.mControl.Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(Center_SeniorBanner_FilterHeaderClose_Event);
				//筛选框关闭文本搜索按钮事件
				this.mControl.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Center_SeniorBanner_TextSearchClose_Event);
				//筛选框关闭模板审核按钮事件
				this.mControl.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(Center_SeniorBanner_TemplateSearchClose_Event);
				//列表点击过滤按钮事件
				this.mControl.CenterSeniorBannerGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(Center_CommomGrid_Filter));
				//文本搜索框搜索栏事件
				this.mControl.TextBox_Search.Search += new RoutedEventHandler(Center_SearchText_Event);

				//右侧复制菜单项
				this.mControl.Menu_Copy.Click += mControl_Menu_Copy;
				//右侧剪切菜单项
				this.mControl.Menu_Cut.Click += mControl_Menu_Cut;
				//右侧粘贴菜单项
				this.mControl.Menu_Paste.Click += mControl_Menu_Paste;
				//右侧删除菜单项
				this.mControl.Menu_Delete.Click += mControl_Menu_Delete;
				//右侧恢复删除菜单项
				this.mControl.Menu_DeleteReAdd.Click += mControl_Menu_DeleteReAdd;
				//右侧刷新菜单项
				this.mControl.Menu_Restore.Click += mControl_Menu_Refresh;
				//右侧上传菜单项
				this.mControl.Menu_Upload.Click += mControl_Menu_Upload;
				//右侧全选菜单项
				this.mControl.Menu_SelectAll.Click += mControl_Menu_SelectAll;
				//右侧导出菜单项
				this.mControl.Menu_Export.Click += mControl_Menu_Export;

				//菜单列设置事件
				this.mControl.h_Column_Config.Click += mControl_Column_Config;

				#region --- 事件绑定 ---
				// Each hotkey block binds a command only when HotkeyManager returns a model for
				// that name. With no model, the menu item keeps no command and the key binding
				// keeps no key, so that shortcut does nothing. The key binding reuses the menu
				// item's RoutedCommand, so the key press and the menu item run the same Executed
				// handler.
				HotkeyModel model = null;
				#region 全选操作
				model = HotkeyManager.GetHotkey("SelectAll");
				if (model != null)
				{
					// The select-all command handler calls SelectAllItems directly. The
					// context-menu item and the checkbox reach the same method through
					// Command_SelectAllFunc.
					this.mControl.Menu_Select_All.Command = cmd_SelectAll;
					this.mControl.Menu_Select_All.Executed += new ExecutedRoutedEventHandler(cmd_SelectAll_Executed);
					this.mControl.Key_Select_All.Key = model.Key;
					this.mControl.Key_Select_All.Modifiers = model.Modifier;
					this.mControl.Key_Select_All.Command = this.mControl.Menu_Select_All.Command;
				}
				#endregion
				#region 恢复删除操作
				model = HotkeyManager.GetHotkey("Re-add");
				if (model != null)
				{
					// The Executed handler for the "Re-add" hotkey calls
					// mActionPanelHelper.Restore, which is the same call the Refresh command
					// makes. The context menu's re-add item calls DeleteAndAddBanner through
					// DeleteReAdd instead.
					this.mControl.Menu_Recover_Main.Command = cmd_DeleteRestore;
					this.mControl.Menu_Recover_Main.Executed += new ExecutedRoutedEventHandler(cmd_DeleteRestore_Executed);
					this.mControl.Key_Recover_Main.Key = model.Key;
					this.mControl.Key_Recover_Main.Modifiers = model.Modifier;
					this.mControl.Key_Recover_Main.Command = this.mControl.Menu_Recover_Main.Command;
				}
				#endregion
				#region 删除操作
				model = HotkeyManager.GetHotkey("Delete");
				if (model != null)
				{
					this.mControl.Menu_Delete_Main.Command = cmd_Delete;
					this.mControl.Menu_Delete_Main.Executed += new ExecutedRoutedEventHandler(cmd_Delete_Executed);
					this.mControl.Key_Delete_Main.Key = model.Key;
					this.mControl.Key_Delete_Main.Modifiers = model.Modifier;
					this.mControl.Key_Delete_Main.Command = this.mControl.Menu_Delete_Main.Command;
				}
				#endregion
				#region 刷新操作
				model = HotkeyManager.GetHotkey("Refresh");
				if (model != null)
				{
					this.mControl.Menu_Refresh_Main.Command = cmd_Restore;
					this.mControl.Menu_Refresh_Main.Executed += new ExecutedRoutedEventHandler(cmd_Restore_Executed);
					this.mControl.Key_Refresh_Main.Key = model.Key;
					this.mControl.Key_Refresh_Main.Modifiers = model.Modifier;
					this.mControl.Key_Refresh_Main.Command = this.mControl.Menu_Refresh_Main.Command;
				}
				#endregion
				#region 复制操作
				model = HotkeyManager.GetHotkey("Copy");
				if (model != null)
				{
					this.mControl.Menu_Copy_Main.Command = cmd_Copy;
					this.mControl.Menu_Copy_Main.Executed += new ExecutedRoutedEventHandler(cmd_Copy_Executed);
					this.mControl.Key_Copy_Main.Key = model.Key;
					this.mControl.Key_Copy_Main.Modifiers = model.Modifier;
					this.mControl.Key_Copy_Main.Command = this.mControl.Menu_Copy_Main.Command;
				}
				#endregion
				#region 粘贴操作
				model = HotkeyManager.GetHotkey("Paste");
				if (model != null)
				{
					this.mControl.Menu_Paste_Main.Command = cmd_Paste;
					this.mControl.Menu_Paste_Main.Executed += new ExecutedRoutedEventHandler(cmd_Paste_Executed);
					this.mControl.Key_Paste_Main.Key = model.Key;
					this.mControl.Key_Paste_Main.Modifiers = model.Modifier;
					this.mControl.Key_Paste_Main.Command = this.mControl.Menu_Paste_Main.Command;
				}
				#endregion
				#region 剪切操作
				model = HotkeyManager.GetHotkey("Cut");
				if (model != null)
				{
					this.mControl.Menu_Cut_Main.Command = cmd_Cut;
					this.mControl.Menu_Cut_Main.Executed += new ExecutedRoutedEventHandler(cmd_Cut_Executed);
					this.mControl.Key_Cut_Main.Key = model.Key;
					this.mControl.Key_Cut_Main.Modifiers = model.Modifier;
					this.mControl.Key_Cut_Main.Command = this.mControl.Menu_Cut_Main.Command;
				}
				#endregion
				#endregion

				//组件加载操作管理辅助类获取选中UUID
				mEditPanelHelper.GetSelectedUuid = new Func<List<long>>(Center_GetSelectedUuid);
				// Both panel helpers receive this delegate. Each time they call it, it reads the
				// grid helper's selection at that moment rather than a value captured during Init.
				mActionPanelHelper.GetSelectedUuid = new Func<List<long>>(Center_GetSelectedUuid);
				//右侧操作框辅助类获取列表所有UUID索引
				mActionPanelHelper.GetAllUuid = new Func<List<long>>(Center_GetAllUuid);
				//右侧操作框辅助类获取树节点
				mActionPanelHelper.GetKey = new Func<DBKey>(Center_GetKey);
			}
			catch (Exception e)
			{
				// The error is logged with no rethrow, so the constructor still completes and the
				// caller is not told that wiring stopped partway.
				LogHelper.Log.Print.Error(e);
			}
		}

		#region 获取列表主体信息委托方法
		/// <summary>
		/// 列表获取选中UUID列表委托方法
		/// </summary>
		/// <returns>选中UUID列表</returns>
		private List<long> Center_GetSelectedUuid()
		{
			// The grid helper owns the selection; this only forwards its current selected UUID
			// list to the panel helpers.
			return this.mGridHelper.ToGetSelected();
		}
		/// <summary>
		/// 列表获取索引UUID列表委托方法
		/// </summary>
		/// <returns>索引UUID列表</returns>
		private List<long> Center_GetAllUuid()
		{
			// Returns the full UUID index the grid helper holds for the current query, not only
			// the rows currently visible.
			return this.mGridHelper.ToGetIndexAll();
		}
		/// <summary>
		/// 列表显示数据树节点
		/// </summary>
		/// <returns>唯一公共命名空间类</returns>
		private DBKey Center_GetKey()
		{
			// Returns the key that DoTask last copied in. It is null before the first display task
			// and after Center_ClearMateInfo. The action panel, text search and sorting all read
			// it from here or from mUserKey directly.
			return this.mUserKey;
		}
		#endregion

		#region 上下文菜单
		/// <summary>
		/// 上下文菜单复制按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mControl_Menu_Copy(object sender, RoutedEventArgs e)
		{
			try
			{
				// Every context-menu handler wraps a single forwarding call in its own try block,
				// so a failing action is logged and does not reach the WPF event pipeline.
				Menu_Copy_CopyFunc();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		/// <summary>
		/// 上下文菜单剪切按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mControl_Menu_Cut(object sender, RoutedEventArgs e)
		{
			try
			{
				Menu_Cut_CutFunc();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		/// <summary>
		/// 上下文菜单删除按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mControl_Menu_Delete(object sender, RoutedEventArgs e)
		{
			try
			{
				// The delete work itself lives in mActionPanelHelper.DeleteBanner; this page only
				// routes the click there.
				Delete_DeleteFunc();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		/// <summary>
		/// 上下文菜单恢复删除按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mControl_Menu_DeleteReAdd(object sender, RoutedEventArgs e)
		{
			try
			{
				// Routes to DeleteAndAddBanner, not to Restore. The hotkey-driven re-add command
				// calls Restore instead.
				DeleteReAdd();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		/// <summary>
		/// 上下文菜单粘贴按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mControl_Menu_Paste(object sender, RoutedEventArgs e)
		{
			try
			{
				Menu_Paste_PasteFunc();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		/// <summary>
		/// 上下文菜单刷新按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mControl_Menu_Refresh(object sender, RoutedEventArgs e)
		{
			try
			{
				// The context-menu refresh and the Refresh hotkey both end in
				// mActionPanelHelper.Restore.
				Restore_RenewFunc();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		/// <summary>
		/// 上下文菜单全选按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mControl_Menu_SelectAll(object sender, RoutedEventArgs e)
		{
			try
			{
				// The context-menu select-all item takes the same path as ticking the checkbox:
				// Command_SelectAllFunc, then SelectAllItems.
				Command_SelectAllFunc();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		/// <summary>
		/// 上下文菜单上传按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mControl_Menu_Upload(object sender, RoutedEventArgs e)
		{
			try
			{
				Command_UploadFunc();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		/// <summary>
		/// 上下文菜单导出按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mControl_Menu_Export(object sender, RoutedEventArgs e)
		{
			try
			{
				Command_ExportFunc();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}

		#endregion

		#region 全选逻辑
		/// <summary>
		/// 全选框勾选事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
		{
			try
			{
				// SetAllCheck sets IsChecked from code while mAllCheckByScript is true. WPF raises
				// Checked synchronously during that assignment, so this handler runs, and
				// SelectAllItems returns at its flag check instead of selecting again.
				Command_SelectAllFunc();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}

		/// <summary>
		/// 全选框取消勾选事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectAllCheck_NoChecked(object sender, RoutedEventArgs e)
		{
			try
			{
				// Only a change to false raises Unchecked. When SetAllCheck sets IsChecked to
				// null, WPF raises Indeterminate, which is not handled here, so a partial
				// selection never clears the rows through this path.
				Command_UnSelectAllFunc();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		#endregion

		#region 批量刷新筛选条件
		#region 需要重新加载判断
		/// <summary>
		/// 是否需要重新加载
		/// </summary>
		private bool NeedReload
		{
			// NeedReload only wraps mIsUpdateing. DoTask reads it and resets it to false, so one
			// SetNeedReload forces exactly one full index reload.
			get { return this.mIsUpdateing; }
			set { this.mIsUpdateing = value; }
		}
		/// <summary>
		/// 设置当前为需要重新加载状态
		/// </summary>
		public void SetNeedReload()
		{
			try
			{
				// After this, the next DoTask that carries a key reloads the grid index even if
				// the key, sorts, filters and report filter are all unchanged.
				this.NeedReload = true;
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		#endregion

		#region 依据树节点更新列表显示
		/// <summary>
		/// 清除列表显示(任务列表)
		/// </summary>
		public void ToClearDisplayCenter()
		{
			try
			{
				if (this.mControl != null)
				{
					// A task whose parameter is null sends DoTask into its clearing branch, which
					// calls Center_ClearMateInfo.
					LIFOTaskState lifoTaskState = new LIFOTaskState(null);
					this.mQueueTimer.AddTask(lifoTaskState);
				}
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 依据树节点更新列表显示(任务列表)
		/// </summary>
		/// <param name="akey">树节点</param>
		public void ToDisplayCenter(DBKey akey)
		{
			try
			{
				if (this.mControl != null)
				{
					// A null key is queued the same way as ToClearDisplayCenter. A non-null key is
					// wrapped in a one-element array, because DoTask reads TaskParam[0] as the
					// DBKey.
					if (akey == null)
					{
						LIFOTaskState lifoTaskState = new LIFOTaskState(null);
						this.mQueueTimer.AddTask(lifoTaskState);
					}
					else
					{
						LIFOTaskState lifoTaskState = new LIFOTaskState(new object[] { akey });
						this.mQueueTimer.AddTask(lifoTaskState);
					}
				}
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 清除中部显示
		/// </summary>
		public void ToClearCenter()
		{
			try
			{
				// Unlike ToClearDisplayCenter, this clears synchronously on the calling thread
				// instead of going through the task queue.
				Center_ClearMateInfo();
				// Blocks the calling thread, polling every 10 ms, until the grid helper reports
				// that binding is complete. There is no timeout, so it returns only once
				// BindingComplate becomes true.
				while (!this.mGridHelper.BindingComplate)
				{
					System.Threading.Thread.Sleep(10);
				}
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		#endregion

		#region 任务队列实现
		/// <summary>
		/// 清空当前UUID
		/// </summary>
		private void Center_ClearMateInfo()
		{
			try
			{
				// DoTask also writes mUserKey under lock(this), so the reset and the copy of a new
				// key do not interleave.
				lock (this)
				{
					this.mUserKey = null;
				}
				// Marking the page for reload makes the next display of a node rebuild the index,
				// even when that node equals the key that was just cleared.
				SetNeedReload();
				// Empties the grid's bound data. mUserKey is already null at this point, so
				// Center_GetKey returns null until a new task arrives.
				this.mGridHelper.ToBindingDataClear();
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 更新中部显示
		/// </summary>
		/// <param name="lifoTask">任务参数</param>
		private void DoTask(LIFOTaskState lifoTask)
		{
			// Tasks that arrive while the application closes are dropped without touching the
			// grid.
			if (App.IsClosing)
			{
				return;
			}
			try
			{
				//右侧列表信息加载
				if (lifoTask != null && lifoTask.TaskParam != null)
				{
					// A cancelled task is dropped before any stored state changes. Only tasks that
					// run update mUserKey, the filters and the sorts.
					if (lifoTask.TaskCancel)
					{
						return;
					}
					// TaskParam[0] is cast with as, so a value that is not a DBKey becomes null.
					// The stored key then keeps its previous fields in the lock below.
					DBKey tem = lifoTask.TaskParam[0] as DBKey;

					bool needChange = false;
					#region 依据当前状态判定是否需要数据更新
					// Each check below can only turn needChange on. Example: NeedReload is false,
					// the key is the same, but the user clicked a column header, so mUserSorts
					// holds a new list. The sort check then sets needChange and the index is
					// reloaded. A later task with nothing changed takes the update-only branch.
					if (NeedReload)
					{
						NeedReload = false;
						needChange = true;
					}
					// The new key is compared with mUserKey before the lock below overwrites it,
					// so this compares the incoming node with the one shown last time.
					if (!needChange && !DataGridCompare.CompareDBKey(tem, this.mUserKey))
					{
						needChange = true;
					}
					//可能存在地址重用问题,重新赋值
					lock (this)
					{
						// The first run creates an empty DBKey. After that, its fields are copied
						// from tem each time, and DBType is taken from tem.GetDBType().
						if (this.mUserKey == null)
						{
							this.mUserKey = new DBKey();
						}
						if (tem != null)
						{
							this.mUserKey.DBType = tem.GetDBType();
							this.mUserKey.Key = tem.Key;
						}
					}
					// This check runs only while needChange is still false. The three copies after
					// it always run, so mRecordReportFilter always ends up matching
					// FilterManager.ReportFilter.
					if (!needChange && !DataGridCompare.CompareReportFilter(mRecordReportFilter, FilterManager.ReportFilter))
					{
						needChange = true;
					}
					// mRecordReportFilter is static, so every helper instance shares it.
					// Center_GridLoadData and Center_GridSelectIndexCommand pass it to
					// BSeniorBanner, so the queries see a new report date range only after a task
					// has run here.
					mRecordReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
					mRecordReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
					mRecordReportFilter.EndDate = FilterManager.ReportFilter.EndDate;

					// The stored sort list is compared with the user's choice. After mSorts =
					// mUserSorts, both fields refer to the same list object.
					if (!needChange && !DataGridCompare.CompareSqlSort(mSorts, mUserSorts))
					{
						needChange = true;
					}
					mSorts = mUserSorts;
					// The filter SQL is rebuilt from FilterManager on every task, so header, text
					// and template filters set elsewhere take effect here.
					List<SqlWhere> wheres = FilterManager.GetFilterSql(EDataType.SeniorBanner);
					if (!needChange && !DataGridCompare.CompareSqlWhere(mWheres, wheres))
					{
						needChange = true;
					}
					mWheres = wheres;
					#endregion

					if (needChange)
					{
						// A full reload: the grid helper rebuilds its UUID index from the key, the
						// filters and the sorts, through Center_GridSelectIndexCommand.
						this.mGridHelper.ToLoadBindingDataIndex(this.mUserKey, this.mWheres, this.mSorts);
					}
					else
					{
						// Nothing that affects the index changed, so only the rows already bound
						// are refreshed for the key.
						this.mGridHelper.ToBindingDataUpdate(this.mUserKey);
					}
					// The edit panel is reloaded for the current key after either branch.
					this.mEditPanelHelper.ToLoadData(this.mUserKey);
				}
				else
				{
					//清除中部显示
					if (lifoTask.TaskCancel)
					{
						return;
					}
					// The clearing branch resets the key, marks the page for reload and empties
					// the grid.
					Center_ClearMateInfo();
				}
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		#endregion
		#endregion

		#region 准备属性绑定方法
		/// <summary>
		/// 准备属性绑定方法
		/// </summary>
		/// <param name="aAddDatas">新添加项</param>
		/// <param name="aDeleteUuids">删除项</param>
		/// <param name="aKey"></param>
		public void ToBindingDataAddDelete(DBKey aKey, List<long> aAddDatas, List<long> aDeleteUuids)
		{
			// This call has no try block, so an exception from the grid helper reaches the caller.
			this.mGridHelper.ToBindingDataAddDelete(aKey, aAddDatas, aDeleteUuids);
		}
		#endregion

		#region 报表模式
		/// <summary>
		/// 显示报表模式字段
		/// </summary>
		/// <param name="aShow">是否显示</param>
		public void ShowReportColumn(bool aShow)
		{
			try
			{
				// The visibility changes are passed as a lambda to InvokeHelper.InvokeOnCheck
				// together with mControl.
				InvokeHelper.InvokeOnCheck(mControl, () =>
				{
					Visibility visibility = Visibility.Collapsed;
					if (aShow)
					{
						visibility = Visibility.Visible;
					}
					else
					{
						visibility = Visibility.Collapsed;
						// Hiding the report columns also removes their sorts and header filters,
						// so hidden columns leave no sort or filter behind. Showing them leaves
						// the sorts and filters as they are.
						ClearReportSortAndHeader();
					}
					// Each of the five report columns gets a new Visibility only when the value
					// actually differs.
					if (mControl.RCost.Visibility != visibility)
					{
						mControl.RCost.Visibility = visibility;
					}
					if (mControl.RClick.Visibility != visibility)
					{
						mControl.RClick.Visibility = visibility;
					}
					if (mControl.RImpression.Visibility != visibility)
					{
						mControl.RImpression.Visibility = visibility;
					}
					if (mControl.RCtr.Visibility != visibility)
					{
						mControl.RCtr.Visibility = visibility;
					}
					if (mControl.RCpc.Visibility != visibility)
					{
						mControl.RCpc.Visibility = visibility;
					}
				});
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}

		/// <summary>
		/// 报表模式切换后执行该方法，复原报表模式字段绑定
		/// </summary>
		public void ClearReportSortAndHeader()
		{
			// Does nothing while the application closes.
			if (App.IsClosing)
			{
				return;
			}
			try
			{
				if (mSorts != null)
				{
					// After any DoTask, mSorts and mUserSorts point to the same list, so RemoveAll
					// removes the report-column sorts from the user's choice as well.
					mSorts.RemoveAll(s => { return DataGridConfig.SeniorBanner.ReportColumns.Contains(s.ColumnName); });
				}
				// Example: the only sort was on a report column. RemoveAll leaves the shared list
				// empty, so mSorts gets the default sort. mUserSorts is that same empty list, so
				// it is also switched to mSorts.
				if (mSorts == null || mSorts.Count == 0)
				{
					mSorts = DataGridConfig.SeniorBanner.DefaultSort;
					if (mUserSorts == null || mUserSorts.Count == 0) mUserSorts = mSorts;
				}
				// Closes any header filter on a report column for SeniorBanner. No redisplay is
				// queued here; the next display task picks up the changed filter SQL.
				if (FilterManager.MainFilter.HeaderSearch.ContainsKey(EDataType.SeniorBanner) && FilterManager.MainFilter.HeaderSearch[EDataType.SeniorBanner] != null)
				{
					foreach (string item in DataGridConfig.SeniorBanner.ReportColumns)
					{
						if (FilterManager.MainFilter.HeaderSearch[EDataType.SeniorBanner].ContainsKey(item))
						{
							FilterManager.CloseHeaderSearch(EDataType.SeniorBanner, item);
						}
					}
				}
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		#endregion

		#region 菜单命令
		/// <summary>
		/// 菜单命令复制
		/// </summary>
		/// <param name="sender">事件触发源</param>
		/// <param name="e">不需要处理的参数</param>
		private void cmd_Copy_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				// Hotkey and menu commands call the same forwarding methods as the context-menu
				// items, each inside its own try block.
				Menu_Copy_CopyFunc();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}
		/// <summary>
		/// 菜单命令剪切
		/// </summary>
		/// <param name="sender">事件触发源</param>
		/// <param name="e">不需要处理的参数</param>
		private void cmd_Cut_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				Menu_Cut_CutFunc();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}
		/// <summary>
		/// 菜单命令恢复删除
		/// </summary>
		/// <param name="sender">事件触发源</param>
		/// <param name="e">不需要处理的参数</param>
		private void cmd_DeleteRestore_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				// Both this Re-add command and the Refresh command end in
				// mActionPanelHelper.Restore.
				this.mActionPanelHelper.Restore();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}
		/// <summary>
		/// 菜单命令删除
		/// </summary>
		/// <param name="sender">事件触发源</param>
		/// <param name="e">不需要处理的参数</param>
		private void cmd_Delete_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				Delete_DeleteFunc();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}
		/// <summary>
		/// 菜单命令粘贴
		/// </summary>
		/// <param name="sender">事件触发源</param>
		/// <param name="e">不需要处理的参数</param>
		private void cmd_Paste_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				Menu_Paste_PasteFunc();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}
		/// <summary>
		/// 菜单命令刷新
		/// </summary>
		/// <param name="sender">事件触发源</param>
		/// <param name="e">不需要处理的参数</param>
		private void cmd_Restore_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				Restore_RenewFunc();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}
		/// <summary>
		/// 菜单命令全选
		/// </summary>
		/// <param name="sender">事件触发源</param>
		/// <param name="e">不需要处理的参数</param>
		private void cmd_SelectAll_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				// Unlike the context-menu path, this calls SelectAllItems directly, with no
				// Command_SelectAllFunc wrapper.
				SelectAllItems();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}
		/// <summary>
		/// 刷新全选框的选择
		/// </summary>
		/// <param name="aIsChecked">是否选择全部</param>
		private void SetAllCheck(bool? aIsChecked)
		{
			if (this.mControl != null)
			{
				// The flag is raised only around the assignment, so any Checked or Unchecked event
				// caused by this code is ignored by SelectAllItems and UnSelectAllItems. Clicks by
				// the user still act.
				InvokeHelper.Invoke(this.mControl, () =>
				{
					this.mAllCheckByScript = true;
					// true means all rows are selected, false means none, and null shows the
					// indeterminate state for a partial selection.
					this.mControl.SelectAllCheck.IsChecked = aIsChecked;
					this.mAllCheckByScript = false;
				});
			}
		}
		#endregion

		#region 数据筛选
		/// <summary>
		/// 清除所有搜索(模板审核,文本搜索,分组,高级搜索条件)
		/// </summary>
		private void FilterClear()
		{
			// Closes every SeniorBanner filter, then asks MainManager to redisplay the current
			// key, so the grid is queried again without them.
			FilterManager.CloseAll(EDataType.SeniorBanner);
			MainManager.ToDisplayCenter(this.mUserKey);
		}
		/// <summary>
		/// 当点击了表头过滤关闭按钮
		/// </summary>
		private void FilterClose(string aKey)
		{
			// aKey is the column name that MainFilter_Sure stored as the header-search key.
			FilterManager.CloseHeaderSearch(EDataType.SeniorBanner, aKey);
			MainManager.ToDisplayCenter(this.mUserKey);
		}
		/// <summary>
		/// 当点击了显示搜索内容区域关闭按钮
		/// </summary>
		private void TextSearchClose()
		{
			// Closes only the text search; header and template filters stay. The same redisplay
			// follows.
			FilterManager.CloseTextSearch(EDataType.SeniorBanner);
			MainManager.ToDisplayCenter(this.mUserKey);
		}
		/// <summary>
		/// 当点击了显示模板审核区域关闭按钮
		/// </summary>
		private void TemplateSearchClose()
		{
			// Closes only the template filter, then redisplays the current key.
			FilterManager.CloseTemplateSearch(EDataType.SeniorBanner);
			MainManager.ToDisplayCenter(this.mUserKey);
		}
		/// <summary>
		/// 筛选内容
		/// </summary>
		/// <param name="aProColumn">列名称</param>
		/// <param name="aKind">筛选方式</param>
		/// <param name="aValues">筛选内容集合</param>
		/// <param name="aEnum">弹出列类型</param>
		/// <param name="aText">列标题</param>
		private void MainFilter_Sure(string aProColumn, FilterSign aKind, List<FilterItem> aValues, FilterEnum aEnum, string aText)
		{
			// Confirmations that arrive while the application closes are ignored.
			if (App.IsClosing)
			{
				return;
			}
			// Popup items are converted to control items and the popup's filter sign is converted
			// to a SQL search sign before the search item is built.
			List<CommonControlItem> items = HeaderSearchFilterConvert.HeaderItemToControlItem(aValues);
			ESqlSearchSign signer = HeaderSearchFilterConvert.HeaderSignToSearchSign(aKind);
			MHeaderSearchItem item = new MHeaderSearchItem();
			// Union and report columns get an empty table name, and all other columns are
			// qualified with JW_SeniorBanner.TableName. Center_SortBindingDataIndex applies the
			// same rule to sorts.
			if (DataGridConfig.SeniorBanner.UnionColumns.Contains(aProColumn) || DataGridConfig.SeniorBanner.ReportColumns.Contains(aProColumn))
			{
				item.TableName = "";
			}
			else
			{
				item.TableName = JW_SeniorBanner.TableName;
			}
			item.SearchName = aProColumn;
			item.SearchType = EDataType.SeniorBanner;
			item.SearchSign = signer;
			item.ValueList = new List<object>();
			item.TextList = new List<string>();
			foreach (CommonControlItem citem in items)
			{
				// Null items and items with a null Value are skipped, and each kept item adds to
				// both lists, so ValueList and TextList stay index-aligned.
				if (citem != null && citem.Value != null)
				{
					item.ValueList.Add(citem.Value);
					item.TextList.Add(citem.Text.ToString());
				}
			}
			string headerSearchStr = "";
			switch (signer)
			{
				// SubOf and Equal show the same "包含" label with only the first value. Between needs
				// at least two values, and every other sign lists all values joined by "、". When
				// the required count is not met, the label stays empty.
				case ESqlSearchSign.SubOf:
					if (item.ValueList.Count >= 1)
					{
						headerSearchStr = string.Format("【{0}】包含--{1}", aText, item.TextList[0]);
					}
					break;
				case ESqlSearchSign.Equal:
					if (item.ValueList.Count >= 1)
					{
						headerSearchStr = string.Format("【{0}】包含--{1}", aText, item.TextList[0]);
					}
					break;
				case ESqlSearchSign.Between:
					if (item.ValueList.Count > 1)
					{
						// Example: header 预算 with texts 10 and 20 gives the label 【预算】在10和20之间. A
						// single value leaves the label empty.
						headerSearchStr = string.Format("【{0}】在{1}和{2}之间", aText, item.TextList[0], item.TextList[1]);
					}
					break;
				default:
					if (item.ValueList.Count > 0)
					{
						string valueStr = string.Join("、", item.TextList.ToArray());
						// Example: values a and b are joined as a、b, and the sign's text from
						// EnumExtensions.GetAttachBinderData goes between the header and the
						// values.
						headerSearchStr = string.Format("【{0}】{1}--{2}", aText, EnumExtensions.GetAttachBinderData(signer), valueStr);
					}
					break;
			}
			MHeaderSearch msearch = new MHeaderSearch();
			//注意下面赋值语句,只能有一个赋值语句,否则会有多线程的影响
			msearch = new MHeaderSearch();
			msearch.Name = headerSearchStr;
			msearch.SearchItems = new List<MHeaderSearchItem> { item };
			// The column name is the search Uuid and is also the key passed to SetHeaderSearch.
			// FilterClose later uses that same key to close the filter.
			msearch.Uuid = aProColumn;

			FilterManager.SetHeaderSearch(EDataType.SeniorBanner, msearch, aProColumn, headerSearchStr);
			// Setting the filter alone does not change the grid. The redisplay makes DoTask fetch
			// the new filter SQL and reload the index.
			MainManager.ToDisplayCenter(this.mUserKey);
		}
		/// <summary>
		/// 文本搜索即文本搜索框
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Center_SearchText_Event(object sender, RoutedEventArgs e)
		{
			try
			{
				bool aIsExact = false;
				// The exact-match flag is read from the search box and passed on to FilterManager.
				if (this.mControl.TextBox_Search.IsExact)
				{
					aIsExact = true;
				}
				List<string> lines = this.mControl.TextBox_Search.GetLines();
				// A null or empty line list closes the text search instead of setting an empty
				// one.
				if (lines != null && lines.Count > 0)
				{
					FilterManager.SetTextSearch(EDataType.SeniorBanner, lines, aIsExact);
				}
				else
				{
					FilterManager.CloseTextSearch(EDataType.SeniorBanner);
				}
				DBKey aKey = Center_GetKey();
				// With no node shown, the search state changes but no redisplay is queued. The
				// grid picks up the change with the next display task.
				if (aKey != null)
				{
					MainManager.ToDisplayCenter(aKey);
				}
			}
			catch (Exception el)
			{
				LogHelper.Log.Print.Error(el);
			}
		}
		/// <summary>
		/// 筛选框清除按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Center_SeniorBanner_FilterClear_Event(object sender, RoutedEventArgs e)
		{
			try
			{
				FilterClear();
			}
			catch (Exception el)
			{
				LogHelper.Log.Print.Error(el);
			}
		}
		/// <summary>
		/// 点击了表头过滤关闭按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Center_SeniorBanner_FilterHeaderClose_Event(object sender, RoutedEventArgs e)
		{
			try
			{
				// The sender's ToString result is used as the header-search key, so it has to
				// equal the column name that MainFilter_Sure stored.
				FilterClose(sender.ToString());
			}
			catch (Exception el)
			{
				LogHelper.Log.Print.Error(el);
			}
		}
		/// <summary>
		/// 点击了显示搜索内容区域关闭按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Center_SeniorBanner_TextSearchClose_Event(object sender, RoutedEventArgs e)
		{
			try
			{
				TextSearchClose();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}
		/// <summary>
		/// 点击了显示模板审核区域关闭按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Center_SeniorBanner_TemplateSearchClose_Event(object sender, RoutedEventArgs e)
		{
			try
			{
				TemplateSearchClose();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}
		#endregion

		#region 列表
		/// <summary>
		/// 查找条件对话框
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Center_CommomGrid_Filter(object sender, RoutedEventArgs e)
		{
			if (App.IsClosing)
			{
				return;
			}
			try
			{
				// The handler is added on the grid for every bubbling ToggleButton Checked event.
				// Only the button named btnFilterCommon goes on.
				ToggleButton tButton = e.OriginalSource as ToggleButton;
				if (tButton != null && tButton.Name == "btnFilterCommon")
				{
					// The filter button carries its column header in Tag. Without a header or a
					// column, nothing opens.
					DataGridColumnHeader tColumn = tButton.Tag as DataGridColumnHeader;
					if (tColumn == null)
					{
						return;
					}
					DataGridColumn lc = tColumn.Column;
					if (lc == null)
					{
						return;
					}
					// The column's header text drives the switch below, so a header must match one
					// of the case strings exactly for its filter to open.
					string aHeader = lc.Header.ToString();
					ConcurrentDictionary<string, MHeaderSearch> pairs = new ConcurrentDictionary<string, MHeaderSearch>();
					if (FilterManager.MainFilter.HeaderSearch.TryGetValue(EDataType.SeniorBanner, out pairs))
					{
						// When SeniorBanner already has four or more header filters, the popup
						// opens as a TipFilter with an empty column name, and no filter editor is
						// shown.
						if (pairs != null && pairs.Count >= 4)
						{
							this.mFilter.Popup("", aHeader, tButton, FilterEnum.TipFilter, 2);
							return;
						}
					}
					// The confirm delegate is set before each popup, so confirming any column's
					// filter runs MainFilter_Sure.
					this.mFilter.Sure_Delegate = new FilterDelegate(MainFilter_Sure);
					// Each header maps to a column name and a filter kind. Enum filters get
					// FilterItemSource and text filters get FilterSignSource. The trailing number
					// passed to Popup is 2 or 0 depending on the column and is passed through
					// unchanged.
					switch (aHeader)
					{
						case "状态":
							this.mFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(Domain.Common.CommonDataSource.TemplateOnlineStatus);
							this.mFilter.Popup(nameof(JW_SeniorBanner.OnlineStatus), aHeader, tButton, FilterEnum.EnumFilter, 2);
							break;
						case "暂停":
							this.mFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(Domain.Common.CommonDataSource.PauseSource);
							this.mFilter.Popup(nameof(JW_SeniorBanner.Pause), aHeader, tButton, FilterEnum.EnumFilter, 2);
							break;
						case "删除":
							this.mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
							this.mFilter.Popup("IsDel", aHeader, tButton, FilterEnum.TextFilter, 2);
							break;
						case "分组":
							this.mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
							this.mFilter.Popup("GroupName", aHeader, tButton, FilterEnum.TextFilter, 2);
							break;
						case "名称":
							this.mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
							this.mFilter.Popup(nameof(JW_SeniorBanner.Title), aHeader, tButton, FilterEnum.TextFilter, 2);
							break;
						case "创建时间":
							this.mFilter.Popup("CreateTime", aHeader, tButton, FilterEnum.DateFilter, 2);
							break;
						case "预算":
							this.mFilter.Popup("B_Bud", aHeader, tButton, FilterEnum.DigitFilter, 2);
							break;
						case "出价":
							this.mFilter.Popup("B_Price", aHeader, tButton, FilterEnum.DigitFilter, 0);
							break;
						case "否定词":
							this.mFilter.Popup("N_Match", aHeader, tButton, FilterEnum.DigitFilter, 0);
							break;
						case "创意数量":
							this.mFilter.Popup("N_ADCount", aHeader, tButton, FilterEnum.DigitFilter, 0);
							break;
						case "序号":
							this.mFilter.Popup("N_Order", aHeader, tButton, FilterEnum.DigitFilter, 0);
							break;
						case "来源":
							this.mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
							this.mFilter.Popup("M_GroupName", aHeader, tButton, FilterEnum.TextFilter, 2);
							break;
						case "添加自":
							this.mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
							this.mFilter.Popup("N_Source", aHeader, tButton, FilterEnum.TextFilter, 2);
							break;
						case "创意类型":
							this.mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
							this.mFilter.Popup("N_ADType", aHeader, tButton, FilterEnum.TextFilter, 2);
							break;
						case "样式":
							this.mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
							this.mFilter.Popup("N_CSSType", aHeader, tButton, FilterEnum.TextFilter, 2);
							break;
						case "标签":
							this.mFilter.FilterSignSource = HeaderSearchFilterConvert.SearchSignToHeaderSign(Domain.Common.CommonDataSource.HeaderSearchSign);
							this.mFilter.Popup(nameof(JW_SeniorBanner.Tag), aHeader, tButton, FilterEnum.TextFilter, 2);
							break;
						case "设备":
							this.mFilter.FilterItemSource = HeaderSearchFilterConvert.ControlItemToHeaderItem(Domain.Common.CommonDataSource.TagSource);
							this.mFilter.Popup(nameof(JW_SeniorBanner.LocalStatus), aHeader, tButton, FilterEnum.EditStateFilter, 0, true);
							break;
						// Headers not listed here open no popup.
						default:
							break;
					}
				}
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		/// <summary>
		/// 列表全勾实现
		/// </summary>
		private void SelectAllItems()
		{
			if (App.IsClosing)
			{
				return;
			}
			try
			{
				// A check-state change made by SetAllCheck arrives here and returns at once, so
				// code-driven updates cannot trigger another select-all.
				if (mAllCheckByScript)
				{
					return;
				}
				//获取绑定的全部内容
				bool isBinded = this.mGridHelper.BindingComplate;
				//先清空选择
				this.mGridHelper.ToClearSelect();
				//选择所有绑定项
				List<long> indexs = this.mGridHelper.ToGetIndexAll();
				// Every UUID in the index is selected one by one. With an empty index nothing is
				// selected, but the checkbox is still set to checked if binding was complete.
				if (indexs != null && indexs.Count > 0)
				{
					foreach (long curIndex in indexs)
					{
						this.mGridHelper.ToSetSelect(curIndex);
					}
				}
				// The rows and the edit panel are refreshed after the selection change so both
				// show the new selection.
				this.mGridHelper.ToBindingDataUpdate(this.mUserKey);
				this.mEditPanelHelper.ToLoadData(this.mUserKey);
				// true when binding had completed; otherwise null, shown as indeterminate.
				if (isBinded)
				{
					SetAllCheck(true);
				}
				else
				{
					SetAllCheck(null);
				}
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 全不选实现
		/// </summary>
		private void UnSelectAllItems()
		{
			try
			{
				// An Unchecked event caused by SetAllCheck returns here, so code-driven unchecking
				// never clears the selection.
				if (mAllCheckByScript)
				{
					return;
				}
				//选择所有绑定项
				if (this.mGridHelper.ToGetSelectCount() != 0)
				{
					//先清空选择
					this.mGridHelper.ToClearSelect();
					this.mGridHelper.ToBindingDataUpdate(this.mUserKey);
					this.mEditPanelHelper.ToLoadData(this.mUserKey);
					// The checkbox is set to false only after the selection is cleared and the
					// rows and edit panel are refreshed.
					SetAllCheck(false);
				}
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 列表双击事件,用于转到树节点
		/// </summary>
		/// <param name="obj"></param>
		private void Center_GridDoubleClick(object obj)
		{
			try
			{
				MSeniorBanner item = obj as MSeniorBanner;
				if (item != null)
				{
					// A double-click selects the tree node given by the row's GroupUUID. Rows that
					// are not MSeniorBanner are ignored.
					MainManager.ToSelectTreeItem(item.GroupUUID);
				}
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 列表加载界面事件,用于加载编辑界面
		/// </summary>
		private void Center_GridEditorLoad()
		{
			// The grid helper calls this when it needs the edit panel reloaded for the current
			// key.
			Center_LoadEdit();
		}

		/// <summary>
		/// 列表加载数据委托
		/// </summary>
		/// <param name="aKey">命名空间</param>
		/// <param name="aUUIDs">UUID列表</param>
		/// <param name="aColumns">查询字段列表</param>
		/// <returns>返回当前页找到的UUID列表</returns>
		private List<object> Center_GridLoadData(DBKey aKey, List<long> aUUIDs, SqlColumn[] aColumns)
		{
			// Rows for one page of UUIDs are fetched with the shared report filter, which DoTask
			// last copied from FilterManager.
			return BSeniorBanner.GridLoadData(aKey, aUUIDs, mRecordReportFilter, aColumns);
		}

		/// <summary>
		/// 选择行重排
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		private void Center_OnSelectCountChanged(int a, int b)
		{
			try
			{
				// a is the selected count and b the total index count; Center_UpdateRecordCount
				// passes them in that order. Examples: a=0 or b=0 gives false, a=10 and b=10 gives
				// true, a=3 and b=10 gives null.
				this.mActionPanelHelper.ChangeSelectCount(a, b);
				if (b == 0 || a == 0)
				{
					SetAllCheck(false);
				}
				else if (a == b)
				{
					SetAllCheck(true);
				}
				else
				{
					SetAllCheck(null);
				}
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 列表加载索引会话
		/// </summary>
		/// <param name="aKey">命名空间</param>
		/// <param name="aWheres">筛选条件</param>
		/// <param name="aSorts">排序条件</param>
		/// <param name="aColumn">查询字段列表</param>
		/// <returns>索引会话</returns>
		private DbCommand Center_GridSelectIndexCommand(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn aColumn)
		{
			// The index query also receives the shared report filter, along with the wheres and
			// sorts that DoTask passed to the grid helper.
			return BSeniorBanner.GridSelectIndexCommand(aKey, mRecordReportFilter, aWheres, aSorts, aColumn);
		}
		/// <summary>
		/// 设置行选择
		/// </summary>
		/// <param name="aObj">二级库对象</param>
		/// <param name="aIsSelect">是否选择</param>
		private void Center_SetSelectValue(object aObj, bool aIsSelect)
		{
			try
			{
				MSeniorBanner tem = aObj as MSeniorBanner;
				// Copies the grid helper's selection state onto the row object's ProSelected
				// property.
				tem.ProSelected = aIsSelect;
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 列表排序
		/// </summary>
		/// <param name="columnName">列名称</param>
		/// <param name="sortDirection">排序方式</param>
		private void Center_SortBindingDataIndex(string columnName, ListSortDirection? sortDirection)
		{
			// Sort clicks that arrive while the application closes are ignored.
			if (App.IsClosing)
			{
				return;
			}
			try
			{
				// A missing column name or a cleared sort direction restores the default sort.
				if (string.IsNullOrEmpty(columnName) || !sortDirection.HasValue)
				{
					this.mUserSorts = DataGridConfig.SeniorBanner.DefaultSort;
				}
				else
				{
					this.mUserSorts = new List<SqlSort>();
					//刷新
					ESqlOrder order = ESqlOrder.Asc;
					switch (sortDirection)
					{
						case ListSortDirection.Ascending:
							order = ESqlOrder.Asc;
							break;
						case ListSortDirection.Descending:
							order = ESqlOrder.Desc;
							break;
						default:
							order = ESqlOrder.Asc;
							break;
					}
					// The Order column sorts by two fields in the same direction. Example:
					// descending on Order gives N_Order Desc, then M_Order Desc, both on
					// JW_SeniorBanner.TableName.
					if (columnName == "Order")
					{
						SqlSort sortOrder = new SqlSort();
						sortOrder.ColumnName = "N_Order";
						sortOrder.Order = order;
						sortOrder.TableName = JW_SeniorBanner.TableName;
						this.mUserSorts.Add(sortOrder);
						SqlSort sortOrder2 = new SqlSort();
						sortOrder2.ColumnName = "M_Order";
						sortOrder2.Order = order;
						sortOrder2.TableName = JW_SeniorBanner.TableName;
						this.mUserSorts.Add(sortOrder2);
					}
					else
					{
						SqlSort sort = new SqlSort();
						sort.ColumnName = columnName;
						sort.Order = order;
						// Union and report columns sort with an empty table name, the same rule as
						// MainFilter_Sure.
						if (DataGridConfig.SeniorBanner.UnionColumns.Contains(columnName) || DataGridConfig.SeniorBanner.ReportColumns.Contains(columnName))
						{
							sort.TableName = "";
						}
						else
						{
							sort.TableName = JW_SeniorBanner.TableName;
						}
						this.mUserSorts.Add(sort);
					}
				}
				// mUserSorts now holds a new list, so DoTask sees a changed sort and reloads the
				// index. If no key is shown, mUserKey is null and a clearing task is queued
				// instead.
				ToDisplayCenter(this.mUserKey);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 更新右侧编辑界面
		/// </summary>
		private void Center_UpdateEditData()
		{
			try
			{
				// The edit panel is cleared only when no rows are selected. When some rows are
				// selected it is left as it is.
				if (this.mGridHelper.ToGetSelectCount() == 0)
				{
					this.mEditPanelHelper.ToLoadData(null);
				}
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 更新右侧记录数显示
		/// </summary>
		private void Center_UpdateRecordCount()
		{
			try
			{
				// Passes the selected count and the total index count, the same order that
				// Center_OnSelectCountChanged receives.
				this.mActionPanelHelper.ChangeSelectCount(this.mGridHelper.ToGetSelectCount(), this.mGridHelper.ToGetIndexCount());
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 清除右侧编辑界面、记录数与全选框
		/// </summary>
		private void Center_GridClearMateInfo()
		{
			try
			{
				// Resets the edit panel, the action panel's counts (0 of 0) and the select-all
				// checkbox together.
				this.mEditPanelHelper.ToLoadData(null);
				this.mActionPanelHelper.ChangeSelectCount(0, 0);
				SetAllCheck(false);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		#endregion

		#region 编辑框
		/// <summary>
		/// 编辑框内容重载
		/// </summary>
		private void Center_LoadEdit()
		{
			try
			{
				// The edit panel is loaded for mUserKey; the panel gets the selection through
				// Center_GetSelectedUuid.
				this.mEditPanelHelper.ToLoadData(this.mUserKey);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 列表复制项
		/// </summary>
		/// <param name="aTarget">被复制项</param>
		/// <param name="aSource">复制项</param>
		private void Center_GridCopyItem(object aTarget, object aSource)
		{
			try
			{
				MSeniorBanner change = aTarget as MSeniorBanner;
				MSeniorBanner sources = aSource as MSeniorBanner;
				// The target row takes its values from the source row through MSeniorBanner.Copy.
				change.Copy(sources);
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		#endregion

		#region 操作框
		/// <summary>
		/// 复制功能引导至操作类
		/// </summary>
		private void Menu_Copy_CopyFunc()
		{
			try
			{
				// The copy work lives in mActionPanelHelper.CopyBanner; this only routes the
				// command there.
				this.mActionPanelHelper.CopyBanner();
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}
		/// <summary>
		/// 剪切功能引导至操作类
		/// </summary>
		private void Menu_Cut_CutFunc()
		{
			try
			{
				// The cut work lives in mActionPanelHelper.CutBanner.
				this.mActionPanelHelper.CutBanner();
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}
		}
		/// <summary>
		/// 删除功能引导至操作类
		/// </summary>
		private void Delete_DeleteFunc()
		{
			try
			{
				this.mActionPanelHelper.DeleteBanner();
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}
		/// <summary>
		/// 删除恢复功能引导至操作类
		/// </summary>
		private void DeleteReAdd()
		{
			try
			{
				this.mActionPanelHelper.DeleteAndAddBanner();
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}
		/// <summary>
		/// 粘贴功能引导至操作类
		/// </summary>
		private void Menu_Paste_PasteFunc()
		{
			try
			{
				// The paste work lives in mActionPanelHelper.PasteBanner.
				this.mActionPanelHelper.PasteBanner();
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}
		/// <summary>
		/// 刷新功能引导至操作类
		/// </summary>
		private void Restore_RenewFunc()
		{
			try
			{
				// The shared path for refresh from the context menu and the Refresh hotkey.
				this.mActionPanelHelper.Restore();
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}
		/// <summary>
		/// 全选功能
		/// </summary>
		private void Command_SelectAllFunc()
		{
			try
			{
				SelectAllItems();
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}
		/// <summary>
		/// 全不选功能
		/// </summary>
		private void Command_UnSelectAllFunc()
		{
			try
			{
				UnSelectAllItems();
			}
			catch (Exception ee)
			{
				LogHelper.Log.Print.Error(ee);
			}
		}
		/// <summary>
		/// 操作框上传按钮事件
		/// </summary>
		private void Command_UploadFunc()
		{
			try
			{
				// The upload work lives in mActionPanelHelper.UploadBanner.
				this.mActionPanelHelper.UploadBanner();
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}
		/// <summary>
		/// 操作框导出按钮事件
		/// </summary>
		internal void Command_ExportFunc()
		{
			// Declared internal, unlike the other forwarding methods, so other code in the same
			// assembly can start an export.
			try
			{
				this.mActionPanelHelper.ExportBanner();
			}
			catch (Exception e)
			{
				LogHelper.Log.Print.Error(e);
			}

		}
		#endregion

		#region 菜单列设置
		/// <summary>
		/// 菜单列设置点击
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mControl_Column_Config(object sender, RoutedEventArgs e)
		{
			// The column dialog does not open while the application closes.
			if (App.IsClosing)
			{
				return;
			}
			try
			{
				int index = 0;
				List<ColumnItem> columns = new List<ColumnItem>();
				foreach (DataGridColumn lc in this.mControl.CenterSeniorBannerGrid.Columns)
				{
					index++;
					// Only columns whose header is a non-blank string are collected. Columns with
					// a control as their header, or with blank text, are left out of the dialog.
					if (lc.Header.GetType() == typeof(String))
					{
						string tHeader = lc.Header.ToString().Trim();
						if (!string.IsNullOrEmpty(tHeader))
						{
							columns.Add(new ColumnItem()
							{
								IsShow = lc.Visibility == Visibility.Visible ? true : false,
								CanEdit = ExColumn.GetVisible(lc),
								ColumnName = lc.SortMemberPath,
								DisplayName = tHeader,
								ColumnWidth = lc.ActualWidth,
								Column = lc,
								Index = lc.DisplayIndex,
							});
						}
					}
				}
				// Columns are ordered by their current DisplayIndex, so the dialog lists them in
				// the order the user sees.
				List<ColumnItem> sortColums = columns.OrderBy(a => a.Index).ToList();
				ObservableCollection<ColumnItem> items = new ObservableCollection<ColumnItem>();
				foreach (ColumnItem item in sortColums)
				{
					// Only columns that ExColumn.GetVisible marks as editable are passed to the
					// dialog; the rest keep their settings.
					if (item.CanEdit)
					{
						items.Add(item);
					}
				}
				// The dialog receives the collection by ref and edits the ColumnItem objects in
				// it. Each item still points to its grid column through Column.
				SystemColumnOption option = new SystemColumnOption(ref items);
				option.Owner = System.Windows.Application.Current.MainWindow;
				option.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				bool? result = option.ShowDialog();
				if (result.Value)
				{
					foreach (ColumnItem item in items)
					{
						item.Column.Visibility = item.IsShow ? Visibility.Visible : Visibility.Collapsed;
						// Example: an item the dialog left at Index 0 gets DisplayIndex 2.
						// Visibility, width and header text are copied back as the dialog left
						// them.
						item.Column.DisplayIndex = item.Index + 2;
						item.Column.Width = item.ColumnWidth;
						item.Column.Header = item.DisplayName;
					}
				}
			}
			catch (Exception ee)
			{
				// The log entry carries a fixed tag that names this helper and method.
				LogHelper.Log.Print.Error("CenterSeniorBannerHelper_mControl_Column_Config", ee);
			}
		}
		#endregion
	}
}

/*
 * Binds the buttons and search combo box of a senior-hunter action panel to handlers, and turns
 * each click into a call on a command class. The owner supplies the current database key and the
 * selected or all record ids through three delegates. Most actions take the same path: run the
 * general check, read the key, validate the selection and any permission, confirm with a dialog
 * where needed, then pass everything to a command. Exceptions are caught and logged in each
 * method, so a failing step ends the action quietly and nothing reaches the caller.
 */
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.CommEnum;
using Microsoft.Win32;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
namespace Editor.Application.Operate.ActionPanel
{
	public class SeniorHunterActionHelper
	{
		/// <summary>
		/// The panel control that owns the buttons, combo box and count display; it is set once in
		/// the constructor and used by every handler.
		/// </summary>
		private SeniorHunterAction mContainer;

		/// <summary>
		/// Passed to the advanced search window when the combo box selects advanced search; it is
		/// not assigned anywhere in this class.
		/// </summary>
		private Editor.Application.Search.TemplateSearchAdd SearchTemplateTool;

		/// <summary>
		/// Index of the last search entry that took effect; the combo box is set back to it after
		/// the advanced-search entry is picked.
		/// </summary>
		private int SelectedTemplate_Index;

		/// <summary>
		/// Supplied by the owner to return the ids currently selected in the grid; it must be
		/// assigned before any action that reads the selection runs.
		/// </summary>
		public Func<List<long>> GetSelectedUuid;

		/// <summary>
		/// Supplied by the owner to return every id in view; Upload and Export use it when nothing
		/// is selected and the user agrees.
		/// </summary>
		public Func<List<long>> GetAllUuid;

		/// <summary>
		/// Supplied by the owner to return the active database key; each action stops when it
		/// returns null.
		/// </summary>
		public Func<DBKey> GetKey;

		public SeniorHunterActionHelper(SeniorHunterAction aControl)
		{
			try
			{
				// The control is stored before EventInit runs, because EventInit subscribes to the
				// control's buttons.
				this.mContainer = aControl;
				this.EventInit();
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		private void EventInit()
		{
			try
			{
				// Each button gets one handler, so constructing a second helper on the same
				// control would run every action twice per click.
				this.mContainer.Button_Add.Click += new RoutedEventHandler(this.Button_Add_Click);
				this.mContainer.Button_Copy.Click += new RoutedEventHandler(this.Button_Copy_Click);
				this.mContainer.Button_Cut.Click += new RoutedEventHandler(this.Button_Cut_Click);
				this.mContainer.Button_Delete.Click += new RoutedEventHandler(this.Button_Delete_Click);
				this.mContainer.Button_DeleteReAdd.Click += new RoutedEventHandler(this.Button_DeleteReAdd_Click);
				this.mContainer.Button_Paste.Click += new RoutedEventHandler(this.Button_Paste_Click);
				this.mContainer.Button_BatchPaste.Click += new RoutedEventHandler(this.Button_BatchPaste_Click);
				this.mContainer.Button_Restore.Click += new RoutedEventHandler(this.Button_Restore_Click);
				this.mContainer.Button_Upload.Click += new RoutedEventHandler(this.Button_Upload_Click);
				this.mContainer.Button_URL.Click += new RoutedEventHandler(this.Button_URL_Click);
				this.mContainer.Button_WordEdit.Click += new RoutedEventHandler(this.Button_WordEdit_Click);
				this.mContainer.Button_Export.Click += new RoutedEventHandler(this.Button_Export_Click);
				// Each search item exposes Value and Text; the selection handler casts
				// SelectedItem to CommonControlItem and reads Value as an ETemplateSearch.
				this.mContainer.comboBox_Search.SelectedValuePath = "Value";
				this.mContainer.comboBox_Search.DisplayMemberPath = "Text";
				this.mContainer.comboBox_Search.ItemsSource = CommonDataSource.SeniorHunterSearchSource;
				this.mContainer.comboBox_Search.SelectedItem = 0;
				// The handler is attached last, so filling ItemsSource above does not trigger a
				// search.
				this.mContainer.comboBox_Search.SelectionChanged += new SelectionChangedEventHandler(this.comboBox_Search_SelectionChanged);
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		private void Button_Add_Click(object sender, RoutedEventArgs e)
		{
			this.Add();
		}

		private void Button_Copy_Click(object sender, RoutedEventArgs e)
		{
			this.Copy();
		}

		private void Button_Cut_Click(object sender, RoutedEventArgs e)
		{
			this.Cut();
		}

		private void Button_Delete_Click(object sender, RoutedEventArgs e)
		{
			this.Delete();
		}

		private void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e)
		{
			this.DeleteReAdd();
		}

		private void Button_Paste_Click(object sender, RoutedEventArgs e)
		{
			this.Paste();
		}

		private void Button_BatchPaste_Click(object sender, RoutedEventArgs e)
		{
			this.BatchPaste();
		}

		private void Button_Restore_Click(object sender, RoutedEventArgs e)
		{
			this.Restore();
		}

		private void Button_Upload_Click(object sender, RoutedEventArgs e)
		{
			this.Upload();
		}

		private void Button_URL_Click(object sender, RoutedEventArgs e)
		{
			this.URL();
		}

		private void Button_WordEdit_Click(object sender, RoutedEventArgs e)
		{
			this.WordEdit();
		}

		private void Button_Export_Click(object sender, RoutedEventArgs e)
		{
			this.Export();
		}

		/// <summary>
		/// Opens the add dialog for the active key and passes the groups selected in the main tree
		/// so the new entries can target them.
		/// </summary>
		internal void Add()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				DBKey current = this.GetKey();
				if (current == null)
				{
					return;
				}
				List<long> selects = MainManager.GetTreeSelectGroupIndex();
				AddCommand.ShowSeniorHunterAdd(current, selects);
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Pastes clipboard content only when it holds at least one senior-hunter item. With
		/// exactly one group selected in the tree it pastes straight into that group; otherwise the
		/// user picks a group.
		/// </summary>
		internal void Paste()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				DBKey current = this.GetKey();
				if (current == null)
				{
					return;
				}
				CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
				if (model != null)
				{
					if (model.DataType == EDataType.SeniorHunter)
					{
						if (model.Indexs.Count > 0)
						{
							List<long> list = MainManager.GetTreeSelectPlanIndex();
							List<long> treeSelectGroupIndex = MainManager.GetTreeSelectGroupIndex();
							// For example, one selected group pastes there, while zero or two
							// selected groups open the group selector.
							if (treeSelectGroupIndex != null && treeSelectGroupIndex.Count == 1)
							{
								CopyCutPasteCommand.PasteIosMultiIc(current, new List<long>
								{
									treeSelectGroupIndex[0]
								}, model);
							}
							else
							{
								Selector.GroupSelector groupSelector = null;
								// The selector is seeded with the single selected plan when there
								// is one; otherwise it gets 0L.
								if (list != null && list.Count == 1)
								{
									groupSelector = new Selector.GroupSelector(current, list[0]);
								}
								else
								{
									groupSelector = new Selector.GroupSelector(current, 0L);
								}
								groupSelector.ShowDialog();
								// Closing or cancelling the selector aborts the paste.
								if (!groupSelector.ReturnResult)
								{
									return;
								}
								long returnGroupuuid = groupSelector.ReturnGroupuuid;
								CopyCutPasteCommand.PasteIosMultiIc(current, new List<long>
								{
									returnGroupuuid
								}, model);
							}
						}
					}
				}
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Unlike Paste, it always opens a tree selector over groups and pastes the same clipboard
		/// model into every group the user ticks.
		/// </summary>
		internal void BatchPaste()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				DBKey aKey = this.GetKey();
				if (aKey == null)
				{
					return;
				}
				CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
				if (model != null)
				{
					if (model.DataType == EDataType.SeniorHunter)
					{
						if (model.Indexs.Count > 0)
						{
							Selector.TreeSelector treeSelector = new Selector.TreeSelector(aKey, EDataType.Group);
							treeSelector.ShowDialog();
							if (!treeSelector.ReturnResult)
							{
								return;
							}
							List<long> returnUuids = treeSelector.ReturnUuids;
							CopyCutPasteCommand.PasteIosMultiIc(aKey, returnUuids, model);
						}
					}
				}
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Copies the selected records after the selection check and the copy-count permission.
		/// </summary>
		internal void Copy()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				DBKey current = this.GetKey();
				if (current == null)
				{
					return;
				}
				List<long> list = this.GetSelectedUuid();
				if (!CheckManager.SelectCheck(list))
				{
					return;
				}
				// The list is passed by ref, so the permission check may replace or trim it before
				// the copy. The copy then uses whatever list comes back.
				if (!CheckManager.Permission_CopyCount(ref list, null, true))
				{
					return;
				}
				// NeedID is false here, while Export sets it to true. The report filter is a new
				// object copied from the current global filter dates and flag, so later filter
				// changes do not affect this copy.
				ExportSelectModel model = new ExportSelectModel
				{
					Key = current,
					NeedID = false,
					ReportFilter = new GridReportFilter
					{
						StartDate = FilterManager.ReportFilter.StartDate,
						EndDate = FilterManager.ReportFilter.EndDate,
						IsShowReport = FilterManager.ReportFilter.IsShowReport
					}
				};
				CopyCutPasteCommand.CopyIosMultiIc(current, list, model);
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Same flow as Copy, but hands off to the cut command, so the same permission and filter
		/// copy apply.
		/// </summary>
		internal void Cut()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				DBKey current = this.GetKey();
				if (current == null)
				{
					return;
				}
				List<long> list = this.GetSelectedUuid();
				if (!CheckManager.SelectCheck(list))
				{
					return;
				}
				if (!CheckManager.Permission_CopyCount(ref list, null, true))
				{
					return;
				}
				ExportSelectModel model = new ExportSelectModel
				{
					Key = current,
					NeedID = false,
					ReportFilter = new GridReportFilter
					{
						StartDate = FilterManager.ReportFilter.StartDate,
						EndDate = FilterManager.ReportFilter.EndDate,
						IsShowReport = FilterManager.ReportFilter.IsShowReport
					}
				};
				CopyCutPasteCommand.CutIosMultiIc(current, list, model);
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Moves the selected records to the recycle bin only after the user confirms; choosing No
		/// leaves them untouched.
		/// </summary>
		internal void Delete()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				DBKey current = this.GetKey();
				if (current == null)
				{
					return;
				}
				List<long> selectedUuid = this.GetSelectedUuid();
				if (!CheckManager.SelectCheck(selectedUuid))
				{
					return;
				}
				if (MessageDialog.Show("是否确认将选中的关键词放入回收站？", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				{
					DeleteCommand.DeleteSeniorHunter(current, selectedUuid);
				}
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// The delete-and-re-add permission is checked before the key and selection. There is no
		/// confirmation dialog, unlike Delete and Restore.
		/// </summary>
		internal void DeleteReAdd()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				if (!CheckManager.Permission_DeleteAdd(null, true))
				{
					return;
				}
				DBKey current = this.GetKey();
				if (current == null)
				{
					return;
				}
				List<long> selectedUuid = this.GetSelectedUuid();
				if (!CheckManager.SelectCheck(selectedUuid))
				{
					return;
				}
				DeleteCommand.DeleteSeniorHunterReAdd(current, selectedUuid);
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Brings the selected records back from the recycle bin after the user confirms with a
		/// Yes/No dialog.
		/// </summary>
		internal void Restore()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				DBKey current = this.GetKey();
				if (current == null)
				{
					return;
				}
				List<long> selectedUuid = this.GetSelectedUuid();
				if (!CheckManager.SelectCheck(selectedUuid))
				{
					return;
				}
				if (MessageDialog.Show("是否确定将选中的关键词从回收站恢复？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				{
					RestoreCommand.RestoreSeniorHunter(current, selectedUuid);
				}
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Upload does not call SelectCheck. An empty or null selection instead asks whether to
		/// upload everything, and a No answer ends the action.
		/// </summary>
		internal void Upload()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				DBKey current = this.GetKey();
				if (current == null)
				{
					return;
				}
				List<long> list = this.GetSelectedUuid();
				if (list == null || list.Count == 0)
				{
					if (MessageBoxResult.Yes == MessageDialog.Show("没有选择需上传数据，是否上传所有数据？", "", MessageBoxButton.YesNo))
					{
						// After a Yes answer the list becomes the owner's full id list, which is
						// passed to the upload command as returned.
						list = this.GetAllUuid();
					}
					else
					{
						return;
					}
				}
				UploadCommand.UploadUnitAccelerateStaticsCreative(current, list);
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Requires both the advanced-edit and template-batch permissions before it opens the
		/// shared URL editor dialog for senior-hunter data.
		/// </summary>
		internal void URL()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				if (!CheckManager.Permission_AdvancedEdit(null, true))
				{
					return;
				}
				if (!CheckManager.Permission_TemplateBatch(null, true))
				{
					return;
				}
				DBKey key = this.GetKey();
				if (key == null)
				{
					return;
				}
				List<long> selectedUuid = this.GetSelectedUuid();
				if (!CheckManager.SelectCheck(selectedUuid))
				{
					return;
				}
				// The editor comes from GetInstance rather than being created here. Its result is
				// read from ReturnResult and ReturnData after the dialog closes.
				Operate.Advanced.URLEdit instance = Operate.Advanced.URLEdit.GetInstance();
				instance.ToShowDialog(EDataType.SeniorHunter);
				if (!instance.ReturnResult)
				{
					return;
				}
				URLEditModel returnData = instance.ReturnData;
				URLEditCommand.BSeniorHunterURLEdit(key, selectedUuid, returnData);
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Opens the shared word editor and sends the returned edit to the command that matches its
		/// type. Like URL, it requires both permissions.
		/// </summary>
		internal void WordEdit()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				if (!CheckManager.Permission_AdvancedEdit(null, true))
				{
					return;
				}
				if (!CheckManager.Permission_TemplateBatch(null, true))
				{
					return;
				}
				DBKey key = this.GetKey();
				if (key == null)
				{
					return;
				}
				List<long> selectedUuid = this.GetSelectedUuid();
				if (!CheckManager.SelectCheck(selectedUuid))
				{
					return;
				}
				Operate.Advanced.WordEdit instance = Operate.Advanced.WordEdit.GetInstance();
				instance.ToShowDialog(EDataType.SeniorHunter);
				if (!instance.ReturnResult)
				{
					return;
				}
				WordEditModel returnData = instance.ReturnData;
				if (returnData != null)
				{
					// EditModel is cast to the concrete model for the chosen type. A mismatched
					// model throws InvalidCastException, which is caught and logged, and any other
					// edit type does nothing.
					switch (returnData.EditType)
					{
					case EWordEditType.Insert:
						WordEditCommand.WordInsertHunter(key, selectedUuid, (WordInsertEditModel)returnData.EditModel);
						break;
					case EWordEditType.Replace:
						WordEditCommand.WordReplaceHunter(key, selectedUuid, (WordReplaceEditModel)returnData.EditModel);
						break;
					case EWordEditType.Common:
						WordEditCommand.WordCommonHunter(key, selectedUuid, (WordCommonEditModel)returnData.EditModel);
						break;
					case EWordEditType.Delete:
						WordEditCommand.WordDeleteHunter(key, selectedUuid, (WordDeleteEditModel)returnData.EditModel);
						break;
					}
				}
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Writes records to a CSV file the user chooses. It needs the export permission, and an
		/// empty selection can fall back to all ids after confirmation.
		/// </summary>
		internal void Export()
		{
			try
			{
				if (!CheckManager.GeneralCheck())
				{
					return;
				}
				if (!CheckManager.Permission_Export(null, true))
				{
					return;
				}
				DBKey key = this.GetKey();
				if (key == null)
				{
					return;
				}
				List<long> list = this.GetSelectedUuid();
				if (list == null || list.Count == 0)
				{
					if (MessageBoxResult.Yes == MessageDialog.Show("没有选择需导出数据，是否导出所有数据？", "", MessageBoxButton.YesNo))
					{
						list = this.GetAllUuid();
					}
					else
					{
						return;
					}
				}
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				// The default name is the current user's account name, a fixed label, and a
				// 14-digit local timestamp, so repeated exports in different seconds get distinct
				// names.
				saveFileDialog.FileName = MainManager.CurrentUser.AccName + "sg管理工具数据" + DateTime.Now.ToString("yyyyMMddHHmmss");
				saveFileDialog.DefaultExt = ".csv";
				saveFileDialog.Filter = "CSV 逗号分隔(*.csv)|*.csv";
				saveFileDialog.RestoreDirectory = true;
				bool? flag = saveFileDialog.ShowDialog();
				// The export runs only when the dialog returns true; false or null means the user
				// cancelled.
				if (flag.GetValueOrDefault() == true && flag.HasValue)
				{
					// NeedID is true, unlike Copy and Cut. The file path and a copy of the current
					// report filter travel with the model.
					ExportSelectModel model = new ExportSelectModel
					{
						FilePath = saveFileDialog.FileName,
						Key = key,
						NeedID = true,
						ReportFilter = new GridReportFilter
						{
							StartDate = FilterManager.ReportFilter.StartDate,
							EndDate = FilterManager.ReportFilter.EndDate,
							IsShowReport = FilterManager.ReportFilter.IsShowReport
						}
					};
					ExportCommand.ExportTemplate(key, list, model, EDataType.SeniorHunter);
				}
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		/// <summary>
		/// Applies the chosen search mode for senior-hunter data, refreshes the display for the
		/// key, and records the index that took effect.
		/// </summary>
		private void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				DBKey key = this.GetKey();
				if (key == null)
				{
					return;
				}
				if (this.mContainer.comboBox_Search.SelectedItem != null)
				{
					CommonControlItem commonControlItem = this.mContainer.comboBox_Search.SelectedItem as CommonControlItem;
					ETemplateSearch summary = (ETemplateSearch)commonControlItem.Value;
					// The All entry clears any template search for this data type.
					if (summary == ETemplateSearch.All)
					{
						FilterManager.CloseTemplateSearch(EDataType.SeniorHunter);
					}
					else if (summary == ETemplateSearch.AdvancedSearch)
					{
						// The handler is detached while the index is set back, because changing
						// SelectedIndex would otherwise call this handler again. It is re-attached
						// before the result is checked.
						this.mContainer.comboBox_Search.SelectionChanged -= new SelectionChangedEventHandler(this.comboBox_Search_SelectionChanged);
						Search.AdvancedSearchTool advancedSearchTool = new Search.AdvancedSearchTool();
						bool flag = advancedSearchTool.SetNewAdvancedWindows(this.SearchTemplateTool, EDataType.SeniorHunter);
						// Setting the index back keeps the combo box on the previous real search
						// instead of the advanced-search entry.
						this.mContainer.comboBox_Search.SelectedIndex = this.SelectedTemplate_Index;
						this.mContainer.comboBox_Search.SelectionChanged += new SelectionChangedEventHandler(this.comboBox_Search_SelectionChanged);
						// If the advanced window reports no result, the method returns before the
						// refresh, and the stored index stays as it was.
						if (!flag)
						{
							return;
						}
					}
					else
					{
						string attachBinderData = summary.GetAttachBinderData();
						if (commonControlItem.AdSearch != null)
						{
							MAdSearch mAdSearch;
							// The old entry is removed first because TryAdd does nothing when the
							// key already exists. The item's saved search then becomes the one
							// stored for this data type.
							FilterManager.SelecedMadSearch.TryRemove(EDataType.SeniorHunter, out mAdSearch);
							FilterManager.SelecedMadSearch.TryAdd(EDataType.SeniorHunter, commonControlItem.AdSearch);
							// For an item with a saved search, its Name replaces the binder text
							// taken from the enum value.
							attachBinderData = commonControlItem.AdSearch.Name;
						}
						FilterManager.SetTemplateSearch(EDataType.SeniorHunter, summary, attachBinderData);
					}
					if (key != null)
					{
						MainManager.ToDisplayCenter(key);
					}
					// The advanced-search path also reaches here after a successful window. The
					// index read now is the one restored above, not the advanced-search entry.
					this.SelectedTemplate_Index = this.comboBox_Search_SelectedIndex();
				}
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}

		private int comboBox_Search_SelectedIndex()
		{
			return this.mContainer.comboBox_Search.SelectedIndex;
		}

		/// <summary>
		/// Updates the selected-count and record-count text on the panel. The update goes through
		/// InvokeHelper with a dispatcher priority instead of setting the control directly.
		/// </summary>
		internal void SetCountTextStr(int aSelectCount, int aRecordCount)
		{
			try
			{
				InvokeHelper.Invoke(this.mContainer, delegate
				{
					this.mContainer.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
					this.mContainer.RecordCount.RecordCountTextStr = aRecordCount.ToString();
				}, DispatcherPriority.Normal);
			}
			catch (Exception aException)
			{
				LogHelper.Log.Print.Error(aException);
			}
		}
	}
}

/*
 * Drives an edit panel for one or more selected records. Each field control is wired to
 * OnEditChanged, which sends every real change through EditCommand.SeniorBooth_Edit for all
 * selected uuids. ToLoadData sets the key and queues a task; OnFocusTask then runs LoadData under
 * a lock. LoadData fills the panel from one record, or blanks it with placeholder text when
 * several are selected. The helper keeps the current key, the selected uuids and a snapshot model
 * of the shown values. EditCheck lets edits through only after a load has finished, so values
 * written into the controls during a load are not sent back as edits.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.Domain.Error;

using Editor.BLL;
using Editor.BLL.EditorDB;
using Editor.Application;
using Editor.Application.Command;
using Editor.Application.Operate;
using Pro.Common;

namespace Editor.Application.Operate.EditPanel
{
	/// <summary>
	/// Holds no UI itself: it works on the controls of the SeniorBoothEdit passed to the
	/// constructor, and sends changes to them through InvokeHelper.Invoke.
	/// </summary>
	public class SeniorBoothEditHelper
	{
		/// <summary>
		/// The panel whose controls this helper fills and listens to.
		/// </summary>
		SeniorBoothEdit mainControl;

		/// <summary>
		/// Supplied by the owner and called on each load to get the current selection; when it is
		/// null, the selection is treated as empty.
		/// </summary>
		public Func<List<long>> GetSelectedUuid;

		/// <summary>
		/// Placeholder shown as DefaultText and as the status text while several records are
		/// selected.
		/// </summary>
		private readonly string NothingWords = Obfuscator.Hidden.Text(50052);

		/// <summary>
		/// Snapshot of the single selected record. When it is non-null, OnEditChanged compares
		/// against it and updates it, and SetControlData diffs against it. When it is null, the
		/// multi-selection path is used.
		/// </summary>
		MSeniorBooth _TargetMode;

		/// <summary>
		/// Signature of the last multi-selection, built by GetHeadersText. It is reset to an empty
		/// string on single loads and on clear, so the next multi-selection always counts as
		/// changed.
		/// </summary>
		String _Selectionindex = "";

		/// <summary>
		/// Snapshot for multi-selection edits. It starts as an empty MSeniorBooth, so a field is
		/// sent only when the typed value differs from the value last sent.
		/// </summary>
		MSeniorBooth _TargetModel;

		/// <summary>
		/// Set to true only at the end of Initialize. If Initialize throws before that point, it
		/// stays false and EditCheck rejects every edit.
		/// </summary>
		bool _EditFocus;

		/// <summary>
		/// Set to false by ToLoadData and to true only at the end of a successful LoadData. Edits
		/// raised in between are dropped by EditCheck.
		/// </summary>
		bool _RefreshFlag;

		/// <summary>
		/// Key of the data set being edited. It is passed to every edit command and handed to the
		/// field controls through GetDBKey.
		/// </summary>
		DBKey _CurrentKey;

		/// <summary>
		/// Runs OnFocusTask for each task that ToLoadData adds.
		/// </summary>
		LIFOTaskTimer _FocusTask;

		/// <summary>
		/// Uuids that every edit command applies to. LoadData replaces the list, and ToClear resets
		/// it to empty.
		/// </summary>
		List<Int64> _SelectedUuids;

		/// <summary>
		/// Lock target that keeps loading and clearing inside OnFocusTask from running at the same
		/// time.
		/// </summary>
		Object _LockObj;

		public SeniorBoothEditHelper(SeniorBoothEdit aControl)
		{

			_SelectedUuids = new List<Int64>();

			// Only used as a lock object, so any unique reference is enough.
			_LockObj = MyTools.NewGuid();
			mainControl = aControl;
			// Must run after mainControl is assigned, because Initialize binds handlers to its
			// controls.
			Initialize();
		}

		void Initialize()
		{
			if (!Obfuscator.Hidden.Check(1356))
			{
				return;
			}
			try
			{
				// Create the task runner before any binding, because ToLoadData relies on it.
				_FocusTask = new LIFOTaskTimer(OnFocusTask);

				#region 控件绑定
				//分级标题  Title
				mainControl.TextBox_Title.GetDBKey = new Func<DBKey>(GetDBKey);
				// OnEditChanged tells fields apart by sender.ToString(), and it uses the second
				// argument as the new value.
				mainControl.TextBox_Title.ValueChanged = new Action<object, string>(OnEditChanged);

				//目标链接  TargetUrl
				mainControl.TextBox_TargetUrl.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_TargetUrl.ValueChanged = new Action<object, string>(OnEditChanged);

				//显示链接  ShowUrl
				mainControl.TextBox_ShowUrl.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_ShowUrl.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径H11  SubpathH11
				mainControl.TextBox_SubpathH11.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_SubpathH11.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径文本1  SubpathText1
				mainControl.TextBox_SubpathText1.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_SubpathText1.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径图1  Pic1Img
				mainControl.ImageItem_Pic1Img.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.ImageItem_Pic1Img.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径链接1  SubpathUrl1
				mainControl.TextBox_SubpathUrl1.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_SubpathUrl1.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径H12  SubpathH12
				mainControl.TextBox_SubpathH12.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_SubpathH12.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径文本2  SubpathText2
				mainControl.TextBox_SubpathText2.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_SubpathText2.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径图2  Pic2Img
				mainControl.ImageItem_Pic2Img.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.ImageItem_Pic2Img.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径链接2  SubpathUrl2
				mainControl.TextBox_SubpathUrl2.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_SubpathUrl2.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径H13  SubpathH13
				mainControl.TextBox_SubpathH13.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_SubpathH13.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径文本3  SubpathText3
				mainControl.TextBox_SubpathText3.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_SubpathText3.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径图3  Pic3Img
				mainControl.ImageItem_Pic3Img.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.ImageItem_Pic3Img.ValueChanged = new Action<object, string>(OnEditChanged);

				//子路径链接3  SubpathUrl3
				mainControl.TextBox_SubpathUrl3.GetDBKey = new Func<DBKey>(GetDBKey);
				mainControl.TextBox_SubpathUrl3.ValueChanged = new Action<object, string>(OnEditChanged);

				// Clicking the panel moves keyboard focus to the nearest focusable ancestor.
				mainControl.MouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown);

				// 暂停状态
				mainControl.ComboBox_Pause.SelectedValuePath = Obfuscator.Hidden.Text(50068);
				mainControl.ComboBox_Pause.DisplayMemberPath = Obfuscator.Hidden.Text(50082);
				// The items are CommonControlItem objects. The selection handler and
				// SetControlData cast them to that type and compare on Value.
				mainControl.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
				// Cleared before the handler is attached, so this initial reset sends no edit.
				mainControl.ComboBox_Pause.SelectedItem = null;
				mainControl.ComboBox_Pause.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Pause_SelectionChanged);

				// 状态
				mainControl.Label_Status.Content = "";

				#endregion
				// Set last, so edits are only enabled once every binding above has succeeded.
				_EditFocus = true;

			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}
		}

		void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			try
			{
				// Starts the focus walk from the panel itself. TracingKeyboardFocus begins at its
				// parent.
				TracingKeyboardFocus(mainControl);
			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}
		}

		void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!Obfuscator.Hidden.Check(1360))
			{
				return;
			}
			try
			{
				// Ignores selection changes made while a load is pending or when nothing is
				// selected. This includes SetControlData picking the matching item during a load.
				if (!EditCheck())
				{
					return;
				}

				// A null SelectedItem comes from ClearControlData and SetControlMulti resetting
				// the combo box, and sends nothing.
				if (mainControl.ComboBox_Pause.SelectedItem != null)
				{
					EPause value = (EPause)(mainControl.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
					if (_TargetMode != null)
					{
						// With a single record, an edit is sent only when the pause value differs
						// from the loaded one. The snapshot is not updated here.
						if (_TargetMode.Pause != value)
						{
							EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, Obfuscator.Hidden.Text(50094), value);
						}

					}
					else
					{
						// With several records there is no common value to compare against, so
						// every selection is sent to all selected uuids.
						EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, Obfuscator.Hidden.Text(50108), value);
					}

				}
			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}

		}

		/// <summary>
		/// 加载数据
		/// </summary>
		/// <param name="aKey"></param>
		public void ToLoadData(DBKey aKey)
		{
			try
			{
				// Closes the edit gate first, so changes fired while the new data is being shown
				// cannot be sent under the new key.
				_RefreshFlag = false;
				_CurrentKey = aKey;
				// A null key still queues a task; with no parameter, OnFocusTask clears and
				// disables the panel.
				if (aKey == null)
				{
					LIFOTaskState task = new LIFOTaskState(null);
					_FocusTask.AddTask(task);
				}
				else
				{
					LIFOTaskState task = new LIFOTaskState(_CurrentKey);
					_FocusTask.AddTask(task);
				}
			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}
		}

		void OnFocusTask(LIFOTaskState aTaskState)
		{
			if (!Obfuscator.Hidden.Check(1364))
				return;
			try
			{
				// A task with a parameter loads data; a task without one clears the panel.
				if (aTaskState != null && aTaskState.TaskParam != null)
				{
					// Cancellation is checked before and after reading the key, so a task that has
					// been cancelled does no UI work.
					if (aTaskState.TaskCancel)
					{
						return;
					}
					// The key is read as the first element of the task parameter.
					DBKey _Session = ((Object[])aTaskState.TaskParam)[0] as DBKey;
					if (aTaskState.TaskCancel)
					{
						return;
					}
					lock (_LockObj)
					{
						LoadData(_Session);
					}
				}
				else
				{
					if (aTaskState.TaskCancel)
					{
						return;
					}
					lock (_LockObj)
					{
						// ToClear also sets _CurrentKey to null, so EditCheck blocks edits until
						// the next load.
						ToClear();
						EnableControl(false);
					}
				}

			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}
		}

		void LoadData(DBKey aDBKey)
		{
			if (!Obfuscator.Hidden.Check(1368))
				return;
			try
			{
				// The selection comes from the GetSelectedUuid delegate, not from aDBKey. The key
				// is only used to fetch a single record.
				_SelectedUuids = new List<long>();
				if (GetSelectedUuid != null)
				{
					_SelectedUuids = GetSelectedUuid();
				}

				// An empty or missing selection clears and disables the panel and leaves
				// _RefreshFlag false.
				if (_SelectedUuids == null || _SelectedUuids.Count == 0)
				{
					ToClear();
					EnableControl(false);
					return;
				}
				if (_SelectedUuids.Count > 1)
				{
					// 多个医嘱时显示多个医嘱的最近公约数
					EnableControl(true);
					// Several records share no single error list, so the error display is emptied.
					GetErrorData(null);
					String newSelectionindex = GetHeadersText(_SelectedUuids);
					// For example, five selected uuids whose first, middle and last ids are
					// unchanged give the same signature. In that case the controls and
					// _TargetModel are kept, along with the values already sent.
					Boolean isSame = newSelectionindex == _Selectionindex;
					if (!isSame)
					{
						_Selectionindex = newSelectionindex;
						_TargetModel = new MSeniorBooth();
						SetControlMulti();
					}
					// With _TargetMode null, OnEditChanged writes into _TargetModel. The next
					// single-record load then gets a null source in SetControlData and rewrites
					// every field.
					_TargetMode = null;
					_RefreshFlag = true;

				}
				else if (_SelectedUuids.Count == 1)
				{
					EnableControl(true);
					// Loads the one selected record by key and uuid. If it is not found, the
					// previous snapshot and the shown values stay as they were.
					MSeniorBooth selectedMode = BSeniorBooth.GetByIndex(aDBKey, _SelectedUuids[0]);
					if (selectedMode != null)
					{
						GetErrorData(selectedMode);
						// Passes the old snapshot as the source, so only fields whose values
						// changed are written to the controls. The new record then becomes the
						// snapshot.
						SetControlData(_TargetMode, selectedMode);
						_TargetMode = selectedMode;
					}
					// Clearing the multi-selection signature and model makes the next
					// multi-selection rebuild its placeholders.
					_Selectionindex = "";
					_TargetModel = null;
					_RefreshFlag = true;

				}
			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}
		}

		/// <summary>
		/// 多选时的选中标识
		/// </summary>
		String GetHeadersText(List<long> aSelectedUuid)
		{
			// Builds a key from the count and a few ids, without listing every id. For three or
			// more uuids it uses the first, the middle one (Count / 2) and the last. For example,
			// 5 uuids use indexes 0, 2 and 4; 2 uuids use indexes 0 and 1.
			String result = "";
			try
			{
				Int32 Count = aSelectedUuid.Count;
				switch (Count)
				{
					case 1:
						result = Count + Obfuscator.Hidden.Text(50122) + aSelectedUuid[0].ToString();
						break;
					case 2:
						result = Count + Obfuscator.Hidden.Text(50128) + aSelectedUuid[0].ToString() + Obfuscator.Hidden.Text(50134) + aSelectedUuid[1].ToString();
						break;
					default:
						Int32 mid = Count / 2;
						result = Count + Obfuscator.Hidden.Text(50140) + aSelectedUuid[0].ToString() + Obfuscator.Hidden.Text(50146) + aSelectedUuid[mid].ToString() + Obfuscator.Hidden.Text(50152) + aSelectedUuid[Count - 1].ToString();
						break;
				}
			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}
			// An empty list makes the default branch index past the end. The exception is logged
			// and an empty string is returned.
			return result;
		}

		void OnEditChanged(object sender, string propertyName)
		{
			if (Obfuscator.Hidden.Check(1372))
			{
				try
				{
					// Changes raised while a load is pending, or with no key or selection, are
					// dropped here.
					if (!EditCheck())
					{
						return;
					}

					// The second argument holds the new field value; the sender's ToString() names
					// the field.
					String value = propertyName;
					String proName = "";
					if (sender != null)
					{
						proName = sender.ToString();
					}
					// Single selection compares against and updates the loaded record;
					// multi-selection uses the shared _TargetModel. In both cases the snapshot is
					// updated before the command is sent, so a repeated identical value sends
					// nothing.
					if (_TargetMode != null)
					{
						if (proName == Obfuscator.Hidden.Text(50158))
						{
							if (_TargetMode.Title != value)
							{
								// Updating the snapshot here also means a later reload that
								// returns the same value will not rewrite this control.
								_TargetMode.Title = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50172))
						{
							if (_TargetMode.TargetUrl != value)
							{
								_TargetMode.TargetUrl = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50194))
						{
							if (_TargetMode.ShowUrl != value)
							{
								_TargetMode.ShowUrl = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50212))
						{
							if (_TargetMode.SubpathH11 != value)
							{
								_TargetMode.SubpathH11 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50236))
						{
							if (_TargetMode.SubpathText1 != value)
							{
								_TargetMode.SubpathText1 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50264))
						{
							if (_TargetMode.Pic1Img != value)
							{
								_TargetMode.Pic1Img = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50282))
						{
							if (_TargetMode.SubpathUrl1 != value)
							{
								_TargetMode.SubpathUrl1 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50308))
						{
							if (_TargetMode.SubpathH12 != value)
							{
								_TargetMode.SubpathH12 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50332))
						{
							if (_TargetMode.SubpathText2 != value)
							{
								_TargetMode.SubpathText2 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50360))
						{
							if (_TargetMode.Pic2Img != value)
							{
								_TargetMode.Pic2Img = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50378))
						{
							if (_TargetMode.SubpathUrl2 != value)
							{
								_TargetMode.SubpathUrl2 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50404))
						{
							if (_TargetMode.SubpathH13 != value)
							{
								_TargetMode.SubpathH13 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50428))
						{
							if (_TargetMode.SubpathText3 != value)
							{
								_TargetMode.SubpathText3 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50456))
						{
							if (_TargetMode.Pic3Img != value)
							{
								_TargetMode.Pic3Img = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50474))
						{
							if (_TargetMode.SubpathUrl3 != value)
							{
								_TargetMode.SubpathUrl3 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
					}
					else
					{
						// Multi-selection branch: the same field names, checked against
						// _TargetModel, which started empty when this multi-selection began.
						if (proName == Obfuscator.Hidden.Text(50500))
						{
							if (_TargetModel.Title != value)
							{
								_TargetModel.Title = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50514))
						{
							if (_TargetModel.TargetUrl != value)
							{
								_TargetModel.TargetUrl = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50536))
						{
							if (_TargetModel.ShowUrl != value)
							{
								_TargetModel.ShowUrl = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50554))
						{
							if (_TargetModel.SubpathH11 != value)
							{
								_TargetModel.SubpathH11 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50578))
						{
							if (_TargetModel.SubpathText1 != value)
							{
								_TargetModel.SubpathText1 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50606))
						{
							if (_TargetModel.Pic1Img != value)
							{
								_TargetModel.Pic1Img = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50624))
						{
							if (_TargetModel.SubpathUrl1 != value)
							{
								_TargetModel.SubpathUrl1 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50650))
						{
							if (_TargetModel.SubpathH12 != value)
							{
								_TargetModel.SubpathH12 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50674))
						{
							if (_TargetModel.SubpathText2 != value)
							{
								_TargetModel.SubpathText2 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50702))
						{
							if (_TargetModel.Pic2Img != value)
							{
								_TargetModel.Pic2Img = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50720))
						{
							if (_TargetModel.SubpathUrl2 != value)
							{
								_TargetModel.SubpathUrl2 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50746))
						{
							if (_TargetModel.SubpathH13 != value)
							{
								_TargetModel.SubpathH13 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50770))
						{
							if (_TargetModel.SubpathText3 != value)
							{
								_TargetModel.SubpathText3 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50798))
						{
							if (_TargetModel.Pic3Img != value)
							{
								_TargetModel.Pic3Img = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
						else if (proName == Obfuscator.Hidden.Text(50816))
						{
							if (_TargetModel.SubpathUrl3 != value)
							{
								_TargetModel.SubpathUrl3 = value;
								EditCommand.SeniorBooth_Edit(_CurrentKey, _SelectedUuids, proName, value);
							}
						}
					}
				}
				catch (Exception E)
				{
					// The error is logged with a message and the exception; the edit is not
					// retried.
					LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(50842), E);
				}
			}
		}

		DBKey GetDBKey()
		{
			// Returns the key of the latest ToLoadData call. It is null after ToClear.
			return _CurrentKey;
		}

		public Boolean EditCheck()
		{
			try
			{
				// All five conditions must hold: the load has finished, Initialize has completed,
				// at least one uuid is selected and a key is set.
				if (_RefreshFlag && _EditFocus && _SelectedUuids != null && _SelectedUuids.Count > 0 && _CurrentKey != null)
				{
					return true;
				}
				else
				{
					return false;
				}

			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
				return false;
			}

		}

		/// <summary>
		/// 清除控件数据
		/// </summary>
		public void ToClear()
		{
			// Resets every piece of selection state, so the next multi-selection or single-record
			// load starts fresh.
			_CurrentKey = null;
			_SelectedUuids = new List<Int64>();
			_TargetMode = null;
			_Selectionindex = "";
			_TargetModel = null;
			GetErrorData(null);
			// The UI reset runs after the state reset. Any change event raised by blanking the
			// controls then finds no key and no selection in EditCheck.
			ClearControlData();
		}

		/// <summary>
		/// 允许编辑
		/// </summary>
		/// <param name="value"></param>
		public void EnableControl(Boolean value)
		{
			try
			{
				// Marshals the change onto the panel's dispatcher, because this can be called from
				// the task runner.
				InvokeHelper.Invoke(mainControl, () =>
				{
					mainControl.IsEnabled = value;
				}, DispatcherPriority.Normal);
			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}
		}

		/// <summary>
		///错误报告
		/// </summary>
		/// <param name="aModel"></param>
		void GetErrorData(MSeniorBooth aModel)
		{
			if (Obfuscator.Hidden.Check(1376))
			{
				try
				{
					// A null model clears the error list shown in the panel.
					if (aModel == null)
					{
						InvokeHelper.Invoke(mainControl, () =>
						{
							mainControl.Record_Error.ErrorSource = new List<string>();
						}, DispatcherPriority.Normal);
						return;
					}

					List<String> errors = new List<String>();

					// Each nonzero status code is turned into one message through ErrorManager.
					// For example, a zero ConflictsStatus and a nonzero RepeatStatus show one
					// message.
					if (aModel.ConflictsStatus != 0)
					{
						errors.Add(ErrorManager.GetValidationResult((long)aModel.ConflictsStatus).Message);
					}

					if (aModel.RepeatStatus != 0)
					{
						errors.Add(ErrorManager.GetValidationResult((long)aModel.RepeatStatus).Message);
					}

					// LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
					// error list is stored, so this adds none.
					var temp = new List<LocalStatusModel>();
					if (temp != null && temp.Count > 0)
					{
						foreach (var tempVal in temp)
						{
							errors.Add(ErrorManager.GetValidationResult(tempVal.ErrorCode).Message);
						}
					}
					// Assigns a new list rather than changing the old one, so the control receives
					// a fresh source.
					InvokeHelper.Invoke(mainControl, () =>
					{
						mainControl.Record_Error.ErrorSource = errors;
					}, DispatcherPriority.Normal);
				}
				catch (Exception E)
				{
					LogHelper.Log.Print.Error(E);
				}
			}

		}

		/// <summary>
		/// 清除数据
		/// </summary>
		public void ClearControlData()
		{
			try
			{
				// Blanks every value and sets every placeholder to empty. Image fields have no
				// placeholder and are only cleared.
				InvokeHelper.Invoke(mainControl, () =>
				{
					if (!Obfuscator.Hidden.Check(1380))
					{
						return;
					}
					//分级标题  Title
					mainControl.TextBox_Title.Text = "";
					//目标链接  TargetUrl
					mainControl.TextBox_TargetUrl.Text = "";
					//显示链接  ShowUrl
					mainControl.TextBox_ShowUrl.Text = "";
					//子路径H11  SubpathH11
					mainControl.TextBox_SubpathH11.Text = "";
					//子路径文本1  SubpathText1
					mainControl.TextBox_SubpathText1.Text = "";
					//子路径图1  Pic1Img
					mainControl.ImageItem_Pic1Img.ClearImagePath();
					//子路径链接1  SubpathUrl1
					mainControl.TextBox_SubpathUrl1.Text = "";
					//子路径H12  SubpathH12
					mainControl.TextBox_SubpathH12.Text = "";
					//子路径文本2  SubpathText2
					mainControl.TextBox_SubpathText2.Text = "";
					//子路径图2  Pic2Img
					mainControl.ImageItem_Pic2Img.ClearImagePath();
					//子路径链接2  SubpathUrl2
					mainControl.TextBox_SubpathUrl2.Text = "";
					//子路径H13  SubpathH13
					mainControl.TextBox_SubpathH13.Text = "";
					//子路径文本3  SubpathText3
					mainControl.TextBox_SubpathText3.Text = "";
					//子路径图3  Pic3Img
					mainControl.ImageItem_Pic3Img.ClearImagePath();
					//子路径链接3  SubpathUrl3
					mainControl.TextBox_SubpathUrl3.Text = "";

					//分级标题  Title
					mainControl.TextBox_Title.DefaultText = "";
					//目标链接  TargetUrl
					mainControl.TextBox_TargetUrl.DefaultText = "";
					//显示链接  ShowUrl
					mainControl.TextBox_ShowUrl.DefaultText = "";
					//子路径H11  SubpathH11
					mainControl.TextBox_SubpathH11.DefaultText = "";
					//子路径文本1  SubpathText1
					mainControl.TextBox_SubpathText1.DefaultText = "";
					//子路径链接1  SubpathUrl1
					mainControl.TextBox_SubpathUrl1.DefaultText = "";
					//子路径H12  SubpathH12
					mainControl.TextBox_SubpathH12.DefaultText = "";
					//子路径文本2  SubpathText2
					mainControl.TextBox_SubpathText2.DefaultText = "";
					//子路径链接2  SubpathUrl2
					mainControl.TextBox_SubpathUrl2.DefaultText = "";
					//子路径H13  SubpathH13
					mainControl.TextBox_SubpathH13.DefaultText = "";
					//子路径文本3  SubpathText3
					mainControl.TextBox_SubpathText3.DefaultText = "";
					//子路径链接3  SubpathUrl3
					mainControl.TextBox_SubpathUrl3.DefaultText = "";

					// 状态
					mainControl.Label_Status.Content = "";
					// 暂停
					mainControl.ComboBox_Pause.SelectedItem = null;
				}, DispatcherPriority.Normal);
			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}
		}

		/// <summary>
		/// 设置多个医嘱的公约数
		/// </summary>
		public void SetControlMulti()
		{
			try
			{
				// Same as ClearControlData, except that the text placeholders and the status label
				// show NothingWords to mark that the selected records have no single shared value.
				InvokeHelper.Invoke(mainControl, () =>
				{
					if (!Obfuscator.Hidden.Check(1384))
					{
						return;
					}
					//分级标题  Title
					mainControl.TextBox_Title.Text = "";
					//目标链接  TargetUrl
					mainControl.TextBox_TargetUrl.Text = "";
					//显示链接  ShowUrl
					mainControl.TextBox_ShowUrl.Text = "";
					//子路径H11  SubpathH11
					mainControl.TextBox_SubpathH11.Text = "";
					//子路径文本1  SubpathText1
					mainControl.TextBox_SubpathText1.Text = "";
					//子路径图1  Pic1Img
					mainControl.ImageItem_Pic1Img.ClearImagePath();
					//子路径链接1  SubpathUrl1
					mainControl.TextBox_SubpathUrl1.Text = "";
					//子路径H12  SubpathH12
					mainControl.TextBox_SubpathH12.Text = "";
					//子路径文本2  SubpathText2
					mainControl.TextBox_SubpathText2.Text = "";
					//子路径图2  Pic2Img
					mainControl.ImageItem_Pic2Img.ClearImagePath();
					//子路径链接2  SubpathUrl2
					mainControl.TextBox_SubpathUrl2.Text = "";
					//子路径H13  SubpathH13
					mainControl.TextBox_SubpathH13.Text = "";
					//子路径文本3  SubpathText3
					mainControl.TextBox_SubpathText3.Text = "";
					//子路径图3  Pic3Img
					mainControl.ImageItem_Pic3Img.ClearImagePath();
					//子路径链接3  SubpathUrl3
					mainControl.TextBox_SubpathUrl3.Text = "";

					//分级标题  Title
					mainControl.TextBox_Title.DefaultText = NothingWords;
					//目标链接  TargetUrl
					mainControl.TextBox_TargetUrl.DefaultText = NothingWords;
					//显示链接  ShowUrl
					mainControl.TextBox_ShowUrl.DefaultText = NothingWords;
					//子路径H11  SubpathH11
					mainControl.TextBox_SubpathH11.DefaultText = NothingWords;
					//子路径文本1  SubpathText1
					mainControl.TextBox_SubpathText1.DefaultText = NothingWords;
					//子路径链接1  SubpathUrl1
					mainControl.TextBox_SubpathUrl1.DefaultText = NothingWords;
					//子路径H12  SubpathH12
					mainControl.TextBox_SubpathH12.DefaultText = NothingWords;
					//子路径文本2  SubpathText2
					mainControl.TextBox_SubpathText2.DefaultText = NothingWords;
					//子路径链接2  SubpathUrl2
					mainControl.TextBox_SubpathUrl2.DefaultText = NothingWords;
					//子路径H13  SubpathH13
					mainControl.TextBox_SubpathH13.DefaultText = NothingWords;
					//子路径文本3  SubpathText3
					mainControl.TextBox_SubpathText3.DefaultText = NothingWords;
					//子路径链接3  SubpathUrl3
					mainControl.TextBox_SubpathUrl3.DefaultText = NothingWords;

					// 状态
					mainControl.Label_Status.Content = NothingWords;
					// 暂停
					mainControl.ComboBox_Pause.SelectedItem = null;
				}, DispatcherPriority.Normal);
			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}
		}

		/// <summary>
		///控件赋值
		/// </summary>
		/// <param name="aSource"></param>
		/// <param name="aTarget"></param>
		void SetControlData(MSeniorBooth aSource, MSeniorBooth aTarget)
		{
			try
			{
				// Text placeholders are reset first, because a previous multi-selection may have
				// left NothingWords in them.
				InvokeHelper.Invoke(mainControl, () =>
				{
					if (!Obfuscator.Hidden.Check(5724))
					{
						return;
					}
					try
					{
						//分级标题  Title
						mainControl.TextBox_Title.DefaultText = "";
						//目标链接  TargetUrl
						mainControl.TextBox_TargetUrl.DefaultText = "";
						//显示链接  ShowUrl
						mainControl.TextBox_ShowUrl.DefaultText = "";
						//子路径H11  SubpathH11
						mainControl.TextBox_SubpathH11.DefaultText = "";
						//子路径文本1  SubpathText1
						mainControl.TextBox_SubpathText1.DefaultText = "";
						//子路径链接1  SubpathUrl1
						mainControl.TextBox_SubpathUrl1.DefaultText = "";
						//子路径H12  SubpathH12
						mainControl.TextBox_SubpathH12.DefaultText = "";
						//子路径文本2  SubpathText2
						mainControl.TextBox_SubpathText2.DefaultText = "";
						//子路径链接2  SubpathUrl2
						mainControl.TextBox_SubpathUrl2.DefaultText = "";
						//子路径H13  SubpathH13
						mainControl.TextBox_SubpathH13.DefaultText = "";
						//子路径文本3  SubpathText3
						mainControl.TextBox_SubpathText3.DefaultText = "";
						//子路径链接3  SubpathUrl3
						mainControl.TextBox_SubpathUrl3.DefaultText = "";

						//分级标题  Title
						if (aSource == null || aSource.Title != aTarget.Title)
						{
							mainControl.TextBox_Title.Text = aTarget.Title;
						}
						//目标链接  TargetUrl
						if (aSource == null || aSource.TargetUrl != aTarget.TargetUrl)
						{
							mainControl.TextBox_TargetUrl.Text = aTarget.TargetUrl;
						}
						//显示链接  ShowUrl
						if (aSource == null || aSource.ShowUrl != aTarget.ShowUrl)
						{
							mainControl.TextBox_ShowUrl.Text = aTarget.ShowUrl;
						}
						//子路径H11  SubpathH11
						if (aSource == null || aSource.SubpathH11 != aTarget.SubpathH11)
						{
							mainControl.TextBox_SubpathH11.Text = aTarget.SubpathH11;
						}
						//子路径文本1  SubpathText1
						if (aSource == null || aSource.SubpathText1 != aTarget.SubpathText1)
						{
							mainControl.TextBox_SubpathText1.Text = aTarget.SubpathText1;
						}
						//子路径图1  Pic1Img
						if (aSource == null || aSource.Pic1Img != aTarget.Pic1Img)
						{
							// Image fields are loaded through SetImagePathAsyn instead of being
							// assigned a text value.
							mainControl.ImageItem_Pic1Img.SetImagePathAsyn(aTarget.Pic1Img);
						}
						//子路径链接1  SubpathUrl1
						if (aSource == null || aSource.SubpathUrl1 != aTarget.SubpathUrl1)
						{
							mainControl.TextBox_SubpathUrl1.Text = aTarget.SubpathUrl1;
						}
						//子路径H12  SubpathH12
						if (aSource == null || aSource.SubpathH12 != aTarget.SubpathH12)
						{
							mainControl.TextBox_SubpathH12.Text = aTarget.SubpathH12;
						}
						//子路径文本2  SubpathText2
						if (aSource == null || aSource.SubpathText2 != aTarget.SubpathText2)
						{
							mainControl.TextBox_SubpathText2.Text = aTarget.SubpathText2;
						}
						//子路径图2  Pic2Img
						if (aSource == null || aSource.Pic2Img != aTarget.Pic2Img)
						{
							mainControl.ImageItem_Pic2Img.SetImagePathAsyn(aTarget.Pic2Img);
						}
						//子路径链接2  SubpathUrl2
						if (aSource == null || aSource.SubpathUrl2 != aTarget.SubpathUrl2)
						{
							mainControl.TextBox_SubpathUrl2.Text = aTarget.SubpathUrl2;
						}
						//子路径H13  SubpathH13
						if (aSource == null || aSource.SubpathH13 != aTarget.SubpathH13)
						{
							mainControl.TextBox_SubpathH13.Text = aTarget.SubpathH13;
						}
						//子路径文本3  SubpathText3
						if (aSource == null || aSource.SubpathText3 != aTarget.SubpathText3)
						{
							mainControl.TextBox_SubpathText3.Text = aTarget.SubpathText3;
						}
						//子路径图3  Pic3Img
						if (aSource == null || aSource.Pic3Img != aTarget.Pic3Img)
						{
							mainControl.ImageItem_Pic3Img.SetImagePathAsyn(aTarget.Pic3Img);
						}
						//子路径链接3  SubpathUrl3
						if (aSource == null || aSource.SubpathUrl3 != aTarget.SubpathUrl3)
						{
							mainControl.TextBox_SubpathUrl3.Text = aTarget.SubpathUrl3;
						}

						// 状态
						if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
						{
							// The status label shows the data that
							// EnumExtensions.GetAttachBinderData returns for the record's
							// OnlineStatus value.
							mainControl.Label_Status.Content = EnumExtensions.GetAttachBinderData((Enum)aTarget.OnlineStatus);
						}
						// 暂停
						if (aSource == null || aSource.Pause != aTarget.Pause)
						{
							// Selects the combo box item whose Value equals the record's pause
							// value as an integer. If no item matches, the previous selection
							// stays.
							foreach (CommonControlItem item in mainControl.ComboBox_Pause.ItemsSource)
							{
								if ((Int32)item.Value == (Int32)aTarget.Pause)
								{
									mainControl.ComboBox_Pause.SelectedItem = item;
									break;
								}
							}
						}
					}
					catch (Exception E)
					{
						// Failures while filling controls are caught inside the dispatched action,
						// so the outer catch only sees errors from the Invoke call itself.
						LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(154912), E);
					}
				}, DispatcherPriority.Normal);
			}
			catch (Exception E)
			{
				LogHelper.Log.Print.Error(E);
			}
		}

		void TracingKeyboardFocus(FrameworkElement aElement)
		{
			if (mainControl != null)
			{
				InvokeHelper.Invoke(mainControl, () =>
				{
					// Walks up the logical parents from the given element to the first focusable
					// ancestor, or to null when there is none.
					FrameworkElement Parent = (FrameworkElement)aElement.Parent;
					while (Parent != null && Parent != null && !Parent.Focusable)
					{
						Parent = (FrameworkElement)Parent.Parent;
					}
					// Sets that ancestor as the focused element within the focus scope of the
					// given element.
					FocusManager.SetFocusedElement(FocusManager.GetFocusScope(aElement), Parent);
				}, DispatcherPriority.Normal);
			}
		}

	}
}

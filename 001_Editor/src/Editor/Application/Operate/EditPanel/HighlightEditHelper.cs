/*
 * Keeps a highlight edit panel in step with the current selection and turns user choices in its
 * pause and logo combo boxes into EditCommand.Highlight_Edit calls. ToLoadData queues a task on a
 * LIFOTaskTimer, and its callback timeout_elapsed runs Load, or a clear, under a lock. Load asks
 * the GetSelectedUuid callback for the selected ids. With one id the panel shows that record's
 * values and errors, with several it shows placeholders, and with none it is cleared and disabled.
 * UI changes go through InvokeHelper.Invoke, and the selection handlers act only once EditCheck
 * sees a finished load, a key and a non-empty selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Editor.Application.Command;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Privonex.shenmaapi.Model;
using Privonex.Tracking;
using Pro.Common;

namespace Editor.Application.Operate.EditPanel
{
	public class HighlightEditHelper
	{
		private HighlightEdit _control;
		
		/// <summary>
		/// Placeholder shown in the status label when several records are selected, since they
		/// share no single status.
		/// </summary>
		private readonly string _strHideContent = "--";

		/// <summary>
		/// True while FreshControl rebuilds the logo list, so comboBox_LogoImg_SelectionChanged
		/// ignores the selection changes that the rebuild raises.
		/// </summary>
		private bool _isUpdateGroupSetting;
		private MHighlight m_Group;
		/// <summary>
		/// Signature of the last multi-selection from GetNodesString; Load compares against it to
		/// skip resetting the controls when the same ids load again, and empties it for a single
		/// selection.
		/// </summary>
		private string m_strNodes = "";

		/// <summary>
		/// Record shown for the current single selection; SetControlData diffs against it, and the
		/// handlers skip an edit whose value already matches it. Null when several or no records
		/// are selected, so every choice is sent as an edit.
		/// </summary>
		private MHighlight m_originGroup;

		/// <summary>
		/// Set by the owner of the panel; Load calls it for the ids to edit, and an unset callback
		/// counts as an empty selection.
		/// </summary>
		public Func<List<long>> GetSelectedUuid;
		/// <summary>
		/// Cleared by ToLoadData and set again only when Load handles a non-empty selection, so
		/// EditCheck rejects edits while a load is pending.
		/// </summary>
		private bool m_IsFlagSelect;
		private bool m_IsInit;
		
		private DBKey m_DBkey;
		private LIFOTaskTimer mY_Timer;
		/// <summary>
		/// Ids every Highlight_Edit call is applied to.
		/// </summary>
		private List<long> m_SelectedUuid = new List<long>();
		/// <summary>
		/// Serializes Load and the clear path in timeout_elapsed.
		/// </summary>
		object _lock = MyTools.NewGuid();

		public HighlightEditHelper(HighlightEdit aControl)
		{
			_control = aControl;
			Init();
		}

		private void Init()
		{
			try
			{
				mY_Timer = new LIFOTaskTimer(timeout_elapsed);
				_control.MouseLeftButtonDown += _control_MouseLeftButtonDown;
				// Items are CommonControlItem objects: Text is shown, and Value holds the EPause
				// or LogoLibItem that the handlers cast back.
				_control.ComboBox_Pause.SelectedValuePath = "Value";
				_control.ComboBox_Pause.DisplayMemberPath = "Text";
				_control.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
				_control.ComboBox_Pause.SelectedItem = null;
				_control.ComboBox_Pause.SelectionChanged += comboBox_Pause_SelectionChanged;
				_control.ComboBox_LogoImg.SelectedValuePath = "Value";
				_control.ComboBox_LogoImg.DisplayMemberPath = "Text";
				_control.ComboBox_LogoImg.SelectedItem = null;
				_control.ComboBox_LogoImg.SelectionChanged += comboBox_LogoImg_SelectionChanged;
				_control.Label_Status.Content = "";

				// Set last, so if any setup step throws, EditCheck keeps rejecting edits.
				m_IsInit = true;
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		private void _control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			try
			{
				// A click on the panel hands focus to its nearest focusable ancestor.
				SetTextBoxFocus(_control);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		private void comboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// Unlike the logo handler, this does not check _isUpdateGroupSetting, so
				// programmatic selections reach here and are stopped only by EditCheck and the
				// comparison below.
				if (!EditCheck())
					return;
				if (_control.ComboBox_Pause.SelectedItem != null)
				{
					EPause value = (EPause)(_control.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
					if (m_originGroup != null)
					{
						// With one record loaded, an unchanged value sends no edit; with several
						// there is no origin, and the choice goes to all of them.
						if (m_originGroup.Pause != value)
							EditCommand.Highlight_Edit(m_DBkey, m_SelectedUuid, "Pause", value);
					}
					else
					{
						EditCommand.Highlight_Edit(m_DBkey, m_SelectedUuid, "Pause", value);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		private void comboBox_LogoImg_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				//不是自主的选择
				if (_isUpdateGroupSetting)
					return;
				//检测
				if (!EditCheck())
					return;
				//编辑修改
				if (_control.ComboBox_LogoImg.SelectedItem != null)
				{
					// The whole LogoLibItem is passed to the edit, but it is compared with the
					// origin by URL only.
					LogoLibItem aItem = (LogoLibItem)(_control.ComboBox_LogoImg.SelectedItem as CommonControlItem).Value;
					// The preview updates before the edit is sent; a relative URL makes Uri throw,
					// and the catch logs it.
					_control.Image_LogoImg.Source = new BitmapImage(new Uri(aItem.logoUrl));
					if (m_originGroup != null)
					{
						if (m_originGroup.LogoImg != aItem.logoUrl)
							EditCommand.Highlight_Edit(m_DBkey, m_SelectedUuid, "LogoImg", aItem);
					}
					else
					{
						EditCommand.Highlight_Edit(m_DBkey, m_SelectedUuid, "LogoImg", aItem);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		public void ToLoadData(DBKey aKey)
		{
			try
			{
				// Blocks edits until the queued load completes.
				m_IsFlagSelect = false;
				m_DBkey = aKey;
				if (aKey == null)
				{
					// A task with no parameter is what timeout_elapsed treats as a request to
					// clear and disable the panel.
					LIFOTaskState state = new LIFOTaskState(null);
					mY_Timer.AddTask(state);
				}
				else
				{
					LIFOTaskState state = new LIFOTaskState(new object[] { m_DBkey });
					mY_Timer.AddTask(state);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		private void timeout_elapsed(LIFOTaskState state)
		{
			try
			{
				if (state != null && state.TaskParam != null)
				{
					// Cancellation is checked before and after unpacking the key, so a cancelled
					// task does no work.
					if (state.TaskCancel)
						return;
					DBKey aKey = ((object[])state.TaskParam)[0] as DBKey;
					if (state.TaskCancel)
						return;
					lock (_lock)
					{
						Load(aKey);
					}
				}
				else
				{
					if (state.TaskCancel)
						return;
					lock (_lock)
					{
						ToClear();
						EnableControl(false);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		private void Load(DBKey aKey)
		{
			try
			{
				// Starting from an empty list makes an unset callback count as no selection.
				m_SelectedUuid = new List<long>();
				if (GetSelectedUuid != null)
					m_SelectedUuid = GetSelectedUuid();
				if (m_SelectedUuid == null || m_SelectedUuid.Count == 0)
				{
					ToClear();
					EnableControl(false);
				}
				else if (m_SelectedUuid.Count > 1)
				{
					EnableControl(true);
					SetTextDataError(null);
					// Only a changed set of ids resets the controls, so reloading the same
					// multi-selection keeps what is shown.
					string _strNodes = GetNodesString(m_SelectedUuid);
					if (_strNodes != m_strNodes)
					{
						m_strNodes = _strNodes;
						m_Group = new MHighlight();
						SetControlMulti();
					}
					m_originGroup = null;
					m_IsFlagSelect = true;
				}
				else if (m_SelectedUuid.Count == 1)
				{
					EnableControl(true);
					// If the record is not found, the panel is enabled but keeps its previous
					// contents.
					MHighlight aGroup = BHighlight.GetByIndex(aKey, m_SelectedUuid[0]);
					if (aGroup != null)
					{
						SetTextDataError(aGroup);
						// Passing the previous record means only differing fields are rewritten;
						// on the first load the origin is null, so every field is set.
						SetControlData(m_originGroup, aGroup);
						m_originGroup = aGroup;
					}
					m_strNodes = "";
					m_Group = null;
					m_IsFlagSelect = true;
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// Builds a short signature from the count and the first, middle and last ids. For [10, 20,
		/// 30, 40] the middle index is 4 / 2 = 2, giving "4-10-30-40"; lists with the same count
		/// and those three ids give equal signatures. Load calls it only with two or more ids.
		/// </summary>
		private string GetNodesString(List<long> aSelectedUuid)
		{
			string _strNodes = "";
			try
			{
				int _count = aSelectedUuid.Count;
				switch (_count)
				{
					case 1:
						_strNodes = _count + "-" + aSelectedUuid[0].ToString();
						break;

					case 2:
						_strNodes = _count + "-" + aSelectedUuid[0].ToString() + "-" + aSelectedUuid[1].ToString();
						break;

					default:
						int _mid = _count / 2;
						_strNodes = _count + "-" + aSelectedUuid[0].ToString()
							+ "-" + aSelectedUuid[_mid].ToString()
							+ "-" + aSelectedUuid[_count - 1].ToString();
						break;
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
			return _strNodes;
		}

		private void FreshControl()
		{
			InvokeHelper.Invoke(_control, new Action(delegate
			{
				try
				{
					// Cleared in finally, so an exception cannot leave the logo handler muted.
					_isUpdateGroupSetting = true;
					List<LogoLibItem> logos = LibRelationFactory.GetLogoRelation(m_DBkey);
					// Emptying the source and selection first means a null logo list leaves an
					// empty box.
					_control.ComboBox_LogoImg.ItemsSource = null;
					_control.ComboBox_LogoImg.SelectedIndex = -1;
					if (logos != null)
					{
						ObservableCollection<CommonControlItem> items = new ObservableCollection<CommonControlItem>();
						foreach (LogoLibItem logo in logos)
						{
							CommonControlItem item = new CommonControlItem();
							item.Text = logo.logoName;
							item.Value = logo;
							items.Add(item);
						}
						_control.ComboBox_LogoImg.ItemsSource = items;
					}
				}
				catch (Exception ex)
				{
					LogHelper.Log.Print.Error("FreshControl Error:", ex);
				}
				finally
				{
					_isUpdateGroupSetting = false;
				}
			}), DispatcherPriority.Normal);
		}

		public bool EditCheck()
		{
			try
			{
				// Needs all of these: a finished load, a completed Init, at least one id and a
				// key.
				if (m_IsFlagSelect && m_IsInit && m_SelectedUuid != null && m_SelectedUuid.Count > 0 && m_DBkey != null)
					return true;
				else
					return false;
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				return false;
			}
		}

		public void ToClear()
		{
			// Without a key, EditCheck fails until the next load.
			m_DBkey = null;
			// Replaces the list rather than clearing it, so a list returned by the selection
			// callback is left as it was.
			m_SelectedUuid = new List<long>();
			m_originGroup = null;
			m_strNodes = "";
			m_Group = null;
			SetTextDataError(null);
			ClearControlData();
		}

		public void EnableControl(bool value)
		{
			try
			{
				InvokeHelper.Invoke(_control, new Action(delegate
				{
					_control.IsEnabled = value;
				}), DispatcherPriority.Normal);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		private void SetTextDataError(MHighlight aGroup)
		{
			try
			{
				if (aGroup == null)
				{
					InvokeHelper.Invoke(_control, new Action(delegate
					{
						// An empty list, not null, clears the error display.
						_control.Record_Error.ErrorSource = new List<string>();
					}), DispatcherPriority.Normal);
					return;
				}
				List<string> errors = new List<string>();
				// Each nonzero status code becomes its message; zero means no error of that kind.
				if (aGroup.ConflictsStatus != 0)
				{
					errors.Add(ErrorManager.GetValidationResult(aGroup.ConflictsStatus).Message);
				}
				if (aGroup.RepeatStatus != 0)
				{
					errors.Add(ErrorManager.GetValidationResult(aGroup.RepeatStatus).Message);
				}
				// LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
				// error list is stored, so this adds none.
				List<LocalStatusModel> _smList = new List<LocalStatusModel>();
				if (_smList != null && _smList.Count > 0)
				{
					foreach (LocalStatusModel _modal in _smList)
					{
						errors.Add(ErrorManager.GetValidationResult(_modal.ErrorCode).Message);
					}
				}
				InvokeHelper.Invoke(_control, new Action(delegate
				{
					_control.Record_Error.ErrorSource = errors;
				}), DispatcherPriority.Normal);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		public void ClearControlData()
		{
			try
			{
				InvokeHelper.Invoke(_control, new Action(delegate
				{
					_control.Image_LogoImg.Source = null;
					_control.ComboBox_LogoImg.SelectedItem = null;
					_control.Label_Status.Content = "";
					_control.ComboBox_Pause.SelectedItem = null;
				}), DispatcherPriority.Normal);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		public void SetControlMulti()
		{
			try
			{
				InvokeHelper.Invoke(_control, new Action(delegate
				{
					FreshControl();
					_control.Image_LogoImg.Source = null;
					_control.ComboBox_LogoImg.SelectedItem = null;
					// Unlike ClearControlData, this shows the placeholder and reloads the logo
					// list, so one logo can still be chosen for all selected records.
					_control.Label_Status.Content = _strHideContent;
					_control.ComboBox_Pause.SelectedItem = null;
				}), DispatcherPriority.Normal);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		private void SetControlData(MHighlight aSource, MHighlight aTarget)
		{
			try
			{
				InvokeHelper.Invoke(_control, new Action(delegate
				{
					try
					{
						//LogoImg
						if (aSource == null || aSource.LogoImg != aTarget.LogoImg)
						{
							FreshControl();

							// Iterates ItemsSource only when logos were loaded; it is null otherwise.
							if (_control.ComboBox_LogoImg.ItemsSource != null)
							foreach (CommonControlItem item in _control.ComboBox_LogoImg.ItemsSource)
							{
								LogoLibItem _logo = (LogoLibItem)item.Value;
								if (_logo.logoUrl == aTarget.LogoImg)
								{
									_control.ComboBox_LogoImg.SelectedItem = item;
									break;
								}
							}
							// The preview is reset, then reloaded from aTarget.LogoImg between
							// BeginInit and EndInit.
							_control.Image_LogoImg.Source = null;
							_control.Image_LogoImg.BeginInit();
							_control.Image_LogoImg.Source = new BitmapImage(new Uri(aTarget.LogoImg));
							_control.Image_LogoImg.EndInit();
						}
						//Status
						if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
						{
							_control.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
						}
						//Pause
						if (aSource == null || aSource.Pause != aTarget.Pause)
						{
							foreach (CommonControlItem item in _control.ComboBox_Pause.ItemsSource)
							{
								// Compared as integers because Value holds the boxed EPause.
								if ((int)item.Value == (int)aTarget.Pause)
								{
									_control.ComboBox_Pause.SelectedItem = item;
									break;
								}
							}
						}
					}
					catch (Exception ex)
					{
						LogHelper.Log.Print.Error("UpdateData Error:", ex);
					}
				}), DispatcherPriority.Normal);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// Walks up from the element's parent to the first Focusable ancestor and makes it the
		/// focused element of the element's focus scope; if no ancestor is focusable, null is
		/// passed.
		/// </summary>
		private void SetTextBoxFocus(FrameworkElement aElement)
		{
			if (_control != null)
			{
				InvokeHelper.Invoke(_control, new Action(delegate
				{
					FrameworkElement _aParent = (FrameworkElement)aElement.Parent;
					while (_aParent != null && _aParent != null && !_aParent.Focusable)
					{
						_aParent = (FrameworkElement)_aParent.Parent;
					}
					FocusManager.SetFocusedElement(FocusManager.GetFocusScope(aElement), _aParent);
				}), DispatcherPriority.Normal);
			}
		}
	}
}

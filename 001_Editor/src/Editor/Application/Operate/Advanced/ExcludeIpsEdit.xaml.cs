/*
 * Dialog for editing the excluded-IP list of one plan or of a batch of plans, shown in a text
 * editor with one entry per line. The starting list arrives as a JSON string array, either passed
 * in directly or, for a batch, fetched on a worker thread. It is de-duplicated into the editor and
 * also kept as a baseline, and every edit re-parses the editor lines into a working list. On OK,
 * CheckValid validates the working list and fills ReturnData with one of two results. When the
 * batch-only Replace checkbox is shown and unchecked, the result is additions and deletions
 * relative to the baseline; otherwise it is a full replacement list. Callers read ReturnResult and
 * ReturnData after the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Threading;
using System.Text.RegularExpressions;
using System.Collections.Concurrent;
using System.Collections;
using Pro.ExControls.Windows;


using Editor.Domain.Common;
using Editor.Domain.Error;
using Editor.BLL.EditorDB;

namespace Editor.Application.Operate.Advanced
{
	/// <summary>
	/// ExcludeIpsEdit.xaml 的交互逻辑
	/// </summary>
	public partial class ExcludeIpsEdit : PopupWindow
	{
		// 排除IP的最大数量
		public static int mMaxCount = 100;
		/// <summary>
		/// Distinct, non-empty entries in editor order. SetListIP and each text change rebuild it,
		/// and CheckValid validates it.
		/// </summary>
		private List<string> _IpList = new List<string>();
		/// <summary>
		/// Entries as first loaded. Edits never change it, so it is the baseline that the add and
		/// delete lists are computed against.
		/// </summary>
		private ConcurrentDictionary<string, string> _RawIPList = new ConcurrentDictionary<string, string>();

		private DBKey _Key;

		/// <summary>
		/// Last requested busy state. ShowBusy reads and writes it under its lock, and ShowBusyReal
		/// reads it on the UI thread.
		/// </summary>
		private bool _IsBusy;

		#region 结果
		/// <summary>
		/// 是否点击了确定按钮
		/// </summary>
		public bool ReturnResult;
		/// <summary>
		/// 返回数据
		/// </summary>
		public ExcludeIpsModel ReturnData = new ExcludeIpsModel();
		#endregion

		/// <summary>
		/// 编辑计划的排除IP
		/// </summary>
		/// <param name="aKey"></param>
		/// <param name="aExcludeIps"></param>
		public ExcludeIpsEdit(DBKey aKey, string aExcludeIps)
		{
			InitializeComponent();

			this._Key = aKey;
			// Hiding the checkbox makes CheckValid's visibility test fail, so a single plan always
			// returns a Replace result.
			this.CheckBox_Replace.Visibility = Visibility.Collapsed;
			this.LoadData(aExcludeIps);
		}

		/// <summary>
		/// 编辑批量计划的排除IP
		/// </summary>
		/// <param name="aKey"></param>
		/// <param name="aPlans"></param>
		public ExcludeIpsEdit(DBKey aKey, List<long> aPlans)
		{
			InitializeComponent();

			this._Key = aKey;


			////获取公共排除IP列表
			ThreadPool.QueueUserWorkItem(new WaitCallback((object _OpResult) =>
			{
				try
				{
					InvokeHelper.Invoke(this, () =>
					{
						this.ShowBusy(true);
					});

					// Called off the UI thread; its result is the JSON string that LoadData
					// expects.
					string _ExcludeIps = BPlan.GetExcludeIps(_Key, aPlans);
					InvokeHelper.Invoke(this, () =>
					{
						this.ShowBusy(false);
						this.LoadData(_ExcludeIps);
						// The checkbox appears only after loading succeeds, so until then, or if
						// the fetch fails, OK yields a Replace result.
						this.CheckBox_Replace.Visibility = Visibility.Visible;
					});
				}
				catch (Exception ex)
				{
					LogHelper.Log.Print.Error("批量创建-获取计划的关联排除IP 失败", ex);
				}
			}),
			null);

			
		}

		/// <summary>
		/// 加载该计划的排除IP
		/// </summary>
		/// <param name="_ExcludeIps"></param>
		private void LoadData(string _ExcludeIps)
		{
			InvokeHelper.Invoke(this, () =>
			{
				// The limit shown here is the same mMaxCount that CheckValid enforces.
				this.Record_ExcludeIps.RecordCountTextStr = mMaxCount.ToString();

				// Handlers are attached every time LoadData runs, so it should run once per
				// window. The text handler is attached before SetListIP writes the editor, but it
				// ignores changes until the window is loaded.
				this.TextEditor_ExcludeIP.TextChanged += new EventHandler(this.TextBlock_ExcludeIP_TextChanged);
				this.Button_Sure.Click += new RoutedEventHandler(this.Button_Sure_Click);
				this.Button_Cancle.Click += new RoutedEventHandler(this.Button_Cancle_Click);


				this.SetListIP(_ExcludeIps);

				this.TipMessage_Init();

			});

		}



		#region 事件

		/// <summary>
		/// 点击了取消按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void Button_Cancle_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Cancel leaves ReturnResult false, so callers should ignore ReturnData.
				this.Close();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 点击了确定按钮
		/// </summary>
		void Button_Sure_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The window closes and ReturnResult becomes true only when CheckValid passes;
				// otherwise the error label already shows the reason.
				if (this.CheckValid())
				{
					this.ReturnResult = true;
					this.Close();
				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// IP 传入被修改
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void TextBlock_ExcludeIP_TextChanged(object sender, EventArgs e)
		{
			try
			{

				// Skips changes made before the window is loaded, such as SetListIP filling the
				// editor from the constructor, so the initial working list comes from SetListIP
				// itself.
				if (!this.IsLoaded)
				{
					return;
				}

				string _PattenIP = UserPublicShieldingKeyword.ReadPatternIp();

				// The list is rebuilt from scratch on every edit, so it always mirrors the whole
				// editor text.
				this._IpList.Clear();


				// 传入的编辑器内容是否有效
				ConcurrentDictionary<string, string> _DicTemple = new ConcurrentDictionary<string, string>();
				IList<ICSharpCode.AvalonEdit.Document.DocumentLine> _Lines = this.TextEditor_ExcludeIP.TextArea.Document.Lines;
				for (int i = 0; i < _Lines.Count; i++)
				{
					ICSharpCode.AvalonEdit.Document.DocumentLine _Line = _Lines[i];
					string _Text = this.TextEditor_ExcludeIP.Document.GetText(_Line.Offset, _Line.Length);

					// Every match of the configured pattern is removed from the line. A line that
					// becomes empty is skipped, and a repeated line is kept once. For example,
					// lines A, A, blank, B give _IpList [A, B] and a counter of 2.
					_Text = Regex.Replace(_Text, _PattenIP, "");

					if (!string.IsNullOrEmpty(_Text))
					{
						if (!_DicTemple.ContainsKey(_Text))
						{
							_DicTemple[_Text] = _Text;
							this._IpList.Add(_Text);
						}
					}
				}

				this.Record_ExcludeIps.SelectedCountTextStr = _DicTemple.Count.ToString();
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}

		}

		#endregion

		#region 函数

		private void ShowBusy(bool aChoice)
		{
			try
			{
				// The lock makes the compare-and-set of _IsBusy atomic across the pool thread and
				// the UI thread. A call with the current state returns early, so the indicator is
				// not started or stopped twice.
				lock (this)
				{
					if (this._IsBusy == aChoice)
						return;

					this._IsBusy = aChoice;
					// The visual update is dispatched to the UI thread, where ShowBusyReal reads
					// _IsBusy.
					InvokeHelper.InvokeOnCheck(this, this.ShowBusyReal, DispatcherPriority.Normal);
				} // End lock ...

			} // End try ...
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(UserPublicShieldingKeyword.ReadShowBusy(), ex);
			}
		} // End ..ShowBusy

		private void ShowBusyReal()
		{
			try
			{
				if (this.BusySign != null)
				{
					if (this._IsBusy)
					{
						this.BusySign.Begin();
					}
					else
					{
						this.BusySign.End();
					}
				}
			} // End try...
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(UserPublicShieldingKeyword.ReadShowBusy(), ex);
			} // End catch...
		} // End ..ShowBusyReal

		/// <summary>
		/// 提示信息
		/// </summary>
		private void TipMessage_Init()
		{
			try
			{
				// The runs are appended to whatever inlines the text block already holds, and they
				// embed mMaxCount so the tip matches the enforced limit.
				Run _Run = new Run("所有计划包含所有地域X"+ ExcludeIpsEdit.mMaxCount + "个");
				this.TextBlock_TipMessage.Inlines.Add(_Run);
				this.TextBlock_TipMessage.Inlines.Add("。");


				_Run = new Run("已达上限");
				this.TextBlock_TipMessage.Inlines.Add(_Run);
				this.TextBlock_TipMessage.Inlines.Add("，需要新增IP");
				_Run = new Run("i您需要减少其他IP或在");
				this.TextBlock_TipMessage.Inlines.Add(_Run);
				this.TextBlock_TipMessage.Inlines.Add("。");
				_Run = new Run("去掉公用列表中的多余IP");
				this.TextBlock_TipMessage.Inlines.Add(_Run);
				this.TextBlock_TipMessage.Inlines.Add("。");
				_Run = new Run("批量编辑时");
				this.TextBlock_TipMessage.Inlines.Add(_Run);
				this.TextBlock_TipMessage.Inlines.Add("。");
				this.TextBlock_TipMessage.Inlines.Add("。");
				_Run = new Run("公用排除IP");
				this.TextBlock_TipMessage.Inlines.Add(_Run);
				this.TextBlock_TipMessage.Inlines.Add("，我们将取消");
				this.TextBlock_TipMessage.Inlines.Add("。");
				_Run = new Run("创建的新计划公用IP最增加数量不超过X" + ExcludeIpsEdit.mMaxCount);
				this.TextBlock_TipMessage.Inlines.Add(_Run);
				this.TextBlock_TipMessage.Inlines.Add("中不同地域计划。");
				this.TextBlock_TipMessage.Inlines.Add("。");
				this.TextBlock_TipMessage.Inlines.Add(_Run);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		/// <summary>
		/// 加载该计划的排除IP
		/// </summary>
		/// <param name="aExcludeIps"></param>
		private void SetListIP(string aExcludeIps)
		{
			try
			{
				// Both lists are cleared first, so loading replaces any earlier state instead of
				// merging with it.
				this._RawIPList.Clear();
				this._IpList.Clear();

				string _Words = "";
				if (!string.IsNullOrEmpty(aExcludeIps))
				{
					// The input must be a JSON array of strings. Null, an empty string or an empty
					// array leaves the editor text and the counter untouched.
					List<string> _ListIP = JsonHelper.Deserialize<List<string>>(aExcludeIps);

					if (_ListIP != null && _ListIP.Count > 0)
					{
						// 去重
						_ListIP = _ListIP.Distinct().ToList();
						ConcurrentDictionary<string, string> _Dic = new ConcurrentDictionary<string, string>();
						foreach (string _Item in _ListIP)
						{
							if (!_Dic.ContainsKey(_Item))
							{
								// Each distinct entry becomes one editor line and goes into both
								// the working list and the baseline. For [A, A, B] the editor gets
								// two lines and the counter shows 2, because the count is taken
								// after Distinct.
								_Words += _Item + UserPublicShieldingKeyword.ReadN();
								_Dic[_Item] = _Item;
								this._IpList.Add(_Item);

								// 有效的列表IP
								this._RawIPList[_Item] = _Item;
							}
						} // End foreach ...


						if (_Words != "")
						{
							// Cuts the text from its last carriage return onward, which drops the
							// separator after the final entry.
							_Words = _Words.Remove(_Words.LastIndexOf('\r'));
						}

						this.TextEditor_ExcludeIP.Text = _Words;
						this.Record_ExcludeIps.SelectedCountTextStr = _ListIP.Count.ToString();

					}

				}
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
			
		}
		/// <summary>
		/// 验证有效性
		/// </summary>
		/// <returns></returns>
		private bool CheckValid()
		{
			try
			{
				string _MatchIPStr = UserPublicShieldingKeyword.ReadMatchIP();
				// An empty working list skips validation. In Add mode it deletes every baseline
				// entry; in Replace mode it clears the list with null.
				if (this._IpList.Count > 0)
				{
					// 对编辑器中文本做有效性验证
					Regex _RegValid = new Regex(_MatchIPStr, RegexOptions.IgnoreCase);
					// 去重
					Dictionary<string, string> _DicTemple = new Dictionary<string, string>();

					// 对数量的验证
					if (this._IpList.Count > ExcludeIpsEdit.mMaxCount)
					{
						// The count limit is checked before any per-line check, and it is reported
						// without a row by passing -1.
						ValidResult _Valid = ErrorManager.GetValidationResult(901274);
						this.SetErrorMessage(_Valid, -1);
						return false;
					}


					// Checks stop at the first failing entry and report its 1-based position in
					// the working list. That position can differ from the editor line number once
					// blank or duplicate lines were dropped.
					for (int i = 0; i < this._IpList.Count; i++)
					{
						// 1、为空
						if (string.IsNullOrEmpty(this._IpList[i]))
						{
							ValidResult _Valid = ErrorManager.GetValidationResult(901272);
							this.SetErrorMessage(_Valid, i + 1);
							return false;
						}

						// 对IP的格式有效性验证
						if (!_RegValid.Match(this._IpList[i]).Success)
						{
							// 验证失败
							ValidResult _Valid = ErrorManager.GetValidationResult(901273);
							this.SetErrorMessage(_Valid, i + 1);
							return false;
						}

						// 去重
						if (!_DicTemple.ContainsKey(this._IpList[i]))
						{
							// 带掩码的格式（如 a.b.c.0/24）在底层会被当成全部IP，故不允许使用
							if (this._IpList[i].Contains("/") && !this._IpList[i].Contains(".*"))
							{
								// An entry with a slash is rejected unless it also contains ".*",
								// even if the format regex accepted it.
								ValidResult _Valid = ErrorManager.GetValidationResult(901273);
								this.SetErrorMessage(_Valid, i + 1);
								return false;
							}

							_DicTemple[this._IpList[i]] = this._IpList[i];
						}

					} // End for ...


					// 1、计算替换
					if (this.CheckBox_Replace.Visibility == Visibility.Visible &&
						this.CheckBox_Replace.IsChecked != null &&
						this.CheckBox_Replace.IsChecked == false)
					{
						// 新增
						this.ReturnData.EditType = PlanEditType.Add;

						// 删除
						if (this._RawIPList.Count > 0)
						{
							// Add mode is chosen only when the checkbox is visible and explicitly
							// unchecked; an indeterminate state falls to Replace. Deletions are
							// baseline entries missing from the edited set, and additions are
							// edited entries missing from the baseline. For example, baseline {A,
							// B} and edited {B, C} give Delete [A] and Add [C].
							foreach (string _IPKey in this._RawIPList.Keys)
							{
								if (!_DicTemple.ContainsKey(_IPKey))
								{
									if (this.ReturnData.CommonExcludeIpsDelete == null)
									{
										// The delete list and the add list are created only when
										// needed, so each stays null if it has no entries.
										this.ReturnData.CommonExcludeIpsDelete = new List<string>();
									}

									this.ReturnData.CommonExcludeIpsDelete.Add(_IPKey);
								}
							} // End ...
						} // End if ...

						// 追加
						if (_DicTemple.Count > 0)
						{
							foreach (string _IPKey in _DicTemple.Keys)
							{
								if (!this._RawIPList.ContainsKey(_IPKey))
								{
									if (this.ReturnData.CommonExcludeIpsAdd == null)
									{
										this.ReturnData.CommonExcludeIpsAdd = new List<string>();
									}

									this.ReturnData.CommonExcludeIpsAdd.Add(_IPKey);
								}
							} // End for ...
						}

					}
					else // 2、替换
					{
						this.ReturnData.EditType = PlanEditType.Replace;
						// Replace mode sends the full de-duplicated edited set.
						this.ReturnData.ReplaceExcludeIps = _DicTemple.Values.ToList();
					}
				} // End if ...
				else // 没有IP 传入
				{
					// 1、计算替换
					if (this.CheckBox_Replace.Visibility == Visibility.Visible &&
						this.CheckBox_Replace.IsChecked != null &&
						this.CheckBox_Replace.IsChecked == false)
					{
						// 新增
						this.ReturnData.EditType = PlanEditType.Add;

						// 删除
						if (this._RawIPList.Count > 0)
						{
							// With nothing left in the editor, every baseline entry is marked for
							// deletion.
							if (this.ReturnData.CommonExcludeIpsDelete == null)
							{
								this.ReturnData.CommonExcludeIpsDelete = new List<string>();
							}

							foreach (string _IPKey in this._RawIPList.Keys)
							{
								this.ReturnData.CommonExcludeIpsDelete.Add(_IPKey);
							} // End ...
						} // End if ...
						
					}
					else // 2、替换
					{
						this.ReturnData.EditType = PlanEditType.Replace;
						// An empty editor in Replace mode yields null rather than an empty list.
						this.ReturnData.ReplaceExcludeIps = null;
					}
					
				}

				// 确保有序
				if (this.ReturnData.CommonExcludeIpsAdd != null && this.ReturnData.CommonExcludeIpsAdd.Count > 0)
				{
					// Each result list is sorted with the default string comparer, so the output
					// does not depend on editor or dictionary order.
					this.ReturnData.CommonExcludeIpsAdd.Sort();
				}

				if (this.ReturnData.CommonExcludeIpsDelete != null && this.ReturnData.CommonExcludeIpsDelete.Count > 0)
				{
					this.ReturnData.CommonExcludeIpsDelete.Sort();
				}

				if (this.ReturnData.ReplaceExcludeIps != null && this.ReturnData.ReplaceExcludeIps.Count > 0)
				{
					this.ReturnData.ReplaceExcludeIps.Sort();
				}

				return true;
			}
			catch (Exception ex)
			{
				// Any exception is logged and treated as invalid, so the window stays open and
				// ReturnResult stays false.
				LogHelper.Log.Print.Error(ex);
				return false;
			}
		}
		/// <summary>
		/// 设置错误信息
		/// </summary>
		/// <param name="_Valid"></param>
		private void SetErrorMessage(ValidResult _Valid, int aRow)
		{
			try
			{
				// -1 means the error concerns the whole list, so no row prefix is added.
				if (aRow == -1)
				{
					this.Label_Error.Content = _Valid.Message;
					return;
				}

				string _Temple = UserPublicShieldingKeyword.ReadTemple();
				// The template is formatted with the 1-based row and placed before the message;
				// for example, row 3 fills the template's placeholder with 3.
				_Temple = string.Format(_Temple, aRow);

				this.Label_Error.Content = _Temple + _Valid.Message;
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
			}
		}

		#endregion


	} // End class ...
}

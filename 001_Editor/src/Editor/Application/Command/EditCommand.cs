/*
 * Applies user edits to account, plan, group, idea, keyword and many promotion-item records, each
 * as a tracked task that runs behind a modal progress dialog. Each public entry point first
 * records a tracking click for its data type, then asks CommandManager for a task bound to the
 * matching private worker, and shows a TaskProgressBar with the key, the selected ids, the column
 * name and the new value packed into an object array. The worker unpacks that array by position,
 * checks for cancellation, picks a business-layer edit call by column name, refreshes the center
 * view and the tree for the key, and then completes the task. The completion status is true on
 * success, false on a false result, and null when the task was cancelled or an exception was
 * caught.
 */
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using System;
using System.Runtime.CompilerServices;

namespace Editor.Application.Command
{
	/// <summary>
	/// Holds only static members; the constructor keeps no state, so every edit depends only on its
	/// arguments and on the shared managers it calls.
	/// </summary>
	public class EditCommand
	{
		public EditCommand()
		{
		}

		/// <summary>
		/// Sends one click event to the tracking manager before any edit task is created. It uses
		/// fixed module and event codes and a detail string made from the prefix "2,4," followed by
		/// the text the enum extension attaches to the data type. Any change to that detail format
		/// changes how the event is reported.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void TrackingEdit(EDataType eDataType)
		{
			Privonex.Tracking.TrackingManager.Click((Privonex.Tracking.model.EModuleCode)201, 164L, "2,4," + Pro.Common.EnumExtensions.GetAttachBinderData(eDataType), (Privonex.Tracking.EDepth)0, "");
		}

		/// <summary>
		/// Entry point for an account-level edit, which has no selected-id list; the key alone
		/// identifies the record. The column and value pair must be one that DoAccountEdit
		/// recognises, otherwise the worker completes as a failure without editing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Account_Edit(DBKey aKey, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.Account);
			// The returned command wraps DoAccountEdit as its work handler; the task type and the
			// trailing flag are the same values every entry point in this class passes.
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "账户设置", new TaskCommand.WorkEventHandler(EditCommand.DoAccountEdit), ETaskType.SwitchProgress, true);

			// When no command comes back, no dialog is shown and the worker never runs, so the
			// edit is silently skipped.
			if (taskCommand != null)
			{
				// The worker reads its arguments by position, so this array must stay in the order
				// key, column, value; the account variant is the only one with three entries
				// instead of four.
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for account edits, run through the progress dialog's task. The outer try turns
		/// any exception, including a bad cast of the value, into an error completion, so the
		/// dialog is always given a final status.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoAccountEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				// Cancellation is checked once, before anything is read or written; a cancel
				// request that arrives later is not checked again here and can only be seen by the
				// business-layer call, which receives the task.
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				// The key uses a soft cast and becomes null if slot 0 holds another type, while
				// the column uses a hard cast and throws for a non-string value, which the catch
				// below reports.
				DBKey aKey = aArgs[0] as DBKey;
				string column = (string)aArgs[1];
				object value = aArgs[2];
				bool result = false;

				// Column names are compared with ordinal, case-sensitive string equality, so
				// "budget" matches nothing. An unmatched column leaves result false, and the task
				// still refreshes the views and then reports failure.
				if (column == "Budget")
				{
					// Unboxing requires the boxed value to be a double: a boxed int 500 throws
					// InvalidCastException here, while 500.0 passes through to
					// BAccount.EditBudget.
					double budget = (double)value;
					result = BAccount.EditBudget(aTask, aKey, budget);
				}
				else if (column == "ExcludeIps")
				{
					// For accounts the excluded IPs arrive as a plain string, unlike the plan
					// worker, which expects an ExcludeIpsModel for the same column name.
					string excludeIps = (string)value;
					result = BAccount.EditExcludeIps(aTask, aKey, excludeIps);
				}
				else if (column == "Regions")
				{
					string regions = (string)value;
					result = BAccount.EditRegions(aTask, aKey, regions);
				}
				// Both views are refreshed before completion, and this happens even when the edit
				// returned false, so they show the current state of the key in either case. An
				// exception thrown before this point skips the refresh.
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				// The nullable true or false passed to Complate separates a finished submission
				// from the null status used for cancellation and errors.
				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				// The exception is logged, then the task is completed with a null status so the
				// dialog does not wait forever on a failed worker.
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for plan edits that can apply one column change to several plans at once,
		/// identified by the selected ids, within the data set the key points to.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Plan_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.Plan);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "推广计划设置", new TaskCommand.WorkEventHandler(EditCommand.DoPlanEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				// Slot order here is key, selected ids, column, value, matching the indices 0 to 3
				// that DoPlanEdit reads.
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for plan edits; the steps match DoAccountEdit, but the selected id list is passed
		/// through to every BPlan call so one change covers all chosen plans.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoPlanEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				// A soft cast: if slot 1 is not a List<long>, the list is null and is handed on as
				// null to the BPlan method.
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				// Plans support eight columns. Scalar ones take a double or string, enum ones take
				// EPause or EShowProb, and the JSON-named columns take model objects instead of
				// raw JSON text.
				if (column == "Budget")
				{
					double budget = (double)value;
					result = BPlan.EditBudget(aTask, aKey, aSelectedUuid, budget);
				}
				else if (column == "Name")
				{
					string name = (string)value;
					result = BPlan.EditName(aTask, aKey, aSelectedUuid, name);
				}
				else if (column == "NegativeWordsJSON")
				{
					// Although the column is named NegativeWordsJSON, the value must already be a
					// NegativeWordModel; passing the JSON string would fail the cast and end in
					// the error completion.
					NegativeWordModel negativeWord = (NegativeWordModel)value;
					result = BPlan.EditNegativeWord(aTask, aKey, aSelectedUuid, negativeWord);
				}
				else if (column == "Pause")
				{
					EPause pause = (EPause)value;
					result = BPlan.EditPause(aTask, aKey, aSelectedUuid, pause);
				}
				else if (column == "ShowProb")
				{
					EShowProb showProb = (EShowProb)value;
					result = BPlan.EditShowProb(aTask, aKey, aSelectedUuid, showProb);
				}
				else if (column == "RegionsJSON")
				{
					// Region edits for plans carry a PlanRegionEditModel, while the account worker
					// takes regions as a string under a different column name, Regions.
					PlanRegionEditModel regions = (PlanRegionEditModel)value;
					result = BPlan.EditRegions(aTask, aKey, aSelectedUuid, regions);
				}
				else if (column == "ExcludeIps")
				{
					ExcludeIpsModel excludeIps = (ExcludeIpsModel)value;
					result = BPlan.EditExcludeIps(aTask, aKey, aSelectedUuid, excludeIps);
				}
				else if (column == "Schedule")
				{
					ScheduleEditModel schedule = (ScheduleEditModel)value;
					result = BPlan.EditSchedule(aTask, aKey, aSelectedUuid, schedule);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for editing the selected groups under the key; the column set differs from
		/// plans, for example Price takes the place of Budget.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Group_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.Group);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置推广组", new TaskCommand.WorkEventHandler(EditCommand.DoGroupEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for group edits with the same cancel, unpack, dispatch, refresh and complete
		/// sequence as the other workers; only the recognised columns and the BGroup targets are
		/// specific to groups.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoGroupEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				// Price must be a boxed double. AdPlatformOS expects an EAdPlatformOS and Ratio
				// expects a PriceRatioEditModel; any other column name falls through as a failed
				// submission.
				if (column == "Price")
				{
					double price = (double)value;
					result = BGroup.EditPrice(aTask, aKey, aSelectedUuid, price);
				}
				else if (column == "Name")
				{
					string name = (string)value;
					result = BGroup.EditName(aTask, aKey, aSelectedUuid, name);
				}
				else if (column == "NegativeWordsJSON")
				{
					NegativeWordModel negativeWord = (NegativeWordModel)value;
					result = BGroup.EditNegativeWord(aTask, aKey, aSelectedUuid, negativeWord);
				}
				else if (column == "Pause")
				{
					EPause pause = (EPause)value;
					result = BGroup.EditPause(aTask, aKey, aSelectedUuid, pause);
				}
				else if (column == "AdPlatformOS")
				{
					EAdPlatformOS adPlatformOS = (EAdPlatformOS)value;
					result = BGroup.EditAdPlatformOS(aTask, aKey, aSelectedUuid, adPlatformOS);
				}
				else if (column == "Ratio")
				{
					PriceRatioEditModel ratio = (PriceRatioEditModel)value;
					result = BGroup.EditRatio(aTask, aKey, aSelectedUuid, ratio);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for editing the selected ideas; only the five columns handled in DoIdeaEdit
		/// have any effect.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Idea_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.Idea);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置创意", new TaskCommand.WorkEventHandler(EditCommand.DoIdeaEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for idea edits. Every supported column except Pause carries a string, so a value
		/// of the wrong type throws at its cast and ends in the error completion.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoIdeaEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				// Title, Desc1, VisitUrl and ShowUrl each go to their own BIdea method; there is
				// no shared default branch, so a new text column needs its own branch here.
				if (column == "Title")
				{
					string title = (string)value;
					result = BIdea.EditTitle(aTask, aKey, aSelectedUuid, title);
				}
				else if (column == "Desc1")
				{
					string desc1 = (string)value;
					result = BIdea.EditDesc1(aTask, aKey, aSelectedUuid, desc1);
				}
				else if (column == "VisitUrl")
				{
					string visitUrl = (string)value;
					result = BIdea.EditVisitUrl(aTask, aKey, aSelectedUuid, visitUrl);
				}
				else if (column == "ShowUrl")
				{
					string showUrl = (string)value;
					result = BIdea.EditShowUrl(aTask, aKey, aSelectedUuid, showUrl);
				}
				else if (column == "Pause")
				{
					EPause pause = (EPause)value;
					result = BIdea.EditPause(aTask, aKey, aSelectedUuid, pause);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for editing the selected keywords with one column change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Keyword_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.Keyword);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置关键词", new TaskCommand.WorkEventHandler(EditCommand.DoKeywordEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for keyword edits, following the same task protocol as the other workers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoKeywordEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				// MatchType unboxes to EMatchType, Price to double, and Word and VisitUrl to
				// string. A price given as a boxed decimal or int would throw here rather than
				// convert.
				if (column == "MatchType")
				{
					EMatchType matchType = (EMatchType)value;
					result = BKeyword.EditMatchType(aTask, aKey, aSelectedUuid, matchType);
				}
				else if (column == "Pause")
				{
					EPause pause = (EPause)value;
					result = BKeyword.EditPause(aTask, aKey, aSelectedUuid, pause);
				}
				else if (column == "VisitUrl")
				{
					string visitUrl = (string)value;
					result = BKeyword.EditVisitUrl(aTask, aKey, aSelectedUuid, visitUrl);
				}
				else if (column == "Price")
				{
					double price = (double)value;
					result = BKeyword.EditPrice(aTask, aKey, aSelectedUuid, price);
				}
				else if (column == "Word")
				{
					string word = (string)value;
					result = BKeyword.EditWord(aTask, aKey, aSelectedUuid, word);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected Android promotion items; any column other than Pause is
		/// accepted and routed to a generic string edit.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Android_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.Android);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置应用推广", new TaskCommand.WorkEventHandler(EditCommand.DoAndroidEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for Android items. It uses a two-way split: Pause is handled by a typed call, and
		/// every other column goes to BAndroid.EditDefault together with its column name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoAndroidEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				// Only Pause is matched exactly; a misspelled Pause would fall into the default
				// branch and be treated as a string column.
				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BAndroid.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					// The soft cast turns a non-string value into null instead of throwing, so the
					// default edit may receive null; what it does with null is decided by
					// BAndroid.EditDefault.
					string newValue = value as string;
					result = BAndroid.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected iOS promotion items; same argument layout and flow as
		/// Android_Edit, with its own data type for tracking.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Ios_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.IOS);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置应用推广", new TaskCommand.WorkEventHandler(EditCommand.DoIosEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for iOS items: Pause goes to BIos.EditPause, and every other column is passed by
		/// name to BIos.EditDefault.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoIosEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BIos.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					// A non-string value becomes null here instead of raising an error, unlike the
					// typed casts used for Pause.
					string newValue = value as string;
					result = BIos.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected phone promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Phone_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.Phone);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置应用推广", new TaskCommand.WorkEventHandler(EditCommand.DoPhoneEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for phone items. The default branch differs from the string-based workers: it
		/// expects a phone library item object and does not pass the column name on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoPhoneEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BPhone.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					// The soft cast yields null for any other type, and because the column name is
					// not passed, BPhone.EditDefault has only the item to decide what to change.
					Privonex.shenmaapi.Model.PhoneLibItem phone = value as Privonex.shenmaapi.Model.PhoneLibItem;
					result = BPhone.EditDefault(aTask, aKey, aSelectedUuid, phone);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected sublink promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Sublink_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.Sublink);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置超链推广", new TaskCommand.WorkEventHandler(EditCommand.DoSublinkEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for sublink items, splitting Pause from all other columns, which are sent as
		/// strings with their column name to BSublink.EditDefault.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSublinkEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSublink.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSublink.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected highlight promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Highlight_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.Highlight);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置创新创意", new TaskCommand.WorkEventHandler(EditCommand.DoHighlightEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for highlight items; like the phone worker, its default branch takes a library
		/// object, a logo item here, and omits the column name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoHighlightEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BHighlight.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					// A value that is not a logo library item becomes null and is passed on as
					// such to BHighlight.EditDefault.
					Privonex.shenmaapi.Model.LogoLibItem logo = value as Privonex.shenmaapi.Model.LogoLibItem;
					result = BHighlight.EditDefault(aTask, aKey, aSelectedUuid, logo);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected CSS-style promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorCss_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorCss);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置CSS样式推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorCssEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for CSS-style items: a typed pause edit or a generic string edit carrying the
		/// column name, followed by the shared refresh and completion steps.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorCssEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorCss.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorCss.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected advanced Android promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorAndroid_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorAndroid);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置高级应用推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorAndroidEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for advanced Android items; same Pause or default split, with BSeniorAndroid as
		/// the target.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorAndroidEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorAndroid.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorAndroid.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected image-and-link promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorImgLink_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorImgLink);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置图片和超链推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorImgLinkEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for image-and-link items, routing non-Pause columns as strings to
		/// BSeniorImgLink.EditDefault.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorImgLinkEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorImgLink.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorImgLink.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected advanced golden-area promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorGolden_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorGolden);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置高级金刚区推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorGoldenEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for golden-area items; the cancellation check, positional unpacking and
		/// completion statuses are the same as in every other worker.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorGoldenEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorGolden.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorGolden.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected advanced multi-package Android items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorAndroidMulti_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorAndroidMulti);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置高级应用分包推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorAndroidMultiEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for multi-package Android items, with BSeniorAndroidMulti as the edit target.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorAndroidMultiEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorAndroidMulti.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorAndroidMulti.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected advanced booth promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorBooth_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorBooth);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置高级飘红推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorBoothEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for booth items; non-Pause columns are sent as strings, or as null for non-string
		/// values, with their column name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorBoothEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorBooth.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorBooth.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected advanced banner promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorBanner_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorBanner);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置高级横幅推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorBannerEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for banner items, dispatching to BSeniorBanner.EditPause or
		/// BSeniorBanner.EditDefault.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorBannerEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorBanner.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorBanner.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected advanced booking promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorBooking_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorBooking);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置高级订单型预约推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorBookingEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for booking items with the same two-branch dispatch, targeting BSeniorBooking.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorBookingEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorBooking.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorBooking.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected detail-page promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorDetail_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorDetail);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置详情页推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorDetailEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for detail-page items, dispatching to BSeniorDetail with the column name on the
		/// default branch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorDetailEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorDetail.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorDetail.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected advanced iOS promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorIos_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorIos);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置高级应用推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorIosEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for advanced iOS items; the Pause value must unbox to EPause, and other values go
		/// through as strings to BSeniorIos.EditDefault.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorIosEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorIos.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorIos.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected advanced multi-package iOS items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorIosMulti_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorIosMulti);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置高级应用分包推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorIosMultiEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for multi-package iOS items, targeting BSeniorIosMulti.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorIosMultiEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorIosMulti.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorIosMulti.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}

		/// <summary>
		/// Entry point for the selected advanced hunter promotion items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SeniorHunter_Edit(DBKey aKey, System.Collections.Generic.List<long> aSelectedUuid, string aColumn, object aValue)
		{
			EditCommand.TrackingEdit(EDataType.SeniorHunter);
			TaskCommand taskCommand = CommandManager.CreateCommand(aKey, "设置高级猎鹰推广", new TaskCommand.WorkEventHandler(EditCommand.DoSeniorHunterEdit), ETaskType.SwitchProgress, true);

			if (taskCommand != null)
			{
				new TaskProgressBar(taskCommand, true, false, false).ShowDialog(new object[]
				{
					aKey,
					aSelectedUuid,
					aColumn,
					aValue
				});
			}
		}

		/// <summary>
		/// Worker for hunter items: it checks for cancellation, unpacks four positional arguments,
		/// dispatches Pause or the default string edit to BSeniorHunter, refreshes both views, and
		/// completes with true, false or a null error status.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DoSeniorHunterEdit(TaskCommand aTask, object[] aArgs)
		{
			try
			{
				bool isCancel = aTask.IsCancel;
				if (isCancel)
				{
					aTask.Complate(null, null, "取消任务", 0);
					return;
				}
				DBKey aKey = aArgs[0] as DBKey;
				System.Collections.Generic.List<long> aSelectedUuid = aArgs[1] as System.Collections.Generic.List<long>;
				string column = (string)aArgs[2];
				object value = aArgs[3];
				bool result = false;

				if (column == "Pause")
				{
					EPause ePause = (EPause)value;
					result = BSeniorHunter.EditPause(aTask, aKey, aSelectedUuid, ePause);
				}
				else
				{
					string newValue = value as string;
					result = BSeniorHunter.EditDefault(aTask, aKey, aSelectedUuid, newValue, column);
				}
				// As in every worker, the refresh comes before Complate, so the views are updated
				// before the dialog receives its final status.
				MainManager.ToDisplayCenter(aKey);
				MainManager.ToDisplayTree(aKey);

				if (result)
				{
					aTask.Complate(new bool?(true), null, "提交成功", 0);
					return;
				}
				aTask.Complate(new bool?(false), null, "提交失败", 0);
			}
			catch (Exception ex)
			{
				// Errors are logged before completion, so the log entry exists even if completing
				// the task also fails.
				LogHelper.Log.Print.Error(ex);
				aTask.Complate(null, null, "发生错误", 0);
			}
		}
	}
}

/*
 * Runs copy, cut and paste for several kinds of editor data (SeniorCss paste, SeniorAndroid,
 * SeniorImgLink, SeniorGolden, and a Shape copy) as task commands. Each internal entry method
 * records a tracking event and asks CommandManager.CreateCommand for a TaskCommand bound to a
 * private worker. When a command is created, it opens a TaskProgressBar with an args array of key,
 * uuid list and model. Copy and cut workers store the key and uuids in the static
 * CopyCutPasteHelper, tagged with the operation type and data kind. Paste workers hand the target
 * key, uuids and paste model to the matching BSenior*.Paste, refresh the center and tree displays,
 * and clear the helper after a successful paste of cut data. A worker whose opening Check holds
 * ends by calling Complate with true, false or null.
 */
namespace Editor.Application.Command
{
	public partial class CopyCutPasteCommand
	{
		/// <summary>
		/// Worker for a SeniorCss paste; args must hold the DBKey at 0, the uuid list at 1 and the
		/// CopyCutPasteModel at 2. NoInlining stops the JIT from folding this method into its
		/// caller, as on every method here. The result goes back only through Complate: true when
		/// BSeniorCss.Paste succeeds, false when it reports failure, null for a cancel or any
		/// exception.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DoPasteCss(Editor.Domain.Common.TaskCommand command, object[] args)
		{
			// Unless this check holds, the method returns at once, before the cancel test, and never
			// calls Complate.
			if (!Obfuscator.Hidden.Check(3896))
			{
				return;
			}
			try
			{
				// Cancellation is tested once, before any argument is read; a cancel requested
				// after this point is not seen by this method itself.
				if (command.IsCancel)
				{
					command.Complate(null, null, Obfuscator.Hidden.Text(117776), 0);
					return;
				}
				// The as casts yield null instead of throwing when a slot holds another type, so a
				// wrong slot is passed on as null; a null model with a true result throws at
				// model.EditType and lands in the catch block.
				Editor.Domain.Common.DBKey dbKey = args[0] as Editor.Domain.Common.DBKey;
				System.Collections.Generic.List<long> uuids = args[1] as System.Collections.Generic.List<long>;
				Editor.Domain.Common.CopyCutPasteModel model = args[2] as Editor.Domain.Common.CopyCutPasteModel;
				bool ok = Editor.BLL.EditorDB.BSeniorCss.Paste(command, dbKey, uuids, model);
				// Both views are refreshed before the result is examined, so the center and tree
				// are redrawn after a failed paste as well as a successful one.
				Editor.Application.Manager.MainManager.ToDisplayCenter(dbKey);
				Editor.Application.Manager.MainManager.ToDisplayTree(dbKey);
				if (ok)
				{
					// Only a successful paste of cut data empties the shared helper; copied data
					// is left in place, and a failed cut paste keeps its data as well.
					if (model.EditType == Editor.Domain.Common.CopyCutPasteType.Cut)
					{
						Editor.Domain.Common.CopyCutPasteHelper.Clear();
					}
					command.Complate(true, null, Obfuscator.Hidden.Text(117784), 0);
				}
				else
				{
					// false, not null, marks that Paste ran and reported failure, which keeps this
					// case apart from the cancel and exception paths.
					command.Complate(false, null, Obfuscator.Hidden.Text(117792), 0);
				}
			}
			catch (System.Exception ex)
			{
				// Any exception from the casts, Paste, the display refreshes or Clear is logged,
				// and the command is still completed, with null as the result.
				LogHelper.Log.Print.Error(ex);
				command.Complate(null, null, Obfuscator.Hidden.Text(117800), 0);
			}
		}

		/// <summary>
		/// Starts copying selected SeniorAndroid items. The selection model travels in the args
		/// array, but the copy worker discards it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CopyAndroid(Editor.Domain.Common.DBKey dbKey, System.Collections.Generic.List<long> aSelectUuids, Editor.Domain.Common.Export.ExportSelectModel selectModel)
		{
			// Tracking runs first and is not undone when CreateCommand returns null, so a copy
			// that never starts is still recorded.
			Editor.Application.Command.CopyCutPasteCommand.TrackingCopy(Editor.Domain.CommEnum.EDataType.SeniorAndroid);
			// DoCopyAndroid is bound as the worker delegate; dbKey goes to CreateCommand and also
			// into the args array.
			Editor.Domain.Common.TaskCommand taskCommand = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(117808), DoCopyAndroid, Editor.Domain.CommEnum.ETaskType.ProgressBarIndeterminate, true);
			// A null command means no task was created; the method then shows no dialog and does
			// nothing more.
			if (taskCommand != null)
			{
				Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(taskCommand, true, false, false);
				// The order key, uuids, model is the contract with DoCopyAndroid, which reads
				// args[0], args[1] and args[2] by position; reordering one side without the other
				// breaks the casts.
				taskProgressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
			}
		}

		/// <summary>
		/// Worker for SeniorAndroid copy: records the selection in CopyCutPasteHelper as Copy data
		/// and calls no BSenior class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DoCopyAndroid(Editor.Domain.Common.TaskCommand command, object[] args)
		{
			// Unless this check holds, nothing is copied and the command is left uncompleted by this
			// method.
			if (!Obfuscator.Hidden.Check(3900))
			{
				return;
			}
			try
			{
				// As in the paste workers, a cancel seen here completes with null and stores
				// nothing in the helper.
				if (command.IsCancel)
				{
					command.Complate(null, null, Obfuscator.Hidden.Text(117824), 0);
					return;
				}
				Editor.Domain.Common.DBKey dbKey = args[0] as Editor.Domain.Common.DBKey;
				System.Collections.Generic.List<long> uuids = args[1] as System.Collections.Generic.List<long>;
				// The selection model in args[2] is read and thrown away; only the key and uuid
				// list reach SetData.
				_ = args[2];
				System.Windows.Application current = System.Windows.Application.Current;
				// The empty action runs through the WPF dispatcher. It completes before SetData,
				// because InvokeHelper.Invoke is given the Application to marshal onto the UI
				// thread.
				InvokeHelper.Invoke(current, () => { }, System.Windows.Threading.DispatcherPriority.Normal);
				// Copy and SeniorAndroid tag the stored uuids; a paste with a Cut model clears the
				// helper again, as DoPasteAndroid shows.
				Editor.Domain.Common.CopyCutPasteHelper.SetData(Editor.Domain.Common.CopyCutPasteType.Copy, Editor.Domain.CommEnum.EDataType.SeniorAndroid, dbKey, uuids);
				// Success here means only that the dispatcher call and SetData returned without
				// throwing.
				command.Complate(true, null, Obfuscator.Hidden.Text(117832), 0);
			}
			catch (System.Exception ex)
			{
				// A failed SetData or dispatcher call is logged and completed with null, the same
				// result a cancel gives.
				LogHelper.Log.Print.Error(ex);
				command.Complate(null, null, Obfuscator.Hidden.Text(117840), 0);
			}
		}

		/// <summary>
		/// Same flow as CopyAndroid, but it records a cut and binds DoCutAndroid; the selected
		/// items are not removed by this method.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CutAndroid(Editor.Domain.Common.DBKey dbKey, System.Collections.Generic.List<long> aSelectUuids, Editor.Domain.Common.Export.ExportSelectModel selectModel)
		{
			Editor.Application.Command.CopyCutPasteCommand.TrackingCut(Editor.Domain.CommEnum.EDataType.SeniorAndroid);
			Editor.Domain.Common.TaskCommand taskCommand = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(117848), DoCutAndroid, Editor.Domain.CommEnum.ETaskType.ProgressBarIndeterminate, true);
			// When no command is created, the cut is only tracked and the helper is left
			// untouched.
			if (taskCommand != null)
			{
				Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(taskCommand, true, false, false);
				taskProgressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
			}
		}

		/// <summary>
		/// Worker for SeniorAndroid cut. The positive if around the body behaves like the early
		/// return in the copy worker: a false Check leaves the command without any Complate call
		/// from here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DoCutAndroid(Editor.Domain.Common.TaskCommand command, object[] args)
		{
			if (Obfuscator.Hidden.Check(3904))
			{
				try
				{
					if (command.IsCancel)
					{
						command.Complate(null, null, Obfuscator.Hidden.Text(117864), 0);
						return;
					}
					Editor.Domain.Common.DBKey dbKey = args[0] as Editor.Domain.Common.DBKey;
					System.Collections.Generic.List<long> uuids = args[1] as System.Collections.Generic.List<long>;
					_ = args[2];
					System.Windows.Application current = System.Windows.Application.Current;
					InvokeHelper.Invoke(current, () => { }, System.Windows.Threading.DispatcherPriority.Normal);
					// Cut is the value the paste workers compare model.EditType against before
					// they clear the helper.
					Editor.Domain.Common.CopyCutPasteHelper.SetData(Editor.Domain.Common.CopyCutPasteType.Cut, Editor.Domain.CommEnum.EDataType.SeniorAndroid, dbKey, uuids);
					command.Complate(true, null, Obfuscator.Hidden.Text(117872), 0);
				}
				catch (System.Exception ex)
				{
					LogHelper.Log.Print.Error(ex);
					command.Complate(null, null, Obfuscator.Hidden.Text(117880), 0);
				}
			}
		}

		/// <summary>
		/// Starts pasting SeniorAndroid data; aParentUuidList goes into args[1] and pasteModel,
		/// which carries the EditType the worker tests, into args[2].
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PasteAndroid(Editor.Domain.Common.DBKey dbKey, System.Collections.Generic.List<long> aParentUuidList, Editor.Domain.Common.CopyCutPasteModel pasteModel)
		{
			Editor.Application.Command.CopyCutPasteCommand.TrackingPaste(Editor.Domain.CommEnum.EDataType.SeniorAndroid);
			Editor.Domain.Common.TaskCommand taskCommand = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(117888), DoPasteAndroid, Editor.Domain.CommEnum.ETaskType.ProgressBarIndeterminate, true);
			if (taskCommand != null)
			{
				Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(taskCommand, true, false, false);
				// The array order must match the casts in DoPasteAndroid: key at 0, parent uuids
				// at 1, model at 2.
				taskProgressBar.ShowDialog(new object[] { dbKey, aParentUuidList, pasteModel });
			}
		}

		/// <summary>
		/// Worker for SeniorAndroid paste, with the same steps and Complate results as DoPasteCss
		/// but with BSeniorAndroid doing the paste.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DoPasteAndroid(Editor.Domain.Common.TaskCommand command, object[] args)
		{
			if (Obfuscator.Hidden.Check(3908))
			{
				try
				{
					if (command.IsCancel)
					{
						command.Complate(null, null, Obfuscator.Hidden.Text(117904), 0);
						return;
					}
					Editor.Domain.Common.DBKey dbKey = args[0] as Editor.Domain.Common.DBKey;
					System.Collections.Generic.List<long> uuids = args[1] as System.Collections.Generic.List<long>;
					Editor.Domain.Common.CopyCutPasteModel model = args[2] as Editor.Domain.Common.CopyCutPasteModel;
					// Example: if Paste returns false for a cut, both views refresh, the helper
					// keeps the cut data and Complate gets false.
					bool ok = Editor.BLL.EditorDB.BSeniorAndroid.Paste(command, dbKey, uuids, model);
					Editor.Application.Manager.MainManager.ToDisplayCenter(dbKey);
					Editor.Application.Manager.MainManager.ToDisplayTree(dbKey);
					if (ok)
					{
						// The test reads the model, not the helper, so a Cut model clears the
						// helper whatever the helper holds at that moment.
						if (model.EditType == Editor.Domain.Common.CopyCutPasteType.Cut)
						{
							Editor.Domain.Common.CopyCutPasteHelper.Clear();
						}
						command.Complate(true, null, Obfuscator.Hidden.Text(117912), 0);
					}
					else
					{
						// A false result leaves the helper as it was, whether it holds copied or
						// cut data.
						command.Complate(false, null, Obfuscator.Hidden.Text(117920), 0);
					}
				}
				catch (System.Exception ex)
				{
					LogHelper.Log.Print.Error(ex);
					command.Complate(null, null, Obfuscator.Hidden.Text(117928), 0);
				}
			}
		}

		/// <summary>
		/// Starts copying selected SeniorImgLink items through DoCopyImgLink; the flow matches
		/// CopyAndroid, including the unread selection model.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CopyImgLink(Editor.Domain.Common.DBKey dbKey, System.Collections.Generic.List<long> aSelectUuids, Editor.Domain.Common.Export.ExportSelectModel selectModel)
		{
			Editor.Application.Command.CopyCutPasteCommand.TrackingCopy(Editor.Domain.CommEnum.EDataType.SeniorImgLink);
			Editor.Domain.Common.TaskCommand taskCommand = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(117936), DoCopyImgLink, Editor.Domain.CommEnum.ETaskType.ProgressBarIndeterminate, true);
			if (taskCommand != null)
			{
				Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(taskCommand, true, false, false);
				taskProgressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
			}
		}

		/// <summary>
		/// Worker for SeniorImgLink copy; like DoCopyAndroid it stores the key and uuids in the
		/// helper as Copy data and ignores args[2].
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DoCopyImgLink(Editor.Domain.Common.TaskCommand command, object[] args)
		{
			// Unless this check holds, the copy is skipped entirely, including the Complate call.
			if (!Obfuscator.Hidden.Check(3912))
			{
				return;
			}
			try
			{
				if (command.IsCancel)
				{
					command.Complate(null, null, Obfuscator.Hidden.Text(117952), 0);
					return;
				}
				Editor.Domain.Common.DBKey dbKey = args[0] as Editor.Domain.Common.DBKey;
				System.Collections.Generic.List<long> uuids = args[1] as System.Collections.Generic.List<long>;
				_ = args[2];
				System.Windows.Application current = System.Windows.Application.Current;
				InvokeHelper.Invoke(current, () => { }, System.Windows.Threading.DispatcherPriority.Normal);
				// The data kind SeniorImgLink is what sets this stored selection apart from
				// Android or Golden data in the shared helper.
				Editor.Domain.Common.CopyCutPasteHelper.SetData(Editor.Domain.Common.CopyCutPasteType.Copy, Editor.Domain.CommEnum.EDataType.SeniorImgLink, dbKey, uuids);
				command.Complate(true, null, Obfuscator.Hidden.Text(117960), 0);
			}
			catch (System.Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				command.Complate(null, null, Obfuscator.Hidden.Text(117968), 0);
			}
		}

		/// <summary>
		/// Starts a SeniorImgLink cut through DoCutImgLink; only tracking and command creation
		/// happen here before the dialog opens.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CutImgLink(Editor.Domain.Common.DBKey dbKey, System.Collections.Generic.List<long> aSelectUuids, Editor.Domain.Common.Export.ExportSelectModel selectModel)
		{
			Editor.Application.Command.CopyCutPasteCommand.TrackingCut(Editor.Domain.CommEnum.EDataType.SeniorImgLink);
			Editor.Domain.Common.TaskCommand taskCommand = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(117976), DoCutImgLink, Editor.Domain.CommEnum.ETaskType.ProgressBarIndeterminate, true);
			if (taskCommand != null)
			{
				Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(taskCommand, true, false, false);
				taskProgressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
			}
		}

		/// <summary>
		/// Worker for SeniorImgLink cut; it differs from DoCopyImgLink only in passing Cut to
		/// SetData and in its messages.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DoCutImgLink(Editor.Domain.Common.TaskCommand command, object[] args)
		{
			if (Obfuscator.Hidden.Check(3916))
			{
				try
				{
					if (command.IsCancel)
					{
						command.Complate(null, null, Obfuscator.Hidden.Text(117992), 0);
						return;
					}
					Editor.Domain.Common.DBKey dbKey = args[0] as Editor.Domain.Common.DBKey;
					System.Collections.Generic.List<long> uuids = args[1] as System.Collections.Generic.List<long>;
					_ = args[2];
					System.Windows.Application current = System.Windows.Application.Current;
					InvokeHelper.Invoke(current, () => { }, System.Windows.Threading.DispatcherPriority.Normal);
					Editor.Domain.Common.CopyCutPasteHelper.SetData(Editor.Domain.Common.CopyCutPasteType.Cut, Editor.Domain.CommEnum.EDataType.SeniorImgLink, dbKey, uuids);
					command.Complate(true, null, Obfuscator.Hidden.Text(118000), 0);
				}
				catch (System.Exception ex)
				{
					LogHelper.Log.Print.Error(ex);
					command.Complate(null, null, Obfuscator.Hidden.Text(118008), 0);
				}
			}
		}

		/// <summary>
		/// Starts a SeniorImgLink paste under the parent uuids; the worker learns from pasteModel
		/// whether the source was cut.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PasteImgLink(Editor.Domain.Common.DBKey dbKey, System.Collections.Generic.List<long> aParentUuidList, Editor.Domain.Common.CopyCutPasteModel pasteModel)
		{
			Editor.Application.Command.CopyCutPasteCommand.TrackingPaste(Editor.Domain.CommEnum.EDataType.SeniorImgLink);
			Editor.Domain.Common.TaskCommand taskCommand = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(118016), DoPasteImgLink, Editor.Domain.CommEnum.ETaskType.ProgressBarIndeterminate, true);
			if (taskCommand != null)
			{
				Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(taskCommand, true, false, false);
				taskProgressBar.ShowDialog(new object[] { dbKey, aParentUuidList, pasteModel });
			}
		}

		/// <summary>
		/// Worker for SeniorImgLink paste, calling BSeniorImgLink.Paste; its results follow
		/// DoPasteCss: true on success, false on a reported failure, null on cancel or exception.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DoPasteImgLink(Editor.Domain.Common.TaskCommand command, object[] args)
		{
			// Unless this check holds, no paste happens and Complate is not called.
			if (!Obfuscator.Hidden.Check(3920))
			{
				return;
			}
			try
			{
				if (command.IsCancel)
				{
					command.Complate(null, null, Obfuscator.Hidden.Text(118032), 0);
					return;
				}
				Editor.Domain.Common.DBKey dbKey = args[0] as Editor.Domain.Common.DBKey;
				System.Collections.Generic.List<long> uuids = args[1] as System.Collections.Generic.List<long>;
				Editor.Domain.Common.CopyCutPasteModel model = args[2] as Editor.Domain.Common.CopyCutPasteModel;
				bool ok = Editor.BLL.EditorDB.BSeniorImgLink.Paste(command, dbKey, uuids, model);
				Editor.Application.Manager.MainManager.ToDisplayCenter(dbKey);
				Editor.Application.Manager.MainManager.ToDisplayTree(dbKey);
				// Example: a copied selection pasted twice succeeds twice with the helper
				// untouched, while a cut selection is cleared from the helper after its first
				// successful paste.
				if (ok)
				{
					if (model.EditType == Editor.Domain.Common.CopyCutPasteType.Cut)
					{
						Editor.Domain.Common.CopyCutPasteHelper.Clear();
					}
					command.Complate(true, null, Obfuscator.Hidden.Text(118040), 0);
				}
				else
				{
					command.Complate(false, null, Obfuscator.Hidden.Text(118048), 0);
				}
			}
			catch (System.Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				command.Complate(null, null, Obfuscator.Hidden.Text(118056), 0);
			}
		}

		/// <summary>
		/// Starts copying selected SeniorGolden items through DoCopyGolden, tracked under
		/// SeniorGolden.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CopyGolden(Editor.Domain.Common.DBKey dbKey, System.Collections.Generic.List<long> aSelectUuids, Editor.Domain.Common.Export.ExportSelectModel selectModel)
		{
			Editor.Application.Command.CopyCutPasteCommand.TrackingCopy(Editor.Domain.CommEnum.EDataType.SeniorGolden);
			Editor.Domain.Common.TaskCommand taskCommand = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(118064), DoCopyGolden, Editor.Domain.CommEnum.ETaskType.ProgressBarIndeterminate, true);
			if (taskCommand != null)
			{
				Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(taskCommand, true, false, false);
				taskProgressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
			}
		}

		/// <summary>
		/// Worker for SeniorGolden copy, storing the key and uuids as Copy data tagged
		/// SeniorGolden; args[2] is not used.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DoCopyGolden(Editor.Domain.Common.TaskCommand command, object[] args)
		{
			if (Obfuscator.Hidden.Check(3924))
			{
				try
				{
					if (command.IsCancel)
					{
						command.Complate(null, null, Obfuscator.Hidden.Text(118080), 0);
						return;
					}
					Editor.Domain.Common.DBKey dbKey = args[0] as Editor.Domain.Common.DBKey;
					System.Collections.Generic.List<long> uuids = args[1] as System.Collections.Generic.List<long>;
					_ = args[2];
					System.Windows.Application current = System.Windows.Application.Current;
					InvokeHelper.Invoke(current, () => { }, System.Windows.Threading.DispatcherPriority.Normal);
					Editor.Domain.Common.CopyCutPasteHelper.SetData(Editor.Domain.Common.CopyCutPasteType.Copy, Editor.Domain.CommEnum.EDataType.SeniorGolden, dbKey, uuids);
					command.Complate(true, null, Obfuscator.Hidden.Text(118088), 0);
				}
				catch (System.Exception ex)
				{
					LogHelper.Log.Print.Error(ex);
					command.Complate(null, null, Obfuscator.Hidden.Text(118096), 0);
				}
			}
		}

		/// <summary>
		/// Starts a SeniorGolden cut through DoCutGolden; nothing is stored until the worker runs
		/// past its Check and cancel test.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CutGolden(Editor.Domain.Common.DBKey dbKey, System.Collections.Generic.List<long> aSelectUuids, Editor.Domain.Common.Export.ExportSelectModel selectModel)
		{
			Editor.Application.Command.CopyCutPasteCommand.TrackingCut(Editor.Domain.CommEnum.EDataType.SeniorGolden);
			Editor.Domain.Common.TaskCommand taskCommand = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(118104), DoCutGolden, Editor.Domain.CommEnum.ETaskType.ProgressBarIndeterminate, true);
			if (taskCommand != null)
			{
				Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(taskCommand, true, false, false);
				taskProgressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
			}
		}

		/// <summary>
		/// Worker for SeniorGolden cut, storing the selection as Cut data tagged SeniorGolden, so a
		/// later successful paste with a Cut model clears it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DoCutGolden(Editor.Domain.Common.TaskCommand command, object[] args)
		{
			// Unless this check holds, the cut is skipped and the command is not completed here.
			if (!Obfuscator.Hidden.Check(3928))
			{
				return;
			}
			try
			{
				if (command.IsCancel)
				{
					command.Complate(null, null, Obfuscator.Hidden.Text(118120), 0);
					return;
				}
				Editor.Domain.Common.DBKey dbKey = args[0] as Editor.Domain.Common.DBKey;
				System.Collections.Generic.List<long> uuids = args[1] as System.Collections.Generic.List<long>;
				_ = args[2];
				System.Windows.Application current = System.Windows.Application.Current;
				InvokeHelper.Invoke(current, () => { }, System.Windows.Threading.DispatcherPriority.Normal);
				Editor.Domain.Common.CopyCutPasteHelper.SetData(Editor.Domain.Common.CopyCutPasteType.Cut, Editor.Domain.CommEnum.EDataType.SeniorGolden, dbKey, uuids);
				command.Complate(true, null, Obfuscator.Hidden.Text(118128), 0);
			}
			catch (System.Exception ex)
			{
				LogHelper.Log.Print.Error(ex);
				command.Complate(null, null, Obfuscator.Hidden.Text(118136), 0);
			}
		}

		/// <summary>
		/// Starts a SeniorGolden paste; the parent uuid list and paste model must reach the worker
		/// at args[1] and args[2].
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PasteGolden(Editor.Domain.Common.DBKey dbKey, System.Collections.Generic.List<long> aParentUuidList, Editor.Domain.Common.CopyCutPasteModel pasteModel)
		{
			Editor.Application.Command.CopyCutPasteCommand.TrackingPaste(Editor.Domain.CommEnum.EDataType.SeniorGolden);
			Editor.Domain.Common.TaskCommand taskCommand = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(118144), DoPasteGolden, Editor.Domain.CommEnum.ETaskType.ProgressBarIndeterminate, true);
			if (taskCommand != null)
			{
				Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(taskCommand, true, false, false);
				taskProgressBar.ShowDialog(new object[] { dbKey, aParentUuidList, pasteModel });
			}
		}

		/// <summary>
		/// Worker for SeniorGolden paste through BSeniorGolden.Paste; the displays refresh before
		/// the result decides between Clear plus true, and false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DoPasteGolden(Editor.Domain.Common.TaskCommand command, object[] args)
		{
			if (Obfuscator.Hidden.Check(3932))
			{
				try
				{
					if (command.IsCancel)
					{
						command.Complate(null, null, Obfuscator.Hidden.Text(118160), 0);
						return;
					}
					Editor.Domain.Common.DBKey dbKey = args[0] as Editor.Domain.Common.DBKey;
					System.Collections.Generic.List<long> uuids = args[1] as System.Collections.Generic.List<long>;
					Editor.Domain.Common.CopyCutPasteModel model = args[2] as Editor.Domain.Common.CopyCutPasteModel;
					// An exception thrown inside Paste skips both display refreshes, since they
					// come after this call, and the command completes with null.
					bool ok = Editor.BLL.EditorDB.BSeniorGolden.Paste(command, dbKey, uuids, model);
					Editor.Application.Manager.MainManager.ToDisplayCenter(dbKey);
					Editor.Application.Manager.MainManager.ToDisplayTree(dbKey);
					if (ok)
					{
						if (model.EditType == Editor.Domain.Common.CopyCutPasteType.Cut)
						{
							Editor.Domain.Common.CopyCutPasteHelper.Clear();
						}
						command.Complate(true, null, Obfuscator.Hidden.Text(118168), 0);
					}
					else
					{
						command.Complate(false, null, Obfuscator.Hidden.Text(118176), 0);
					}
				}
				catch (System.Exception ex)
				{
					LogHelper.Log.Print.Error(ex);
					command.Complate(null, null, Obfuscator.Hidden.Text(118184), 0);
				}
			}
		}

		/// <summary>
		/// Starts a Shape copy with the same entry steps as the other copy methods.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CopyShape(Editor.Domain.Common.DBKey dbKey, System.Collections.Generic.List<long> aSelectUuids, Editor.Domain.Common.Export.ExportSelectModel selectModel)
		{
			// Tracking records SeniorAndroidMulti here, unlike the copies above, which each pass
			// their own data kind.
			Editor.Application.Command.CopyCutPasteCommand.TrackingCopy(Editor.Domain.CommEnum.EDataType.SeniorAndroidMulti);
			// Unlike the other kinds, the worker for Shape copy is CopyBannerGroupMethod. It still receives
			// args in the order key, uuids, model.
			Editor.Domain.Common.TaskCommand taskCommand = Editor.Application.Manager.CommandManager.CreateCommand(dbKey, Obfuscator.Hidden.Text(118192), CopyBannerGroupMethod, Editor.Domain.CommEnum.ETaskType.ProgressBarIndeterminate, true);
			if (taskCommand != null)
			{
				Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar taskProgressBar = new Editor.Application.CustomControls.CustomProgressBar.TaskProgressBar(taskCommand, true, false, false);
				// The selection model fills args[2] here as it does for the other copies, keeping
				// the key, uuids, model order.
				taskProgressBar.ShowDialog(new object[] { dbKey, aSelectUuids, selectModel });
			}
		}
	}
}

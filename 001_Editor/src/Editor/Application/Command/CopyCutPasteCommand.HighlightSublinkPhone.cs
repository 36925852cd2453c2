/*
 * Routes copy, cut and paste of phone, sublink, highlight and definition-item (SeniorCss) data
 * through the editor's task and progress-dialog pipeline. Each internal entry point records the
 * action with a Tracking call and asks CommandManager for a TaskCommand bound to a worker. If a
 * command comes back, it shows a TaskProgressBar whose ShowDialog arguments become the worker's
 * object array. Copy and cut workers only record the selection in CopyCutPasteHelper under a
 * CopyCutPasteType and EDataType. Paste workers pass a CopyCutPasteModel to the matching B* Paste,
 * refresh the center and tree views, and clear the helper after a successful paste of cut data.
 * Each worker reports its outcome once through a.Complate.
 */
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.CommEnum;
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Editor.Application.Command
{
    public partial class CopyCutPasteCommand
    {
        #region   бя╔Б/ишдов/еож  Copy Cut Paste

        /// <summary>
        /// Worker for cutting phone entries; b must hold a DBKey, a List&lt;long&gt; of selected
        /// uuids and an ExportSelectModel at indexes 0, 1 and 2. This is the order the entry points
        /// in this file pass to ShowDialog.
        /// </summary>
        private static void PhoneWork_Cut(TaskCommand a, params object[] b)
        {
            try
            {
                //жЙНа
                if (a.IsCancel)
                {
                    // A cancelled command reports a null result with the "FailNoEditTishi" key and
                    // returns before SetData, so CopyCutPasteHelper is not touched by this call.
                    a.Complate(null, null, "FailNoEditTishi", 0);
                    return;
                }
                // The as casts give null instead of throwing when an element has another type; an
                // array shorter than three elements throws, which lands in the catch below.
                DBKey lDBKey = b[0] as DBKey;
                List<long> lLuuid = b[1] as List<long>;//иледРт
                ExportSelectModel lExportSelectModel = b[2] as ExportSelectModel;

                // Dispatches an action that does nothing to the WPF application at Normal priority
                // before the selection is stored; the same step appears in every copy and cut
                // worker here.
                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() => { }), DispatcherPriority.Normal);
                // Records cut mode, the Phone type, the source database key and the selected
                // uuids. A later paste receives a CopyCutPasteModel whose EditType decides whether
                // this state is cleared.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Phone, lDBKey, lLuuid);
                // The single-argument Complate reports success with no message key, unlike the
                // paste workers, which pass "SuccessPasteTishi".
                a.Complate(true);
            }
            catch (Exception ex)
            {
                // Any exception, including a bad argument array, is logged and reported as a null
                // result with no message key.
                LogHelper.Log.Print.Error(ex);
                a.Complate(null);
            }
        }

        /// <summary>
        /// Paste phone
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aParentUuidList"></param>
        /// <param name="b"></param>
        internal static void PastePhone(DBKey a, List<Int64> aParentUuidList, CopyCutPasteModel b)
        {
            // Tracking runs before the command is created, so the paste is recorded even when
            // CreateCommand returns null and nothing else happens.
            TrackingPaste(EDataType.Phone);
            // The arguments are the DBKey, a command name, the worker delegate,
            // ETaskType.NotSpecified and true. A null return skips the dialog, so the worker never
            // runs.
            TaskCommand lCommand = CommandManager.CreateCommand(a, "Paste:Phone", PasteWork_Phone, ETaskType.NotSpecified, true);
            if (lCommand != null)
            {
                TaskProgressBar lProgressBar = new TaskProgressBar(lCommand, true, false, false);
                // These three values arrive in the worker as b[0], b[1] and b[2]: the key, the
                // parent uuid list and the paste model.
                lProgressBar.ShowDialog(a, aParentUuidList, b);
            }
        }

        /// <summary>
        /// Worker for pasting phone data under the given parents; it uses the same cancel check and
        /// argument layout as the cut worker, but its third element is a CopyCutPasteModel.
        /// </summary>
        private static void PasteWork_Phone(TaskCommand a, params object[] b)
        {
            try
            {
                //жЙНа
                if (a.IsCancel)
                {
                    a.Complate(null, null, "FailNoEditTishi", 0);
                    return;
                }
                DBKey lDBKey = b[0] as DBKey;
                List<long> lAlluuid = b[1] as List<long>;//╦ср║P╦ср║з╖рРт
                CopyCutPasteModel lCopyCut = b[2] as CopyCutPasteModel;
                // BPhone.Paste receives the running command along with the key, parent uuids and
                // model. Its bool result selects the success or failure message below.
                bool issucc = BPhone.Paste(a, lDBKey, lAlluuid, lCopyCut);

                // The views are refreshed whether Paste returned true or false. If Paste throws,
                // the catch skips both refreshes.
                MainManager.ToDisplayCenter(lDBKey);
                MainManager.ToDisplayTree(lDBKey);
                if (issucc)
                {
                    // Clearing happens only for cut data and only on success. Copied data stays
                    // set, and a failed cut paste leaves the cut state in place.
                    if (lCopyCut.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }
                    a.Complate(true, null, "SuccessPasteTishi", 0);
                }
                else
                {
                    // A false result from Paste is reported as false, while an exception is
                    // reported as null. This keeps a failed paste apart from a crashed one, though
                    // both use "FailPasteTishi".
                    a.Complate(false, null, "FailPasteTishi", 0);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // Unlike the copy and cut workers, a paste exception still shows the paste-failure
                // message key.
                a.Complate(null, null, "FailPasteTishi", 0);
            }
        }

        /// <summary>
        /// Copy   Й┐спЭф╗э╨ЦпжсШ
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="b"></param>
        internal static void CopySublink(DBKey a, List<Int64> aSelectUuids, ExportSelectModel b)
        {
            // This has the same shape as PastePhone, but it tracks a copy of Sublink data and
            // binds SublinkWork_Copy; the third ShowDialog value is an ExportSelectModel.
            TrackingCopy(EDataType.Sublink);
            TaskCommand lCommand = CommandManager.CreateCommand(a, "Copy:бя╔ВйжйЬ", SublinkWork_Copy,ETaskType.NotSpecified, true);
            if (lCommand != null)
            {
                TaskProgressBar lProgressBar = new TaskProgressBar(lCommand, true, false, false);
                lProgressBar.ShowDialog(a, aSelectUuids, b);
            }
        }

        /// <summary>
        /// Worker that mirrors PhoneWork_Cut, but it stores the selection in Copy mode under
        /// EDataType.Sublink.
        /// </summary>
        private static void SublinkWork_Copy(TaskCommand a, params object[] b)
        {
            try
            {
                //жЙНа
                if (a.IsCancel)
                {
                    a.Complate(null, null, "FailNoEditTishi", 0);
                    return;
                }
                DBKey lDBKey = b[0] as DBKey;
                List<long> lLuuid = b[1] as List<long>;//иледРт
                ExportSelectModel lExportSelectModel = b[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() => { }), DispatcherPriority.Normal);
                // Copy mode means a later successful paste of this data does not clear
                // CopyCutPasteHelper, so it can be pasted again.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Sublink, lDBKey, lLuuid);
                a.Complate(true);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                a.Complate(null);
            }
        }

        /// <summary>
        /// Cut       Й┐спЭф╗э╨ЦпжсШ
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="b"></param>
        internal static void CutSublink(DBKey a, List<Int64> aSelectUuids, ExportSelectModel b)
        {
            // This tracks a Sublink cut and binds SublinkWork_Cut. Dialog arguments go to the
            // worker in the key, uuid list, model order.
            TrackingCut(EDataType.Sublink);
            TaskCommand lCommand = CommandManager.CreateCommand(a, "Cut:бя╔ВйжйЬ", SublinkWork_Cut, ETaskType.NotSpecified, true);
            if (lCommand != null)
            {
                TaskProgressBar lProgressBar = new TaskProgressBar(lCommand, true, false, false);
                lProgressBar.ShowDialog(a, aSelectUuids, b);
            }
        }

        /// <summary>
        /// The steps match the other cut workers: cancel check, argument casts, empty dispatch,
        /// then SetData.
        /// </summary>
        private static void SublinkWork_Cut(TaskCommand a, params object[] b)
        {
            try
            {
                #region CutВйжйЬ
                //жЙНа
                if (a.IsCancel)
                {
                    a.Complate(null, null, "FailNoEditTishi", 0);
                    return;
                }
                DBKey lDBKey = b[0] as DBKey;
                List<long> lLuuid = b[1] as List<long>;//иледРт
                ExportSelectModel lExportSelectModel = b[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() => { }), DispatcherPriority.Normal);
                // Cut mode makes the next successful sublink paste call CopyCutPasteHelper.Clear.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Sublink, lDBKey, lLuuid);

                a.Complate(true);

                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                a.Complate(null);
            }
        }

        /// <summary>
        /// Paste Й┐спЭф╗э╨ЦпжсШ
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aParentUuidList"></param>
        /// <param name="b"></param>
        internal static void PasteSublink(DBKey a, List<Int64> aParentUuidList, CopyCutPasteModel b)
        {
            // This tracks a Sublink paste and binds PasteWork_Sublink. The uuid list here holds
            // the paste targets rather than the selection.
            TrackingPaste(EDataType.Sublink);
            TaskCommand lCommand = CommandManager.CreateCommand(a, "Paste:бя╔ВйжйЬ", PasteWork_Sublink, ETaskType.NotSpecified, true);
            if (lCommand != null)
            {
                TaskProgressBar lProgressBar = new TaskProgressBar(lCommand, true, false, false);
                lProgressBar.ShowDialog(a, aParentUuidList, b);
            }
        }

        /// <summary>
        /// The flow matches PasteWork_Phone, but BSublink does the write.
        /// </summary>
        private static void PasteWork_Sublink(TaskCommand a, params object[] b)
        {
            try
            {
                #region ╞в©╟Йв╨Ьсйсб

                //жЙНа
                if (a.IsCancel)
                {
                    a.Complate(null, null, "FailNoEditTishi", 0);
                    return;
                }
                DBKey lDBKey = b[0] as DBKey;
                List<long> lAlluuid = b[1] as List<long>;//╦ср║P╦ср║з╖рРт
                CopyCutPasteModel lCopyCut = b[2] as CopyCutPasteModel;
                // The bool result decides the message key and, for cut data, whether the helper is
                // cleared.
                bool issucc = BSublink.Paste(a, lDBKey, lAlluuid, lCopyCut);

                MainManager.ToDisplayCenter(lDBKey);
                MainManager.ToDisplayTree(lDBKey);
                if (issucc)
                {
                    // EditType comes from the model passed in, not from the helper, so the clear
                    // follows what the caller supplied.
                    if (lCopyCut.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }
                    a.Complate(true, null, "SuccessPasteTishi", 0);
                }
                else
                {
                    a.Complate(false, null, "FailPasteTishi", 0);
                }

                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                a.Complate(null, null, "FailPasteTishi", 0);
            }
        }

        /// <summary>
        /// Copy      ╞Ь╕зЙ╖ап╩і╡Ый┐спЭф
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="b"></param>
        internal static void CopyHighlight(DBKey a, List<long> aSelectUuids, ExportSelectModel b)
        {
            // This tracks a Highlight copy and binds HighlightWork_Copy. Only a non-null command
            // opens the progress dialog.
            TrackingCopy(EDataType.Highlight);
            TaskCommand lCommand = CommandManager.CreateCommand(a, "Copy:бя╔В╞Ь╕зЙ╖ап╩і╡Ый┐спЭф", HighlightWork_Copy,ETaskType.NotSpecified, true);
            if (lCommand != null)
            {
                TaskProgressBar lProgressBar = new TaskProgressBar(lCommand, true, false, false);
                lProgressBar.ShowDialog(a, aSelectUuids, b);
            }
        }

        /// <summary>
        /// Copy worker for highlights; it stores the selection in Copy mode under
        /// EDataType.Highlight.
        /// </summary>
        private static void HighlightWork_Copy(TaskCommand a, params object[] b)
        {
            try
            {
                //жЙНа
                if (a.IsCancel)
                {
                    a.Complate(null, null, "FailNoEditTishi", 0);
                    return;
                }
                DBKey lDBKey = b[0] as DBKey;
                List<long> lLuuid = b[1] as List<long>;//иледРт
                ExportSelectModel lExportSelectModel = b[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() => { }), DispatcherPriority.Normal);
                // The DBKey is stored with the uuids, so a paste model built from this state
                // carries the source database.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.Highlight, lDBKey, lLuuid);
                a.Complate(true);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                a.Complate(null);
            }
        }

        /// <summary>
        /// Cut       ╞Ь╕зЙ╖ап╩і╡Ый┐спЭф
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="b"></param>
        internal static void CutHighlight(DBKey a, List<long> aSelectUuids, ExportSelectModel b)
        {
            // This tracks a Highlight cut and binds HighlightWork_Cut.
            TrackingCut(EDataType.Highlight);
            TaskCommand lCommand = CommandManager.CreateCommand(a, "Cut:бя╔В╞Ь╕зЙ╖ап╩і╡Ый┐спЭф", HighlightWork_Cut, ETaskType.NotSpecified, true);
            if (lCommand != null)
            {
                TaskProgressBar lProgressBar = new TaskProgressBar(lCommand, true, false, false);
                lProgressBar.ShowDialog(a, aSelectUuids, b);
            }
        }

        /// <summary>
        /// Cut worker for highlights; it differs from HighlightWork_Copy only in passing
        /// CopyCutPasteType.Cut.
        /// </summary>
        private static void HighlightWork_Cut(TaskCommand a, params object[] b)
        {
            try
            {
                #region   CutВ╞Ь╕зЙ╖ап╩і╡Ый┐спЭф
                //жЙНа
                if (a.IsCancel)
                {
                    a.Complate(null, null, "FailNoEditTishi", 0);
                    return;
                }
                DBKey lDBKey = b[0] as DBKey;
                List<long> lLuuid = b[1] as List<long>;//иледРт
                ExportSelectModel lExportSelectModel = b[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() => { }), DispatcherPriority.Normal);
                // Cut mode means the next successful highlight paste clears this state.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.Highlight, lDBKey, lLuuid);
                a.Complate(true);

                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                a.Complate(null);
            }
        }

        /// <summary>
        /// Paste     ╞Ь╕зЙ╖ап╩і╡Ый┐спЭф
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aParentUuidList"></param>
        /// <param name="b"></param>
        internal static void PasteHighlight(DBKey a, List<Int64> aParentUuidList, CopyCutPasteModel b)
        {
            // This tracks a Highlight paste and binds PasteWork_Highlight.
            TrackingPaste(EDataType.Highlight);
            TaskCommand lCommand = CommandManager.CreateCommand(a, "Paste:бя╔В╞Ь╕зЙ╖ап╩і╡Ый┐спЭф", PasteWork_Highlight, ETaskType.NotSpecified, true);
            if (lCommand != null)
            {
                TaskProgressBar lProgressBar = new TaskProgressBar(lCommand, true, false, false);
                lProgressBar.ShowDialog(a, aParentUuidList, b);
            }
        }

        /// <summary>
        /// Paste worker for highlights. A cancelled command returns before BHighlight.Paste or any
        /// view refresh.
        /// </summary>
        private static void PasteWork_Highlight(TaskCommand a, params object[] b)
        {
            try
            {
                #region ╗ёг╙сЩ╚Ць╞Ь╕зЙ╖ап╩і╡Ый┐рь╦Цфэ

                //жЙНа
                if (a.IsCancel)
                {
                    a.Complate(null, null, "FailNoEditTishi", 0);
                    return;
                }
                DBKey lDBKey = b[0] as DBKey;
                List<long> lAlluuid = b[1] as List<long>;//╦ср║P╦ср║з╖рРт
                CopyCutPasteModel lCopyCut = b[2] as CopyCutPasteModel;
                // BHighlight.Paste returns false on failure; exceptions fall to the catch, which
                // skips the refreshes.
                bool issucc = BHighlight.Paste(a, lDBKey, lAlluuid, lCopyCut);

                MainManager.ToDisplayCenter(lDBKey);
                MainManager.ToDisplayTree(lDBKey);
                if (issucc)
                {
                    if (lCopyCut.EditType == CopyCutPasteType.Cut)
                    {
                        CopyCutPasteHelper.Clear();
                    }
                    a.Complate(true, null, "SuccessPasteTishi", 0);
                }
                else
                {
                    a.Complate(false, null, "FailPasteTishi", 0);
                }

                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                a.Complate(null, null, "FailPasteTishi", 0);
            }
        }

        /// <summary>
        /// Copy      ╣▄кй╩ь╫в╡Ый┐спЭф
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="b"></param>
        internal static void CopyDefinitionItem(DBKey a, List<long> aSelectUuids, ExportSelectModel b)
        {
            // Definition items are tracked and stored under EDataType.SeniorCss, so every copy,
            // cut and paste here uses that type.
            TrackingCopy(EDataType.SeniorCss);
            TaskCommand lCommand = CommandManager.CreateCommand(a, "Copy:бя╔В╣▄кй╩ь╫в╡Ый┐спЭф", DefinitionItemWork_Copy, ETaskType.NotSpecified, true);
            if (lCommand != null)
            {
                TaskProgressBar lProgressBar = new TaskProgressBar(lCommand, true, false, false);
                lProgressBar.ShowDialog(a, aSelectUuids, b);
            }
        }
        /// <summary>
        /// Cut       ╣▄кй╩ь╫в╡Ый┐спЭф
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aSelectUuids"></param>
        /// <param name="b"></param>
        internal static void CutDefinitionItem(DBKey a, List<long> aSelectUuids, ExportSelectModel b)
        {
            // This tracks a SeniorCss cut and binds DefinitionItemWork_Cut.
            TrackingCut(EDataType.SeniorCss);
            TaskCommand lCommand = CommandManager.CreateCommand(a, "Cut:бя╔В╣▄кй╩ь╫в╡Ый┐спЭф", DefinitionItemWork_Cut, ETaskType.NotSpecified, true);
            if (lCommand != null)
            {
                TaskProgressBar lProgressBar = new TaskProgressBar(lCommand, true, false, false);
                lProgressBar.ShowDialog(a, aSelectUuids, b);
            }
        }

        /// <summary>
        /// Cut worker for definition items; it records a Cut of SeniorCss uuids from the given key.
        /// </summary>
        private static void DefinitionItemWork_Cut(TaskCommand a, params object[] b)
        {
            try
            {
                #region CutВ╣▄кй╩ь╫в╡Ый┐спЭф
                //жЙНа
                if (a.IsCancel)
                {
                    a.Complate(null, null, "FailNoEditTishi", 0);
                    return;
                }
                DBKey lDBKey = b[0] as DBKey;
                List<long> lLuuid = b[1] as List<long>;//иледРт
                ExportSelectModel lExportSelectModel = b[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() => { }), DispatcherPriority.Normal);
                // A SeniorCss cut is cleared only when a matching paste reports success.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Cut, EDataType.SeniorCss, lDBKey, lLuuid);
                a.Complate(true);

                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                a.Complate(null);
            }
        }

        /// <summary>
        /// Copy worker for definition items; it matches DefinitionItemWork_Cut except for passing
        /// CopyCutPasteType.Copy.
        /// </summary>
        private static void DefinitionItemWork_Copy(TaskCommand a, params object[] b)
        {
            try
            {
                #region CopyВ╣▄кй╩ь╫в╡Ый┐спЭф

                //жЙНа
                if (a.IsCancel)
                {
                    a.Complate(null, null, "FailNoEditTishi", 0);
                    return;
                }
                DBKey lDBKey = b[0] as DBKey;
                List<long> lLuuid = b[1] as List<long>;//иледРт
                ExportSelectModel lExportSelectModel = b[2] as ExportSelectModel;

                InvokeHelper.Invoke(System.Windows.Application.Current, new Action(() => { }), DispatcherPriority.Normal);
                // Copy mode leaves this state in CopyCutPasteHelper after a paste.
                CopyCutPasteHelper.SetData(CopyCutPasteType.Copy, EDataType.SeniorCss, lDBKey, lLuuid);
                a.Complate(true);

                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                a.Complate(null);
            }
        }

        /// <summary>
        /// Paste     ╣▄кй╩ь╫в╡Ый┐спЭф
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aParentUuidList"></param>
        /// <param name="b"></param>
        internal static void PasteDefinitionItem(DBKey a, List<Int64> aParentUuidList, CopyCutPasteModel b)
        {
            // This tracks a SeniorCss paste before the command is created.
            TrackingPaste(EDataType.SeniorCss);
            // The worker is DoPasteCss. It receives the same three values as the other paste
            // workers: the key, the parent uuid list and the CopyCutPasteModel.
            TaskCommand lCommand = CommandManager.CreateCommand(a, "Paste:бя╔В╣▄кй╩ь╫в╡Ый┐спЭф", DoPasteCss, ETaskType.NotSpecified, true);
            if (lCommand != null)
            {
                TaskProgressBar lProgressBar = new TaskProgressBar(lCommand, true, false, false);
                lProgressBar.ShowDialog(a, aParentUuidList, b);
            }
        }

        #endregion

    }
}

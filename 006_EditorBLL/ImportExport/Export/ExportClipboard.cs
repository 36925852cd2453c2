/*
 * Builds CSV text for chosen rows of one kind and passes it to a callback the host sets. Each
 * subclass only fixes the EDataType given to the protected constructor. ExportToClipboard builds
 * rows with CsvRows.KindRows and writes them into an in-memory StringWriter. It then checks for
 * cancellation and calls SetClipboardText. Any exception is logged and gives false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;

namespace Editor.BLL.ImportExport.Export
{
    /// <summary>
    /// Copies rows as the editor's CSV text for other programs. The clipboard belongs to the host
    /// program's window system: it sets SetClipboardText; unset, the text goes nowhere.
    /// </summary>
    public class ExportClipboard
    {
        /// <summary>
        /// This is static, so one assignment serves every instance, and it is read at call time. If
        /// it is still unset when ExportToClipboard runs, the text is dropped but the call still
        /// returns true.
        /// </summary>
        public static Action<string> SetClipboardText;

        private readonly TaskCommand mTask;
        private readonly DBKey mKey;
        private readonly List<long> mUuids;
        private readonly ExportSelectModel mSelect;
        private readonly EDataType mType;

        /// <summary>
        /// Only the kind-specific subclasses below can call this. They choose aType, and the caller
        /// supplies the rest.
        /// </summary>
        protected ExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect, EDataType aType)
        {
            mTask = aTask;
            mKey = aKey;
            mUuids = aUuids;
            mSelect = aSelect;
            mType = aType;
        }

        public bool ExportToClipboard()
        {
            try
            {
                // With a null selection the rows are built without ids.
                bool tNeedID = mSelect != null && mSelect.NeedID;
                List<Dictionary<string, string>> tRows = CsvRows.KindRows(mKey, mType, mUuids, tNeedID);
                StringWriter tText = new StringWriter();
                CsvRows.Write(tText, tRows);
                // Cancellation is checked only after the text is built. A cancelled task therefore
                // leaves the clipboard untouched and returns false.
                if (mTask != null && mTask.IsCancel) return false;
                SetClipboardText?.Invoke(tText.ToString());
                return true;
            }
            catch (Exception ex)
            {
                // Errors from building rows, writing text or the callback all end here and return
                // false, the same as a cancel.
                LogFactory.GetLogger().Print.Error(ex);
                return false;
            }
        }
    }

    public class PlanExportClipboard : ExportClipboard { public PlanExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect, EDataType.Plan) { } }

    /// <summary> The area copy (nothing in 001 starts it) keeps ids without parents, as the plan copy does: the plans' rows. </summary>
    public class AreaExportClipboard : ExportClipboard { public AreaExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect, EDataType.Plan) { } }

    public class GroupExportClipboard : ExportClipboard { public GroupExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect, EDataType.Group) { } }

    public class KeywordExportClipboard : ExportClipboard { public KeywordExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect, EDataType.Keyword) { } }

    public class IdeaExportClipboard : ExportClipboard { public IdeaExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect, EDataType.Idea) { } }

    /// <summary> Creatives are the ideas. </summary>
    public class CreativeExportClipboard : ExportClipboard { public CreativeExportClipboard(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect, EDataType.Idea) { } }
}

/*
 * Writes the chosen rows to a CSV file. ExportCsvBase.Export runs a row-gathering delegate from
 * each subclass, checks for cancellation, then writes the rows with CsvRows.Write to
 * mSelect.FilePath. A failure is logged and reported as false. The subclasses differ only in how
 * they gather rows: by plans, by groups, or as items of one kind. The keyword, idea and sublink
 * classes fix that kind on TemplateExportCsv.
 */
using System;
using System.Collections.Generic;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;

namespace Editor.BLL.ImportExport.Export
{
    /// <summary> Writes the chosen rows to the CSV file the user picked (ExportSelectModel.FilePath). </summary>
    public abstract class ExportCsvBase
    {
        protected readonly TaskCommand mTask;
        protected readonly DBKey mKey;
        protected readonly List<long> mUuids;
        protected readonly ExportSelectModel mSelect;

        protected ExportCsvBase(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect)
        {
            mTask = aTask;
            mKey = aKey;
            mUuids = aUuids;
            mSelect = aSelect;
        }

        /// <summary>
        /// The delegate runs inside the try, so errors while gathering rows are caught like write
        /// errors. Cancellation is checked between gathering and writing, so a cancelled task
        /// writes no file. mSelect must not be null here, because FilePath is read.
        /// </summary>
        protected bool Export(Func<List<Dictionary<string, string>>> aRows)
        {
            try
            {
                List<Dictionary<string, string>> tRows = aRows();
                if (mTask != null && mTask.IsCancel) return false;
                CsvRows.Write(mSelect.FilePath, tRows);
                return true;
            }
            catch (Exception ex)
            {
                LogFactory.GetLogger().Print.Error(ex);
                return false;
            }
        }
    }

    /// <summary>
    /// The whole account, or its chosen plans and groups, in the chosen kinds: with groups chosen,
    /// the plans go alone and the chosen groups with what lies under them.
    /// </summary>
    public class AccountExport : ExportCsvBase
    {
        /// <summary>
        /// The plan ids come from aSelect.SelectUuids, so aSelect must not be null.
        /// </summary>
        public AccountExport(TaskCommand aTask, DBKey aKey, ExportSelectModel aSelect) : base(aTask, aKey, aSelect.SelectUuids, aSelect) { }

        public bool ToAccountExport()
        {
            return Export(() =>
            {
                // Groups count as chosen only when the list is non-null and has at least one id.
                // An empty list gives a plan-only export.
                bool tGroups = mSelect.SelectGroupUuids != null && mSelect.SelectGroupUuids.Count > 0;
                // Plan rows come first in the file and any group rows are appended after them. For
                // example, three plans with no groups give the plans with their children. Three
                // plans with one group give the three plans alone, followed by that group.
                List<Dictionary<string, string>> tRows = CsvRows.PlanRows(mKey, mUuids, !tGroups, mSelect.NeedID, mSelect.DataTypes);
                // The chosen groups are loaded by their UUID column. The literal true asks for
                // their children whatever NeedChild says.
                if (tGroups)
                    tRows.AddRange(CsvRows.GroupRows(mKey, Kinds.Of(EDataType.Group).Rows(mKey, CsvRows.UUID, mSelect.SelectGroupUuids), null, true, mSelect.NeedID, mSelect.DataTypes));
                return tRows;
            });
        }
    }

    public class PlanExportCsv : ExportCsvBase
    {
        public PlanExportCsv(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect) { }

        public bool ToPlanExport()
        {
            // Unlike AccountExport, this follows mSelect.NeedChild for children and passes no
            // DataTypes filter.
            return Export(() => CsvRows.PlanRows(mKey, mUuids, mSelect.NeedChild, mSelect.NeedID));
        }
    }

    public class GroupExportCsv : ExportCsvBase
    {
        public GroupExportCsv(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect) { }

        public bool ToGroupExport()
        {
            // Groups are loaded by their UUID column from mUuids, so the ids here must be group
            // uuids, not plan uuids.
            return Export(() => CsvRows.GroupRows(mKey, Kinds.Of(EDataType.Group).Rows(mKey, CsvRows.UUID, mUuids), null, mSelect.NeedChild, mSelect.NeedID));
        }
    }

    /// <summary> Rows of one kind of item. </summary>
    public class TemplateExportCsv : ExportCsvBase
    {
        private readonly EDataType mType;

        public TemplateExportCsv(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect, EDataType aType) : base(aTask, aKey, aUuids, aSelect)
        {
            mType = aType;
        }

        public bool ToTemplateExport()
        {
            // mType, fixed when the object is built, decides which kind's rows CsvRows.ItemRows
            // builds.
            return Export(() => CsvRows.ItemRows(mKey, mType, mUuids, mSelect.NeedID));
        }
    }

    public class KeywordExportCsv : TemplateExportCsv
    {
        public KeywordExportCsv(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect, EDataType.Keyword) { }

        /// <summary>
        /// This behaves exactly like ToTemplateExport and gives callers a name tied to the kind.
        /// </summary>
        public bool ToKeywordExport() { return ToTemplateExport(); }
    }

    public class IdeaExportCsv : TemplateExportCsv
    {
        public IdeaExportCsv(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect, EDataType.Idea) { }

        public bool ToIdeaExport() { return ToTemplateExport(); }
    }

    public class SublinkExportCsv : TemplateExportCsv
    {
        public SublinkExportCsv(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExportSelectModel aSelect) : base(aTask, aKey, aUuids, aSelect, EDataType.Sublink) { }

        public bool ToSublinkExport() { return ToTemplateExport(); }
    }
}

/*
 * Turns stored rows of one kind into the batch editor's CSV text, and reads a text file into the
 * batch editor. ExportBatch fetches the chosen rows through CsvRows.KindRows and takes the kind's
 * columns from BatchColumnSource. It writes each row's cells in that column order as one CSV
 * record. The three subclasses only fix the kind. Both export and import log a failure and report
 * it in their result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CsvHelper;
using Editor.BLL.Factory;
using Editor.BLL.ImportExport.Batch;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Import;

namespace Editor.BLL.ImportExport.Export
{
    /// <summary>
    /// Puts rows of one kind into the batch editor's text: a line a row, in the columns the check
    /// page reads (BatchColumnSource); rows brought in by Copy go without their plan and group names.
    /// </summary>
    public class ExportBatch
    {
        private readonly TaskCommand mTask;
        private readonly DBKey mKey;
        private readonly List<long> mUuids;
        private readonly EBatchEditSelectType mSelectType;
        private readonly EDataType mType;

        protected ExportBatch(TaskCommand aTask, DBKey aKey, List<long> aUuids, EBatchEditSelectType aSelectType, EDataType aType)
        {
            mTask = aTask;
            mKey = aKey;
            mUuids = aUuids;
            mSelectType = aSelectType;
            mType = aType;
        }

        public bool ExportToBatch(ref string aText)
        {
            try
            {
                // false leaves the platform id columns out of the rows.
                List<Dictionary<string, string>> tRows = CsvRows.KindRows(mKey, mType, mUuids, false);
                // A Copy selection drops the plan and group name columns, so each line starts at
                // the row's own name.
                string[] tColumns = BatchColumnSource.Columns(mType, mSelectType != EBatchEditSelectType.Copy);
                StringWriter tWriter = new StringWriter();
                using (CsvWriter tCsv = new CsvWriter(tWriter))
                    foreach (Dictionary<string, string> r in tRows)
                    {
                        // A row lacking one of the columns throws here, and the catch below turns
                        // the whole export into false.
                        foreach (string c in tColumns) tCsv.WriteField(r[c]);
                        tCsv.NextRecord();
                    }
                // The text is handed back before the cancel check, so a cancelled export still
                // fills aText.
                aText = tWriter.ToString();
                // A null task counts as never cancelled.
                return mTask == null || !mTask.IsCancel;
            }
            catch (Exception ex)
            {
                LogFactory.GetLogger().Print.Error(ex);
                return false;
            }
        }
    }

    public class KeywordExportBatch : ExportBatch
    {
        public KeywordExportBatch(TaskCommand aTask, DBKey aKey, List<long> aUuids, EBatchEditSelectType aSelectType) : base(aTask, aKey, aUuids, aSelectType, EDataType.Keyword) { }
    }

    public class IdeaExportBatch : ExportBatch
    {
        public IdeaExportBatch(TaskCommand aTask, DBKey aKey, List<long> aUuids, EBatchEditSelectType aSelectType) : base(aTask, aKey, aUuids, aSelectType, EDataType.Idea) { }
    }

    public class GroupExportBatch : ExportBatch
    {
        public GroupExportBatch(TaskCommand aTask, DBKey aKey, List<long> aUuids, EBatchEditSelectType aSelectType) : base(aTask, aKey, aUuids, aSelectType, EDataType.Group) { }
    }
}

namespace Editor.BLL.ImportExport.Batch
{
    /// <summary> Brings a text file into the batch editor: its text goes to aText, for the check to read. </summary>
    public class BatchImportHelper
    {
        public ImportResult Import(TaskCommand aTask, string aFile, ref StringBuilder aText)
        {
            try
            {
                // Appends, so any text already in aText stays ahead of the file's.
                aText.Append(File.ReadAllText(aFile));
                return new ImportResult { Result = true };
            }
            catch (Exception ex)
            {
                LogFactory.GetLogger().Print.Error(ex);
                // Message carries the exception's text for the caller to show.
                return new ImportResult { Result = false, Message = ex.Message };
            }
        }
    }
}

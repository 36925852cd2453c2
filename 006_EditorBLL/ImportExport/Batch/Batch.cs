using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.BLL.ImportExport.Import;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Import;

namespace Editor.BLL.ImportExport.Export
{
    /// <summary>
    /// Puts rows of one kind into the batch editor's text (the editor's CSV). Rows keep their
    /// uuid, so the batch import edits them; rows brought in by Copy go without it and are added.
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
                List<Dictionary<string, string>> tRows = mType == EDataType.Group
                    ? CsvRows.GroupRows(mKey, Kinds.Of(EDataType.Group).Rows(mKey, CsvRows.UUID, mUuids), null, false, false)
                    : CsvRows.ItemRows(mKey, mType, mUuids, false, mSelectType != EBatchEditSelectType.Copy);
                StringWriter tWriter = new StringWriter();
                CsvRows.Write(tWriter, tRows);
                aText = tWriter.ToString();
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
    /// <summary>
    /// Takes the batch editor's text back: a row with a uuid rewrites that row's columns, one
    /// without is added like an imported row. Failed rows are listed in aErrors.
    /// </summary>
    public class BatchImportHelper
    {
        public ImportResult Import(TaskCommand aTask, string aFile, ref StringBuilder aErrors)
        {
            try
            {
                List<Dictionary<string, string>> tRows = CsvRows.Read(aFile);
                List<Dictionary<string, string>> tNew = new List<Dictionary<string, string>>();
                int tFailed = 0;
                for (int i = 0; i < tRows.Count; i++)
                {
                    Dictionary<string, string> r = tRows[i];
                    if (!r.TryGetValue(CsvRows.UUID, out string tUuid) || tUuid.Length == 0) { tNew.Add(r); continue; }
                    IKind tKind = Kinds.Of((EDataType)Enum.Parse(typeof(EDataType), r[CsvRows.DataType], true));
                    object tModel = tKind.NewModel();
                    CsvRows.Fill(tModel, r);
                    string[] tColumns = r.Keys.Where(c => c != CsvRows.UUID && c != "LocalStatus" && tModel.GetType().GetProperty(c) != null).ToArray();
                    if (!tKind.Update(aTask, aTask.Key, long.Parse(tUuid), tModel, tColumns))
                    {
                        tFailed++;
                        aErrors.AppendLine((i + 2) + ": " + tUuid);
                    }
                }
                tFailed += new CsvImport(aTask, null).ImportRows(aTask, aTask.Key, tNew, aErrors);
                return new ImportResult { Result = tFailed == 0, Message = aErrors.ToString() };
            }
            catch (Exception ex)
            {
                LogFactory.GetLogger().Print.Error(ex);
                return new ImportResult { Result = false, Message = ex.Message };
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Editor.BLL.EditorDB;
using Editor.BLL.ImportExport.Import;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Batch;
using Editor.Domain.Common.StringCache;
using Pro.Common;

namespace Editor.BLL.ImportExport.Batch
{
    /// <summary>
    /// Checks the batch editor's text, a line a row in the columns of BatchColumnSource. Each row
    /// goes to the list of its kind, split by whether a row of its name is stored where it lies
    /// (rewritten) or not (added); rows the check cannot take are ignored with the reason. Rows
    /// chosen by selection must lie under the chosen plans or groups; rows written for containers
    /// carry no plan and group names and must name a stored row.
    /// </summary>
    public class BatchCheckSelect
    {
        protected readonly TaskCommand mTask;
        protected readonly BatchEditSelectInfo mInfo;

        public BatchCheckSelect(TaskCommand aTask, StringReference aSameString, BatchEditSelectInfo aInfo)
        {
            mTask = aTask;
            mInfo = aInfo;
        }

        /// <summary> Result true when checked, null when cancelled. </summary>
        public BatchEditCheckResult Check()
        {
            BatchEditCheckResult tResult = new BatchEditCheckResult
            {
                SelectInfo = mInfo,
                DicCheckItem = new Dictionary<EBatchDataType, List<BatchEditCheckItem>>(),
                DicPlanName = new Dictionary<long, string>(),
                DicGroupName = new Dictionary<long, string>()
            };
            string[] tLines = mInfo.Document ?? new string[0];
            BatchRows tRows = new BatchRows(mTask.Key, mInfo);
            for (int i = 0; i < tLines.Length; i++)
            {
                if (mTask.IsCancel) return tResult;
                if (string.IsNullOrEmpty(tLines[i])) continue;
                BatchEditCheckItem tItem = new BatchEditCheckItem { Line = i };
                EBatchDataType tType = tRows.Check(tLines[i], tItem, mInfo.SelectParent);
                if (!tResult.DicCheckItem.ContainsKey(tType)) tResult.DicCheckItem[tType] = new List<BatchEditCheckItem>();
                tResult.DicCheckItem[tType].Add(tItem);
                mTask.ReportValue(i + 1, tLines.Length, new List<EBatchDataType> { tType });
                if (tType == EBatchDataType.IgnoreAll) continue;
                tResult.DicPlanName[tItem.PlanUuid] = tRows.PlanName(tItem.PlanUuid);
                tResult.DicGroupName[tItem.GroupUuid] = tRows.GroupName(tItem.GroupUuid);
            }
            tResult.Result = true;
            return tResult;
        }
    }

    /// <summary> Checks text written for containers (rows copied from the grids): no selection limits it. </summary>
    public class BatchCheckContain : BatchCheckSelect
    {
        public BatchCheckContain(TaskCommand aTask, StringReference aSameString, BatchEditSelectInfo aInfo) : base(aTask, aSameString, aInfo) { }
    }

    /// <summary>
    /// Carries out a checked batch: rows naming a stored row rewrite its columns; the others are
    /// added like imported rows. Each row done is reported with its list's kind.
    /// </summary>
    public class BatchWorkData
    {
        private readonly TaskCommand mTask;
        private readonly BatchEditCheckResult mResult;

        public BatchWorkData(TaskCommand aTask, BatchEditCheckResult aResult)
        {
            mTask = aTask;
            mResult = aResult;
        }

        /// <summary> True when every row was stored. </summary>
        public bool BatchWork()
        {
            string[] tLines = mResult.SelectInfo.Document;
            BatchRows tRows = new BatchRows(mTask.Key, mResult.SelectInfo);
            List<KeyValuePair<EBatchDataType, BatchEditCheckItem>> tItems = mResult.DicCheckItem.Where(d => d.Key != EBatchDataType.IgnoreAll && d.Key != EBatchDataType.None)
                .SelectMany(d => d.Value.Select(i => new KeyValuePair<EBatchDataType, BatchEditCheckItem>(d.Key, i))).ToList();
            StringBuilder tErrors = new StringBuilder();
            int tFailed = 0, tDone = 0;
            foreach (var tItem in tItems)
            {
                if (mTask.IsCancel) return false;
                Dictionary<string, string> tRow = tRows.Row(tLines[tItem.Value.Line]);
                long tUuid = tRows.Stored(tRow, tItem.Value.PlanUuid, tItem.Value.GroupUuid);
                // Added without the task: the import's own reports carry another tag than the work page reads.
                if (tUuid == 0)
                    tFailed += new CsvImport(mTask, null).ImportRows(null, mTask.Key, new List<Dictionary<string, string>> { tRow }, tErrors);
                else
                    // A value the row's column can't take fails the row alone, as an added row's does.
                    try { if (!tRows.Update(mTask, mResult.SelectInfo.DataType, tUuid, tRow)) tFailed++; }
                    catch (Exception ex) { tErrors.AppendLine((tItem.Value.Line + 1) + ": " + ex.Message); tFailed++; }
                mTask.ReportValue(++tDone, tItems.Count, tItem.Key);
            }
            return tFailed == 0;
        }
    }

    /// <summary> The rows of a batch text of one kind, and the stored rows they name. </summary>
    internal class BatchRows
    {
        private readonly DBKey mKey;
        private readonly EDataType mType;
        private readonly bool mNames;
        private readonly string[] mColumns;
        private readonly BatchCheckHelper mCells = new BatchCheckHelper();

        internal BatchRows(DBKey aKey, BatchEditSelectInfo aInfo)
        {
            mKey = aKey;
            mType = aInfo.DataType;
            mNames = aInfo.BatchType != EBatchEditSelectType.Copy;
            mColumns = BatchColumnSource.Columns(mType, mNames);
        }

        internal Dictionary<string, string> Row(string aLine)
        {
            string[] tCells = mCells.GetBatchLine(aLine);
            Dictionary<string, string> tRow = new Dictionary<string, string> { [CsvRows.DataType] = mType.ToString() };
            for (int i = 0; i < mColumns.Length; i++) tRow[mColumns[i]] = mCells.GetText(tCells, i);
            return tRow;
        }

        private object Stored(EDataType aType, long aUuid)
        {
            return Kinds.Of(aType).Rows(mKey, CsvRows.UUID, new List<long> { aUuid }).FirstOrDefault();
        }

        private static long Get(object aModel, string aName)
        {
            return Convert.ToInt64(aModel.GetType().GetProperty(aName)?.GetValue(aModel) ?? 0L);
        }

        /// <summary> The list aLine belongs to; sets aItem's plan and group, or its message when ignored. </summary>
        internal EBatchDataType Check(string aLine, BatchEditCheckItem aItem, List<long> aParents)
        {
            Dictionary<string, string> tRow = Row(aLine);
            long tUuid;
            if (mNames)
            {
                aItem.PlanUuid = Find(EDataType.Plan, null, tRow[CsvRows.PlanName], 0);
                aItem.GroupUuid = aItem.PlanUuid == 0 || mType == EDataType.Plan ? 0 : Find(EDataType.Group, "PlanUUID", tRow[CsvRows.GroupName], aItem.PlanUuid);
                if (aParents != null && mType != EDataType.Plan && !aParents.Contains(mType == EDataType.Group ? aItem.PlanUuid : aItem.GroupUuid))
                {
                    aItem.Message = "不在所选范围内";
                    return EBatchDataType.IgnoreAll;
                }
                tUuid = Stored(tRow, aItem.PlanUuid, aItem.GroupUuid);
            }
            else
            {
                tUuid = Find(mType, null, tRow[BatchColumnSource.NameColumn(mType)], 0);
                object tStored = tUuid == 0 ? null : Stored(mType, tUuid);
                if (tStored == null)
                {
                    aItem.Message = "数据不存在";
                    return EBatchDataType.IgnoreAll;
                }
                aItem.PlanUuid = mType == EDataType.Plan ? tUuid : Get(tStored, "PlanUUID");
                aItem.GroupUuid = mType == EDataType.Group ? tUuid : Get(tStored, "GroupUUID");
            }
            bool tHasUuid = tUuid != 0;
            switch (mType)
            {
                case EDataType.Plan: return EBatchDataType.PlanAll;
                case EDataType.Group: return tHasUuid ? EBatchDataType.PlanIdAll : EBatchDataType.PlanNoneId;
                case EDataType.Keyword: return tHasUuid ? EBatchDataType.PlanIdKeyword : EBatchDataType.PlanNoneIdKeyword;
                case EDataType.Idea: return tHasUuid ? EBatchDataType.PlanIdIdea : EBatchDataType.PlanNoneIdIdea;
            }
            aItem.Message = mType.GetAttachBinderData() + "不能批量编辑";
            return EBatchDataType.IgnoreAll;
        }

        /// <summary> The uuid of the row of kind aType named aName (under aParent when aParent is not 0), or 0. </summary>
        private long Find(EDataType aType, string aParentColumn, string aName, long aParent)
        {
            List<object> tRows = aParent == 0 ? Kinds.Of(aType).Rows(mKey, CsvRows.UUID, null) : Kinds.Of(aType).Rows(mKey, aParentColumn, new List<long> { aParent });
            object tRow = tRows.FirstOrDefault(r => Name(r) == aName);
            return tRow == null ? 0 : CsvRows.Uuid(tRow);
        }

        private static string Name(object aModel)
        {
            return CsvRows.Name(aModel);
        }

        internal string PlanName(long aUuid) { return aUuid == 0 ? "" : Name(Stored(EDataType.Plan, aUuid)); }

        internal string GroupName(long aUuid) { return aUuid == 0 ? "" : Name(Stored(EDataType.Group, aUuid)); }

        /// <summary> The stored row aRow rewrites: the row of its name under its plan or group; 0 when it is added. </summary>
        internal long Stored(Dictionary<string, string> aRow, long aPlan, long aGroup)
        {
            if (mType == EDataType.Plan) return aPlan;
            if (mType == EDataType.Group) return aGroup;
            return aGroup == 0 ? 0 : Find(mType, "GroupUUID", aRow[BatchColumnSource.NameColumn(mType)], aGroup);
        }

        internal bool Update(TaskCommand aTask, EDataType aType, long aUuid, Dictionary<string, string> aRow)
        {
            IKind tKind = Kinds.Of(aType);
            object tModel = tKind.NewModel();
            CsvRows.Fill(tModel, aRow);
            // A row is matched by its name, so an empty cell leaves the stored value alone.
            string[] tColumns = aRow.Keys.Where(c => tModel.GetType().GetProperty(c) != null && aRow[c].Length > 0).ToArray();
            return tKind.Update(aTask, mKey, aUuid, tModel, tColumns);
        }
    }
}

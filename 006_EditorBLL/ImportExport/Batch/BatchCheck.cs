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
    /// Checks the batch editor's text (the editor's CSV, its header on the first line that is not
    /// blank). Each row of the batch's kind goes to the list of its kind, split by whether it names
    /// a stored row by its uuid (rewritten) or not (added); any other row is ignored with the reason.
    /// Rows chosen by selection must lie under the chosen plans or groups.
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

        /// <summary> Result true when checked, null when cancelled, false when the text has no header. </summary>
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
            int tHead = Array.FindIndex(tLines, l => !string.IsNullOrEmpty(l));
            if (tHead < 0) { tResult.Result = false; return tResult; }
            BatchRows tRows = new BatchRows(mTask.Key, tLines[tHead]);
            for (int i = tHead + 1; i < tLines.Length; i++)
            {
                if (mTask.IsCancel) return tResult;
                mTask.ReportValue(i, tLines.Length);
                if (string.IsNullOrEmpty(tLines[i])) continue;
                BatchEditCheckItem tItem = new BatchEditCheckItem { Line = i };
                EBatchDataType tType = tRows.Check(tLines[i], mInfo.DataType, tItem, this is BatchCheckContain ? null : mInfo.SelectParent);
                if (!tResult.DicCheckItem.ContainsKey(tType)) tResult.DicCheckItem[tType] = new List<BatchEditCheckItem>();
                tResult.DicCheckItem[tType].Add(tItem);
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
    /// added like imported rows, or with Replace rewrite the row of the same name in their group.
    /// Each row done is reported with its list's kind.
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
            BatchRows tRows = new BatchRows(mTask.Key, tLines.First(l => !string.IsNullOrEmpty(l)));
            List<KeyValuePair<EBatchDataType, BatchEditCheckItem>> tItems = mResult.DicCheckItem.Where(d => d.Key != EBatchDataType.IgnoreAll && d.Key != EBatchDataType.None)
                .SelectMany(d => d.Value.Select(i => new KeyValuePair<EBatchDataType, BatchEditCheckItem>(d.Key, i))).ToList();
            StringBuilder tErrors = new StringBuilder();
            int tFailed = 0, tDone = 0;
            foreach (var tItem in tItems)
            {
                if (mTask.IsCancel) return false;
                Dictionary<string, string> tRow = tRows.Row(tLines[tItem.Value.Line]);
                long tUuid = tRows.Stored(tRow, mResult.SelectInfo.DataType, tItem.Value.GroupUuid, mResult.SelectInfo.Replace);
                if (tUuid == 0)
                    tFailed += new CsvImport(mTask, null).ImportRows(mTask, mTask.Key, new List<Dictionary<string, string>> { tRow }, tErrors);
                else if (!tRows.Update(mTask, mResult.SelectInfo.DataType, tUuid, tRow))
                    tFailed++;
                mTask.ReportValue(++tDone, tItems.Count, tItem.Key);
            }
            return tFailed == 0;
        }
    }

    /// <summary> The rows of a batch text under its header, and the stored rows they name. </summary>
    internal class BatchRows
    {
        private readonly DBKey mKey;
        private readonly string[] mHeader;
        private readonly BatchCheckHelper mCells = new BatchCheckHelper();

        internal BatchRows(DBKey aKey, string aHeader)
        {
            mKey = aKey;
            mHeader = mCells.GetBatchLine(aHeader).Select(h => h.Trim()).ToArray();
        }

        internal Dictionary<string, string> Row(string aLine)
        {
            string[] tCells = mCells.GetBatchLine(aLine);
            Dictionary<string, string> tRow = new Dictionary<string, string>();
            for (int i = 0; i < mHeader.Length; i++) tRow[mHeader[i]] = mCells.GetText(tCells, i);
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
        internal EBatchDataType Check(string aLine, EDataType aType, BatchEditCheckItem aItem, List<long> aParents)
        {
            Dictionary<string, string> tRow = Row(aLine);
            if (!tRow.TryGetValue(CsvRows.DataType, out string tKind) || !string.Equals(tKind, aType.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                aItem.Message = "不是" + aType.GetAttachBinderData() + "的行";
                return EBatchDataType.IgnoreAll;
            }
            bool tHasUuid = tRow.TryGetValue(CsvRows.UUID, out string tText) && tText.Length > 0;
            if (tHasUuid)
            {
                object tStored = long.TryParse(tText, out long tUuid) ? Stored(aType, tUuid) : null;
                if (tStored == null)
                {
                    aItem.Message = "数据不存在";
                    return EBatchDataType.IgnoreAll;
                }
                aItem.PlanUuid = aType == EDataType.Plan ? tUuid : Get(tStored, "PlanUUID");
                aItem.GroupUuid = aType == EDataType.Group ? tUuid : Get(tStored, "GroupUUID");
                if (aParents != null && !aParents.Contains(aType == EDataType.Group ? aItem.PlanUuid : aItem.GroupUuid) && aType != EDataType.Plan)
                {
                    aItem.Message = "不在所选范围内";
                    return EBatchDataType.IgnoreAll;
                }
            }
            else
            {
                aItem.PlanUuid = Find(EDataType.Plan, "Name", tRow[CsvRows.PlanName], 0);
                aItem.GroupUuid = aItem.PlanUuid == 0 ? 0 : Find(EDataType.Group, "PlanUUID", tRow.TryGetValue(CsvRows.GroupName, out string tGroup) ? tGroup : "", aItem.PlanUuid);
            }
            switch (aType)
            {
                case EDataType.Plan: return EBatchDataType.PlanAll;
                case EDataType.Group: return tHasUuid ? EBatchDataType.PlanIdAll : EBatchDataType.PlanNoneId;
                case EDataType.Keyword: return tHasUuid ? EBatchDataType.PlanIdKeyword : EBatchDataType.PlanNoneIdKeyword;
                case EDataType.Idea: return tHasUuid ? EBatchDataType.PlanIdIdea : EBatchDataType.PlanNoneIdIdea;
            }
            aItem.Message = aType.GetAttachBinderData() + "不能批量编辑";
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
            return CsvRows.Name(aModel) ?? aModel.GetType().GetProperty("Title")?.GetValue(aModel) as string;
        }

        internal string PlanName(long aUuid) { return aUuid == 0 ? "" : Name(Stored(EDataType.Plan, aUuid)); }

        internal string GroupName(long aUuid) { return aUuid == 0 ? "" : Name(Stored(EDataType.Group, aUuid)); }

        /// <summary> The stored row aRow rewrites: its uuid, or with aReplace the row of its name in aGroup; 0 when it is added. </summary>
        internal long Stored(Dictionary<string, string> aRow, EDataType aType, long aGroup, bool aReplace)
        {
            if (aRow.TryGetValue(CsvRows.UUID, out string tText) && tText.Length > 0) return long.Parse(tText);
            if (!aReplace || aGroup == 0 || aType == EDataType.Plan || aType == EDataType.Group) return 0;
            object tModel = Kinds.Of(aType).NewModel();
            CsvRows.Fill(tModel, aRow);
            return Find(aType, "GroupUUID", Name(tModel), aGroup);
        }

        internal bool Update(TaskCommand aTask, EDataType aType, long aUuid, Dictionary<string, string> aRow)
        {
            IKind tKind = Kinds.Of(aType);
            object tModel = tKind.NewModel();
            CsvRows.Fill(tModel, aRow);
            // A row matched by name (no uuid) leaves the stored value of an empty cell alone.
            bool tSkipEmpty = !(aRow.TryGetValue(CsvRows.UUID, out string tText) && tText.Length > 0);
            string[] tColumns = aRow.Keys.Where(c => c != CsvRows.UUID && c != "LocalStatus" && tModel.GetType().GetProperty(c) != null && !(tSkipEmpty && aRow[c].Length == 0)).ToArray();
            return tKind.Update(aTask, mKey, aUuid, tModel, tColumns);
        }
    }
}

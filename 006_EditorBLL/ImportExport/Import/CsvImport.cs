using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Import;
using Editor.Domain.Config;

namespace Editor.BLL.ImportExport.Import
{
    /// <summary>
    /// Adds the rows of an editor CSV to the account: plans and groups found by name (and made
    /// when missing), items added under their group. Each row is reported to the task as an
    /// ImportReportModel; a row that fails is counted and its reason kept, the rest go on.
    /// </summary>
    public class CsvImport
    {
        protected readonly TaskCommand mTask;
        protected readonly ImportSelectResult mInfo;
        private readonly Dictionary<string, long> mPlans = new Dictionary<string, long>();
        private readonly Dictionary<string, long> mGroups = new Dictionary<string, long>();

        public CsvImport(TaskCommand aTask, ImportSelectResult aInfo)
        {
            mTask = aTask;
            mInfo = aInfo;
        }

        public ImportResult Import()
        {
            try
            {
                StringBuilder tErrors = new StringBuilder();
                int tFailed = ImportRows(mTask, mTask.Key, ReadRows(), tErrors);
                return new ImportResult { Result = tFailed == 0, Message = tErrors.ToString() };
            }
            catch (Exception ex)
            {
                LogFactory.GetLogger().Print.Error(ex);
                return new ImportResult { Result = false, Message = ex.Message };
            }
        }

        /// <summary> The rows of the chosen CSV, in the columns the user kept. </summary>
        protected virtual List<Dictionary<string, string>> ReadRows()
        {
            return CsvRows.Read(mInfo.CsvPath, mInfo.CsvColumns?.Keys);
        }

        /// <summary>
        /// Imports the rows and gives how many failed, their reasons in aErrors; a failed row is
        /// reported with its line, data and reason, under its kind (None when that can't be read).
        /// </summary>
        internal int ImportRows(TaskCommand aTask, DBKey aKey, List<Dictionary<string, string>> aRows, StringBuilder aErrors)
        {
            int tFailed = 0;
            for (int i = 0; i < aRows.Count; i++)
            {
                if (aTask != null && aTask.IsCancel) break;
                Dictionary<string, string> r = aRows[i];
                EDataType tType = EDataType.None;
                bool tOk = false;
                string tReason = EditorConfig.OperateFail;
                try
                {
                    tType = (EDataType)Enum.Parse(typeof(EDataType), r[CsvRows.DataType], true);
                    tOk = ImportRow(aTask, aKey, tType, r);
                }
                catch (Exception ex)
                {
                    tReason = ex.Message;
                    aErrors.AppendLine((i + 2) + ": " + ex.Message);
                }
                if (!tOk) tFailed++;
                ImportErrorModel tError = tOk ? null : new ImportErrorModel { Line = i + 2, Data = string.Join(",", r.Values), Desc = tReason };
                aTask?.ReportValue(i + 1, aRows.Count, new ImportReportModel { DataType = tType, isError = !tOk, ErrorData = tError });
            }
            return tFailed;
        }

        protected virtual bool ImportRow(TaskCommand aTask, DBKey aKey, EDataType aType, Dictionary<string, string> aRow)
        {
            IKind tKind = Kinds.Of(aType);
            object tModel = tKind.NewModel();
            CsvRows.Fill(tModel, aRow);
            if (aType == EDataType.Plan) return Plan(aTask, aKey, aRow[CsvRows.PlanName], tModel) != 0;
            if (aType == EDataType.Group) return Group(aTask, aKey, aRow[CsvRows.PlanName], aRow[CsvRows.GroupName], tModel) != 0;
            long tGroup = Group(aTask, aKey, aRow[CsvRows.PlanName], aRow[CsvRows.GroupName], null);
            return tGroup != 0 && AddValid(aTask, aKey, tKind, tGroup, tModel);
        }

        /// <summary> The plan of that name, added (from aModel, or empty) when there is none. </summary>
        private long Plan(TaskCommand aTask, DBKey aKey, string aName, object aModel)
        {
            if (mPlans.Count == 0)
                foreach (object p in Kinds.Of(EDataType.Plan).Rows(aKey, CsvRows.UUID, null)) mPlans[CsvRows.Name(p) ?? ""] = CsvRows.Uuid(p);
            if (mPlans.TryGetValue(aName, out long tUuid)) return tUuid;
            return mPlans[aName] = Add(aTask, aKey, EDataType.Plan, 0, aName, aModel);
        }

        private long Group(TaskCommand aTask, DBKey aKey, string aPlan, string aName, object aModel)
        {
            long tPlan = Plan(aTask, aKey, aPlan, null);
            string tKey = tPlan + "/" + aName;
            if (!mGroups.ContainsKey(tKey))
                foreach (object g in Kinds.Of(EDataType.Group).Rows(aKey, "PlanUUID", new List<long> { tPlan })) mGroups[tPlan + "/" + CsvRows.Name(g)] = CsvRows.Uuid(g);
            if (mGroups.TryGetValue(tKey, out long tUuid)) return tUuid;
            return mGroups[tKey] = Add(aTask, aKey, EDataType.Group, tPlan, aName, aModel);
        }

        private static long Add(TaskCommand aTask, DBKey aKey, EDataType aType, long aParent, string aName, object aModel)
        {
            IKind tKind = Kinds.Of(aType);
            object tModel = aModel ?? tKind.NewModel();
            tModel.GetType().GetProperty("Name").SetValue(tModel, aName);
            return AddValid(aTask, aKey, tKind, aParent, tModel) ? CsvRows.Uuid(tModel) : 0;
        }

        /// <summary> Adds aModel under aParent; a row the kind's rules refuse (as add checks them) throws with the rule's message. </summary>
        private static bool AddValid(TaskCommand aTask, DBKey aKey, IKind aKind, long aParent, object aModel)
        {
            ValidResult tValid = aKind.Valid(aKey, aModel);
            if (tValid.IsError) throw new InvalidOperationException(tValid.Message);
            return aKind.AddUnder(aTask, aKey, aParent, new List<object> { aModel });
        }
    }

    /// <summary> The platforms' CSVs are read as the editor's own. </summary>
    public class CsvImportBaidu : CsvImport { public CsvImportBaidu(TaskCommand aTask, ImportSelectResult aInfo) : base(aTask, aInfo) { } }

    public class CsvImportShenma : CsvImport { public CsvImportShenma(TaskCommand aTask, ImportSelectResult aInfo) : base(aTask, aInfo) { } }

    public class CsvImportSogou : CsvImport { public CsvImportSogou(TaskCommand aTask, ImportSelectResult aInfo) : base(aTask, aInfo) { } }

    public class CsvImportQH360 : CsvImport { public CsvImportQH360(TaskCommand aTask, ImportSelectResult aInfo) : base(aTask, aInfo) { } }
}

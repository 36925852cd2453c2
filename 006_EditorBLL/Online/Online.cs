using System;
using System.Collections.Generic;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.BLL.ImportExport;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Download;
using Editor.Domain.Common.StringCache;
using Editor.Domain.Common.Upload;
using Editor.Domain.EditorDB;
using Privonex.shenmaapi;

namespace Editor.BLL.Online.Download.DownloadData
{
    /// <summary>
    /// Brings the account (or the chosen plans) down from the platform: plans, then groups, then
    /// what is under them, each step reported to the task.
    /// </summary>
    public class DownloadData
    {
        private readonly TaskCommand mTask;
        private readonly DownloadSelectInfo mSelect;

        public DownloadData(TaskCommand aTask, DownloadSelectInfo aSelect)
        {
            mTask = aTask;
            mSelect = aSelect;
        }

        public EDownloadResult Download()
        {
            List<long> tPlans = Plans(mSelect);
            return Run(mTask, (aKind, aApi) => aKind.Download(mTask.Key, aApi, tPlans, mSelect.ClearOther));
        }

        /// <summary> Runs the step on each kind in turn, each reported to the task, until the task is cancelled. </summary>
        internal static EDownloadResult Run(TaskCommand aTask, Action<IOnlineKind, ShenmaApi> aStep)
        {
            try
            {
                ShenmaApi tApi = Platform.Api(aTask.Key);
                for (int i = 0; i < Kinds.All.Length; i++)
                {
                    if (aTask.IsCancel) return EDownloadResult.Cancel;
                    aStep((IOnlineKind)Kinds.All[i], tApi);
                    aTask.ReportValue(i + 1, Kinds.All.Length);
                }
                return EDownloadResult.Success;
            }
            catch (Exception ex)
            {
                LogFactory.GetLogger().Print.Error(ex);
                return EDownloadResult.SeriousError;
            }
        }

        /// <summary> The chosen plans' platform ids, or null for the whole account. </summary>
        internal static List<long> Plans(DownloadSelectInfo aSelect)
        {
            return aSelect == null || aSelect.IsAllAccount ? null : aSelect.PlanIDs;
        }
    }
}

namespace Editor.BLL.Online.Download.DownloadQuality
{
    /// <summary> Brings down only the online status (quality) of the account's rows (or those of the chosen plans). </summary>
    public class DownloadQuality
    {
        private readonly TaskCommand mTask;
        private readonly DownloadSelectInfo mSelect;

        public DownloadQuality(TaskCommand aTask, DownloadSelectInfo aSelect)
        {
            mTask = aTask;
            mSelect = aSelect;
        }

        public EDownloadResult Download()
        {
            List<long> tPlans = DownloadData.DownloadData.Plans(mSelect);
            return DownloadData.DownloadData.Run(mTask, (aKind, aApi) => aKind.DownloadStatus(mTask.Key, aApi, tPlans));
        }
    }
}

namespace Editor.BLL.Online.Upload
{
    /// <summary> What an upload changed, for the tree: plans deleted or changed, and groups and the rows below them by kind (uuid → plan uuid). </summary>
    public class UploadTreeModify
    {
        public List<long> PlanDelete = new List<long>();
        public List<long> PlanModify = new List<long>();
        public Dictionary<long, long> GroupDelete = new Dictionary<long, long>();
        public Dictionary<long, long> GroupModify = new Dictionary<long, long>();
        public Dictionary<EDataType, Dictionary<long, long>> ChildModify = new Dictionary<EDataType, Dictionary<long, long>>();
    }

    /// <summary>
    /// Finds what changed locally in the chosen plans (and the account's own row when chosen), or
    /// among the chosen rows when a grid of another kind chose them, and checks it: rows that break
    /// a rule of their kind are reported and left out. The result holds, by kind, the rows to send under each plan.
    /// </summary>
    public class UploadCheckData
    {
        private readonly TaskCommand mTask;
        private readonly UploadSelectResult mSelect;

        public UploadCheckData(TaskCommand aTask, StringReference aSameString, UploadSelectResult aSelect)
        {
            mTask = aTask;
            mSelect = aSelect;
        }

        public UploadCheckResult Check()
        {
            UploadCheckResult tResult = new UploadCheckResult();
            List<long> tPlans = mSelect?.UuidList;
            bool tOwn = mSelect != null && mSelect.DataType > EDataType.Plan;
            foreach (IKind k in (mSelect != null && mSelect.HasAccount ? new IKind[] { new BAccount() } : new IKind[0]).Concat(Kinds.All).Where(k => !tOwn || k.DataType == mSelect.DataType))
            {
                EUploadDataType tType = (EUploadDataType)Enum.Parse(typeof(EUploadDataType), k.DataType.ToString());
                List<object> tRows = k.Rows(mTask.Key, k.Level == 0 || tOwn ? "UUID" : "PlanUUID", tPlans)
                    .Where(m => Convert.ToInt32(m.GetType().GetProperty("LocalStatus").GetValue(m)) != (int)EditLocalStatus.Normal).ToList();
                for (int i = 0; i < tRows.Count; i++)
                {
                    if (mTask.IsCancel) return tResult;
                    object m = tRows[i];
                    ValidResult tError = Convert.ToInt32(m.GetType().GetProperty("LocalStatus").GetValue(m)) == (int)EditLocalStatus.Deleted ? null : k.Valid(mTask.Key, m);
                    if (tError == null || !tError.IsError)
                    {
                        long tPlan = CsvRows.Long(m, k.Level == 0 ? "UUID" : "PlanUUID");
                        if (!tResult.Result.ContainsKey(tType)) tResult.Result[tType] = new Dictionary<long, List<long>>();
                        if (!tResult.Result[tType].ContainsKey(tPlan)) tResult.Result[tType][tPlan] = new List<long>();
                        tResult.Result[tType][tPlan].Add(CsvRows.Uuid(m));
                    }
                    mTask.ReportValue(i + 1, tRows.Count, new UploadCheckProgressItem
                    {
                        DataType = tType,
                        isError = tError != null && tError.IsError,
                        ErrorData = tError != null && tError.IsError ? new UploadCheckErrorItem { DataType = tType.ToString(), Name = CsvRows.Name(m), Desc = tError.Message } : null
                    });
                }
            }
            return tResult;
        }
    }

    /// <summary>
    /// Sends the checked rows to the platform, plans first so groups and rows below take their
    /// platform ids; each row's outcome is reported to the task.
    /// </summary>
    public class UploadWorkHelper
    {
        private readonly TaskCommand mTask;
        private readonly DBKey mKey;
        private readonly UploadCheckResult mCheck;

        public UploadTreeModify mTreeModify = new UploadTreeModify();

        public UploadWorkHelper(TaskCommand aTask, DBKey aKey, UploadCheckResult aCheck, StringReference aStrRef)
        {
            mTask = aTask;
            mKey = aKey;
            mCheck = aCheck;
        }

        /// <summary> True when every row went up, false when some failed, null when cancelled. </summary>
        public bool? Upload()
        {
            ShenmaApi tApi = Platform.Api(mKey);
            bool tAllOk = true;
            int tDone = 0, tTotal = mCheck.Result.Values.Sum(d => d.Values.Sum(l => l.Count));
            foreach (IKind k in new IKind[] { new BAccount() }.Concat(Kinds.All))
            {
                EUploadDataType tType = (EUploadDataType)Enum.Parse(typeof(EUploadDataType), k.DataType.ToString());
                if (!mCheck.Result.TryGetValue(tType, out Dictionary<long, List<long>> tByPlan)) continue;
                foreach (var p in tByPlan)
                    foreach (long u in p.Value)
                    {
                        if (mTask.IsCancel) return null;
                        UploadWorkProgressItem tItem = new UploadWorkProgressItem { DataType = tType, isError = false };
                        try
                        {
                            Note(k, p.Key, u, ((IOnlineKind)k).Upload(mKey, tApi, u));
                        }
                        catch (Exception ex)
                        {
                            tAllOk = false;
                            tItem.isError = true;
                            tItem.ErrorData = new UploadWorkErrorItem { DataType = tType.ToString(), Name = CsvRows.Name(k.Rows(mKey, "UUID", new List<long> { u }).FirstOrDefault()), Desc = ex.Message };
                        }
                        mTask.ReportValue(++tDone, tTotal, tItem);
                    }
            }
            return tAllOk;
        }

        private void Note(IKind aKind, long aPlan, long aUuid, EditLocalStatus aStatus)
        {
            bool tDeleted = aStatus == EditLocalStatus.Deleted;
            if (aKind.DataType == EDataType.Plan) (tDeleted ? mTreeModify.PlanDelete : mTreeModify.PlanModify).Add(aUuid);
            else if (aKind.DataType == EDataType.Group) (tDeleted ? mTreeModify.GroupDelete : mTreeModify.GroupModify)[aUuid] = aPlan;
            else
            {
                if (!mTreeModify.ChildModify.ContainsKey(aKind.DataType)) mTreeModify.ChildModify[aKind.DataType] = new Dictionary<long, long>();
                mTreeModify.ChildModify[aKind.DataType][aUuid] = aPlan;
            }
        }
    }
}

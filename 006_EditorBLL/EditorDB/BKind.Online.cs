using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Privonex.shenmaapi;

namespace Editor.BLL.EditorDB
{
    /// <summary> One table's rows to and from the platform, for download and upload. </summary>
    internal interface IOnlineKind : IKind
    {
        /// <summary> The platform's rows of this kind under the plans (platform ids; null: all) replace the local ones. </summary>
        int Download(DBKey aKey, ShenmaApi aApi, List<long> aPlanIds, bool aClearOther);

        /// <summary> Takes the platform's online status of this kind's rows under the plans (platform ids; null: all) into the local ones. </summary>
        int DownloadStatus(DBKey aKey, ShenmaApi aApi, List<long> aPlanIds);

        /// <summary> Sends one changed row (one without a platform id gets one); gives its local status before, or throws with the platform's reason. </summary>
        EditLocalStatus Upload(DBKey aKey, ShenmaApi aApi, long aUuid);
    }

    public abstract partial class BKind<TModel, TEntity, TKind> : IOnlineKind
    {
        /// <summary> The list this kind is kept in on the platform. </summary>
        private static string PlatformKind => typeof(TKind).Name.Substring(1).ToLowerInvariant();

        /// <summary> The local uuid of the row of platform id aId in the table of aDal, or 0. </summary>
        private static long LocalUuid(DbConnection aConn, dynamic aDal, long aId)
        {
            if (aId == 0) return 0;
            List<SqlWhere> tWheres = new List<SqlWhere> { aDal.GetWhereEqual(ESqlConnectionSign.And, "ID", aId) };
            using (DbCommand tComm = aDal.GetSelectCommand(aConn, tWheres, null, null, new SqlColumn[0]))
            using (DbDataReader r = tComm.ExecuteReader())
                return r.Read() ? Convert.ToInt64(r["UUID"]) : 0;
        }

        /// <summary> The platform's rows of this kind under the plans (platform ids; null: all). </summary>
        private List<TEntity> Online(ShenmaApi aApi, List<long> aPlanIds)
        {
            return Platform.List<TEntity>(aApi, PlatformKind)
                .Where(e => aPlanIds == null || aPlanIds.Contains(Convert.ToInt64(Get(e, Level == 0 ? "ID" : "PlanID")))).ToList();
        }

        int IOnlineKind.Download(DBKey aKey, ShenmaApi aApi, List<long> aPlanIds, bool aClearOther)
        {
            List<TEntity> tOnline = Online(aApi, aPlanIds);
            if (!Write(aKey, (c, t) =>
            {
                foreach (TEntity e in tOnline)
                {
                    long tUuid = LocalUuid(c, D, Convert.ToInt64(Get(e, "ID")));
                    Set(e, "UUID", tUuid != 0 ? tUuid : NewUuid(c));
                    if (Level > 0) Set(e, "PlanUUID", LocalUuid(c, DalFactory.EditorDB.Plan, Convert.ToInt64(Get(e, "PlanID"))));
                    if (Level > 1) Set(e, "GroupUUID", LocalUuid(c, DalFactory.EditorDB.Group, Convert.ToInt64(Get(e, "GroupID"))));
                    Set(e, "LocalStatus", EditLocalStatus.Normal);
                    WriteRow(c, t, e);
                }
                if (!aClearOther || tOnline.Count == 0) return;
                List<long> tIds = tOnline.Select(e => Convert.ToInt64(Get(e, "ID"))).ToList();
                List<SqlWhere> tOthers = new List<SqlWhere> { D.GetWhereNotContain(ESqlConnectionSign.And, "ID", tIds) };
                if (aPlanIds != null) tOthers.Add(D.GetWhereContain(ESqlConnectionSign.And, Level == 0 ? "ID" : "PlanID", aPlanIds));
                Exec(DeleteCommand(c, tOthers), t);
            })) throw new InvalidOperationException(PlatformKind);
            return tOnline.Count;
        }

        int IOnlineKind.DownloadStatus(DBKey aKey, ShenmaApi aApi, List<long> aPlanIds)
        {
            List<TEntity> tOnline = Online(aApi, aPlanIds);
            if (!Write(aKey, (c, t) =>
            {
                foreach (TEntity e in tOnline)
                {
                    DbCommand tComm = UpdateCommand(c, LocalUuid(c, D, Convert.ToInt64(Get(e, "ID"))), new[] { "OnlineStatus" });
                    SetColumns(tComm, e, new[] { "OnlineStatus" });
                    Exec(tComm, t);
                }
            })) throw new InvalidOperationException(PlatformKind);
            return tOnline.Count;
        }

        EditLocalStatus IOnlineKind.Upload(DBKey aKey, ShenmaApi aApi, long aUuid)
        {
            EditLocalStatus tStatus = EditLocalStatus.Normal;
            string tReason = null;
            if (!Write(aKey, (c, t) =>
            {
                Dictionary<string, object> r = Row(c, D, aUuid);
                TEntity e = new TEntity();
                foreach (var v in r) Set(e, v.Key, v.Value);
                tStatus = (EditLocalStatus)Convert.ToInt32(r["LocalStatus"] ?? 0);
                long tId = L(r, "ID");
                if (tStatus == EditLocalStatus.Deleted)
                {
                    if (tId != 0) Check(aApi.Delete(PlatformKind, new[] { tId }));
                    Exec(DeleteCommand(c, aUuid), t);
                    return;
                }
                if (tStatus == EditLocalStatus.Normal) return;
                long tPlanId = Level > 0 ? L(Row(c, DalFactory.EditorDB.Plan, L(r, "PlanUUID")), "ID") : 0;
                long tGroupId = Level > 1 ? L(Row(c, DalFactory.EditorDB.Group, L(r, "GroupUUID")), "ID") : 0;
                if (Level > 0 && tPlanId == 0 || Level > 1 && tGroupId == 0) throw new InvalidOperationException("its plan or group is not on the platform yet");
                bool tNew = tId == 0;
                if (tNew)
                {
                    tId = Platform.List<TEntity>(aApi, PlatformKind).Select(x => Convert.ToInt64(Get(x, "ID"))).DefaultIfEmpty(0).Max() + 1;
                    Set(e, "ID", tId);
                }
                Set(e, "PlanID", tPlanId);
                Set(e, "GroupID", tGroupId);
                Set(e, "LocalStatus", EditLocalStatus.Normal);
                Check(aApi.Upload(PlatformKind, new Dictionary<long, TEntity> { { tId, e } }));
                DbCommand tComm = !tNew ? D.GetUploadUpdateCommand(c, aUuid)
                    : Level == 0 ? D.GetUploadAddCommand(c, aUuid, tId)
                    : Level == 1 ? D.GetUploadAddCommand(c, aUuid, tId, tPlanId)
                    : D.GetUploadAddCommand(c, aUuid, tId, tPlanId, tGroupId);
                Exec(tComm, t);
            }, ex => tReason = ex.Message)) throw new InvalidOperationException(tReason);
            return tStatus;
        }

        private static void Check<T>(ApiResult<T> aResult)
        {
            if (aResult.status != ResultStatus.Success) throw new InvalidOperationException(string.Join(";", aResult.header.failures));
        }
    }

    public partial class BPlan
    {
        /// <summary> The account's plans on the platform, or null (and the reason in aMessage) when they cannot be had. </summary>
        public static List<MPlan> GetOnlinePlansInfo(DBKey aKey, ref string aMessage)
        {
            ApiResult<List<MPlan>> tResult = Platform.Api(aKey).Download<MPlan>("plan");
            if (tResult.status == ResultStatus.Success) return tResult.body;
            aMessage = string.Join(";", tResult.header.failures);
            return null;
        }
    }
}

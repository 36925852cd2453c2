using System;
using System.Collections.Generic;
using System.Linq;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Newtonsoft.Json;

namespace Editor.BLL.EditorDB
{
    public abstract partial class BKind<TModel, TEntity, TKind>
    {
        /// <summary> A JSON list column as a list; "" and null give an empty one. </summary>
        protected static List<T> JsonList<T>(object aModel, string aColumn)
        {
            string s = Get(aModel, aColumn) as string;
            return string.IsNullOrEmpty(s) ? new List<T>() : JsonConvert.DeserializeObject<List<T>>(s) ?? new List<T>();
        }

        /// <summary> A list as JSON; an empty list is "". </summary>
        protected static string Json<T>(List<T> aList)
        {
            return aList == null || aList.Count == 0 ? "" : JsonConvert.SerializeObject(aList);
        }

        /// <summary> Stores a list as JSON; an empty list is stored as "". </summary>
        protected static void SetJsonList<T>(object aModel, string aColumn, List<T> aList)
        {
            Set(aModel, aColumn, Json(aList));
        }

        /// <summary>
        /// Sets a JSON list column of each row: to aReplace when aIsReplace, else to what it
        /// holds plus aAdd, less aDelete.
        /// </summary>
        protected static bool EditList<T>(TaskCommand aTask, DBKey aKey, List<long> aUuids, string aColumn, bool aIsReplace, List<T> aReplace, List<T> aAdd, List<T> aDelete)
        {
            return EditRows(aTask, aKey, aUuids, m =>
            {
                List<T> tNew = aIsReplace ? aReplace ?? new List<T>()
                    : JsonList<T>(m, aColumn).Union(aAdd ?? new List<T>()).Except(aDelete ?? new List<T>()).ToList();
                SetJsonList(m, aColumn, tNew);
                return true;
            }, aColumn).Result;
        }

        /// <summary> What every one of the rows' JSON list column holds. </summary>
        protected static List<T> CommonList<T>(List<TModel> aRows, string aColumn)
        {
            return aRows.Count == 0 ? new List<T>() : aRows.Select(m => JsonList<T>(m, aColumn)).Aggregate((a, b) => a.Intersect(b).ToList());
        }

        /// <summary>
        /// The negative and exact negative words of each row (JSON lists of negative word uuids),
        /// edited as aModel says.
        /// </summary>
        protected static bool EditNegative(TaskCommand aTask, DBKey aKey, List<long> aUuids, NegativeWordModel aModel)
        {
            bool tReplace = aModel.EditType == NegativeWordEditType.Replace;
            return EditList(aTask, aKey, aUuids, "Negative", tReplace, aModel.ReplaceNegative, aModel.CommonNegativeAdd, aModel.CommonNegativeDelete)
                && EditList(aTask, aKey, aUuids, "ExactNegative", tReplace, aModel.ReplaceExactNegative, aModel.CommonExactNegativeAdd, aModel.CommonExactNegativeDelete);
        }

        /// <summary> The negative and exact negative word uuids all the rows share. </summary>
        protected static void SameNegative(DBKey aKey, List<long> aUuids, ref List<long> aNegative, ref List<long> aExactNegative)
        {
            List<TModel> tRows = GetList(aKey, aUuids);
            aNegative = CommonList<long>(tRows, "Negative");
            aExactNegative = CommonList<long>(tRows, "ExactNegative");
        }
    }

    public partial class BPlan
    {
        public static bool EditNegativeWord(TaskCommand aTask, DBKey aKey, List<long> aUuids, NegativeWordModel aModel) { return EditNegative(aTask, aKey, aUuids, aModel); }

        public static void GetSameNegativeWord(DBKey aKey, List<long> aUuids, ref List<long> aNegative, ref List<long> aExactNegative) { SameNegative(aKey, aUuids, ref aNegative, ref aExactNegative); }

        public static bool EditRegions(TaskCommand aTask, DBKey aKey, List<long> aUuids, PlanRegionEditModel aModel)
        {
            return EditList(aTask, aKey, aUuids, "Regions", IsReplace(aModel.EditType), aModel.ReplaceRegion, aModel.CommonRegionAdd, aModel.CommonRegionDelete);
        }

        public static bool EditExcludeIps(TaskCommand aTask, DBKey aKey, List<long> aUuids, ExcludeIpsModel aModel)
        {
            return EditList(aTask, aKey, aUuids, "ExcludeIps", IsReplace(aModel.EditType), aModel.ReplaceExcludeIps, aModel.CommonExcludeIpsAdd, aModel.CommonExcludeIpsDelete);
        }

        /// <summary> The regions all the plans share (JSON list of region ids). </summary>
        public static string GetRegions(DBKey aKey, List<long> aUuids) { return Json(CommonList<long>(GetList(aKey, aUuids), "Regions")); }

        /// <summary> The excluded IPs all the plans share (JSON list). </summary>
        public static string GetExcludeIps(DBKey aKey, List<long> aUuids) { return Json(CommonList<string>(GetList(aKey, aUuids), "ExcludeIps")); }

        private static bool IsReplace(PlanEditType aType) { return aType == PlanEditType.Replace || aType == PlanEditType.MultiEdit; }

        /// <summary>
        /// Each day's hours as a 24-mark array, +1 (aIsNew) or -1 (old) where the schedule runs,
        /// keyed by day; for comparing an old and a new schedule hour by hour.
        /// </summary>
        public static Dictionary<int, PlanScheduleModel> RevertScheduleToAllHour(List<PlanScheduleModel> aSchedule, bool aIsNew)
        {
            Dictionary<int, PlanScheduleModel> tDays = new Dictionary<int, PlanScheduleModel>();
            foreach (PlanScheduleModel s in aSchedule ?? new List<PlanScheduleModel>())
            {
                if (!tDays.TryGetValue(s.weekDay, out PlanScheduleModel d)) tDays[s.weekDay] = d = new PlanScheduleModel { weekDay = s.weekDay, allHour = new int[24] };
                for (int h = Math.Max(0, s.startHour); h < Math.Min(24, s.endHour); h++) d.allHour[h] = aIsNew ? 1 : -1;
            }
            return tDays;
        }

        /// <summary> Hour marks back to day ranges [startHour, endHour). </summary>
        private static List<PlanScheduleModel> ToRanges(Dictionary<int, bool[]> aDays)
        {
            List<PlanScheduleModel> tList = new List<PlanScheduleModel>();
            foreach (var d in aDays.OrderBy(x => x.Key))
                for (int h = 0; h < 24; h++)
                {
                    if (!d.Value[h]) continue;
                    int e = h;
                    while (e < 24 && d.Value[e]) e++;
                    tList.Add(new PlanScheduleModel { weekDay = d.Key, startHour = h, endHour = e });
                    h = e;
                }
            return tList;
        }

        private static Dictionary<int, bool[]> Hours(List<PlanScheduleModel> aSchedule)
        {
            return RevertScheduleToAllHour(aSchedule, true).ToDictionary(d => d.Key, d => d.Value.allHour.Select(v => v != 0).ToArray());
        }

        /// <summary> The hours all the plans run (a JSON schedule, "" when none). </summary>
        public static string GetSchedule(DBKey aKey, List<long> aUuids)
        {
            List<Dictionary<int, bool[]>> tAll = GetList(aKey, aUuids).Select(m => Hours(JsonList<PlanScheduleModel>(m, "Schedule"))).ToList();
            if (tAll.Count == 0) return "";
            Dictionary<int, bool[]> tCommon = tAll.Aggregate((a, b) => a.Where(d => b.ContainsKey(d.Key))
                .ToDictionary(d => d.Key, d => d.Value.Select((v, h) => v && b[d.Key][h]).ToArray()));
            return Json(ToRanges(tCommon));
        }

        /// <summary>
        /// Replaces each plan's schedule, or adds the hours marked in CommonScheduleAdd and takes
        /// out those marked in CommonScheduleDelete.
        /// </summary>
        public static bool EditSchedule(TaskCommand aTask, DBKey aKey, List<long> aUuids, ScheduleEditModel aModel)
        {
            return EditRows(aTask, aKey, aUuids, m =>
            {
                if (IsReplace(aModel.EditType))
                {
                    SetJsonList(m, "Schedule", aModel.ReplaceSchedule);
                    return true;
                }
                Dictionary<int, bool[]> tHours = Hours(JsonList<PlanScheduleModel>(m, "Schedule"));
                foreach (PlanScheduleModel s in aModel.CommonScheduleAdd ?? new List<PlanScheduleModel>())
                {
                    if (!tHours.ContainsKey(s.weekDay)) tHours[s.weekDay] = new bool[24];
                    for (int h = 0; h < 24; h++) if (s.allHour != null && s.allHour[h] != 0) tHours[s.weekDay][h] = true;
                }
                foreach (PlanScheduleModel s in aModel.CommonScheduleDelete ?? new List<PlanScheduleModel>())
                    if (tHours.ContainsKey(s.weekDay))
                        for (int h = 0; h < 24; h++) if (s.allHour != null && s.allHour[h] != 0) tHours[s.weekDay][h] = false;
                SetJsonList(m, "Schedule", ToRanges(tHours));
                return true;
            }, "Schedule").Result;
        }
    }

    public partial class BGroup
    {
        public static bool EditNegativeWord(TaskCommand aTask, DBKey aKey, List<long> aUuids, NegativeWordModel aModel) { return EditNegative(aTask, aKey, aUuids, aModel); }

        public static bool EditRatio(TaskCommand aTask, DBKey aKey, List<long> aUuids, PriceRatioEditModel aModel)
        {
            return EditRows(aTask, aKey, aUuids, m =>
            {
                Set(m, "ExactRatio", aModel.ExactRatio);
                Set(m, "PhraseRatio", aModel.PhraseRatio);
                Set(m, "BroadRatio", aModel.BroadRatio);
                return true;
            }, "ExactRatio", "PhraseRatio", "BroadRatio").Result;
        }
    }
}

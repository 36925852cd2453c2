// Stand-in for the platform SDK's API client (Privonex.shenmaapi): there is no platform to call,
// so every call acts on the local store (ApiStore). What Upload sends, Download brings back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Privonex.shenmaapi.Model;

namespace Privonex.shenmaapi
{
    public enum ResultStatus
    {
        Success,
        Failure
    }

    public class ResHeader
    {
        public string desc { get; set; }
        public List<string> failures { get; set; } = new List<string>();
    }

    public class ApiResult<T>
    {
        public ResultStatus status { get; set; }
        public ResHeader header { get; set; } = new ResHeader();
        public T body { get; set; }

        internal static ApiResult<T> Ok(T aBody)
        {
            return new ApiResult<T> { status = ResultStatus.Success, body = aBody, header = { desc = "success" } };
        }

        internal static ApiResult<T> Fail(string aMessage)
        {
            ApiResult<T> tResult = new ApiResult<T> { status = ResultStatus.Failure, header = { desc = "failure" } };
            tResult.header.failures.Add(aMessage);
            return tResult;
        }
    }

    /// <summary>
    /// The API client of one account. A kind names a list on the platform (e.g. "plan",
    /// "keyword", "phoneLib"); each item in it is kept under its id.
    /// </summary>
    public class ShenmaApi
    {
        public ShenmaApi(long aAccountId)
        {
            AccountId = aAccountId;
        }

        public long AccountId { get; }

        /// <summary> All items of a kind. </summary>
        public ApiResult<List<T>> Download<T>(string aKind)
        {
            return Call(() => ApiStore.Read<T>(AccountId, aKind));
        }

        /// <summary> Adds or replaces the items of a kind, each under its id. </summary>
        public ApiResult<int> Upload<T>(string aKind, IDictionary<long, T> aItems)
        {
            return Call(() => ApiStore.Write(AccountId, aKind, aItems));
        }

        /// <summary> Removes the items of a kind with these ids. </summary>
        public ApiResult<int> Delete(string aKind, IEnumerable<long> aIds)
        {
            return Call(() => ApiStore.Delete(AccountId, aKind, aIds));
        }

        /// <summary> The iOS app of this id, from the kind "iosApp". </summary>
        public ApiResult<IosAppRspInfo> GetIosApp(long aAppId)
        {
            ApiResult<List<IosAppLibItem>> tApps = Download<IosAppLibItem>("iosApp");
            if (tApps.status != ResultStatus.Success)
            {
                return ApiResult<IosAppRspInfo>.Fail(tApps.header.failures.FirstOrDefault());
            }
            IosAppLibItem tApp = tApps.body.FirstOrDefault(x => x.appId == aAppId);
            return tApp == null
                ? ApiResult<IosAppRspInfo>.Fail("no iOS app " + aAppId)
                : ApiResult<IosAppRspInfo>.Ok(new IosAppRspInfo { iosApp = tApp });
        }

        private static ApiResult<TBody> Call<TBody>(Func<TBody> aWork)
        {
            try
            {
                return ApiResult<TBody>.Ok(aWork());
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is JsonException)
            {
                return ApiResult<TBody>.Fail(ex.Message);
            }
        }
    }

    /// <summary>
    /// The local store that stands in for the platform: one JSON file per account in Folder,
    /// holding for each kind its items by id.
    /// </summary>
    public static class ApiStore
    {
        private static readonly object sLock = new object();

        /// <summary> Where the store keeps its files; a setting, by default under the user's app-data folder. </summary>
        public static string Folder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Privonex", "ApiStore");

        public static List<T> Read<T>(long aAccountId, string aKind)
        {
            lock (sLock)
            {
                JObject tKind = Load(aAccountId)[aKind] as JObject;
                return tKind == null ? new List<T>() : tKind.Properties().Select(x => x.Value.ToObject<T>()).ToList();
            }
        }

        public static int Write<T>(long aAccountId, string aKind, IDictionary<long, T> aItems)
        {
            lock (sLock)
            {
                JObject tAll = Load(aAccountId);
                JObject tKind = tAll[aKind] as JObject ?? new JObject();
                foreach (KeyValuePair<long, T> tItem in aItems)
                {
                    tKind[tItem.Key.ToString()] = JToken.FromObject(tItem.Value);
                }
                tAll[aKind] = tKind;
                Save(aAccountId, tAll);
                return aItems.Count;
            }
        }

        public static int Delete(long aAccountId, string aKind, IEnumerable<long> aIds)
        {
            lock (sLock)
            {
                JObject tAll = Load(aAccountId);
                JObject tKind = tAll[aKind] as JObject;
                int tCount = tKind == null ? 0 : aIds.Count(x => tKind.Remove(x.ToString()));
                Save(aAccountId, tAll);
                return tCount;
            }
        }

        private static string FileOf(long aAccountId)
        {
            return Path.Combine(Folder, aAccountId + ".json");
        }

        private static JObject Load(long aAccountId)
        {
            string tFile = FileOf(aAccountId);
            return File.Exists(tFile) ? JObject.Parse(File.ReadAllText(tFile)) : new JObject();
        }

        private static void Save(long aAccountId, JObject aAll)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FileOf(aAccountId), aAll.ToString());
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Newtonsoft.Json;
using Privonex.shenmaapi;
using Privonex.shenmaapi.Model;

namespace Editor.BLL.Factory
{
    /// <summary> The platform API client of the account a key names. </summary>
    internal static class Platform
    {
        internal static ShenmaApi Api(DBKey aKey)
        {
            return new ShenmaApi(Convert.ToInt64(aKey.Key));
        }

        /// <summary> The items of a kind on the platform, or an empty list when the call fails. </summary>
        internal static List<T> List<T>(ShenmaApi aApi, string aKind)
        {
            ApiResult<List<T>> tResult = aApi.Download<T>(aKind);
            if (tResult.status == ResultStatus.Success) return tResult.body;
            LogFactory.GetLogger().Print.Error(aKind + ": " + string.Join(";", tResult.header.failures));
            return new List<T>();
        }
    }

    /// <summary>
    /// The account's phone, logo and app libraries from the platform, kept per account until
    /// loaded again.
    /// </summary>
    public static class LibRelationFactory
    {
        private static readonly ConcurrentDictionary<string, object> sCache = new ConcurrentDictionary<string, object>();

        private static List<T> Lib<T>(DBKey aKey, string aKind)
        {
            return (List<T>)sCache.GetOrAdd(aKey.Key + "/" + aKind, k => Platform.List<T>(Platform.Api(aKey), aKind));
        }

        /// <summary> Drops the account's libraries so the next call loads them from the platform. </summary>
        public static void Load(DBKey aKey)
        {
            foreach (string k in sCache.Keys.Where(k => k.StartsWith(aKey.Key + "/"))) sCache.TryRemove(k, out _);
        }

        public static List<PhoneLibItem> GetPhoneRelation(DBKey aKey) { return Lib<PhoneLibItem>(aKey, "phoneLib"); }

        public static List<LogoLibItem> GetLogoRelation(DBKey aKey) { return Lib<LogoLibItem>(aKey, "logoLib"); }

        public static List<AndroidAppLibItem> GetAndroidAppRelation(DBKey aKey) { return Lib<AndroidAppLibItem>(aKey, "androidApp"); }

        public static ApiResult<IosAppRspInfo> GetIosApp(DBKey aKey, long aAppId) { return Platform.Api(aKey).GetIosApp(aAppId); }
    }

    /// <summary> The account's cached platform data: dropped after a download or batch, loaded when the account opens. </summary>
    public static class CacheManager
    {
        public static void ClearCache(DBKey aKey) { LibRelationFactory.Load(aKey); }

        public static void PreloadCache(DBKey aKey)
        {
            LibRelationFactory.GetPhoneRelation(aKey);
            LibRelationFactory.GetLogoRelation(aKey);
        }
    }

    /// <summary> The platform's regions (its dictionary, kept under account 0). </summary>
    public static class RegionFactory
    {
        private static List<RegionItem> sRegions;

        public static List<RegionItem> GetAllRegion()
        {
            return sRegions ?? (sRegions = Platform.List<RegionItem>(new ShenmaApi(0), "region"));
        }

        public static RegionItem GetRegionByAreaCode(long aAreaCode)
        {
            return GetAllRegion().FirstOrDefault(r => r.areacode == aAreaCode);
        }
    }

    /// <summary> The domains the platform allows the account's URLs to use, for PC and mobile. </summary>
    public static class AllowDomainFactory
    {
        public static List<string> GetPCAllowDomain(DBKey aKey) { return Platform.List<string>(Platform.Api(aKey), "pcAllowDomain"); }

        public static List<string> GetMobileAllowDomain(DBKey aKey) { return Platform.List<string>(Platform.Api(aKey), "mobileAllowDomain"); }
    }

    /// <summary> Images shown from the web are kept in a temp folder, one file per address. </summary>
    public static class TempImageFactory
    {
        /// <summary> A local copy of the image (the path itself when local), or "" when it cannot be had. </summary>
        public static string DownloadImage(DBKey aKey, string aImagePath)
        {
            try
            {
                if (string.IsNullOrEmpty(aImagePath) || File.Exists(aImagePath)) return aImagePath ?? "";
                string tFolder = Path.Combine(Path.GetTempPath(), "EditorImage", aKey.Key);
                string tFile = Path.Combine(tFolder, ((uint)aImagePath.GetHashCode()).ToString("x8") + Path.GetExtension(new Uri(aImagePath).AbsolutePath));
                if (!File.Exists(tFile))
                {
                    Directory.CreateDirectory(tFolder);
                    using (WebClient tClient = new WebClient()) tClient.DownloadFile(aImagePath, tFile);
                }
                return tFile;
            }
            catch (Exception ex)
            {
                LogFactory.GetLogger().Print.Error(ex);
                return "";
            }
        }
    }

    /// <summary> The user's saved search templates, a JSON file per data type beside the program. </summary>
    public static class AdvancedFilterFactory
    {
        private static string FileOf(EDataType aType)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "SearchTemplate_" + aType + ".json");
        }

        public static List<MAdSearch> ReadSearchTemplate(EDataType aType)
        {
            string tFile = FileOf(aType);
            return File.Exists(tFile) ? JsonConvert.DeserializeObject<List<MAdSearch>>(File.ReadAllText(tFile)) ?? new List<MAdSearch>() : new List<MAdSearch>();
        }

        public static void WriteSearchTemplate(List<MAdSearch> aTemplates, EDataType aType)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileOf(aType)));
            File.WriteAllText(FileOf(aType), JsonConvert.SerializeObject(aTemplates));
        }
    }
}

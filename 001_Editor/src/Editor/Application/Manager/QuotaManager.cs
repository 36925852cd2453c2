/*
 * Keeps one static, shared, concurrent map from a long key to an integer quota, where GetQuota
 * returns -1 for an absent key.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace Editor.Application.Manager
{
    /// <summary>
    /// 创意配额管理
    /// </summary>
    public class QuotaManager
    {
        static ConcurrentDictionary<long, int> mvDictQuota = new ConcurrentDictionary<long, int>();

        /// <summary>
        /// 获取配额数,索引不存在时返回-1
        /// </summary>
        /// <param name="aIndex"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetQuota(long aIndex)
        {
            // No method removes entries, so a key seen here is still present for the indexer read.
            if(mvDictQuota.ContainsKey(aIndex))
            {
                return mvDictQuota[aIndex];
            }

            return -1;
        }

        /// <summary>
        /// 设置配额数
        /// </summary>
        /// <param name="aIndex"></param>
        /// <param name="aQuota"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetQuota(long aIndex,int aQuota)
        {
            // Adds or overwrites, so the last value wins; a stored -1 reads like a missing key.
            mvDictQuota[aIndex] = aQuota;
        }
    }
}

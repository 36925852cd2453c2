/*
 * Carries what the download selection returns: the download type, the chosen plan ids, and two
 * flags, one for clearing others and one for all accounts.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common.Download
{
    /// <summary> 下载选择的结果 </summary>
    public class DownloadSelectInfo
    {
        public DownloadType Type { get; set; }

        public List<long> PlanIDs { get; set; }

        public bool ClearOther { get; set; }

        public bool IsAllAccount { get; set; }
    }
}

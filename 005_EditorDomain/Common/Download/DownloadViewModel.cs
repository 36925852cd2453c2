/*
 * Holds one online plan as a selectable row of the download page. Its online status and its local
 * download status are each kept as an enum beside a display text.
 */
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Download
{
    /// <summary> 下载选择页的一行 (一个线上计划) </summary>
    public class DownloadViewModel : SelectableModel
    {
        public long ID { get; set; }

        public string Name { get; set; }

        public EOnlineStatus OnlineStatus { get; set; }

        public string VOnlineStatus { get; set; }

        public EPlanDownloadStatus Local { get; set; }

        public string VLocal { get; set; }
    }
}

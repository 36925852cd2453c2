using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Download
{
    /// <summary> 下载步骤 </summary>
    public enum DownloadReportValueStep
    {
        BuildDownloadReport
    }
}

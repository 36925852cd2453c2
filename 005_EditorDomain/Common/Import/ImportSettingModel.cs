using System.Collections.Generic;
using System.Collections.Concurrent;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Import
{
    /// <summary> 导入设置 </summary>
    public class ImportSettingModel
    {
    }
}

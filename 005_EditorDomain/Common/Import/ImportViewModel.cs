using System.Collections.Generic;
using System.Collections.Concurrent;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Import
{
    /// <summary> 导入页的一行 </summary>
    public class ImportViewModel
    {
        public EDataType DataType { get; set; }

        public string Name { get; set; }

        public long SuccessCount { get; set; }

        public long FailCount { get; set; }
    }
}

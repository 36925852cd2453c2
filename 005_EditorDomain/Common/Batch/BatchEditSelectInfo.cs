/*
 * What a batch edit is given: its mode, data kind, text lines, a replace flag and the chosen
 * parent ids.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Batch
{
    /// <summary> 批量编辑的输入 </summary>
    public class BatchEditSelectInfo
    {
        public EBatchEditSelectType BatchType { get; set; }

        public EDataType DataType { get; set; }

        public string[] Document { get; set; }

        public bool Replace { get; set; }

        public List<long> SelectParent { get; set; }
    }
}

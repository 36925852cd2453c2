using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common
{
    /// <summary> 剪贴板的内容: copy or cut, of which kind, from which database, which rows. </summary>
    public class CopyCutPasteModel
    {
        public CopyCutPasteType EditType { get; set; }

        public EDataType DataType { get; set; }

        public DBKey Key { get; set; }

        public List<long> Indexs { get; set; }
    }
}

using Editor.Domain.CommEnum;

namespace Editor.Domain.Common
{
    /// <summary> 词编辑的结果: which edit and its settings </summary>
    public class WordEditModel
    {
        public EWordEditType EditType { get; set; }

        public object EditModel { get; set; }
    }
}

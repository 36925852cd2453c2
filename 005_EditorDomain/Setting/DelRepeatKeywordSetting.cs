/*
 * Holds the choices for removing repeated keywords: a target data kind and four flags, all false
 * until set.
 */
using Editor.Domain.CommEnum;

namespace Editor.Domain.Setting
{
    /// <summary> 删除重复关键词的设置 </summary>
    public class DelRepeatKeywordSetting
    {
        public EDataType TargetType { get; set; }

        public bool IsSameMode { get; set; }

        public bool IsSamePhrash { get; set; }

        public bool IsUnShowPausedKeyword { get; set; }

        public bool IsUnShowDeleatedKeyword { get; set; }
    }
}

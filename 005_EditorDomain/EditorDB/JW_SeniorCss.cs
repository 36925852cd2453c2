/*
 * JW_SeniorCss is one row of the JW_SeniorCss table, held as plain auto-properties with no SqlGet
 * methods, no Bak twins and no extra constants. Its four Section strings and three numbered Desc
 * texts are independent values. Unset strings are null, longs are 0 and LastUpdateTime is
 * DateTime.MinValue.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorCss; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorCss
    {
        public const string TableName = "JW_SeniorCss";

        public long ConflictsStatus { get; set; }
        public string Desc1Text { get; set; }
        public string Desc2Text { get; set; }
        public string Desc3Text { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public string PicImg { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public long RepeatStatus { get; set; }
        public string SectionA { get; set; }
        public string SectionB { get; set; }
        public string SectionC { get; set; }
        public string SectionD { get; set; }
        public string ShowUrl { get; set; }
        public string Tag { get; set; }
        public string TargetUrl { get; set; }
        public string Title { get; set; }
        public long UUID { get; set; }
        public long seniorcss_state { get; set; }
    }
}

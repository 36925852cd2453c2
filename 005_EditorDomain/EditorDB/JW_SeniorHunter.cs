/*
 * Holds one JW_SeniorHunter row as plain settable properties with no logic of their own, so each
 * value is whatever the loading code last assigned. Status columns use the shared EditLocalStatus,
 * EOnlineStatus and EPause enums rather than raw numbers.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorHunter; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorHunter
    {
        public const string TableName = "JW_SeniorHunter";

        public string ArticleTitle { get; set; }
        public long ConflictsStatus { get; set; }
        public string DescText { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public string H11 { get; set; }
        public long ID { get; set; }
        public long IsDefault { get; set; }
        /// <summary>
        /// A new instance holds DateTime.MinValue here, 0 in every long column and null in every
        /// string column, until a value is assigned.
        /// </summary>
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public string Name { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public long RepeatStatus { get; set; }
        public string ShowUrl { get; set; }
        public string Tag { get; set; }
        public string TargetUrl { get; set; }
        public string Title { get; set; }
        public long UUID { get; set; }
        public long seniorhunter_state { get; set; }
    }
}

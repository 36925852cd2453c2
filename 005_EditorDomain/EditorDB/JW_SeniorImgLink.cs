/*
 * A plain mutable record with one settable auto-property per value and no validation or behaviour,
 * plus string constants. TableName is the constant that the command builder in the DAL
 * concatenates into its text.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorImgLink; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorImgLink
    {
        /// <summary>
        /// Changing this value changes the text of every command that concatenates it, including
        /// three places in GetDeleteReAddCommand.
        /// </summary>
        public const string TableName = "JW_SeniorImgLink";

        public long ConflictsStatus { get; set; }
        public string DescText { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public string Image { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public string Link { get; set; }
        /// <summary>
        /// LocalStatus, OnlineStatus and Pause are typed with enums from Editor.Domain.CommEnum,
        /// while the other status fields stay plain long values.
        /// </summary>
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public string PicImg { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public long RepeatStatus { get; set; }
        public string ShowUrl { get; set; }
        public string SubpathText1 { get; set; }
        public string SubpathText2 { get; set; }
        public string SubpathUrl1 { get; set; }
        public string SubpathUrl2 { get; set; }
        public string Tag { get; set; }
        public string TargetUrl { get; set; }
        public string Title { get; set; }
        public long UUID { get; set; }
        public long seniorimglink_state { get; set; }

        // Column names the given commands name.
        public const string TableArchiveName = "TableArchiveName";
        /// <summary>
        /// Each of these constants holds its own identifier as its value.
        /// </summary>
        public const string _remarkColumnName = "_remarkColumnName";
        public const string _uuidColumnName = "_uuidColumnName";
    }
}

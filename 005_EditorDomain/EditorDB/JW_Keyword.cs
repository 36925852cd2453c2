/*
 * Holds one JW_Keyword row as settable properties with no SqlGet methods, plus the nested
 * ModelProperty class that gives the Tag column's name as text.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Keyword; SqlGet* give each column's stored value. </summary>
    public class JW_Keyword
    {
        public const string TableName = "JW_Keyword";

        public long ConflictsStatus { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public long IsDefault { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        /// <summary>
        /// MatchType is an EMatchType enum and Price a double; neither is range-checked here.
        /// </summary>
        public EMatchType MatchType { get; set; }
        public string Name { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public double Price { get; set; }
        public long RepeatStatus { get; set; }
        public string Tag { get; set; }
        public long UUID { get; set; }
        public string VisitUrl { get; set; }
        /// <summary>
        /// Name and Word are separate string properties; nothing here keeps them equal.
        /// </summary>
        public string Word { get; set; }
        public long keyw_state { get; set; }

        /// <summary> Column names by property. </summary>
        public static class ModelProperty
        {
            /// <summary>
            /// The constant's text equals the Tag property's name, so code needing that column name
            /// can use it instead of a literal.
            /// </summary>
            public const string Tag = "Tag";
        }
    }
}

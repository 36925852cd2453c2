/*
 * Holds one JW_Account row as plain settable properties, with money amounts as double and budget
 * type and online status as enums, and no logic or checks of its own.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Account; SqlGet* give each column's stored value. </summary>
    public class JW_Account
    {
        public const string TableName = "JW_Account";

        public double Balance { get; set; }
        public double Budget { get; set; }
        public EBudgetType BudgetType { get; set; }
        public string Domain { get; set; }
        public string ExcludeIps { get; set; }
        /// <summary>
        /// ID and UUID are separate long columns; nothing in this class links one to the other.
        /// </summary>
        public long ID { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public string Name { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public string OpenDomain { get; set; }
        public string Regions { get; set; }
        public string Tag { get; set; }
        public long UUID { get; set; }
    }
}

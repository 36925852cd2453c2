/*
 * Holds one entry of the account selection list: an id, a name, a display name, a tooltip and a
 * cloud flag.
 */
namespace Editor.Domain.Common
{
    /// <summary> 账户选择列表的一项 </summary>
    public class MAccountSelect
    {
        public long AccountID { get; set; }

        public string AccountName { get; set; }

        public string VName { get; set; }

        public string ToolTipMessage { get; set; }

        public bool IsCloud { get; set; }
    }
}

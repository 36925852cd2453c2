/*
 * Holds an account's remark, keyed by AccountID; Remark stays null until set.
 */
namespace Editor.Domain.Setting
{
    /// <summary> 账户备注 </summary>
    public class RemarkSetting
    {
        public long AccountID { get; set; }

        public string Remark { get; set; }
    }
}

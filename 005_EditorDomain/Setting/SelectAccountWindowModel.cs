namespace Editor.Domain.Setting
{
    /// <summary> 选择账户窗口的一行 </summary>
    public class SelectAccountWindowModel
    {
        public long AccountID { get; set; }

        public string AccountName { get; set; }

        public string AgentName { get; set; }

        public string Remark { get; set; }

        /// <summary> The mark shown for a frequently used account; empty otherwise. </summary>
        public string Common { get; set; }

        /// <summary> As the account service gives it: 0 for a local account. </summary>
        public int IsCloud { get; set; }
    }
}

namespace Editor.Domain.Setting
{
    /// <summary> 选择账户窗口的一行 </summary>
    public class SelectAccountWindowModel
    {
        public long AccountID { get; set; }

        public string AccountName { get; set; }

        public string AgentName { get; set; }

        public string Remark { get; set; }

        public bool Common { get; set; }

        public bool IsCloud { get; set; }
    }
}

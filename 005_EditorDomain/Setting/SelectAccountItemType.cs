/*
 * The search scopes, numbered 0 to 2: account, remark and agent name.
 */
namespace Editor.Domain.Setting
{
    /// <summary> 搜索范围 </summary>
    public enum SelectAccountItemType
    {
        Account,
        Remark,
        AgentName
    }
}

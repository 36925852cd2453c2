/*
 * Two user kinds: Individual is the default value 0, and Agent is 1.
 */
using Editor.Domain.CommEnum;

namespace Editor.Domain.Setting
{
    /// <summary> 用户类型 </summary>
    public enum EProductUserType
    {
        Individual,
        Agent
    }
}

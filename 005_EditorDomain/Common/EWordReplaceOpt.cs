/*
 * Lists the four options a word replacement can be set to.
 */
namespace Editor.Domain.Common
{
    /// <summary> 替换选项 </summary>
    public enum EWordReplaceOpt
    {
        Normal,
        Case,
        Match,
        CaseMatch
    }
}

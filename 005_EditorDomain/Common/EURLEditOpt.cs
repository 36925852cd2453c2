/*
 * Lists the four ways a URL edit can be applied.
 */
namespace Editor.Domain.Common
{
    /// <summary> URL编辑方式 </summary>
    public enum EURLEditOpt
    {
        URLChange,
        ParameterChange,
        Append,
        Delete
    }
}

/*
 * Word edit modes; each pairs by name with an ECommand task.
 */
namespace Editor.Domain.CommEnum
{
    /// <summary> 词编辑方式 </summary>
    public enum EWordEditType
    {
        Common,
        Insert,
        Replace,
        Delete
    }
}

/*
 * Lists the four ways a plan attribute edit applies its values.
 */
namespace Editor.Domain.Common
{
    /// <summary> 计划属性编辑方式 </summary>
    public enum PlanEditType
    {
        Replace,
        Add,
        MultiEdit,
        Add_And_Delete
    }
}

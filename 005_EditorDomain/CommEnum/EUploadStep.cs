/*
 * Upload steps in order: select text, edit text, then work.
 */
namespace Editor.Domain.CommEnum
{
    /// <summary> 上传步骤 </summary>
    public enum EUploadStep
    {
        Select_Text,
        Edition_Text,
        Work
    }
}

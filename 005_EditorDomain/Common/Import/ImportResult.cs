namespace Editor.Domain.Common.Import
{
    /// <summary> 导入结果: whether every row went in, and what went wrong. </summary>
    public class ImportResult
    {
        public bool Result { get; set; }

        public string Message { get; set; }
    }
}

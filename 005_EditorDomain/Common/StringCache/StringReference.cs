namespace Editor.Domain.Common.StringCache
{
    /// <summary> 字符串引用: one text (a source file's text, a shared name) handed between the steps of a job by reference. </summary>
    public class StringReference
    {
        public string Value { get; set; }
    }
}

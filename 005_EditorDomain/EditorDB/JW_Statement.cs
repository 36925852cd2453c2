namespace Editor.Domain.EditorDB
{
    /// <summary> Table JW_Statement, which given commands name. </summary>
    public class JW_Statement
    {
        public const string TableName = "JW_Statement";
    }
}

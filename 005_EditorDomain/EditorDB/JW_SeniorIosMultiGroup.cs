namespace Editor.Domain.EditorDB
{
    /// <summary> Table JW_SeniorIosMultiGroup, which given commands name. </summary>
    public class JW_SeniorIosMultiGroup
    {
        public const string TableName = "JW_SeniorIosMultiGroup";
    }
}

namespace Editor.Domain.EditorDB
{
    /// <summary> Table JW_Group_Relation, which the given restore command of groups joins. </summary>
    public class JW_Group_Relation
    {
        public const string TableName = "JW_Group_Relation";
    }
}

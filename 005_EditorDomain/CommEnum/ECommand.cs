namespace Editor.Domain.CommEnum
{
    /// <summary> The names of the word-edit tasks, as the task bar shows them. </summary>
    public static class ECommand
    {
        public const string ePerReplace = "替换";
        public const string ePerInsert = "插入";
        public const string ePerDelete = "删除";
        public const string ePerCommon = "增删改";
    }
}

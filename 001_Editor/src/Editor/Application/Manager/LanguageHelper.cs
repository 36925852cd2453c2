namespace Editor.Application
{
    /// <summary> The names of the operations a confirmation asks about. </summary>
    public static class NameHelper
    {
        public const string Operate = "操作";
        public const string Restore = "还原";
        public const string Upload = "发布";
    }

    /// <summary> The texts of the confirmations: the question about an operation, the kind, the count. </summary>
    public static class LanguageHelper
    {
        public const string Advertisment = "推广";
        public const string Phone = "电话";
        public const string Message_DeleteBegin = "删除选中的 ";
        public const string Message_DeleteEnd = " 项";
        public const string Message_RestoreBegin = "还原选中的 ";
        public const string Message_RestoreEnd = " 项";

        /// <summary> The question before an operation: 确定要发布吗？ </summary>
        public static string Message(string aName)
        {
            return "确定要" + aName + "吗？";
        }
    }
}

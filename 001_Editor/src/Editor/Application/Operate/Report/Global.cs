namespace Editor.Application.Operate.Report
{
    /// <summary> Where the report views run: in the editor, its main window. </summary>
    internal static class Global
    {
        public static bool IsEditorUsing = true;
        public static bool IsMainUsing = true;
    }
}

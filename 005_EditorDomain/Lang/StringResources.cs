namespace Editor.Domain
{
    /// <summary> Texts of the select-all, export, delete and restore questions. </summary>
    public static class StringResources
    {
        public const string SelectNone = "没有选中数据，是否对全部数据执行？";
        public const string AllSelect = "提示";
        public const string ExportSelected = "导出";
        public const string DeleteAsking = "确定删除选中的数据？";
        public const string DeleteAskingDetail = "删除确认";
        public const string RestoreAsking = "确定还原选中的数据？";
        public const string RestoreAskingDetail = "还原确认";
    }
}

using System.Collections.Generic;
using Editor.BLL.EditorDB;

namespace Editor.BLL.ImportExport.Import
{
    /// <summary>
    /// The CSV columns each platform's import takes (name to name). The platforms' CSVs are read as
    /// the editor's own, so each takes the editor's columns of every kind.
    /// </summary>
    public static class ImportColumnSource
    {
        private static Dictionary<string, string> sColumns;

        private static Dictionary<string, string> Columns
        {
            get
            {
                if (sColumns == null)
                {
                    var tColumns = new Dictionary<string, string>();
                    foreach (IKind tKind in Kinds.All)
                        foreach (string c in CsvRows.Columns(tKind.DataType, false)) tColumns[c] = c;
                    sColumns = tColumns;
                }
                return sColumns;
            }
        }

        public static Dictionary<string, string> BaiduColumn => Columns;
        public static Dictionary<string, string> ShenmaColumn => Columns;
        public static Dictionary<string, string> SogouColumn => Columns;
        public static Dictionary<string, string> QH360Column => Columns;
    }
}

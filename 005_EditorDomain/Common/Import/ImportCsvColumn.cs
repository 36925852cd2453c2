/*
 * Describes one CSV column for import, with enable and ignore flags stored as integers and a
 * status text.
 */
using System.Collections.Concurrent;

namespace Editor.Domain.Common.Import
{
    /// <summary> CSV的一列 </summary>
    public class ImportCsvColumn
    {
        public string Column { get; set; }

        public int IsEnable { get; set; }

        public int IsIgnore { get; set; }

        public string ImportStatus { get; set; }
    }
}

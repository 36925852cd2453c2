using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 插入: add text before/after the chosen columns </summary>
    public class WordInsertEditModel
    {
        public List<string> Coloums { get; set; }

        public string InsertString { get; set; }

        public EWordInsertPost Post { get; set; }

        public bool NeedBackup { get; set; }
    }
}

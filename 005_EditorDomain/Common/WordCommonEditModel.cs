using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 统一修改: set the chosen columns to one text </summary>
    public class WordCommonEditModel
    {
        public List<string> Coloums { get; set; }

        public string CommonString { get; set; }

        public bool NeedBackup { get; set; }
    }
}

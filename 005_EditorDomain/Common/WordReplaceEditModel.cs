using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 替换: find and replace in the chosen columns </summary>
    public class WordReplaceEditModel
    {
        public List<string> Coloums { get; set; }

        public string FindString { get; set; }

        public string ReplaceString { get; set; }

        public EWordReplaceOpt ROpt { get; set; }

        public bool NeedBackup { get; set; }
    }
}

using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 删除: clear the chosen columns </summary>
    public class WordDeleteEditModel
    {
        public List<string> Coloums { get; set; }

        public bool NeedBackup { get; set; }
    }
}

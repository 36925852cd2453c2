/*
 * Holds a URL edit: the chosen columns, the edit option and its URL text.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> URL编辑 </summary>
    public class URLEditModel
    {
        public List<string> Coloums { get; set; }

        public EURLEditOpt URLOpt { get; set; }

        public string URLString { get; set; }
    }
}

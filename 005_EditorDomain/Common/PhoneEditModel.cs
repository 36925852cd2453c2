/*
 * Holds a phone edit's settings: the chosen columns, the phone number and a relation text.
 */
using System.Collections.Generic;

namespace Editor.Domain.Common
{
    /// <summary> 电话编辑 </summary>
    public class PhoneEditModel
    {
        public List<string> Coloums { get; set; }

        public string Phone { get; set; }

        public string Relation { get; set; }
    }
}

using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_Drawing_Component_List; SqlGet* give each column's stored value. </summary>
    public class JW_Drawing_Component_List
    {
        public const string TableName = "JW_Drawing_Component_List";

        // Column names the given commands name.
        public const string bit_component_uuid = "bit_component_uuid";
        public const string bit_status = "bit_status";
        public const string del_status = "del_status";
        public const string init_todo_time = "init_todo_time";
        public const string init_todo_times = "init_todo_times";
        public const string internal_nbr = "internal_nbr";
        public const string section_uuid = "section_uuid";
        public const string update_time = "update_time";
        public const string uuid = "uuid";
    }
}

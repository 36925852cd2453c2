/*
 * Builds SQLite SELECT commands that return rows of the JW_Group.TableName table, reached through
 * the JW_Group_Relation.TableName table (group uuid = right_uuid, left_uuid = bit_component_uuid)
 * from rows of JW_Drawing_Component_List. Every row must have bit_status and del_status equal to 0
 * in all three tables, and the component row is further filtered through "?" placeholders on
 * section_uuid, init_todo_time, init_todo_times, internal_nbr and update_time. Both overloads
 * build the same SELECT, FROM and WHERE text. The list overload then appends caller filters
 * through SqlWhereHelper.AppendWhere, while the long overload adds one more placeholder for the
 * component uuid. Neither opens the connection nor runs the command; the caller does both.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Data.Common;

using Editor.DalInterface.EditorDB;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 图纸管理
    /// </summary>
    public partial class DGroup : Basic.DBasic, IGroup
    {
        /// <summary>
        /// 获取图纸管理表命令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aWhere">过滤器</param>
        /// <returns>命令</returns>
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere)
        {
            //声明SQL语句
            StringBuilder table = new StringBuilder();
            //声明参数
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            //查询语句
            table.Append("SELECT ");
            //返回属性
            table.Append(Domain.EditorDB.JW_Group.TableName + ".uuid,");
            // Each column is prefixed with JW_Group.TableName because JW_Drawing_Component_List
            // also has init_todo_time, init_todo_times, section_uuid, internal_nbr and update_time
            // columns, which the WHERE clause filters. An unqualified name would be ambiguous
            // across the three joined tables, so SQLite would reject the statement.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".init_todo_time,");
            // Here the group's own init_todo_times is returned, while the component table's column
            // of the same name is compared to a placeholder further down. The two never meet in
            // the join condition.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".init_todo_times,");
            // The group's section_uuid is returned but not filtered. Only
            // JW_Drawing_Component_List.section_uuid is bound to the first placeholder.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".section_uuid,");
            // Every column but the last ends with a comma, because the list is joined by plain
            // concatenation with no separator added.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".supp,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".bit_attr,");
            // Qualified for the same reason as section_uuid:
            // JW_Drawing_Component_List.internal_nbr is tested against the fourth placeholder.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".internal_nbr,");
            // From designer through secondary_todo_status, the columns come in time/status pairs
            // taken only from the group row. No condition in this query filters on them.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".designer,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".designer_time,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".verify_time,");
            // The order of this list sets the ordinal of each column in the reader that comes
            // back. Adding, removing or moving a column changes what any positional reader of the
            // result sees.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".verify_status,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".delpheme_time,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".delpheme_status,");
            // The status columns selected here differ from the bit_status and del_status columns
            // that the WHERE clause filters. Those two are tested but never returned.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".redline_time,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".redline_status,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".secondary_todo_time,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".secondary_todo_status,");
            // create_time is taken from the group row, so it is when the group was created, not
            // the component.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".create_time,");
            // The last column has no comma because the next append starts with " FROM". The text
            // therefore reads "...update_time FROM <group
            // table>,JW_Drawing_Component_List,<relation table> WHERE ...". This update_time
            // belongs to the group, while the later "update_time > ?" tests the component's.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".update_time");
            //连接JW_Drawing_Infomation_List
            table.Append(" FROM " + Domain.EditorDB.JW_Group.TableName + ",");
            //连接JW_Drawing_Component_List
            table.Append("JW_Drawing_Component_List,");
            //连接图纸管理表
            table.Append(Domain.EditorDB.JW_Group_Relation.TableName + " ");
            //连接条件1
            table.Append("WHERE " + Domain.EditorDB.JW_Group.TableName + ".uuid = ");
            //连接图纸管理表
            table.Append(Domain.EditorDB.JW_Group_Relation.TableName + ".right_uuid ");
            //连接条件2
            table.Append("AND " + Domain.EditorDB.JW_Group_Relation.TableName + ".left_uuid = ");
            //连接图纸构件表
            table.Append("JW_Drawing_Component_List.bit_component_uuid ");
            //连接条件5
            table.Append("AND " + Domain.EditorDB.JW_Group.TableName + ".bit_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件6
            table.Append("AND " + Domain.EditorDB.JW_Group.TableName + ".del_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件7
            table.Append("AND " + Domain.EditorDB.JW_Group_Relation.TableName + ".bit_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件8
            table.Append("AND " + Domain.EditorDB.JW_Group_Relation.TableName + ".del_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件9
            table.Append("AND JW_Drawing_Component_List.bit_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件10
            table.Append("AND JW_Drawing_Component_List.del_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件13
            table.Append("AND JW_Drawing_Component_List.section_uuid = ");
            //添加占位符
            table.Append("? ");
            //连接条件14
            table.Append("AND JW_Drawing_Component_List.init_todo_time = ");
            //添加占位符
            table.Append("? ");
            //连接条件15
            table.Append("AND JW_Drawing_Component_List.init_todo_times = ");
            //添加占位符
            table.Append("? ");
            //连接条件16
            table.Append("AND JW_Drawing_Component_List.internal_nbr = ");
            //添加占位符
            table.Append("? ");
            //连接条件17
            table.Append("AND JW_Drawing_Component_List.update_time > ");
            //添加占位符
            table.Append("? ");
            //去掉末尾字符
            table.Remove(table.Length - 1, 1);
            //添加过滤条件，并添加SQL语句和参数
            Basic.SqlWhereHelper.AppendWhere(table, aWhere, param);
            //添加结尾
            table.Append(" ");
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "section_uuid", Value = string.Empty });
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "init_todo_time", Value = 0 });
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "init_todo_times", Value = 0 });
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "internal_nbr", Value = 0 });
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "update_time", Value = Pro.Common.MyTools.CurrentDateTime() });
            //生成命令
            DbCommand command = new SQLiteCommand();
            //数据库连接
            command.Connection = aConn;
            //SQL语句
            command.CommandText = table.ToString();
            //参数
            command.Parameters.AddRange(param.ToArray());
            //返回命令
            return command;
        }

        /// <summary>
        /// 获取图纸管理表命令
        /// </summary>
        /// <param name="aConn">数据库连接</param>
        /// <param name="aUuid">构件UUID</param>
        /// <returns>命令</returns>
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid)
        {
            //声明SQL语句
            StringBuilder table = new StringBuilder();
            //声明参数
            List<SQLiteParameter> param = new List<SQLiteParameter>();
            //查询语句
            table.Append("SELECT ");
            //返回属性
            table.Append(Domain.EditorDB.JW_Group.TableName + ".uuid,");
            // Same column list as the filter-list overload. Both must change together so callers
            // get the same result shape whichever overload built the command.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".init_todo_time,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".init_todo_times,");
            // Qualified because JW_Drawing_Component_List.section_uuid appears in the WHERE clause
            // of this query too.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".section_uuid,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".supp,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".bit_attr,");
            // internal_nbr needs the table prefix because the component table's column of the same
            // name is compared to a placeholder.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".internal_nbr,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".designer,");
            // designer and designer_time are returned as stored. The query puts no condition on
            // them.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".designer_time,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".verify_time,");
            // The column order here fixes the reader ordinals. It matches the other overload
            // column for column.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".verify_status,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".delpheme_time,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".delpheme_status,");
            // The redline, delpheme, verify and secondary_todo pairs are all read from the group
            // row reached through the relation table.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".redline_time,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".redline_status,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".secondary_todo_time,");
            table.Append(Domain.EditorDB.JW_Group.TableName + ".secondary_todo_status,");
            // create_time and update_time come from the group table. The uuid condition appended
            // after the trim compares JW_Drawing_Component_List.uuid, so it picks the component,
            // and every live group linked to it comes back.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".create_time,");
            // No trailing comma, so " FROM" can follow. Later, Remove strips the trailing space
            // left after the update_time placeholder, and " AND JW_Drawing_Component_List.uuid =
            // ?" is appended with its own leading space. The uuid parameter is added last,
            // matching that final placeholder, which follows the five fixed ones.
            table.Append(Domain.EditorDB.JW_Group.TableName + ".update_time");
            //连接JW_Drawing_Infomation_List
            table.Append(" FROM " + Domain.EditorDB.JW_Group.TableName + ",");
            //连接JW_Drawing_Component_List
            table.Append("JW_Drawing_Component_List,");
            //连接图纸管理表
            table.Append(Domain.EditorDB.JW_Group_Relation.TableName + " ");
            //连接条件1
            table.Append("WHERE " + Domain.EditorDB.JW_Group.TableName + ".uuid = ");
            //连接图纸管理表
            table.Append(Domain.EditorDB.JW_Group_Relation.TableName + ".right_uuid ");
            //连接条件2
            table.Append("AND " + Domain.EditorDB.JW_Group_Relation.TableName + ".left_uuid = ");
            //连接图纸构件表
            table.Append("JW_Drawing_Component_List.bit_component_uuid ");
            //连接条件5
            table.Append("AND " + Domain.EditorDB.JW_Group.TableName + ".bit_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件6
            table.Append("AND " + Domain.EditorDB.JW_Group.TableName + ".del_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件7
            table.Append("AND " + Domain.EditorDB.JW_Group_Relation.TableName + ".bit_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件8
            table.Append("AND " + Domain.EditorDB.JW_Group_Relation.TableName + ".del_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件9
            table.Append("AND JW_Drawing_Component_List.bit_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件10
            table.Append("AND JW_Drawing_Component_List.del_status = ");
            //添加状态值
            table.Append("0 ");
            //连接条件13
            table.Append("AND JW_Drawing_Component_List.section_uuid = ");
            //添加占位符
            table.Append("? ");
            //连接条件14
            table.Append("AND JW_Drawing_Component_List.init_todo_time = ");
            //添加占位符
            table.Append("? ");
            //连接条件15
            table.Append("AND JW_Drawing_Component_List.init_todo_times = ");
            //添加占位符
            table.Append("? ");
            //连接条件16
            table.Append("AND JW_Drawing_Component_List.internal_nbr = ");
            //添加占位符
            table.Append("? ");
            //连接条件17
            table.Append("AND JW_Drawing_Component_List.update_time > ");
            //添加占位符
            table.Append("? ");
            //去掉末尾字符
            table.Remove(table.Length - 1, 1);
            //连接条件3
            table.Append(" AND JW_Drawing_Component_List.uuid = ");
            //添加占位符
            table.Append("?");
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "section_uuid", Value = string.Empty });
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "init_todo_time", Value = 0 });
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "init_todo_times", Value = 0 });
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "internal_nbr", Value = 0 });
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "update_time", Value = Pro.Common.MyTools.CurrentDateTime() });
            //添加参数
            param.Add(new SQLiteParameter() { ParameterName = "uuid", Value = aUuid });
            //生成命令
            DbCommand command = new SQLiteCommand();
            //数据库连接
            command.Connection = aConn;
            //SQL语句
            command.CommandText = table.ToString();
            //参数
            command.Parameters.AddRange(param.ToArray());
            //返回命令
            return command;
        }
    }
}

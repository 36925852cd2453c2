/*
 * Builds, without running it, a SQLite command that copies existing rows of the JW_SeniorAndroid
 * table into new rows that point at a given plan and group. The SQL text is assembled column by
 * column from the table's field-name constants. The values come from a parameter list that is
 * attached to a command bound to the caller's connection.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Editor.DalSQLite.Basic;
using Pro.Common;

namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorAndroid : DBasic, ISeniorAndroid
    {
        /// <summary>
        /// Returns a command that has not been executed, bound to aConn and with no transaction set
        /// here, so the caller decides when to run it and inside which transaction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetDeleteReAddCommand(DbConnection aConn,
            long aSUUID,
            long aPlanUUID,
            long aPlanID,
            long aGroupUUID,
            long aGroupID,
            long aUUID)
        {
            StringBuilder aSb;

            List<SQLiteParameter> aSqlParList;


            aSb = new StringBuilder();
            aSqlParList = new List<SQLiteParameter>();


            // INSERT ... SELECT maps columns by position, so the insert column list and the select
            // list below must stay in the same order.
            aSb.Append("INSERT INTO " + JW_SeniorAndroid.TableName + "");
            aSb.Append("(");
            aSb.Append("	" + JW_SeniorAndroid.Field_UUID + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_Flag + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_PlanUUID + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_PlanID + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_GroupUUID + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_GroupID + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_SUUID + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_InUse + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_IsLocal + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_CreateTime + "");
            aSb.Append(") ");           
            // With UUID and SUUID fixed by the filter and the plan, group, flag and time columns
            // all taken from parameters, matching rows can differ only in Flag. For example, three
            // matching rows all with Flag 0 produce one inserted row.
            aSb.Append("select distinct ");
            // UUID, Flag and SUUID are copied from the source row, while every other column takes
            // the value supplied as a parameter.
            aSb.Append("	" + JW_SeniorAndroid.Field_UUID + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_Flag + "");
            aSb.Append("	,@" + JW_SeniorAndroid.Field_PlanUUID + " as "+JW_SeniorAndroid.Field_PlanUUID+"");
            aSb.Append("	,@" + JW_SeniorAndroid.Field_PlanID + " as " + JW_SeniorAndroid.Field_PlanID + "");
            aSb.Append("	,@" + JW_SeniorAndroid.Field_GroupUUID + " as " + JW_SeniorAndroid.Field_GroupUUID + "");
            aSb.Append("	,@" + JW_SeniorAndroid.Field_GroupID + " as " + JW_SeniorAndroid.Field_GroupID + "");
            aSb.Append("	," + JW_SeniorAndroid.Field_SUUID + "");
            aSb.Append("	,@" + JW_SeniorAndroid.Field_InUse + " as " + JW_SeniorAndroid.Field_InUse + "");
            aSb.Append("	,@" + JW_SeniorAndroid.Field_IsLocal + " as " + JW_SeniorAndroid.Field_IsLocal + "");
            aSb.Append("	,@" + JW_SeniorAndroid.Field_CreateTime + " as " + JW_SeniorAndroid.Field_CreateTime + "");
            aSb.Append(" from ");
            aSb.Append("	" + JW_SeniorAndroid.TableName + "");
            // The constant true condition lets each following filter begin with "and".
            aSb.Append(" where 1=1 ");
            // If no row has this UUID and SUUID, the statement inserts nothing and raises no
            // error.
            aSb.Append("	and " + JW_SeniorAndroid.Field_UUID + "=  @" + JW_SeniorAndroid.Field_UUID + "");
            // The subquery returns only SUUID values equal to @SUUID, so this condition keeps rows
            // whose SUUID equals the given aSUUID.
            aSb.Append("	and " + JW_SeniorAndroid.TableName + "." + JW_SeniorAndroid.Field_SUUID + " in (select " + JW_SeniorAndroid.Field_SUUID + " from " + JW_SeniorAndroid.TableName + " where " + JW_SeniorAndroid.Field_SUUID + " = @" + JW_SeniorAndroid.Field_SUUID + "");
            aSb.Append(")");


            aSqlParList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.Field_UUID, Value = aUUID });

            aSqlParList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.Field_Flag, Value = 0L });

            aSqlParList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.Field_PlanUUID, Value = aPlanUUID});

            aSqlParList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.Field_PlanID, Value = aPlanID });

            aSqlParList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.Field_GroupUUID, Value = aGroupUUID});

            aSqlParList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.Field_GroupID, Value = aGroupID });

            // Each copied row is marked in use and local, whatever those columns held in the
            // source row.
            aSqlParList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.Field_InUse, Value = 1 });

            aSqlParList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.Field_IsLocal, Value = 1 });

            // The timestamp is taken when the command is built, not when it is executed.
            aSqlParList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.Field_CreateTime, Value = MyTools.CurrentDateTime() });

            aSqlParList.Add(new SQLiteParameter() { ParameterName = JW_SeniorAndroid.Field_SUUID, Value = aSUUID });

            DbCommand aComm = new SQLiteCommand();

            aComm.Connection = aConn;

            aComm.CommandText = aSb.ToString();

            aComm.Parameters.AddRange(aSqlParList.ToArray());

            return aComm;
        }
    }
}

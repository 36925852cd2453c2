/*
 * Builds SQLite DELETE commands for the table named by JW_SeniorBooth.TableName, either from a
 * list of SqlWhere conditions or for one Uuid. Each method only assembles the SQL text and its
 * parameter list, binds them to a new SQLiteCommand on the caller's connection and returns it
 * unexecuted, so running it is left to the caller.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Editor.DalInterface.Basic;
using Editor.DalSQLite.Basic;
using Editor.DalInterface.EditorDB;
using Editor.Domain.SQL.Model;
using Editor.Domain.EditorDB;
//------------
//联合包厢
using JW_IJWSeniorBooth = Editor.Domain.EditorDB.JW_SeniorBooth;
//------------
namespace Editor.DalSQLite.EditorDB
{
    public partial class DSeniorBooth : DBasic, ISeniorBooth, IBasic
    {
        private readonly string mText;

        /// <summary>
        /// The WHERE clause and its parameters come from SqlWhereHelper.AppendWhere, which writes
        /// into the same StringBuilder and parameter list that are attached to the command
        /// afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, List<SqlWhere> aWhere)
        {
            StringBuilder tS_SQL = new StringBuilder();
            tS_SQL.Append(" DELETE FROM " + JW_IJWSeniorBooth.TableName + " ");
            List<System.Data.SQLite.SQLiteParameter> tSQLiteParameters = new List<System.Data.SQLite.SQLiteParameter>();
            Basic.SqlWhereHelper.AppendWhere(tS_SQL, aWhere, tSQLiteParameters);
            tS_SQL.Append(" ;");

            System.Data.Common.DbCommand tDbCommand = new System.Data.SQLite.SQLiteCommand();
            tDbCommand.Connection = aConn;
            tDbCommand.CommandText = tS_SQL.ToString();
            tDbCommand.Parameters.AddRange(tSQLiteParameters.ToArray());

            return tDbCommand;
        }

        /// <summary>
        /// Targets rows whose Uuid equals aUuid, passing the value as a bound parameter rather than
        /// splicing it into the SQL text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, long aUuid)
        {
            StringBuilder tS_SQL = new StringBuilder();
            tS_SQL.Append(" DELETE FROM " + JW_IJWSeniorBooth.TableName + " ");
            List<System.Data.SQLite.SQLiteParameter> tSQLiteParameters = new List<System.Data.SQLite.SQLiteParameter>();
            // The constant true condition lets each filter be appended with a leading AND.
            tS_SQL.Append(" WHERE 1 = 1 ");
            tS_SQL.Append(" AND Uuid = @Uuid");
            tSQLiteParameters.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = "Uuid", Value = aUuid });

            System.Data.Common.DbCommand tDbCommand = new System.Data.SQLite.SQLiteCommand();
            tDbCommand.Connection = aConn;
            tDbCommand.CommandText = tS_SQL.ToString();
            tDbCommand.Parameters.AddRange(tSQLiteParameters.ToArray());

            return tDbCommand;
        }
    }
}

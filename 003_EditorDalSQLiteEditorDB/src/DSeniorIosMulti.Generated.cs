/*
 * Builds SQLite commands that delete or replace rows in the JW_SeniorIosMulti table; each method
 * assembles SQL text in a StringBuilder, attaches the given connection and returns the command
 * without running it. Deletion comes in two forms: one takes a list of SqlWhere conditions that
 * SqlWhereHelper turns into a WHERE clause plus matching parameters, the other matches a single
 * Uuid. The write command uses REPLACE INTO with named placeholders for Uuid, Name, BkName and
 * S0000001 through S0000057, but it binds no values, so values for those placeholders have to be
 * added to the returned command before it runs. Executing, disposing and any transaction are left
 * to the caller.
 */
namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// SeniorIosMulti Data Access Logic.
    /// </summary>
    public partial class DSeniorIosMulti : Editor.DalSQLite.Basic.DBasic, Editor.DalInterface.EditorDB.ISeniorIosMulti  
    {
        private readonly string keyName;

        /// <summary>
		/// Gets the DeleteCommand.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, System.Collections.Generic.List<Editor.Domain.SQL.Model.SqlWhere> aWhere)
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			// The trailing space keeps the table name apart from whatever clause SqlWhereHelper
			// appends next.
			sql.Append( @"DELETE FROM " + Editor.Domain.EditorDB.JW_SeniorIosMulti.TableName + @" ");
						
	
			// Filled by AppendWhere so that each placeholder it writes into the SQL text gets a
			// value in this list.
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> pa = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
			// AppendWhere writes the condition text into sql and adds its parameters to pa in the
			// same call, so which rows are deleted depends on what it builds from aWhere.
			Basic.SqlWhereHelper.AppendWhere(sql, aWhere, pa);
			sql.Append(@" ");

			// Created as a SQLiteCommand but returned as DbCommand, so callers work through the
			// common ADO.NET base; the caller owns the command and disposes it.
			System.Data.Common.DbCommand comm = new System.Data.SQLite.SQLiteCommand();
			comm.Connection = aConn;
			comm.CommandText = sql.ToString();
			// The parameters are copied in after CommandText is set, so every name written by
			// AppendWhere has a value when the command runs.
			comm.Parameters.AddRange(pa.ToArray());
			return comm;
		}
		/// <summary>
		/// DeleteCommand。
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.Data.Common.DbCommand GetDeleteCommand(System.Data.Common.DbConnection aConn, long aUuid)
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			sql.Append( @"DELETE FROM " + Editor.Domain.EditorDB.JW_SeniorIosMulti.TableName + @" ");
			
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> pa = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
			
			
			
			// The colon prefix is SQLite's named-parameter syntax, and ":pDUuid" must match the
			// ParameterName added below. For example, aUuid = 42 deletes the row whose Uuid is 42;
			// if no row has that Uuid, the statement affects zero rows and reports no error.
			sql.Append( @"WHERE Uuid = :pDUuid;" + @"");
			// The value goes in as a parameter rather than being pasted into the SQL text.
			pa.Add( new System.Data.SQLite.SQLiteParameter(){ParameterName = ":pDUuid", Value = aUuid});
			
			
			System.Data.Common.DbCommand comm = new System.Data.SQLite.SQLiteCommand();
			comm.Connection = aConn;
			comm.CommandText = sql.ToString();
			comm.Parameters.AddRange(pa.ToArray());
			return comm;
		}
		/// <summary>
        /// Gets the InsertCommand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.Data.Common.DbCommand GetInsertCommand(System.Data.Common.DbConnection aConn)
		{
			
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			// In SQLite, REPLACE INTO inserts a row, and when the new row clashes with a UNIQUE or
			// PRIMARY KEY constraint, it first deletes the existing row. The command therefore
			// inserts new records and overwrites existing ones.
			sql.Append(@"REPLACE INTO " + Editor.Domain.EditorDB.JW_SeniorIosMulti.TableName + @"(");
			// The column list has 60 entries (Uuid, Name, BkName and S0000001 to S0000057), and
			// its order must match the VALUES list below one to one.
			sql.Append( @"	Uuid " + "\r\n" );
			sql.Append( @"	,Name " + "\r\n" );
			sql.Append( @"	,BkName " + "\r\n" );
			sql.Append( @"	,S0000001 " + "\r\n" );
			sql.Append( @"	,S0000002 " + "\r\n" );
			sql.Append( @"	,S0000003 " + "\r\n" );
			sql.Append( @"	,S0000004 " + "\r\n" );
			sql.Append( @"	,S0000005 " + "\r\n" );
			sql.Append( @"	,S0000006 " + "\r\n" );
			sql.Append( @"	,S0000007 " + "\r\n" );
			sql.Append( @"	,S0000008 " + "\r\n" );
			sql.Append( @"	,S0000009 " + "\r\n" );
			sql.Append( @"	,S0000010 " + "\r\n" );
			sql.Append( @"	,S0000011 " + "\r\n" );
			sql.Append( @"	,S0000012 " + "\r\n" );
			sql.Append( @"	,S0000013 " + "\r\n" );
			sql.Append( @"	,S0000014 " + "\r\n" );
			sql.Append( @"	,S0000015 " + "\r\n" );
			sql.Append( @"	,S0000016 " + "\r\n" );
			sql.Append( @"	,S0000017 " + "\r\n" );
			sql.Append( @"	,S0000018 " + "\r\n" );
			sql.Append( @"	,S0000019 " + "\r\n" );
			sql.Append( @"	,S0000020 " + "\r\n" );
			sql.Append( @"	,S0000021 " + "\r\n" );
			sql.Append( @"	,S0000022 " + "\r\n" );
			sql.Append( @"	,S0000023 " + "\r\n" );
			sql.Append( @"	,S0000024 " + "\r\n" );
			sql.Append( @"	,S0000025 " + "\r\n" );
			sql.Append( @"	,S0000026 " + "\r\n" );
			sql.Append( @"	,S0000027 " + "\r\n" );
			sql.Append( @"	,S0000028 " + "\r\n" );
			sql.Append( @"	,S0000029 " + "\r\n" );
			sql.Append( @"	,S0000030 " + "\r\n" );
			sql.Append( @"	,S0000031 " + "\r\n" );
			sql.Append( @"	,S0000032 " + "\r\n" );
			sql.Append( @"	,S0000033 " + "\r\n" );
			sql.Append( @"	,S0000034 " + "\r\n" );
			sql.Append( @"	,S0000035 " + "\r\n" );
			sql.Append( @"	,S0000036 " + "\r\n" );
			sql.Append( @"	,S0000037 " + "\r\n" );
			sql.Append( @"	,S0000038 " + "\r\n" );
			sql.Append( @"	,S0000039 " + "\r\n" );
			sql.Append( @"	,S0000040 " + "\r\n" );
			sql.Append( @"	,S0000041 " + "\r\n" );
			sql.Append( @"	,S0000042 " + "\r\n" );
			sql.Append( @"	,S0000043 " + "\r\n" );
			sql.Append( @"	,S0000044 " + "\r\n" );
			sql.Append( @"	,S0000045 " + "\r\n" );
			sql.Append( @"	,S0000046 " + "\r\n" );
			sql.Append( @"	,S0000047 " + "\r\n" );
			sql.Append( @"	,S0000048 " + "\r\n" );
			sql.Append( @"	,S0000049 " + "\r\n" );
			sql.Append( @"	,S0000050 " + "\r\n" );
			sql.Append( @"	,S0000051 " + "\r\n" );
			sql.Append( @"	,S0000052 " + "\r\n" );
			sql.Append( @"	,S0000053 " + "\r\n" );
			sql.Append( @"	,S0000054 " + "\r\n" );
			sql.Append( @"	,S0000055 " + "\r\n" );
			sql.Append( @"	,S0000056 " + "\r\n" );
			sql.Append( @"	,S0000057 " + "\r\n" );
			// Closes the column list; the CRLF after each entry only spreads the SQL text over
			// lines.
			sql.Append( @")" + "\r\n");
			sql.Append( @"VALUES(" + "\r\n");
			// Each placeholder is ":p" followed by its column name (for example, Name becomes
			// :pName), giving 60 placeholders in the same order as the columns.
			sql.Append( @"	:pUuid " + "\r\n" );
			sql.Append( @"	,:pName " + "\r\n" );
			sql.Append( @"	,:pBkName " + "\r\n" );
			sql.Append( @"	,:pS0000001 " + "\r\n" );
			sql.Append( @"	,:pS0000002 " + "\r\n" );
			sql.Append( @"	,:pS0000003 " + "\r\n" );
			sql.Append( @"	,:pS0000004 " + "\r\n" );
			sql.Append( @"	,:pS0000005 " + "\r\n" );
			sql.Append( @"	,:pS0000006 " + "\r\n" );
			sql.Append( @"	,:pS0000007 " + "\r\n" );
			sql.Append( @"	,:pS0000008 " + "\r\n" );
			sql.Append( @"	,:pS0000009 " + "\r\n" );
			sql.Append( @"	,:pS0000010 " + "\r\n" );
			sql.Append( @"	,:pS0000011 " + "\r\n" );
			sql.Append( @"	,:pS0000012 " + "\r\n" );
			sql.Append( @"	,:pS0000013 " + "\r\n" );
			sql.Append( @"	,:pS0000014 " + "\r\n" );
			sql.Append( @"	,:pS0000015 " + "\r\n" );
			sql.Append( @"	,:pS0000016 " + "\r\n" );
			sql.Append( @"	,:pS0000017 " + "\r\n" );
			sql.Append( @"	,:pS0000018 " + "\r\n" );
			sql.Append( @"	,:pS0000019 " + "\r\n" );
			sql.Append( @"	,:pS0000020 " + "\r\n" );
			sql.Append( @"	,:pS0000021 " + "\r\n" );
			sql.Append( @"	,:pS0000022 " + "\r\n" );
			sql.Append( @"	,:pS0000023 " + "\r\n" );
			sql.Append( @"	,:pS0000024 " + "\r\n" );
			sql.Append( @"	,:pS0000025 " + "\r\n" );
			sql.Append( @"	,:pS0000026 " + "\r\n" );
			sql.Append( @"	,:pS0000027 " + "\r\n" );
			sql.Append( @"	,:pS0000028 " + "\r\n" );
			sql.Append( @"	,:pS0000029 " + "\r\n" );
			sql.Append( @"	,:pS0000030 " + "\r\n" );
			sql.Append( @"	,:pS0000031 " + "\r\n" );
			sql.Append( @"	,:pS0000032 " + "\r\n" );
			sql.Append( @"	,:pS0000033 " + "\r\n" );
			sql.Append( @"	,:pS0000034 " + "\r\n" );
			sql.Append( @"	,:pS0000035 " + "\r\n" );
			sql.Append( @"	,:pS0000036 " + "\r\n" );
			sql.Append( @"	,:pS0000037 " + "\r\n" );
			sql.Append( @"	,:pS0000038 " + "\r\n" );
			sql.Append( @"	,:pS0000039 " + "\r\n" );
			sql.Append( @"	,:pS0000040 " + "\r\n" );
			sql.Append( @"	,:pS0000041 " + "\r\n" );
			sql.Append( @"	,:pS0000042 " + "\r\n" );
			sql.Append( @"	,:pS0000043 " + "\r\n" );
			sql.Append( @"	,:pS0000044 " + "\r\n" );
			sql.Append( @"	,:pS0000045 " + "\r\n" );
			sql.Append( @"	,:pS0000046 " + "\r\n" );
			sql.Append( @"	,:pS0000047 " + "\r\n" );
			sql.Append( @"	,:pS0000048 " + "\r\n" );
			sql.Append( @"	,:pS0000049 " + "\r\n" );
			sql.Append( @"	,:pS0000050 " + "\r\n" );
			sql.Append( @"	,:pS0000051 " + "\r\n" );
			sql.Append( @"	,:pS0000052 " + "\r\n" );
			sql.Append( @"	,:pS0000053 " + "\r\n" );
			sql.Append( @"	,:pS0000054 " + "\r\n" );
			sql.Append( @"	,:pS0000055 " + "\r\n" );
			sql.Append( @"	,:pS0000056 " + "\r\n" );
			sql.Append( @"	,:pS0000057 " + "\r\n" );
			sql.Append( @")" + "\r\n");
			
			
			// Unlike the delete commands, this one gets no parameters here; the caller has to add
			// one for each of the 60 placeholders before executing it.
			System.Data.Common.DbCommand comm = new System.Data.SQLite.SQLiteCommand();
			comm.Connection = aConn;
			comm.CommandText = sql.ToString();
			
			return comm;
		}
    }
}

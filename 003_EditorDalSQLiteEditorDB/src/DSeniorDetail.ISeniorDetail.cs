/*
 * Builds SQLite delete and insert commands for the JW_SeniorDetail table, each bound to the
 * caller's connection but not executed. Deletes filter either by a list of SqlWhere conditions or
 * by one u_uuid value. The insert command carries only the SQL text, so the caller supplies every
 * parameter value before running it.
 */
using System.Linq;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using Editor.Domain.EditorDB;
using Editor.DalInterface.EditorDB;
using Editor.DalSQLite.Basic;
using Pro.Common;
using System.Runtime.CompilerServices;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorDB
{
	public partial class DSeniorDetail : DBasic, ISeniorDetail
	{
		private readonly string _key;

		#region 方法接口实现
		#region 设置删除、修改、插入、查询命令
		#region 删除命令
		/// <summary>
		/// 获取删除命令
		/// </summary>
		/// <param name="aConn"></param>
		/// <param name="aWhere"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(" delete from " + JW_SeniorDetail.TableName);
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			// The helper writes the conditions into this builder and their values into this list,
			// so both must be the same ones used for the command below.
			Basic.SqlWhereHelper.AppendWhere(stringBuilder, aWhere, parameters);
			stringBuilder.Append("");

			DbCommand aCmd = new SQLiteCommand();
			aCmd.Connection = aConn;
			aCmd.CommandText = stringBuilder.ToString();
			aCmd.Parameters.AddRange(parameters.ToArray());
			return aCmd;
		}

		/// <summary>
		/// 获取删除命令
		/// </summary>
		/// <param name="aConn"></param>
		/// <param name="aUuid"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(" delete from " + JW_SeniorDetail.TableName);
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();

			// The always-true 1<>0 lets each filter be appended uniformly with a leading and.
			stringBuilder.Append(" where 1<>0 ");
			stringBuilder.Append(" and u_uuid=@u_uuid ");
			// Binds aUuid to the @u_uuid placeholder, so only rows with that uuid are removed.
			parameters.Add(new SQLiteParameter() { ParameterName = "u_uuid", Value = aUuid });

			DbCommand aCmd = new SQLiteCommand();
			aCmd.Connection = aConn;
			aCmd.CommandText = stringBuilder.ToString();
			aCmd.Parameters.AddRange(parameters.ToArray());
			return aCmd;
		}
		#endregion

		#region 插入命令
		/// <summary>
		/// 获取插入命令
		/// </summary>
		/// <param name="aConn"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbCommand GetInsertCommand(DbConnection aConn)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// The sixteen columns here pair by position with the sixteen placeholders on the next
			// line, so adding or reordering one requires the same change in both lists.
			stringBuilder.Append(" insert into " + JW_SeniorDetail.TableName + "(u_uuid ,f_Name ,f_RecordType ,f_ModelId ,f_TemplateName ,f_TempId ,f_DesignParam ,f_UCExClass ,f_UCExNameSpace ,f_UCExDLLPath ,f_LayoutExName ,f_LayoutExNameSpace ,f_LayoutExDLLPath ,f_CreateWorkspace ,f_DistributeMode,f_BusinessData) ");
			stringBuilder.Append("values(@u_uuid ,@f_Name ,@f_RecordType ,@f_ModelId ,@f_TemplateName ,@f_TempId ,@f_DesignParam ,@f_UCExClass ,@f_UCExNameSpace ,@f_UCExDLLPath ,@f_LayoutExName ,@f_LayoutExNameSpace ,@f_LayoutExDLLPath ,@f_CreateWorkspace ,@f_DistributeMode ,@f_BusinessData )");

			DbCommand aCmd = new SQLiteCommand();
			aCmd.Connection = aConn;
			aCmd.CommandText = stringBuilder.ToString();
			// No parameters are attached here, so each @ placeholder needs a parameter added by
			// the caller before execution.
			return aCmd;
		}
		#endregion	//插入命令
		#endregion

		#endregion // 方法接口实现
	}
}

/*
 * Builds SQLite commands for the JW_SeniorIos table without running them: a REPLACE over 27
 * columns, a SELECT with optional column list, filter, grouping and sorting, and two UPDATE forms
 * filtered either by SqlWhere conditions or by UUID. Filter parameters are collected through
 * Basic.SqlWhereHelper and attached to the returned command, while REPLACE values and UPDATE SET
 * values must be bound by the caller before execution.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;

using System.Linq;

using System.Text;

using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Model;

using Editor.DalInterface.EditorDB;

namespace Editor.DalSQLite.EditorDB
{
	public partial class DSeniorIos:Basic.DBasic,ISeniorIos
	{

		 		#region GetReplaceCommand

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
		]
		public DbCommand GetReplaceCommand(DbConnection aConn)
		{
			unsafe
			{
				StringBuilder Sql;
				Sql=new StringBuilder();
				// SQLite REPLACE is INSERT OR REPLACE, so a row that clashes on a unique key is
				// removed and the new one inserted.
				Sql.Append("REPLACE INTO "+Domain.EditorDB.JW_SeniorIos.TableName+" (");

				Sql.Append("\"Channel\",\"IntegratorID\",\"IntegratorName\",\"IntegratorType\",\"ClientOperationSystemVer\",\"UpdateDatetime\",\"DataType\",\"UserID\",\"SendUserID\",\"CreateDatetime\",\"Source\",\"VerifyFlag\",\"FeedbackCount\",\"TopicResourceID\",\"ParentTopicResourceID\",\"TopicResourceType\",\"ReadStatus\",\"ResourceMediaType\"");
				Sql.Append(",\"ResourceVender\",\"ResourceUUIDOnClient\",\"ResourceUUID\",\"ResourceType\",\"ResourceURL\",\"CreatorUserID\",\"CreatorUserName\",ResultFeedback,FeedbackGroup");
				Sql.Append(") VALUES ");
				// Placeholders are positional, so the caller must add the 27 values in exactly the
				// column order listed above.
				Sql.Append("(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)");

				{
					// The command carries no parameters, and the cast throws if aConn is not an
					// SQLiteConnection.
					return new SQLiteCommand()
					{
						Connection=(SQLiteConnection)aConn,
						CommandText=Sql.ToString()
					};
				}
			}
		}

		#endregion GetReplaceCommand

		#region GetSelectCommand

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
		]
		public DbCommand GetSelectCommand(DbConnection aConn,
			List<SqlWhere> aWhere,
			List<SqlSort> aSorts,
			List<SqlGroup> aGroups,
			params SqlColumn[] aColumns)
		{
			unsafe
			{
				StringBuilder Sql;
				List<SQLiteParameter> Plist;

				Sql=new StringBuilder();
				Plist=new List< SQLiteParameter>();

				Sql.Append("SELECT ");
				// With no columns requested, every column of the table is selected via
				// TableName.*.
				if (aColumns==null || aColumns.Length==0)
				{
					Sql.Append(Editor.Domain.EditorDB.JW_SeniorIos.TableName+".*");
				}
				else
				{
					foreach (var aColumn in aColumns)
					{
						if (string.IsNullOrEmpty(aColumn.TableName))
						{
							Sql.Append(aColumn.ColumnName+",");
						}
						else
						{
							Sql.Append(aColumn.TableName+"."+aColumn.ColumnName+",");
						}
					}
					// Drops the trailing comma left by the loop, e.g. "a,b," becomes "a,b".
					Sql.Remove(Sql.Length-1, 1);
				}
				Sql.Append(" FROM "+Domain.EditorDB.JW_SeniorIos.TableName+" ");

				// Clauses go in WHERE, GROUP BY, ORDER BY order as SQL grammar requires; only the
				// WHERE step adds parameters to Plist.
				Basic.SqlWhereHelper.AppendWhere(Sql, aWhere,Plist);
				Basic.SqlWhereHelper.AppendGroup(Sql, aGroups);
				Basic.SqlWhereHelper.AppendSort(Sql, aSorts);

				Sql.Append(";");

				{
					DbCommand OReturn;
					OReturn=new SQLiteCommand();
					OReturn.Connection=aConn;
					OReturn.Parameters.AddRange(Plist.ToArray());
					OReturn.CommandText=Sql.ToString();

					return OReturn;
				}
			}
		}

		#endregion GetSelectCommand

		#region GetUpdateCommand

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
		]
		public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns)
		{
			unsafe
			{
				StringBuilder Sql;
				List<SQLiteParameter> Plist;

				// An empty column list yields a harmless "SELECT 1;" so callers can execute the
				// result without checking.
				if (aColumns==null || aColumns.Length==0)
				{
					return  new SQLiteCommand()
					{
						Connection=(SQLiteConnection)aConn,
						CommandText="SELECT 1;"
					};
				}


				Sql=new StringBuilder();
				Plist=new List< SQLiteParameter>();

				Sql.Append("UPDATE "+Domain.EditorDB.JW_SeniorIos.TableName+" SET ");
				// Each column becomes "col=@col", e.g. {"ReadStatus","VerifyFlag"} gives "SET
				// ReadStatus=@ReadStatus,VerifyFlag=@VerifyFlag"; values for these named
				// parameters are not added here.
				foreach (var aColumn in aColumns)
				{ Sql.Append(aColumn+"=@"+aColumn+","); }
				Sql.Remove(Sql.Length-1, 1);

				// Only the condition parameters produced by the helper end up in Plist.
				Basic.SqlWhereHelper.AppendWhere(Sql, aWhere, Plist);

				Sql.Append(";");

				{
					DbCommand OReturn;
					OReturn=new SQLiteCommand();
					OReturn.Connection=aConn;
					OReturn.Parameters.AddRange(Plist.ToArray());
					OReturn.CommandText=Sql.ToString();

					return OReturn;
				}
			}
		}

		#endregion GetUpdateCommand
		[System.Runtime.CompilerServices.MethodImpl(
					System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
				]
					
		public DbCommand GetUpdateCommand(DbConnection aConn,long	aUuid, params string[] aColumns)
		{
			unsafe
			{
				StringBuilder Sql;
				List<SQLiteParameter> Plist;

				// Same no-op "SELECT 1;" result as the overload above when no columns are given.
				if (aColumns==null || aColumns.Length==0)
				{
					return  new SQLiteCommand()
					{
						Connection=(SQLiteConnection)aConn,
						CommandText="SELECT 1;"
					};
				}


				Sql=new StringBuilder();
				Plist=new List< SQLiteParameter>();

				Sql.Append("UPDATE "+Domain.EditorDB.JW_SeniorIos.TableName+" SET ");
				foreach (var aColumn in aColumns)
				{ Sql.Append(aColumn+"=@"+aColumn+","); }
				 
				  
				Sql.Remove(Sql.Length-1, 1);
				// The row is chosen by UUID alone, bound through a parameter named UUID carrying
				// aUuid.
				Sql.Append(" WHERE UUID=?");
				Plist.Add(new SQLiteParameter { ParameterName="UUID", Value=aUuid });
				Sql.Append(";");

				{
					DbCommand OReturn;
					OReturn =new SQLiteCommand();
					OReturn.Connection=aConn;
					OReturn.Parameters.AddRange(Plist.ToArray());
					OReturn.CommandText=Sql.ToString();

					return OReturn;
				}
			}
		}
	}
}

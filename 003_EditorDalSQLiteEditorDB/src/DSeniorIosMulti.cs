/*
 * Builds a reusable SQLite upsert command for one table. The single method writes a list of 23
 * columns and a matching list of @-named placeholders into one SQL string. It then binds the
 * string to the caller's connection and returns the command. The caller must add a value for every
 * placeholder before executing it.
 */
using Editor.DalInterface.EditorDB;
using Editor.Domain;
using Pro.Common;
using System.Data.Common;
using System.Text;
using System.Runtime.CompilerServices;
using System.Data.SQLite;

namespace Editor.DalSQLite.EditorDB
{
	public partial class DSeniorIosMulti : Editor.DalSQLite.Basic.DBasic, ISeniorIosMulti
	{


		/// <summary>
		/// The statement text is the same on every call, so a command can be built once and then
		/// executed with new parameter values for each row.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public DbCommand GetReplaceCommand(DbConnection aConn)
		{
			StringBuilder paramNames = new StringBuilder();
            StringBuilder paramValues = new StringBuilder();

			// In SQLite, "insert or replace" deletes any existing row that conflicts on a unique
			// or primary key before inserting, so a row with the same key is overwritten.
			paramNames.Append("insert or replace into "+Editor.Domain.EditorDB.JW_SeniorIosMulti.TableName);
			paramNames.Append("(");
			paramNames.Append("");


				paramNames.Append("rkid,");

				paramNames.Append("reportPid,");

				paramNames.Append("reportCid,");

				paramNames.Append("reportCnid,");

				paramNames.Append("reportPCsn,");

				paramNames.Append("pflag,");

				paramNames.Append("onlyphoto,");

				paramNames.Append("isread,");

				paramNames.Append("orderflags,");

				paramNames.Append("auditperson,");

				paramNames.Append("audittime,");

				paramNames.Append("volid,");

				paramNames.Append("JDsn,");

				paramNames.Append("lat,");

				paramNames.Append("lon,");

				paramNames.Append("LastUser,");

				paramNames.Append("lastupdatetime,");

				paramNames.Append("synflag,");

				paramNames.Append("Ctype,");

				paramNames.Append("updkey,");

				paramNames.Append("fixlat,");

				paramNames.Append("fixlon,");

				// The last column has no trailing comma, so the list closes cleanly.
				paramNames.Append("isfixpoi");

			paramNames.Append(")");
			paramNames.Append(" values ");
            paramNames.Append("(");
			paramNames.Append("");


				// Placeholders go in the same order as the columns above, and each parameter added
				// later must use exactly this name.
				paramNames.Append("@rkid,");

				paramNames.Append("@reportPid,");

				paramNames.Append("@reportCid,");

				paramNames.Append("@reportCnid,");

				paramNames.Append("@reportPCsn,");

				paramNames.Append("@pflag,");

				paramNames.Append("@onlyphoto,");

				paramNames.Append("@isread,");

				paramNames.Append("@orderflags,");

				paramNames.Append("@auditperson,");

				paramNames.Append("@audittime,");

				paramNames.Append("@volid,");

				paramNames.Append("@JDsn,");

				paramNames.Append("@lat,");

				paramNames.Append("@lon,");

				paramNames.Append("@LastUser,");

				paramNames.Append("@lastupdatetime,");

				paramNames.Append("@synflag,");

				paramNames.Append("@Ctype,");

				paramNames.Append("@updkey,");

				paramNames.Append("@fixlat,");

				paramNames.Append("@fixlon,");

				paramNames.Append("@isfixpoi");

			paramNames.Append(")");
			 
			// The command has no parameters yet and the connection is not opened here.
			DbCommand dbCommand = new SQLiteCommand();
			dbCommand.Connection = aConn;
			dbCommand.CommandText = paramNames.ToString();
            return dbCommand;
		}
	}

 

}

/*
 * Builds ADO.NET commands for the SQLite table named by JW_SeniorImgLink.TableName. Two overloads
 * build DELETE statements: one from a list of SqlWhere conditions and one keyed on a single Uuid.
 * A third builds a parameterized INSERT statement. Each command is bound to the caller's
 * connection and returned without being run, so the caller handles execution, transactions and
 * disposal.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using Editor.DalSQLite.Basic;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL;
using Editor.Domain.SQL.Model;
using System.Collections.Generic;


namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 大图印记
    /// </summary>

    public partial class DSeniorImgLink : DBasic , ISeniorImgLink
    {
        // 编辑启动路径
		private readonly string mEditorStartPath = SQLiteHelper.GetInstance().EditorStartPath;
		
		/// <summary>
		/// Deletes the rows that match aWhere. The WHERE keyword is written first and
		/// unconditionally, so the statement only narrows as far as the conditions
		/// SqlWhereHelper.AppendWhere appends after it.
		/// </summary>
		public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("DELETE FROM " + JW_SeniorImgLink.TableName + " WHERE ");
			List<SQLiteParameter> tParams = new List<SQLiteParameter>();
			// The helper writes condition text into sb and collects the matching SQLiteParameter
			// objects in tParams. Those parameters are attached to the command further down, so
			// the placeholder names in the text line up with the bound values.
			Basic.SqlWhereHelper.AppendWhere(sb, aWhere , tParams);
			sb.Append(";");
			// A concrete SQLiteCommand is returned as DbCommand, so callers only deal with the
			// provider-neutral base type.
			DbCommand tCmd = new SQLiteCommand();
			tCmd.Connection = aConn;
			tCmd.CommandText = sb.ToString();
			tCmd.Parameters.AddRange(tParams.ToArray());
			return tCmd;
		}

		public DbCommand GetDeleteCommand(DbConnection aConn, Int64 aUuid)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("DELETE FROM " + JW_SeniorImgLink.TableName + " WHERE ");
			List<SQLiteParameter> tParams = new List<SQLiteParameter>();
			sb.Append("Uuid = @Uuid");
			sb.Append(";");
			// The id is bound as a parameter rather than concatenated into the SQL, so only the
			// placeholder appears in the command text.
			tParams.Add(new SQLiteParameter() { ParameterName = "@Uuid", Value = aUuid });
			DbCommand tCmd = new SQLiteCommand();
			tCmd.Connection = aConn;
			tCmd.CommandText = sb.ToString();
			tCmd.Parameters.AddRange(tParams.ToArray());
			return tCmd;
		}

		/// <summary>
		/// Builds an INSERT that names 65 columns and has 65 matching @-placeholders in the same
		/// order. Uuid is not among them. No parameter values are added here, so the caller must
		/// bind every placeholder before executing.
		/// </summary>
		public DbCommand GetInsertCommand(DbConnection aConn)
		{
            StringBuilder sb = new StringBuilder();
            // The table name is concatenated because SQL identifiers cannot be passed as
            // parameters.
            sb.Append("INSERT INTO " + JW_SeniorImgLink.TableName + "");
            sb.Append("(");
			sb.Append("LgBarcode, ");
			sb.Append("MfBarcode, ");
			sb.Append("MfefCode, ");
			sb.Append("ThbarCode, ");
			sb.Append("AgulrCode, ");
			sb.Append("FronteffectBarcode, ");
			sb.Append("BackeffectBarcode, ");
			sb.Append("ZylbBarcode, ");
			sb.Append("ZymzBarcode, ");
			sb.Append("ZycpBarcode, ");
			sb.Append("ZyztBarcode, ");
			sb.Append("ZytxBarcode, ");
			sb.Append("PztBarcode, ");
			sb.Append("yhqzBarcode, ");
			sb.Append("czgzBarcode, ");
			sb.Append("ZycwBarcode, ");
			sb.Append("ZypiBarcode, ");
			sb.Append("ZywzBarcode, ");
			sb.Append("AaemCode, ");
			sb.Append("FrameCode, ");
			sb.Append("Hp01Code, ");
			sb.Append("hp02Code, ");
			sb.Append("Hp03Code, ");
			sb.Append("OttbarCode, ");
			sb.Append("OvumCode, ");
			sb.Append("SwtbarCode, ");
			sb.Append("UvumCode, ");
			sb.Append("XpwbBarcode, ");
			sb.Append("XpgbBarcode, ");
			sb.Append("XpzbBarcode, ");
			sb.Append("XptbBarcode, ");
			sb.Append("BlastGfxBarcode, ");
			sb.Append("BlastTipsBarcode, ");
			sb.Append("StateTexBarcode, ");
			sb.Append("StateBarcode, ");
			sb.Append("SdgldfxBarcode, ");
			sb.Append("ShoadfxBarcode, ");
			sb.Append("RhbldfxBarcode, ");
			sb.Append("QcbldfxBarcode, ");
			sb.Append("Hp01Code2, ");
			sb.Append("Hp02Code2, ");
			sb.Append("Hp03Code2, ");
			sb.Append("CodeTexBarcode, ");
			sb.Append("UgjmcQiBarcode, ");
			sb.Append("SxczfBarcode, ");
			sb.Append("PaipinBarcode, ");
			sb.Append("NanDuBarcode, ");
			sb.Append("shibBarcode, ");
			sb.Append("CztBarcode, ");
			sb.Append("BlastTipsMailbBarcode, ");
			sb.Append("BlastTipsMailoB2code, ");
			sb.Append("Hjbarcode, ");
			sb.Append("ThasHxBarcode, ");
			sb.Append("Tsbarcode, ");
			sb.Append("Ssbarcode, ");
			sb.Append("HuodeTxBarcode, ");
			sb.Append("RhcBarcode, ");
			sb.Append("CustomUseEffectBarcode, ");
			sb.Append("UvbarCode, ");
			sb.Append("BarCode, ");
			sb.Append("CustomStateTexBarcode, ");
			sb.Append("HuosheTx, ");
			sb.Append("CustomDymcIconBarcode, ");
			sb.Append("AxjtsIcon, ");
			// Ttbarcode is the last column, so it has no trailing comma. Any column added to this
			// list needs a matching placeholder at the same position in the VALUES list.
			sb.Append("Ttbarcode ");
			sb.Append(") VALUES (");
			sb.Append("@LgBarcode, ");
			sb.Append("@MfBarcode, ");
			sb.Append("@MfefCode, ");
			sb.Append("@ThbarCode, ");
			sb.Append("@AgulrCode, ");
			sb.Append("@FronteffectBarcode, ");
			sb.Append("@BackeffectBarcode, ");
			sb.Append("@ZylbBarcode, ");
			sb.Append("@ZymzBarcode, ");
			sb.Append("@ZycpBarcode, ");
			sb.Append("@ZyztBarcode, ");
			sb.Append("@ZytxBarcode, ");
			sb.Append("@PztBarcode, ");
			sb.Append("@yhqzBarcode, ");
			sb.Append("@czgzBarcode, ");
			sb.Append("@ZycwBarcode, ");
			sb.Append("@ZypiBarcode, ");
			sb.Append("@ZywzBarcode, ");
			sb.Append("@AaemCode, ");
			sb.Append("@FrameCode, ");
			sb.Append("@Hp01Code, ");
			sb.Append("@hp02Code, ");
			sb.Append("@Hp03Code, ");
			sb.Append("@OttbarCode, ");
			sb.Append("@OvumCode, ");
			sb.Append("@SwtbarCode, ");
			sb.Append("@UvumCode, ");
			sb.Append("@XpwbBarcode, ");
			sb.Append("@XpgbBarcode, ");
			sb.Append("@XpzbBarcode, ");
			sb.Append("@XptbBarcode, ");
			sb.Append("@BlastGfxBarcode, ");
			sb.Append("@BlastTipsBarcode, ");
			sb.Append("@StateTexBarcode, ");
			sb.Append("@StateBarcode, ");
			sb.Append("@SdgldfxBarcode, ");
			sb.Append("@ShoadfxBarcode, ");
			sb.Append("@RhbldfxBarcode, ");
			sb.Append("@QcbldfxBarcode, ");
			sb.Append("@Hp01Code2, ");
			sb.Append("@Hp02Code2, ");
			sb.Append("@Hp03Code2, ");
			sb.Append("@CodeTexBarcode, ");
			sb.Append("@UgjmcQiBarcode, ");
			sb.Append("@SxczfBarcode, ");
			sb.Append("@PaipinBarcode, ");
			sb.Append("@NanDuBarcode, ");
			sb.Append("@shibBarcode, ");
			sb.Append("@CztBarcode, ");
			sb.Append("@BlastTipsMailbBarcode, ");
			sb.Append("@BlastTipsMailoB2code, ");
			sb.Append("@Hjbarcode, ");
			sb.Append("@ThasHxBarcode, ");
			sb.Append("@Tsbarcode, ");
			sb.Append("@Ssbarcode, ");
			sb.Append("@HuodeTxBarcode, ");
			sb.Append("@RhcBarcode, ");
			sb.Append("@CustomUseEffectBarcode, ");
			sb.Append("@UvbarCode, ");
			sb.Append("@BarCode, ");
			sb.Append("@CustomStateTexBarcode, ");
			sb.Append("@HuosheTx, ");
			sb.Append("@CustomDymcIconBarcode, ");
			sb.Append("@AxjtsIcon, ");
			// The placeholder list mirrors the column list one for one. Changing the order or
			// count of either list misaligns the values or makes the statement fail.
			sb.Append("@Ttbarcode ");
			sb.Append(");");
            DbCommand tCmd = new SQLiteCommand();
            // Only the connection is set; CommandText carries placeholders with no bound values
            // yet.
            tCmd.Connection = aConn;
            tCmd.CommandText = sb.ToString();
			return tCmd;
		}
    }
}

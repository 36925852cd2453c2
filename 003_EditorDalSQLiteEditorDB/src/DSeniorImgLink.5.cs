using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Editor.DalInterface.EditorDB;
using Editor.Domain.EditorDB;
using Pro.Common;
namespace Editor.DalSQLite.EditorDB
{
	public partial class DSeniorImgLink : Editor.DalSQLite.Basic.DBasic, Editor.DalInterface.EditorDB.ISeniorImgLink, Editor.DalInterface.Basic.IBasic
	{
		/// <summary>
		/// Builds the command but never opens, executes or disposes anything. The caller owns the
		/// connection and the returned command, and must run the command to take effect. Because
		/// the text removes the record and inserts it again, callers that need both halves to
		/// succeed together should run it inside a transaction on aConn. NoInlining keeps this
		/// method out of the JIT's inlining, so it stays a separate frame in stack traces.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System.Data.Common.DbCommand GetDeleteReAddCommand(System.Data.Common.DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
		{
			// Both are assigned only inside the guarded block below, and everything after that
			// block appends to them.
			System.Text.StringBuilder stringBuilder = default(System.Text.StringBuilder);
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> list = default(System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>);
			if (!XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.RypBSrl6gN(1228))
			{
				stringBuilder = new System.Text.StringBuilder();
				list = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
				// The text pieces are joined in a fixed order. Moving, dropping or duplicating an
				// Append changes the SQL statement itself, not just its formatting. The table name
				// is taken from the domain type, so renaming the table there changes every place
				// it appears in this text.
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308812) + Editor.Domain.EditorDB.JW_SeniorImgLink.TableName + XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308840));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308848));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308860));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308866));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308874));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308880));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308900));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308906));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308922));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308928));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308950));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308956));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308974));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(308980));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309014));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309020));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309048));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309054));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309082));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309088));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309114));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309120));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309130));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309136));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309152));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309158));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309172));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309178));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309198));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309204));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309224));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309230));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309256));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309262));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309278));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309284));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309306));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309312));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309330));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309336));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309360));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309366));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309388));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309394));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309422));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309428));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309456));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309462));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309496));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309502));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309528));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309534));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309566));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309572));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309600));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309606));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309640));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309646));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309672));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309678));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309710));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309716));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309730));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309736));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309756));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309762));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309778));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309784));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309806));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309812));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309828));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309834));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309878));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309884));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309922));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309928));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309968));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(309974));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310008));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310014));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310058));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310064));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310102));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310108));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310140));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310162));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310176));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310182));
				stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310192));
			}
			// These appends run after the guarded block and continue the same statement text. Keep
			// them in order with the pieces above.
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310198));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310220));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310226));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310244));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310250));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310274));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310280));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310300));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310306));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310340));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310346));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310374));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310380));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310408));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310414));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310440));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310446));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310458));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310464));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310482));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310488));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310502));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310508));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310522));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310528));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310548));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310554));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310574));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310580));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310596));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310602));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310618));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310624));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310642));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310648));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310666));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310672));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310694));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310700));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310722));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310728));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310756));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310762));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310790));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310796));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310822));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310828));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310854));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310860));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310888));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310894));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310922));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310928));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310954));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310960));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310986));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(310992));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311006));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311012));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311026));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311032));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311048));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311054));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311070));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311076));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311092));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311098));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311136));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311142));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311180));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311186));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311220));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311226));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311260));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311266));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311304));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311310));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311348));
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311354));
			// The table name is spliced in twice more here, and aSUUID is concatenated straight
			// into the text rather than bound as a parameter. The command text is therefore
			// different for each aSUUID value, while the other inputs travel as parameters. As a
			// long, aSUUID renders as plain digits, with a leading minus sign when negative.
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311388) + Editor.Domain.EditorDB.JW_SeniorImgLink.TableName + XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311408) + Editor.Domain.EditorDB.JW_SeniorImgLink.TableName + XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311430) + aSUUID);
			stringBuilder.Append(XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311452));
			// Every ParameterName below must match a placeholder in the text built above. A name
			// with no placeholder, or a placeholder with no value, makes SQLite reject or misbind
			// the statement when it runs. The re-added record keeps the caller's aUUID.
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311458),
				Value = aUUID
			});
			// The new record starts at version zero. This is passed as a long, 0L, so it binds as
			// an integer.
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311470),
				Value = 0L
			});
			// Plan and group are each passed as a UUID/ID pair. Nothing here checks that the two
			// halves of a pair agree, so the caller must supply matching values.
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311478),
				Value = aPlanUUID
			});
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311498),
				Value = aPlanID
			});
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311514),
				Value = aGroupUUID
			});
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311536),
				Value = aGroupID
			});
			// Both flags are fixed at 1 for the re-added record, which is what makes it active.
			// They are int rather than long; SQLite stores either as an INTEGER.
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311554),
				Value = 1
			});
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311564),
				Value = 1
			});
			// The timestamp is read once, while the command is being built, not when it executes.
			// A command built now and run later carries the build time.
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = XwGqFOVL9xU3m9rhZg.aiTfsCelQ8f9M6A2xy.q2cB9EyZC6(311580),
				Value = Pro.Common.MyTools.CurrentDateTime()
			});
			// A fresh SQLiteCommand is returned through the provider-neutral DbCommand type, so
			// callers depend only on System.Data.Common.
			System.Data.Common.DbCommand dbCommand = new System.Data.SQLite.SQLiteCommand();
			dbCommand.Connection = aConn;
			dbCommand.CommandText = stringBuilder.ToString();
			// The parameters are added in one batch after the text is final. Their order in the
			// list follows the field order above and is kept for readability.
			dbCommand.Parameters.AddRange(list.ToArray());
			return dbCommand;
		}
	}
}

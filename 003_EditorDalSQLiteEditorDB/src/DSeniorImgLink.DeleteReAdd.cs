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
		/// NoInlining keeps the JIT from folding this method into its callers, so it always appears
		/// as its own frame in stack traces.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System.Data.Common.DbCommand GetDeleteReAddCommand(System.Data.Common.DbConnection aConn, long aSUUID, long aPlanUUID, long aPlanID, long aGroupUUID, long aGroupID, long aUUID)
		{
			// Both locals start as null through default(...) and receive objects only inside the
			// following if block, yet every later Append and Add call goes through them.
			System.Text.StringBuilder stringBuilder = default(System.Text.StringBuilder);
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> list = default(System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>);
			// The builder and the parameter list are created, and the leading part of the text is
			// appended, only when HiddenDal.Check(1228) returns false.
			if (!Obfuscator.HiddenDal.Check(1228))
			{
				stringBuilder = new System.Text.StringBuilder();
				list = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
				// The first fragment, the table name constant and a second fragment form the start
				// of the text. The constant is the only literal piece of the text visible here, so
				// renaming JW_SeniorImgLink.TableName changes the text this command carries.
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308812) + Editor.Domain.EditorDB.JW_SeniorImgLink.TableName + Obfuscator.HiddenDal.Text(308840));
				// Fragments are appended strictly in the listed order with nothing added between
				// them, so the sequence of these calls is the text itself. Moving, dropping or
				// duplicating one line changes the command the database receives.
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308848));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308860));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308866));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308874));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308880));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308900));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308906));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308922));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308928));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308950));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308956));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308974));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(308980));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309014));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309020));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309048));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309054));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309082));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309088));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309114));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309120));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309130));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309136));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309152));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309158));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309172));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309178));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309198));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309204));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309224));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309230));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309256));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309262));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309278));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309284));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309306));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309312));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309330));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309336));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309360));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309366));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309388));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309394));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309422));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309428));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309456));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309462));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309496));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309502));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309528));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309534));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309566));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309572));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309600));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309606));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309640));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309646));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309672));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309678));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309710));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309716));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309730));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309736));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309756));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309762));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309778));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309784));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309806));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309812));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309828));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309834));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309878));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309884));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309922));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309928));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309968));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(309974));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310008));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310014));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310058));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310064));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310102));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310108));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310140));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310162));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310176));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310182));
				stringBuilder.Append(Obfuscator.HiddenDal.Text(310192));
			}
			// From here the appends run whatever the check returned, continuing the same text in
			// the same builder after the last fragment of the conditional block.
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310198));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310220));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310226));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310244));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310250));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310274));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310280));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310300));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310306));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310340));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310346));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310374));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310380));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310408));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310414));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310440));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310446));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310458));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310464));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310482));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310488));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310502));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310508));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310522));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310528));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310548));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310554));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310574));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310580));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310596));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310602));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310618));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310624));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310642));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310648));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310666));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310672));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310694));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310700));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310722));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310728));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310756));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310762));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310790));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310796));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310822));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310828));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310854));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310860));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310888));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310894));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310922));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310928));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310954));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310960));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310986));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(310992));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311006));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311012));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311026));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311032));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311048));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311054));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311070));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311076));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311092));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311098));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311136));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311142));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311180));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311186));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311220));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311226));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311260));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311266));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311304));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311310));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311348));
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311354));
			// JW_SeniorImgLink.TableName is written twice more here. aSUUID is the only caller
			// value placed in the text itself: string concatenation turns the long into its
			// decimal digits, so aSUUID = 1024 contributes "1024" to the text.
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311388) + Editor.Domain.EditorDB.JW_SeniorImgLink.TableName + Obfuscator.HiddenDal.Text(311408) + Editor.Domain.EditorDB.JW_SeniorImgLink.TableName + Obfuscator.HiddenDal.Text(311430) + aSUUID);
			// This is the last fragment appended; after it the text is complete, and the rest of
			// the method only fills the parameter list and the command.
			stringBuilder.Append(Obfuscator.HiddenDal.Text(311452));
			// aUUID is the last argument but the first parameter in the list. The other ids follow
			// in the same relative order as the method's arguments.
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = Obfuscator.HiddenDal.Text(311458),
				Value = aUUID
			});
			// This value is fixed at 0L whatever the caller passes, so every command built here
			// binds zero for it.
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = Obfuscator.HiddenDal.Text(311470),
				Value = 0L
			});
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = Obfuscator.HiddenDal.Text(311478),
				Value = aPlanUUID
			});
			// The plan and group ids pass through unchanged. No range or zero check is made, so
			// zero or negative ids are bound exactly as given.
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = Obfuscator.HiddenDal.Text(311498),
				Value = aPlanID
			});
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = Obfuscator.HiddenDal.Text(311514),
				Value = aGroupUUID
			});
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = Obfuscator.HiddenDal.Text(311536),
				Value = aGroupID
			});
			// Two parameters carry the constant 1. The literal is an int, so these are boxed as
			// Int32, while every other numeric parameter here is a long.
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = Obfuscator.HiddenDal.Text(311554),
				Value = 1
			});
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = Obfuscator.HiddenDal.Text(311564),
				Value = 1
			});
			// MyTools.CurrentDateTime() is read when the command is built, not when it runs, so a
			// command held for a while before execution carries its build time.
			list.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = Obfuscator.HiddenDal.Text(311580),
				Value = Pro.Common.MyTools.CurrentDateTime()
			});
			// Although it is held as the base DbCommand type, the object is a SQLiteCommand, which
			// is what lets it take the SQLiteParameter objects added below.
			System.Data.Common.DbCommand dbCommand = new System.Data.SQLite.SQLiteCommand();
			// The connection is only attached, not opened. Opening it, executing the command and
			// disposing of it are left to the caller.
			dbCommand.Connection = aConn;
			// ToString takes the builder's full contents at this point; the builder is not touched
			// after this.
			dbCommand.CommandText = stringBuilder.ToString();
			// ToArray copies the list into the array that AddRange takes, so the command ends up
			// with exactly these nine parameters, in list order.
			dbCommand.Parameters.AddRange(list.ToArray());
			// A new command is created on each call; nothing is cached or reused between calls.
			return dbCommand;
		}
	}
}

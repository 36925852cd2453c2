/*
 * Builds an SQLite upsert command for the JW_SeniorGolden table, with one named placeholder per
 * column, bound to the given connection. The command comes back with no parameters attached and is
 * not run, so the caller must add parameters named @ID through @FlagCheat with values, then
 * execute it. With "insert or replace", SQLite deletes any existing row that conflicts on a
 * primary key or unique constraint before inserting, so one call either creates or overwrites a
 * record.
 */
#pragma warning disable 1591
using System.Linq;
using System.Text;
using Editor.DalSQLite.Basic;
using Pro.Common;
using System.Data.Common;
using Editor.Domain.EditorDB;
using Editor.DalInterface.Basic;
using Editor.DalInterface.EditorDB;
using System.Data.SQLite;
using System.Runtime.CompilerServices;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary>
    /// 数据层实现 高级玩法 <see cref="JW_SeniorGolden"/>。
    /// </summary>
    public partial class DSeniorGolden : DBasic, ISeniorGolden, IBasic
    {
        /// <summary>
        /// 获取指定数据提供程序的替换命令对象。
        /// </summary>
        /// <param name="aConn">数据库连接。</param>
        /// <returns>数据提供程序的一个 <see cref="DbCommand"/> 实例。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbCommand GetReplaceCommand(DbConnection aConn)
        {
            // The text is built once per call from fixed pieces, so every returned command carries
            // the same statement and differs only in the parameters the caller binds later.
            var sql = new StringBuilder();
            // The table name is concatenated rather than bound, because SQL parameters can stand
            // only for values, not for identifiers such as table names.
            sql.Append("insert or replace into " + JW_SeniorGolden.TableName + "(");
            // The column list has 58 entries and must stay in the same order and count as the
            // placeholder list below, since SQLite pairs them by position. A mismatch would store
            // values in the wrong columns or make the statement fail.
            sql.Append("ID,");
            sql.Append("IDType,");
            sql.Append("IDSub,");
            sql.Append("TempClassName,");
            sql.Append("Name,");
            sql.Append("MoneyAdvance,");
            sql.Append("MoneyStart,");
            sql.Append("MaxWave,");
            sql.Append("NoToInitLocation,");
            sql.Append("CanBurst,");
            sql.Append("GoodsPerWave,");
            sql.Append("IntervalPerWave,");
            sql.Append("WinCondition,");
            sql.Append("WinStar,");
            sql.Append("FailCondition,");
            sql.Append("PlayMake,");
            sql.Append("PlayNew,");
            sql.Append("BaseWoodLevel,");
            sql.Append("WoodProtect,");
            sql.Append("MaxGoldDrawRate,");
            sql.Append("CanUseRobot,");
            sql.Append("ScoreConditions,");
            sql.Append("GoldAwardPerScore,");
            sql.Append("IsEndless,");
            sql.Append("ScoreTool,");
            sql.Append("ScoreCenter,");
            sql.Append("BlueBossPath,");
            sql.Append("RedBossPath,");
            sql.Append("ScoreHardLevel,");
            sql.Append("PlayType,");
            sql.Append("BossHp,");
            sql.Append("Boss,");
            sql.Append("BlackKey,");
            sql.Append("UpdateTime,");
            sql.Append("HexCode,");
            sql.Append("FlagBurst,");
            sql.Append("FlagHardLevel,");
            sql.Append("FlagIsEndless,");
            sql.Append("FlagPlayMake,");
            sql.Append("FlagPlayNew,");
            sql.Append("FlagUseRobot,");
            sql.Append("FlagWin3Star,");
            sql.Append("FlagScore,");
            sql.Append("FlagStartNoToInitLocation,");
            sql.Append("FlagWinCondition,");
            sql.Append("FailFlag,");
            sql.Append("EditFlag,");
            sql.Append("CanUseTool,");
            sql.Append("LastOption,");
            sql.Append("ScoreComplete,");
            sql.Append("FailFlagInit,");
            sql.Append("FlagBossKill,");
            sql.Append("FlagFormatErrorDetail,");
            sql.Append("FlagUpdate,");
            sql.Append("FlagUser,");
            sql.Append("FlagException,");
            sql.Append("FlagFormatException,");
            // The last column has no trailing comma; a column added after it must add the comma
            // here.
            sql.Append("FlagCheat");
            // This closes the column list and opens the values list in a single append, keeping
            // the statement syntactically valid.
            sql.Append(") values (");
            // Each placeholder has the column's own name with an @ prefix, so callers can take
            // parameter names straight from the column names.
            sql.Append("@ID,");
            sql.Append("@IDType,");
            sql.Append("@IDSub,");
            sql.Append("@TempClassName,");
            sql.Append("@Name,");
            sql.Append("@MoneyAdvance,");
            sql.Append("@MoneyStart,");
            sql.Append("@MaxWave,");
            sql.Append("@NoToInitLocation,");
            sql.Append("@CanBurst,");
            sql.Append("@GoodsPerWave,");
            sql.Append("@IntervalPerWave,");
            sql.Append("@WinCondition,");
            sql.Append("@WinStar,");
            sql.Append("@FailCondition,");
            sql.Append("@PlayMake,");
            sql.Append("@PlayNew,");
            sql.Append("@BaseWoodLevel,");
            sql.Append("@WoodProtect,");
            sql.Append("@MaxGoldDrawRate,");
            sql.Append("@CanUseRobot,");
            sql.Append("@ScoreConditions,");
            sql.Append("@GoldAwardPerScore,");
            sql.Append("@IsEndless,");
            sql.Append("@ScoreTool,");
            sql.Append("@ScoreCenter,");
            sql.Append("@BlueBossPath,");
            sql.Append("@RedBossPath,");
            sql.Append("@ScoreHardLevel,");
            sql.Append("@PlayType,");
            sql.Append("@BossHp,");
            sql.Append("@Boss,");
            sql.Append("@BlackKey,");
            sql.Append("@UpdateTime,");
            sql.Append("@HexCode,");
            sql.Append("@FlagBurst,");
            sql.Append("@FlagHardLevel,");
            sql.Append("@FlagIsEndless,");
            sql.Append("@FlagPlayMake,");
            sql.Append("@FlagPlayNew,");
            sql.Append("@FlagUseRobot,");
            sql.Append("@FlagWin3Star,");
            sql.Append("@FlagScore,");
            sql.Append("@FlagStartNoToInitLocation,");
            sql.Append("@FlagWinCondition,");
            sql.Append("@FailFlag,");
            sql.Append("@EditFlag,");
            sql.Append("@CanUseTool,");
            sql.Append("@LastOption,");
            sql.Append("@ScoreComplete,");
            sql.Append("@FailFlagInit,");
            sql.Append("@FlagBossKill,");
            sql.Append("@FlagFormatErrorDetail,");
            sql.Append("@FlagUpdate,");
            sql.Append("@FlagUser,");
            sql.Append("@FlagException,");
            sql.Append("@FlagFormatException,");
            // This mirrors the final column: no trailing comma, and any new column needs a
            // matching placeholder added here.
            sql.Append("@FlagCheat");
            sql.Append(")");
            // A plain SQLiteCommand is created instead of going through a provider factory, so
            // this class only works with System.Data.SQLite.
            var cmd = new SQLiteCommand();
            // The cast throws InvalidCastException if aConn comes from another provider, so
            // callers must pass a SQLiteConnection.
            cmd.Connection = (SQLiteConnection)aConn;
            // The statement text is set only after the builder is complete, so the command never
            // holds a partial statement.
            cmd.CommandText = sql.ToString();
            // The caller owns the returned command, must dispose of it, and must open the
            // connection before executing it.
            return cmd;
        }
    }
}

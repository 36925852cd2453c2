/*
 * Tests the SQLite data layer against a real database file in a fresh temporary folder for each
 * test. Most tests open the shared connection for one fixed key, seed rows with replace commands
 * or raw SQL, and build selects from where, sort, group and column parts. They then read the
 * results back through GetDataTable and compare them in sort order. The last tests check how the
 * connection manager creates, clears and deletes the file, and how the lock manager lets readers
 * and writers share or block a key.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading;
using Editor.DalSQLite.EditorDB;
using Editor.DalSQLite.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Xunit;

namespace Editor.Tests.Dal
{
    /// <summary> The where builders, the checks the commands make, and the connection and lock managers. </summary>
    public class DalQueryTests : IDisposable
    {
        /// <summary>
        /// Every test uses this one key, so Dispose can delete its database whichever test ran.
        /// </summary>
        private static readonly DBKey sKey = new DBKey { Key = "7", DBType = EDBType.AccountDB };
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and database
        /// file.
        /// </summary>
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "dal-" + Guid.NewGuid().ToString("N"));
        private readonly DBConnManager mManager;
        private readonly DKeyword mKeyword = new DKeyword();

        public DalQueryTests()
        {
            mManager = new DBConnManager(mFolder);
        }

        public void Dispose()
        {
            // DeleteDatabase returns false when the file is already gone, so a test that deleted
            // it itself does not break cleanup; the folder is removed recursively only afterwards.
            mManager.DeleteDatabase(sKey);
            if (Directory.Exists(mFolder)) Directory.Delete(mFolder, true);
        }

        /// <summary> Keywords 1..5 named k1..k5, priced 1.5..5.5. </summary>
        private DbConnection Keywords()
        {
            // Returns the manager's shared connection, which stays open after this method returns
            // and is the same one a later GetConn gives.
            DbConnection conn = mManager.GetConn(sKey);
            for (int i = 1; i <= 5; i++)
            {
                DbCommand write = mKeyword.GetReplaceCommand(conn);
                // GroupUUID is i % 2, so rows 1, 3 and 5 fall in group 1 and rows 2 and 4 in group
                // 0; each row gets a fresh replace command.
                mKeyword.SetParameter(write, new JW_Keyword { UUID = i, Name = "k" + i, GroupUUID = i % 2 });
                write.ExecuteNonQuery();
            }
            return conn;
        }

        /// <summary>
        /// Each name picks a builder in the switch below, and the expected UUIDs are in ascending
        /// order to match the sort on UUID.
        /// </summary>
        public static TheoryData<string, long[]> Wheres => new TheoryData<string, long[]>
        {
            { "NotEqual", new long[] { 1, 2, 4, 5 } },
            { "Contain", new long[] { 2, 4 } },
            { "ContainNone", new long[0] },
            { "NotContain", new long[] { 1, 3, 5 } },
            { "Like", new long[] { 3 } },
            { "NotLike", new long[] { 1, 2, 4, 5 } },
            { "Between", new long[] { 2, 3, 4 } },
            { "NotBetween", new long[] { 1, 5 } },
            { "QuotedLiteral", new long[] { 2 } },
            { "Custom", new long[] { 1, 3, 5 } },
            { "NotExists", new long[] { 1, 2, 3, 4, 5 } },
            { "OrGroup", new long[] { 1, 5 } },
            { "EmptyGroup", new long[] { 1 } }
        };

        [Theory]
        [MemberData(nameof(Wheres))]
        public void WhereBuildersSelectTheirRowsWithParameters(string aWhere, long[] aUuids)
        {
            DbConnection conn = Keywords();
            SqlWhere where;
            switch (aWhere)
            {
                case "NotEqual": where = mKeyword.GetWhereNotEqual(ESqlConnectionSign.And, "UUID", 3L); break;
                // UUID 9 does not exist, so only 2 and 4 come back.
                case "Contain": where = mKeyword.GetWhereContain(ESqlConnectionSign.And, "UUID", new List<long> { 2, 4, 9 }); break;
                // An empty list selects no rows rather than every row.
                case "ContainNone": where = mKeyword.GetWhereContain(ESqlConnectionSign.And, "UUID", new List<int>()); break;
                case "NotContain": where = mKeyword.GetWhereNotContain(ESqlConnectionSign.And, "Name", new List<string> { "k2", "k4" }); break;
                // The pattern "3" matches only the name k3.
                case "Like": where = mKeyword.GetWhereLike(ESqlConnectionSign.And, "Name", "3"); break;
                case "NotLike": where = mKeyword.GetWhereNotLike(ESqlConnectionSign.And, "Name", "k3"); break;
                // Both ends are inclusive: 2..4 gives rows 2, 3 and 4.
                case "Between": where = mKeyword.GetWhereBetweenAnd(ESqlConnectionSign.And, "UUID", 2, 4); break;
                // The raw condition picks the odd UUIDs, whose GroupUUID is 1.
                case "Custom": where = mKeyword.GetWhereCustom(ESqlConnectionSign.And, "GroupUUID = 1"); break;
                // Built by hand with string bounds instead of a builder; it keeps only rows 1 and
                // 5.
                case "NotBetween": where = new SqlWhere { ColumnName = "UUID", Search = ESqlSearchSign.NotBETWEEN, Value = new[] { "2", "4" } }; break;
                // The value carries its own single quotes, and the expected row 2 shows it still
                // matches the name k2.
                case "QuotedLiteral": where = new SqlWhere { ColumnName = "Name", Search = ESqlSearchSign.In, Value = "'k2'" }; break;
                case "EmptyGroup":
                    where = new SqlWhere { Search = ESqlSearchSign.Base, Wheres = new List<SqlWhere> { mKeyword.GetWhereEqual(ESqlConnectionSign.Or, "UUID", 1L), new SqlWhere { Search = ESqlSearchSign.Base, Connection = ESqlConnectionSign.Or, Wheres = new List<SqlWhere>() } } };
                    break;
                // JW_Plan is empty in this test, so the subquery finds nothing and every keyword
                // row is kept.
                case "NotExists": where = mKeyword.GetWhereNotExists(ESqlConnectionSign.And, "UUID", "SELECT 1 FROM JW_Plan"); break;
                default:
                    where = new SqlWhere { Wheres = new List<SqlWhere> { mKeyword.GetWhereEqual(ESqlConnectionSign.And, "UUID", 1L), mKeyword.GetWhereEqual(ESqlConnectionSign.Or, "Name", "k5") } };
                    break;
            }
            DbCommand select = mKeyword.GetSelectCommand(conn, new List<SqlWhere> { where }, new List<SqlSort> { mKeyword.GetSort("UUID", ESqlOrder.Asc) }, null, mKeyword.GetColumns("UUID"));

            // No case writes the literal k3 into the SQL text, even NotLike, which filters on it;
            // the values travel as parameters.
            Assert.DoesNotContain("k3", select.CommandText);
            Assert.Equal(aUuids, mKeyword.GetDataTable(select).Rows.Cast<System.Data.DataRow>().Select(r => (long)r["UUID"]));
        }

        [Fact]
        public void GroupedSelectCountsPerGroupAndMaxIsZeroOnAnEmptyTable()
        {
            DbConnection conn = Keywords();
            // Sorting groups descending puts group 1 first, so with three rows in group 1 and two
            // in group 0 the counts read 3 then 2.
            DbCommand select = mKeyword.GetSelectCommand(conn, null, new List<SqlSort> { mKeyword.GetSort("GroupUUID", ESqlOrder.Desc) },
                new List<SqlGroup> { mKeyword.GetGroup("GroupUUID") }, new SqlColumn { ColumnName = "COUNT(*) AS N" });

            Assert.Equal(new object[] { 3L, 2L }, mKeyword.GetDataTable(select).Rows.Cast<System.Data.DataRow>().Select(r => r["N"]));
            Assert.Equal(5, mKeyword.GetMax(conn, "UUID"));
            // Max over an empty table comes back as 0, not null.
            Assert.Equal(0, new DPlan().GetMax(conn, "UUID"));
        }

        [Fact]
        public void CopiedKeywordIsANewLocalRowUnderItsNewGroupAndUploadGivesItsIds()
        {
            DbConnection conn = Keywords();
            DPlan plan = new DPlan();
            DbCommand write = plan.GetReplaceCommand(conn);
            plan.SetParameter(write, new JW_Plan { UUID = 20, Name = "plan" });
            write.ExecuteNonQuery();
            // Seeds group 30 under plan 20, whose names appear in the union result for the copied
            // row.
            mKeyword.ExecuteNonQuery(conn, "INSERT INTO JW_Group(UUID, PlanUUID, Name) VALUES(30, 20, 'group')");

            // The copy of keyword 3 becomes row 9: it keeps the name k3, takes GroupID 300 and
            // LocalStatus 1, and its ID is still 0.
            mKeyword.GetCopyCommand(conn, 3, 20, 200, 30, 300, 9).ExecuteNonQuery();
            // Keyword 4 gets ID 400 and GroupID 300 in place; 200 appears nowhere in the result.
            mKeyword.GetUploadAddCommand(conn, 4, 400, 200, 300).ExecuteNonQuery();
            // Only row 9 ends with IsDefault 1.
            mKeyword.GetDefaultTagCommand(conn, 9).ExecuteNonQuery();
            // The union select adds two trailing columns beyond those requested. They hold "plan"
            // and "group" for row 9 and are empty for rows 3 and 4.
            DbCommand union = mKeyword.GetSelectUnionCommand(conn, new List<SqlWhere> { mKeyword.GetWhereContain(ESqlConnectionSign.And, "UUID", new List<long> { 3, 4, 9 }) },
                new List<SqlSort> { mKeyword.GetSort("UUID", ESqlOrder.Asc) }, null, mKeyword.GetColumns("UUID", "Name", "ID", "GroupID", "LocalStatus", "IsDefault"));

            Assert.Equal(new[] { "3 k3 0 0 0 0  ", "4 k4 400 300 0 0  ", "9 k3 0 300 1 1 plan group" },
                mKeyword.GetDataTable(union).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray)));
        }

        [Fact]
        public void CopiedSeniorGoldenRowTakesTheGivenUuid()
        {
            DbConnection conn = mManager.GetConn(sKey);
            DSeniorGolden golden = new DSeniorGolden();
            golden.ExecuteNonQuery(conn, "INSERT INTO JW_SeniorGolden(UUID, Remark) VALUES(5, 'source')");

            // The source row 5 stays, and the copy takes the last argument, 500, as its UUID.
            golden.GetCopyCommand(conn, 5, 20, 200, 30, 300, 500).ExecuteNonQuery();

            Assert.Equal(new object[] { 5L, 500L }, golden.GetDataTable(golden.GetSelectCommand(conn, null, new List<SqlSort> { golden.GetSort("UUID", ESqlOrder.Asc) }, null, golden.GetColumns("UUID")))
                .Rows.Cast<System.Data.DataRow>().Select(r => r["UUID"]));
        }

        [Fact]
        public void CopiedSeniorBookingRowTakesThePlansAndGroupsUuidAndId()
        {
            DbConnection conn = mManager.GetConn(sKey);
            DSeniorBooking booking = new DSeniorBooking();
            booking.ExecuteNonQuery(conn, "INSERT INTO JW_SeniorBooking(ID, SUUID) VALUES(5, 7)");

            // The copy is found by JW_LogID 500 and carries the source SUUID 7 and the values 20,
            // 200, 30 and 300 in its code and id columns.
            booking.GetCopyCommand(conn, 5, 20, 200, 30, 300, 500).ExecuteNonQuery();

            DbCommand copy = booking.GetSelectCommand(conn, new List<SqlWhere> { booking.GetWhereEqual(ESqlConnectionSign.And, "JW_LogID", 500L) }, null, null,
                booking.GetColumns("SUUID", "JW_PCode", "JW_PID", "JW_CCode", "JW_CID"));
            Assert.Equal("7 20 200 30 300", string.Join(" ", booking.GetDataTable(copy).Rows.Cast<System.Data.DataRow>().Single().ItemArray));
        }

        [Fact]
        public void GroupReAddCommandWritesTheNewRowUnderItsPlan()
        {
            DbConnection conn = mManager.GetConn(sKey);
            DGroup group = new DGroup();

            // The new row gets UUID 9, with 20 and 200 as its plan UUID and ID and BASIC set to 1.
            group.GetDeleteReAddCommand(conn, 5, 20, 200, 9).ExecuteNonQuery();

            DbCommand select = group.GetSelectCommand(conn, new List<SqlWhere> { group.GetWhereEqual(ESqlConnectionSign.And, "UUID", 9L) }, null, null,
                group.GetColumns("PLANUUID", "PLANID", "BASIC"));
            Assert.Equal("20 200 1", string.Join(" ", group.GetDataTable(select).Rows.Cast<System.Data.DataRow>().Single().ItemArray));
        }

        [Fact]
        public void PhoneListSelectedWithItsPlanGivesTheNamedColumns()
        {
            DbConnection conn = mManager.GetConn(sKey);
            DSeniorAndroidMulti multi = new DSeniorAndroidMulti();
            multi.ExecuteNonQuery(conn, "INSERT INTO JW_Plan(UUID, Name) VALUES(20, 'p')");
            // Row 6 points at plan 21, which does not exist, so the joined select gives only row 5
            // with its plan name.
            multi.ExecuteNonQuery(conn, "INSERT INTO JW_SeniorAndroidMulti(UUID, RefPlanUUID) VALUES(5, 20), (6, 21)");

            DbCommand select = multi.GetSelectUnionCommand(conn, null, null, null,
                new SqlColumn { TableName = JW_SeniorAndroidMulti.TableName, ColumnName = "UUID" }, new SqlColumn { TableName = JW_Plan.TableName, ColumnName = "Name" });
            Assert.Equal("5 p", string.Join(" ", multi.GetDataTable(select).Rows.Cast<System.Data.DataRow>().Single().ItemArray));
        }

        [Fact]
        public void SelectsWithASortAndAGroupingRunAndGiveOneRowPerGroup()
        {
            DbConnection conn = mManager.GetConn(sKey);
            // Each table gets plan 20 twice and plan 21 once, so grouping leaves two rows in the
            // order 21, 20.
            mKeyword.ExecuteNonQuery(conn, "INSERT INTO JW_Group(UUID, PlanUUID) VALUES(1, 20), (2, 20), (3, 21)");
            mKeyword.ExecuteNonQuery(conn, "INSERT INTO JW_SeniorAndroid(UUID, PlanUUID) VALUES(1, 20), (2, 20), (3, 21)");
            mKeyword.ExecuteNonQuery(conn, "INSERT INTO JW_SeniorBooth(UUID, PlanUUID) VALUES(1, 20), (2, 20), (3, 21)");
            // Qualifies the sort, group and column with the table name, so the columns stay
            // unambiguous when a select joins another table.
            List<object> Grouped(string aTable, Func<List<SqlSort>, List<SqlGroup>, SqlColumn, DbCommand> aSelect)
            {
                DbCommand select = aSelect(new List<SqlSort> { new SqlSort { TableName = aTable, ColumnName = "PlanUUID", Order = ESqlOrder.Desc } },
                    new List<SqlGroup> { new SqlGroup { TableName = aTable, ColumnName = "PlanUUID" } }, new SqlColumn { TableName = aTable, ColumnName = "PlanUUID" });
                return mKeyword.GetDataTable(select).Rows.Cast<System.Data.DataRow>().Select(r => r["PlanUUID"]).ToList();
            }

            Assert.Equal(new object[] { 21L, 20L }, Grouped(JW_Group.TableName, (s, g, c) => new DGroup().GetSelectCommand(conn, null, s, g, c)));
            Assert.Equal(new object[] { 21L, 20L }, Grouped(JW_SeniorAndroid.TableName, (s, g, c) => new DSeniorAndroid().GetSelectCommand(conn, null, s, g, c)));
            // The booth table goes through the union select, while the other two use the plain
            // select.
            Assert.Equal(new object[] { 21L, 20L }, Grouped(JW_SeniorBooth.TableName, (s, g, c) => new DSeniorBooth().GetSelectUnionCommand(conn, null, s, g, c)));
        }

        [Fact]
        public void UpdateNamingNoColumnsChangesNothing()
        {
            DbConnection conn = Keywords();
            DbCommand update = new DGroup().GetUpdateCommand(conn, 1L);

            // With no column values named, the command text is a single space.
            Assert.Equal(" ", update.CommandText);
        }

        [Fact]
        public void DatabaseIsMadeWithItsTablesOnFirstOpenAndClearedOrDeleted()
        {
            DbConnection shared = mManager.GetConn(sKey);
            // GetConn caches the connection per key; GetConnOnce opens a separate one, and the
            // using block disposes it.
            Assert.Same(shared, mManager.GetConn(sKey));
            using (DbConnection once = mManager.GetConnOnce(sKey)) Assert.NotSame(shared, once);
            Keywords();

            // Clearing empties the tables but leaves the shared connection usable, as the count of
            // 0 on it shows.
            Assert.True(mManager.ClearDatabase(sKey));
            Assert.Equal(0L, mKeyword.ExecuteScalar(shared, "SELECT COUNT(*) FROM " + JW_Keyword.TableName));
            Assert.True(mManager.DeleteDatabase(sKey));
            Assert.False(File.Exists(mManager.GetPath(sKey)));
            // A second delete finds no file and returns false.
            Assert.False(mManager.DeleteDatabase(sKey));
        }

        [Fact]
        public void WriterWaitsForReadersOfItsKeyOnly()
        {
            // A separate lock manager, independent of mManager.
            DBLockManager locks = new DBLockManager();
            DBKey other = new DBKey { Key = "8", DBType = EDBType.AccountDB };
            locks.AcquireReader(sKey);

            // The reader held on this thread blocks a writer on the same key, which gives up after
            // 50 ms and returns false.
            Assert.False(OnOtherThread(() => locks.AcquireWriter(sKey, 50)));
            // Readers share a key, so a second reader gets in while the first still holds it.
            Assert.True(OnOtherThread(() => { bool got = locks.AcquireReader(sKey, 50); locks.ReleaseReader(sKey); return got; }));
            // Locks are per key, so a writer on key 8 is not held up by the reader on key 7.
            Assert.True(OnOtherThread(() => { bool got = locks.AcquireWriter(other, 50); locks.ReleaseWriter(other); return got; }));
            locks.ReleaseReader(sKey);
        }

        private static bool OnOtherThread(Func<bool> aAction)
        {
            bool result = false;
            // Runs the call on a new thread so it competes with the locks this thread holds; Join
            // waits for it, so result is set before it is read.
            Thread thread = new Thread(() => result = aAction());
            thread.Start();
            thread.Join();
            return result;
        }
    }
}

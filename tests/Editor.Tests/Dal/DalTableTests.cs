/*
 * Exercises each D* data class on a real SQLite file. The steps are: write two rows, read them
 * back sorted, update one column of one row, optionally run the restore, and delete one row. The
 * classes are created by reflection and called through dynamic, so one test body serves every
 * kind. The entity type comes from each class's SetParameter signature. Every database lives under
 * a fresh temporary folder that Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using Editor.DalSQLite.EditorDB;
using Editor.DalSQLite.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Xunit;
using Rpt = Editor.DalSQLite.EditorReport;

namespace Editor.Tests.Dal
{
    /// <summary> Each kind of row through its D* class on a real SQLite file made by the connection manager. </summary>
    public class DalTableTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance, so parallel or repeated runs never share files.
        /// </summary>
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "dal-" + Guid.NewGuid().ToString("N"));
        private readonly DBConnManager mManager;

        public DalTableTests()
        {
            mManager = new DBConnManager(mFolder);
        }

        public void Dispose()
        {
            // Every database type for key "1" is deleted before the folder, including types a test
            // never opened.
            foreach (EDBType type in Enum.GetValues(typeof(EDBType))) mManager.DeleteDatabase(new DBKey { Key = "1", DBType = type });
            Directory.Delete(mFolder, true);
        }

        /// <summary>
        /// The D* class, its write command, the key column, a column to change, whether its restore
        /// undoes a local delete (null: its given restore SQL does not run; the BLL restores through the update).
        /// </summary>
        public static TheoryData<Type, string, string, string, bool?> Kinds => new TheoryData<Type, string, string, string, bool?>
        {
            { typeof(DKeyword), "Replace", "UUID", "Word", true },
            { typeof(DSeniorAndroid), "Insert", "UUID", "AppnameH1", null },
            { typeof(DSeniorAndroidMulti), "Insert", "UUID", "Pic1Img", true },
            { typeof(DSeniorBanner), "Insert", "ID", "Title", false },
            { typeof(DSeniorBooking), "Insert", "ID", "SubpathPrice1", false },
            { typeof(DSeniorCss), "Insert", "UUID", "Desc1Text", false },
            { typeof(DSeniorGolden), "Replace", "ID", "Tag", false },
            { typeof(DSeniorIos), "Insert", "UUID", "Title", false },
            { typeof(Rpt.DQuerywordRpt), "Insert", "UUID", "Queryword", false }
        };

        [Theory]
        [MemberData(nameof(Kinds))]
        public void RowIsWrittenReadBackUpdatedRestoredAndDeleted(Type aDal, string aWrite, string aKey, string aChanged, bool? aRestores)
        {
            // dynamic binds each member at run time, so the same calls reach each class's own
            // commands.
            dynamic dal = Activator.CreateInstance(aDal);
            // The entity type is the second parameter of the two-argument SetParameter.
            Type entity = aDal.GetMethods().First(m => m.Name == "SetParameter" && m.GetParameters().Length == 2).GetParameters()[1].ParameterType;
            // Classes in the EditorDB namespace use the account database; the report classes use
            // the report one.
            EDBType dbType = aDal.Namespace.EndsWith("EditorDB") ? EDBType.AccountDB : EDBType.Report;
            DbConnection conn = mManager.GetConn(new DBKey { Key = "1", DBType = dbType });
            // Keys are boxed as long, which matches how SQLite integer columns read back, so
            // Assert.Equal compares like with like.
            object Key(int n) => (long)n;

            foreach (int n in new[] { 41, 42 })
            {
                dynamic model = Activator.CreateInstance(entity);
                entity.GetProperty(aKey).SetValue(model, Key(n));
                // ?. skips kinds with no LocalStatus property. Where it exists, both rows start as
                // Deleted so the restore has something to undo.
                entity.GetProperty("LocalStatus")?.SetValue(model, EditLocalStatus.Deleted);
                DbCommand write = aWrite == "Replace" ? dal.GetReplaceCommand(conn) : dal.GetInsertCommand(conn);
                dal.SetParameter(write, model);
                Assert.Equal(1, write.ExecuteNonQuery());
            }

            // both matches key 41 or key 42; one matches key 42 only.
            List<SqlWhere> both = new List<SqlWhere> { dal.GetWhereEqual(ESqlConnectionSign.And, aKey, Key(41)), dal.GetWhereEqual(ESqlConnectionSign.Or, aKey, Key(42)) };
            List<SqlWhere> one = new List<SqlWhere> { dal.GetWhereEqual(ESqlConnectionSign.And, aKey, Key(42)) };
            // Reads one column of every matching row, sorted by key descending, with no paging and
            // no extra columns.
            List<object> Read(List<SqlWhere> aWhere, string aColumn) =>
                Rows(dal.GetSelectCommand(conn, aWhere, new List<SqlSort> { dal.GetSort(aKey, ESqlOrder.Desc) }, null, new SqlColumn[0]), aColumn);
            Assert.Equal(new[] { Key(42), Key(41) }, Read(both, aKey));

            // The new value is "changed" for string columns, and otherwise 7 converted to the
            // column's type.
            object changed = entity.GetProperty(aChanged).PropertyType == typeof(string) ? (object)"changed" : Convert.ChangeType(7, entity.GetProperty(aChanged).PropertyType);
            dynamic update = Activator.CreateInstance(entity);
            entity.GetProperty(aChanged).SetValue(update, changed);
            // The update is limited to row 42 and to one column; the update model has only that
            // property set.
            DbCommand updateCommand = dal.GetUpdateCommand(conn, one, aChanged);
            dal.SetParameter(updateCommand, update, aChanged);
            Assert.Equal(1, updateCommand.ExecuteNonQuery());
            // Both sides are compared as text, so a number stored one way and read back as another
            // type still matches.
            Assert.Equal(changed.ToString(), Read(one, aChanged).Single().ToString());

            // The restore runs only where the data allows it and the class has a restore taking a
            // connection and a where list.
            if (aRestores != null && aDal.GetMethod("GetRestoreCommand", new[] { typeof(DbConnection), typeof(List<SqlWhere>) }) != null)
            {
                DbCommand restore = dal.GetRestoreCommand(conn, one);
                dal.SetParameter(restore, update);
                restore.ExecuteNonQuery();
                if (aRestores == true)
                {
                    // Sorted descending, row 42 reads first as Modified after the restore, while
                    // row 41 keeps Deleted.
                    Assert.Equal(new object[] { (long)EditLocalStatus.Modified, (long)EditLocalStatus.Deleted }, Read(both, "LocalStatus"));
                }
            }

            // Deleting by one removes just row 42, leaving 41.
            Assert.Equal(1, ((DbCommand)dal.GetDeleteCommand(conn, one)).ExecuteNonQuery());
            Assert.Equal(new[] { Key(41) }, Read(both, aKey));
        }

        /// <summary>
        /// Kinds whose given replace command stores none of the model's columns: the row, the only one
        /// without a UUID, then takes every column through the update command. Whether the restore runs.
        /// </summary>
        public static TheoryData<Type, string, bool> Bare => new TheoryData<Type, string, bool>
        {
            { typeof(DSeniorBooth), "Title", true },
            { typeof(DSeniorImgLink), "SubpathUrl1", false },
            { typeof(DSeniorIosMulti), "Title", true },
            { typeof(DSublink), "SubpathText1", true }
        };

        /// <summary>
        /// Writes rows through a replace command that leaves UUID null, then fills each row through
        /// an update keyed on the null UUID.
        /// </summary>
        [Theory]
        [MemberData(nameof(Bare))]
        public void RowWrittenWithoutUuidIsFilledReadBackUpdatedRestoredAndDeleted(Type aDal, string aChanged, bool aRestore)
        {
            dynamic dal = Activator.CreateInstance(aDal);
            Type entity = aDal.GetMethods().First(m => m.Name == "SetParameter" && m.GetParameters().Length == 2).GetParameters()[1].ParameterType;
            DbConnection conn = mManager.GetConn(new DBKey { Key = "1", DBType = EDBType.AccountDB });
            // Every property name of the entity, so the fill writes all of its columns.
            string[] columns = entity.GetProperties().Select(p => p.Name).ToArray();
            foreach (long n in new[] { 41L, 42L })
            {
                dynamic model = Activator.CreateInstance(entity);
                entity.GetProperty("UUID").SetValue(model, n);
                DbCommand write = dal.GetReplaceCommand(conn);
                dal.SetParameter(write, model);
                Assert.Equal(1, write.ExecuteNonQuery());
                // The fill matches rows whose UUID is null. Only the row just written has that,
                // since the earlier row got UUID 41, so exactly one row changes each time.
                DbCommand fill = dal.GetUpdateCommand(conn, new List<SqlWhere> { new SqlWhere { ColumnName = "UUID", Search = ESqlSearchSign.IsNull } }, columns);
                dal.SetParameter(fill, model, columns);
                Assert.Equal(1, fill.ExecuteNonQuery());
            }
            List<SqlWhere> one = new List<SqlWhere> { dal.GetWhereEqual(ESqlConnectionSign.And, "UUID", 42L) };
            // No where list, so every row in the table is read.
            List<object> Read(string aColumn) => Rows(dal.GetSelectCommand(conn, null, new List<SqlSort> { dal.GetSort("UUID", ESqlOrder.Desc) }, null, new SqlColumn[0]), aColumn);
            Assert.Equal(new object[] { 42L, 41L }, Read("UUID"));

            dynamic update = Activator.CreateInstance(entity);
            // These kinds' changed columns take a string.
            entity.GetProperty(aChanged).SetValue(update, "changed");
            DbCommand updateCommand = dal.GetUpdateCommand(conn, one, aChanged);
            dal.SetParameter(updateCommand, update, aChanged);
            Assert.Equal(1, updateCommand.ExecuteNonQuery());
            Assert.Equal("changed", Read(aChanged)[0]);

            if (aRestore)
            {
                // The restore only has to run here; its effect is not checked.
                DbCommand restore = dal.GetRestoreCommand(conn, one);
                dal.SetParameter(restore, update);
                restore.ExecuteNonQuery();
            }
            Assert.Equal(1, ((DbCommand)dal.GetDeleteCommand(conn, one)).ExecuteNonQuery());
            Assert.Equal(new object[] { 41L }, Read("UUID"));
        }

        /// <summary>
        /// Collects one column from each row in reader order; the reader is disposed when done.
        /// </summary>
        private static List<object> Rows(DbCommand aCommand, string aColumn)
        {
            List<object> values = new List<object>();
            using (DbDataReader reader = aCommand.ExecuteReader())
            {
                while (reader.Read()) values.Add(reader[aColumn]);
            }
            return values;
        }
    }
}

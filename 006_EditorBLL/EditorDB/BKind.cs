using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Report;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorDB
{
    /// <summary> Hands a reader to the caller while the command that made it is open. </summary>
    public delegate void IDbDataReaderCallBack(DbDataReader aReader);

    /// <summary>
    /// Reading one table through its accessor (an I* of Editor.DalInterface), rows mapped to the
    /// model by column name.
    /// </summary>
    public abstract partial class BTable<TModel, TKind>
        where TModel : class, new()
        where TKind : BTable<TModel, TKind>, new()
    {
        protected static readonly TKind K = new TKind();

        /// <summary> The table's accessor. </summary>
        protected abstract object Dal { get; }

        /// <summary> The accessor, bound late: the I* interfaces share their members but no base. </summary>
        protected static dynamic D => K.Dal;

        #region 读

        public static void GetDataReader(DbConnection aConn, List<SqlWhere> aWheres, List<SqlSort> aSorts, List<SqlGroup> aGroups, IDbDataReaderCallBack aCallBack, params SqlColumn[] aColumns)
        {
            using (DbCommand tComm = D.GetSelectCommand(aConn, aWheres, aSorts, aGroups, aColumns))
            using (DbDataReader tReader = tComm.ExecuteReader())
            {
                aCallBack(tReader);
            }
        }

        public static void GetDataReader(DBKey aKey, List<SqlWhere> aWheres, List<SqlSort> aSorts, List<SqlGroup> aGroups, IDbDataReaderCallBack aCallBack, params SqlColumn[] aColumns)
        {
            Read(aKey, tConn => { GetDataReader(tConn, aWheres, aSorts, aGroups, aCallBack, aColumns); return true; });
        }

        public static List<TModel> GetList(DbConnection aConn, List<SqlWhere> aWheres, List<SqlSort> aSorts = null, List<SqlGroup> aGroups = null, params SqlColumn[] aColumns)
        {
            List<TModel> tList = new List<TModel>();
            GetDataReader(aConn, aWheres, aSorts, aGroups, r => { while (r.Read()) tList.Add(Map<TModel>(r)); }, aColumns);
            return tList;
        }

        public static List<TModel> GetList(DBKey aKey, List<long> aUuids, params SqlColumn[] aColumns)
        {
            return Read(aKey, c => GetList(c, UuidWheres(aUuids), null, null, aColumns));
        }

        protected static List<SqlWhere> UuidWheres(List<long> aUuids)
        {
            List<SqlWhere> tWheres = new List<SqlWhere>();
            if (aUuids != null) tWheres.Add(D.GetWhereContain(ESqlConnectionSign.And, "UUID", aUuids));
            return tWheres;
        }

        protected static T Read<T>(DBKey aKey, Func<DbConnection, T> aWork)
        {
            DalFactory.DBManager.DBLock.AcquireReader(aKey);
            try
            {
                return aWork(DalFactory.DBManager.DBConn.GetConn(aKey));
            }
            finally
            {
                DalFactory.DBManager.DBLock.ReleaseReader(aKey);
            }
        }

        #endregion

        #region 映射

        private static readonly Dictionary<Type, Dictionary<string, PropertyInfo>> sProps = new Dictionary<Type, Dictionary<string, PropertyInfo>>();

        protected static Dictionary<string, PropertyInfo> Props(Type aType)
        {
            lock (sProps)
            {
                if (!sProps.TryGetValue(aType, out var d))
                {
                    d = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
                    foreach (PropertyInfo p in aType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                        if (p.GetIndexParameters().Length == 0 && !d.ContainsKey(p.Name)) d[p.Name] = p;
                    sProps[aType] = d;
                }
                return d;
            }
        }

        /// <summary> Sets the property named like the column, converting the value to its type. </summary>
        protected static void Set(object aTarget, string aName, object aValue)
        {
            if (aName == null || !Props(aTarget.GetType()).TryGetValue(aName, out PropertyInfo p) || !p.CanWrite) return;
            Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            object v = aValue == null || aValue is DBNull ? null
                : t.IsInstanceOfType(aValue) ? aValue
                : t.IsEnum ? Enum.ToObject(t, Convert.ToInt64(aValue))
                : Convert.ChangeType(aValue, t);
            if (v == null && p.PropertyType.IsValueType && Nullable.GetUnderlyingType(p.PropertyType) == null) return;
            p.SetValue(aTarget, v);
        }

        protected static object Get(object aSource, string aName)
        {
            return Props(aSource.GetType()).TryGetValue(aName, out PropertyInfo p) ? p.GetValue(aSource) : null;
        }

        protected static T Map<T>(DbDataReader aReader) where T : new()
        {
            T t = new T();
            for (int i = 0; i < aReader.FieldCount; i++) Set(t, aReader.GetName(i), aReader.GetValue(i));
            return t;
        }

        /// <summary> A T with every same-named property of aSource. </summary>
        protected static T Copy<T>(object aSource) where T : new()
        {
            if (aSource is T same) return same;
            T t = new T();
            foreach (PropertyInfo p in Props(aSource.GetType()).Values)
                if (p.CanRead) Set(t, p.Name, p.GetValue(aSource));
            return t;
        }

        #endregion
    }

    /// <summary>
    /// The body every B* class of a table shares: reads through the table's accessor, and writes
    /// through its commands in one transaction under the database's write lock. A B* class names
    /// its model, its row type, its accessor and how deep it sits (plan 0, group 1, below a group 2).
    /// </summary>
    public abstract partial class BKind<TModel, TEntity, TKind> : BTable<TModel, TKind>
        where TModel : class, new()
        where TEntity : class, new()
        where TKind : BKind<TModel, TEntity, TKind>, new()
    {
        protected virtual int Level => 2;

        #region 表格

        public static TModel GetByIndex(DBKey aKey, long aUuid)
        {
            return GetList(aKey, new List<long> { aUuid }).FirstOrDefault();
        }

        /// <summary>
        /// Rows of the grid for the given uuids, as models, in the order asked for; each with its Grid:
        /// its parents' names and, with the report shown, its figures summed over the report's days.
        /// </summary>
        public static List<object> GridLoadData(DBKey aKey, List<long> aUUIDs, GridReportFilter aReportFilter, params SqlColumn[] aColumns)
        {
            List<TModel> tList = new List<TModel>();
            Read(aKey, c =>
            {
                using (DbCommand tComm = aReportFilter != null && aReportFilter.IsShowReport
                    ? D.FullCommand(c, aReportFilter.StartDate, aReportFilter.EndDate, UuidWheres(aUUIDs), null, null, aColumns)
                    : D.UnionCommand(c, UuidWheres(aUUIDs), null, null, aColumns))
                using (DbDataReader r = tComm.ExecuteReader())
                    while (r.Read()) { TModel m = Map<TModel>(r); Set(m, "Grid", Map<MGridRow>(r)); tList.Add(m); }
                return true;
            });
            return tList.OrderBy(m => aUUIDs.IndexOf(Convert.ToInt64(Get(m, "UUID")))).Cast<object>().ToList();
        }

        /// <summary>
        /// The command that selects the grid's uuids under the filters and sorts, over the rows joined
        /// with their parents' names and, with the report shown, their figures of the report's days (so they sort by them).
        /// </summary>
        public static DbCommand GridSelectIndexCommand(DBKey aKey, GridReportFilter aReportFilter, List<SqlWhere> aWheres, List<SqlSort> aSorts, SqlColumn aColumn)
        {
            aWheres = TreeWheres(aWheres);
            DbConnection tConn = DalFactory.DBManager.DBConn.GetConn(aKey);
            return aReportFilter != null && aReportFilter.IsShowReport
                ? By(EWay.Full) ? D.FullCommand(tConn, aReportFilter.StartDate, aReportFilter.EndDate, aWheres, aSorts, null, new[] { aColumn })
                : D.GetSelectFullCommand(tConn, aReportFilter.StartDate, aReportFilter.EndDate, aWheres, aSorts, null, new[] { aColumn })
                : D.UnionCommand(tConn, aWheres, aSorts, null, new[] { aColumn });
        }

        /// <summary> The uuids among aUuids whose rows exist. </summary>
        public static List<long> GetIndex(DBKey aKey, List<long> aUuids)
        {
            return GetList(aKey, aUuids, (SqlColumn[])D.GetColumns("UUID")).Select(m => Convert.ToInt64(Get(m, "UUID"))).ToList();
        }

        #endregion

        #region 写

        /// <summary>
        /// Runs aWork in one transaction under the write lock; any fault rolls it all back, is
        /// logged, handed to aFault and gives false.
        /// </summary>
        protected static bool Write(DBKey aKey, Action<DbConnection, DbTransaction> aWork, Action<Exception> aFault = null)
        {
            DalFactory.DBManager.DBLock.AcquireWriter(aKey);
            try
            {
                DbConnection tConn = DalFactory.DBManager.DBConn.GetConn(aKey);
                using (DbTransaction tTran = tConn.BeginTransaction())
                {
                    aWork(tConn, tTran);
                    if (aKey.DBType == EDBType.AccountDB) Exec(StateCommand(tConn), tTran);
                    tTran.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                LogFactory.GetLogger().Print.Error(ex);
                aFault?.Invoke(ex);
                return false;
            }
            finally
            {
                DalFactory.DBManager.DBLock.ReleaseWriter(aKey);
            }
        }

        /// <summary>
        /// Sets each group's group_state and each plan's plan_state (the tree's edit marks, the plans
        /// the upload list offers): its own edit status, else Modified where a row under it is edited, else 0.
        /// </summary>
        private static DbCommand StateCommand(DbConnection aConn)
        {
            string tRows = string.Join(" UNION ", Kinds.All.Where(k => k.Level == 2).Select(k => "SELECT GroupUUID FROM " + k.EntityType.GetField("TableName").GetValue(null) + " WHERE LocalStatus<>@Normal"));
            DbCommand tComm = DalFactory.EditorDB.Group.GetCustomCommand(aConn,
                "UPDATE " + JW_Group.TableName + " SET group_state=CASE WHEN LocalStatus<>@Normal THEN LocalStatus WHEN UUID IN (" + tRows + ") THEN @Modified ELSE @Normal END;"
                + "UPDATE " + JW_Plan.TableName + " SET plan_state=CASE WHEN LocalStatus<>@Normal THEN LocalStatus WHEN UUID IN (SELECT PlanUUID FROM " + JW_Group.TableName + " WHERE group_state<>@Normal) THEN @Modified ELSE @Normal END;", null);
            DalFactory.EditorDB.Group.SetParameter(tComm, "Normal", (long)EditLocalStatus.Normal);
            DalFactory.EditorDB.Group.SetParameter(tComm, "Modified", (long)EditLocalStatus.Modified);
            return tComm;
        }

        /// <summary> Where a kind's given command does not run, the way taken instead. </summary>
        [Flags]
        protected enum EWay { Insert = 1, Columns = 2, Bare = 4, ReadAdd = 8, Update = 16, Where = 32, Whole = 64, ReAdd = 128, Full = 256, Blank = 512 }

        /// <summary>
        /// The kinds whose given commands do not run: Insert, the replace command writes another
        /// schema's columns or binds positional "?" (the row is removed and inserted anew); Columns,
        /// the write command stores the UUID alone (the columns follow through the update command); Bare,
        /// it stores no UUID (the row is found as the one without, the columns then follow);
        /// ReadAdd/ReAdd, the copy/delete-re-add command fails (the row is read and added as new, for a re-add the old one then removed);
        /// Update, the restore SQL is refused by SQLite (deleted rows come back through the update command);
        /// Where, the update or delete by uuid matches no row (rows are updated and deleted through the commands by a where);
        /// Whole, the column-list binding knows the columns by other names (the whole row is bound);
        /// Full, the report query names another schema's columns or bad placeholders (the shared report join is used);
        /// Blank, the insert and delete commands hold no SQL (the row is inserted by the BLL's own command, and rows are
        /// deleted as those the select command picks).
        /// </summary>
        private static readonly Dictionary<string, EWay> sWays = new Dictionary<string, EWay>
        {
            { "BGroup", EWay.Insert | EWay.ReadAdd | EWay.Update | EWay.ReAdd | EWay.Blank },
            { "BSeniorAndroidMulti", EWay.Insert | EWay.Full },
            { "BAndroid", EWay.Columns | EWay.Update | EWay.ReAdd },
            { "BSeniorAndroid", EWay.Insert | EWay.Columns | EWay.ReadAdd | EWay.Update | EWay.ReAdd },
            { "BSeniorIos", EWay.Insert | EWay.Columns | EWay.ReadAdd | EWay.Update | EWay.ReAdd },
            { "BSeniorCss", EWay.Insert | EWay.Columns | EWay.Update | EWay.Where | EWay.ReAdd },
            { "BSeniorBanner", EWay.Insert | EWay.Bare | EWay.ReadAdd | EWay.Update | EWay.ReAdd },
            { "BSeniorBooking", EWay.Bare | EWay.ReadAdd | EWay.Update | EWay.ReAdd | EWay.Full },
            { "BSeniorGolden", EWay.Bare | EWay.ReadAdd | EWay.Update | EWay.ReAdd | EWay.Full },
            { "BSeniorBooth", EWay.Bare | EWay.ReadAdd | EWay.Update | EWay.Where | EWay.ReAdd | EWay.Full },
            { "BSeniorDetail", EWay.Bare | EWay.ReadAdd | EWay.Whole | EWay.ReAdd | EWay.Where | EWay.Full },
            { "BSeniorImgLink", EWay.Bare | EWay.ReadAdd | EWay.Update | EWay.Where | EWay.Full },
            { "BSeniorIosMulti", EWay.Bare | EWay.ReadAdd | EWay.Update | EWay.ReAdd | EWay.Full },
            { "BSublink", EWay.Bare | EWay.Update | EWay.ReAdd },
        };

        protected static bool By(EWay aWay) => sWays.TryGetValue(typeof(TKind).Name, out EWay w) && (w & aWay) != 0;

        /// <summary>
        /// Writes the whole row aRow: through the table's replace command, or the insert after the old
        /// row is removed; where the write stores the UUID alone, the columns follow through the update;
        /// where it stores no UUID, the old row is removed and the new one, the only row without a UUID, takes them.
        /// </summary>
        protected static void WriteRow(DbConnection aConn, DbTransaction aTran, TEntity aRow)
        {
            long tUuid = Convert.ToInt64(Get(aRow, "UUID"));
            if (By(EWay.Insert | EWay.Bare)) Exec(DeleteCommand(aConn, tUuid), aTran);
            DbCommand tComm = By(EWay.Blank) ? InsertCommand(aConn) : By(EWay.Insert) ? D.GetInsertCommand(aConn) : D.GetReplaceCommand(aConn);
            D.SetParameter(tComm, aRow);
            Exec(tComm, aTran);
            if (!By(EWay.Columns | EWay.Bare)) return;
            string[] tColumns = Props(typeof(TEntity)).Keys.Where(c => By(EWay.Bare) || c != "UUID").ToArray();
            tComm = By(EWay.Bare) ? D.GetUpdateCommand(aConn, new List<SqlWhere> { new SqlWhere { ColumnName = "UUID", Search = ESqlSearchSign.IsNull } }, tColumns) : UpdateCommand(aConn, tUuid, tColumns);
            SetColumns(tComm, aRow, tColumns);
            Exec(tComm, aTran);
        }

        /// <summary> Binds the columns' values: by the column list, or the whole row where the kind's list binding knows other names. </summary>
        protected static void SetColumns(DbCommand aComm, TEntity aRow, string[] aColumns)
        {
            if (By(EWay.Whole)) D.SetParameter(aComm, aRow);
            else D.SetParameter(aComm, aRow, aColumns);
        }

        protected static DbCommand UpdateCommand(DbConnection aConn, long aUuid, string[] aColumns)
        {
            return By(EWay.Where) ? D.GetUpdateCommand(aConn, UuidWhere(aUuid), aColumns) : D.GetUpdateCommand(aConn, aUuid, aColumns);
        }

        protected static DbCommand DeleteCommand(DbConnection aConn, long aUuid)
        {
            return By(EWay.Where | EWay.Blank) ? DeleteCommand(aConn, UuidWhere(aUuid)) : D.GetDeleteCommand(aConn, aUuid);
        }

        /// <summary> The BLL's own insert of every column, each from the parameter of its name. </summary>
        private static DbCommand InsertCommand(DbConnection aConn)
        {
            string[] tAll = Props(typeof(TEntity)).Keys.ToArray();
            return D.GetCustomCommand(aConn, "INSERT INTO " + Table + "(" + string.Join(",", tAll) + ") VALUES(@" + string.Join(",@", tAll) + ")", null);
        }

        /// <summary> Deletes the rows under the wheres: through the delete command, or where it is blank, those the select command picks. </summary>
        protected static DbCommand DeleteCommand(DbConnection aConn, List<SqlWhere> aWheres)
        {
            if (!By(EWay.Blank)) return D.GetDeleteCommand(aConn, aWheres);
            DbCommand tComm = D.GetSelectCommand(aConn, aWheres, null, null, (SqlColumn[])D.GetColumns("UUID"));
            tComm.CommandText = "DELETE FROM " + Table + " WHERE UUID IN (" + tComm.CommandText + ")";
            return tComm;
        }

        /// <summary> The table's name. </summary>
        protected static string Table => (string)typeof(TEntity).GetField("TableName").GetValue(null);

        private static List<SqlWhere> UuidWhere(long aUuid) => new List<SqlWhere> { D.GetWhereEqual(ESqlConnectionSign.And, "UUID", aUuid) };

        protected static int Exec(DbCommand aComm, DbTransaction aTran)
        {
            using (aComm)
            {
                aComm.Transaction = aTran;
                return aComm.ExecuteNonQuery();
            }
        }

        /// <summary> Runs aEach for every uuid, reporting progress and stopping on cancel. </summary>
        protected static bool ForEach(TaskCommand aTask, DBKey aKey, List<long> aUuids, Action<DbConnection, DbTransaction, long> aEach)
        {
            if (aUuids == null) return false;
            return Write(aKey, (c, t) =>
            {
                for (int i = 0; i < aUuids.Count; i++)
                {
                    if (aTask != null && aTask.IsCancel) throw new OperationCanceledException();
                    aEach(c, t, aUuids[i]);
                    aTask?.ReportValue(i + 1, aUuids.Count);
                }
            });
        }

        protected static long NewUuid(DbConnection aConn)
        {
            return (long)D.GetMax(aConn, "UUID") + 1;
        }

        /// <summary> The row aUuid of this table as column → value. </summary>
        protected static Dictionary<string, object> Row(DbConnection aConn, dynamic aDal, long aUuid)
        {
            List<SqlWhere> tWheres = new List<SqlWhere> { aDal.GetWhereEqual(ESqlConnectionSign.And, "UUID", aUuid) };
            using (DbCommand tComm = aDal.GetSelectCommand(aConn, tWheres, null, null, new SqlColumn[0]))
            using (DbDataReader r = tComm.ExecuteReader())
            {
                if (!r.Read()) return null;
                Dictionary<string, object> tRow = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < r.FieldCount; i++) tRow[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
                return tRow;
            }
        }

        /// <summary> The parent's plan and group ids a new or copied row takes: plan uuid/id, group uuid/id. </summary>
        protected static long[] ParentIds(DbConnection aConn, long aParentUuid)
        {
            if (K.Level == 0) return new long[4];
            dynamic tDal = K.Level == 1 ? (object)DalFactory.EditorDB.Plan : DalFactory.EditorDB.Group;
            Dictionary<string, object> p = Row(aConn, tDal, aParentUuid) ?? throw new InvalidOperationException("no parent " + aParentUuid);
            return K.Level == 1
                ? new[] { aParentUuid, L(p, "ID"), 0L, 0L }
                : new[] { L(p, "PlanUUID"), L(p, "PlanID"), aParentUuid, L(p, "ID") };
        }

        /// <summary> Copies row aSUuid under the parent ids to a new uuid (the copy or the re-add); gives the new uuid. </summary>
        protected static long CopyRow(DbConnection aConn, DbTransaction aTran, long aSUuid, long[] aIds, bool aReAdd)
        {
            if (By(aReAdd ? EWay.ReAdd : EWay.ReadAdd))
            {
                TModel tCopy = new TModel();
                foreach (var v in Row(aConn, D, aSUuid)) Set(tCopy, v.Key, v.Value);
                Set(tCopy, "ID", 0L);
                AddRow(aConn, aTran, aIds[K.Level == 1 ? 0 : 2], tCopy);
                if (aReAdd) Exec(DeleteCommand(aConn, aSUuid), aTran);
                return Convert.ToInt64(Get(tCopy, "UUID"));
            }
            long tNew = NewUuid(aConn);
            DbCommand tComm;
            if (K.Level == 0)
                tComm = aReAdd ? D.GetDeleteReAddCommand(aConn, aSUuid, tNew) : D.GetCopyCommand(aConn, aSUuid, tNew);
            else if (K.Level == 1)
                tComm = aReAdd ? D.GetDeleteReAddCommand(aConn, aSUuid, aIds[0], aIds[1], tNew) : D.GetCopyCommand(aConn, aSUuid, aIds[0], aIds[1], tNew);
            else
                tComm = aReAdd ? D.GetDeleteReAddCommand(aConn, aSUuid, aIds[0], aIds[1], aIds[2], aIds[3], tNew) : D.GetCopyCommand(aConn, aSUuid, aIds[0], aIds[1], aIds[2], aIds[3], tNew);
            Exec(tComm, aTran);
            return tNew;
        }

        /// <summary> Copies what lies under the plan or group aSource to the new one aNew: its groups, and the rows under those. </summary>
        protected static void CopyChildren(DbConnection aConn, DbTransaction aTran, long aSource, long aNew)
        {
            foreach (IKind k in Kinds.All) if (k.Level == K.Level + 1) k.CopyUnder(aConn, aTran, aSource, aNew);
        }

        private static long L(Dictionary<string, object> aRow, string aColumn)
        {
            return aRow != null && aRow.TryGetValue(aColumn, out object v) && v != null ? Convert.ToInt64(v) : 0;
        }

        /// <summary> Inserts aModel under each parent (none for a plan); the model takes the new uuid. </summary>
        protected static bool AddRows(TaskCommand aTask, DBKey aKey, List<long> aParents, IEnumerable<TModel> aModels)
        {
            List<TModel> tModels = aModels.ToList();
            return ForEach(aTask, aKey, aParents ?? new List<long> { 0 }, (c, t, p) =>
            {
                foreach (TModel m in tModels) AddRow(c, t, p, m);
            });
        }

        /// <summary> Inserts aModel as a new, locally added row under the parent aParent. </summary>
        protected static void AddRow(DbConnection aConn, DbTransaction aTran, long aParent, TModel aModel)
        {
            long[] tIds = ParentIds(aConn, aParent);
            long tUuid = NewUuid(aConn);
            Set(aModel, "UUID", tUuid);
            if (K.Level > 0) { Set(aModel, "PlanUUID", tIds[0]); Set(aModel, "PlanID", tIds[1]); }
            if (K.Level > 1) { Set(aModel, "GroupUUID", tIds[2]); Set(aModel, "GroupID", tIds[3]); }
            TEntity e = Copy<TEntity>(aModel);
            Set(e, "LocalStatus", EditLocalStatus.Added);
            WriteRow(aConn, aTran, e);
        }

        /// <summary> Marks the rows deleted (Restore brings them back; upload deletes them online). </summary>
        public static bool Delete(TaskCommand aTask, DBKey aKey, List<long> aUuids)
        {
            return EditRows(aTask, aKey, aUuids, EditLocalStatus.Deleted, m => true).Result;
        }

        /// <summary> Moves each row to a new one under the same parent, the old one gone. </summary>
        public static bool DeleteReAdd(TaskCommand aTask, DBKey aKey, List<long> aUuids)
        {
            return ForEach(aTask, aKey, aUuids, (c, t, u) =>
            {
                Dictionary<string, object> r = Row(c, D, u);
                long[] tIds = K.Level == 0 ? new long[4] : new[] { L(r, "PlanUUID"), L(r, "PlanID"), L(r, "GroupUUID"), L(r, "GroupID") };
                CopyRow(c, t, u, tIds, true);
            });
        }

        /// <summary> Restores the given rows, or every row when aUuids is null. </summary>
        public static bool Restore(TaskCommand aTask, DBKey aKey, List<long> aUuids)
        {
            if (By(EWay.Update)) return EditRows(aTask, aKey, aUuids ?? GetIndex(aKey, null), EditLocalStatus.Modified, m => Convert.ToInt32(Get(m, "LocalStatus")) == (int)EditLocalStatus.Deleted).Result;
            if (aUuids == null) return Write(aKey, (c, t) => Exec(D.GetRestoreCommand(c, new List<SqlWhere>()), t));
            return ForEach(aTask, aKey, aUuids, (c, t, u) => Exec(D.GetRestoreCommand(c, u), t));
        }

        /// <summary> Sets one column to aValue on every selected row. </summary>
        public static bool EditDefault(TaskCommand aTask, DBKey aKey, List<long> aUuids, object aValue, string aColumn)
        {
            return EditRows(aTask, aKey, aUuids, m => { Set(m, aColumn, aValue); return true; }, aColumn).Result;
        }

        /// <summary>
        /// Rewrites each selected row whose model aChange changed, in the given columns, and marks
        /// it modified (a row added here stays added); the result counts the rows written.
        /// </summary>
        protected static AdvEditResult EditRows(TaskCommand aTask, DBKey aKey, List<long> aUuids, Func<TModel, bool> aChange, params string[] aColumns)
        {
            return EditRows(aTask, aKey, aUuids, EditLocalStatus.Modified, aChange, aColumns);
        }

        protected static AdvEditResult EditRows(TaskCommand aTask, DBKey aKey, List<long> aUuids, EditLocalStatus aStatus, Func<TModel, bool> aChange, params string[] aColumns)
        {
            int tCount = 0;
            bool tOk = ForEach(aTask, aKey, aUuids, (c, t, u) =>
            {
                Dictionary<string, object> r = Row(c, D, u);
                if (r == null) return;
                TModel m = new TModel();
                foreach (var v in r) Set(m, v.Key, v.Value);
                if (!aChange(m)) return;
                TEntity e = Copy<TEntity>(m);
                string[] tColumns = aColumns;
                if (!aColumns.Contains("LocalStatus") && Props(typeof(TEntity)).ContainsKey("LocalStatus"))
                {
                    bool tAdded = r.TryGetValue("LocalStatus", out object s) && s != null && Convert.ToInt32(s) == (int)EditLocalStatus.Added;
                    Set(e, "LocalStatus", tAdded && aStatus == EditLocalStatus.Modified ? EditLocalStatus.Added : aStatus);
                    tColumns = aColumns.Concat(new[] { "LocalStatus" }).ToArray();
                }
                DbCommand tComm = UpdateCommand(c, u, tColumns);
                SetColumns(tComm, e, tColumns);
                Exec(tComm, t);
                tCount++;
            });
            return new AdvEditResult { Result = tOk, SuccessCount = tOk ? tCount : 0 };
        }

        #endregion

    }
}

/*
 * Gives each editor table class one non-generic face, IKind, so import, export, batch and copy
 * code can walk every kind through Kinds.All without knowing its model and entity types. Each
 * BKind implements IKind explicitly by forwarding to its own protected helpers (Read, GetList,
 * AddRows, EditRows, Validate, CopyRow, CopyChildren), casting models from object to TModel on the
 * way in. Kinds.Of finds a kind by data type, which each kind derives from its class name.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Editor.Domain.EditorDB;
using System.Linq;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorDB
{
    /// <summary> One table's B* class seen without its types, for import, export and batch. </summary>
    internal interface IKind
    {
        EDataType DataType { get; }
        /// <summary> The row type: the columns the table has. </summary>
        Type EntityType { get; }
        /// <summary>
        /// Depth of the kind's rows: at 0 rows are added with no parent, at 1 they are found under
        /// a PlanUUID when copied, and deeper kinds are found under a GroupUUID.
        /// </summary>
        int Level { get; }
        object NewModel();
        /// <summary> The rows whose aColumn is one of aValues (all rows when aValues is null). </summary>
        List<object> Rows(DBKey aKey, string aColumn, List<long> aValues);
        /// <summary>
        /// aModels must hold this kind's model type; aParent is ignored at level 0.
        /// </summary>
        bool AddUnder(TaskCommand aTask, DBKey aKey, long aParent, List<object> aModels);
        bool Update(TaskCommand aTask, DBKey aKey, long aUuid, object aModel, string[] aColumns);
        ValidResult Valid(DBKey aKey, object aModel);
        /// <summary> Copies this kind's rows under the parent aSource (with what lies under them) to the parent aNew. </summary>
        void CopyUnder(DbConnection aConn, DbTransaction aTran, long aSource, long aNew);
    }

    public abstract partial class BKind<TModel, TEntity, TKind> : IKind
    {
        /// <summary>
        /// Parsed on every call from the class name minus its first letter, ignoring case: a class
        /// named BKeyword yields the member named Keyword.
        /// </summary>
        EDataType IKind.DataType => (EDataType)System.Enum.Parse(typeof(EDataType), GetType().Name.Substring(1), true);
        int IKind.Level => Level;
        Type IKind.EntityType => typeof(TEntity);
        object IKind.NewModel() => new TModel();

        List<object> IKind.Rows(DBKey aKey, string aColumn, List<long> aValues)
        {
            List<SqlWhere> tWheres = new List<SqlWhere>();
            if (aValues != null) tWheres.Add(D.GetWhereContain(ESqlConnectionSign.And, aColumn, aValues));
            return Read(aKey, c => GetList(c, tWheres)).Cast<object>().ToList();
        }

        bool IKind.AddUnder(TaskCommand aTask, DBKey aKey, long aParent, List<object> aModels)
        {
            return AddRows(aTask, aKey, Level == 0 ? null : new List<long> { aParent }, aModels.Cast<TModel>());
        }

        ValidResult IKind.Valid(DBKey aKey, object aModel) => Validate(aKey, (TModel)aModel);

        void IKind.CopyUnder(DbConnection aConn, DbTransaction aTran, long aSource, long aNew)
        {
            List<SqlWhere> tWheres = new List<SqlWhere> { D.GetWhereEqual(ESqlConnectionSign.And, Level == 1 ? "PlanUUID" : "GroupUUID", aSource) };
            // The new parent's parent ids are found once and shared by every copied row.
            long[] tIds = ParentIds(aConn, aNew);
            foreach (TModel m in GetList(aConn, tWheres))
            {
                // Rows marked as locally deleted are left behind, together with everything under
                // them.
                if (Convert.ToInt32(Get(m, "LocalStatus")) == (int)EditLocalStatus.Deleted) continue;
                long tUuid = Convert.ToInt64(Get(m, "UUID"));
                // CopyRow returns the copy's uuid, so the row must be copied before CopyChildren
                // can hang its children under it.
                CopyChildren(aConn, aTran, tUuid, CopyRow(aConn, aTran, tUuid, tIds, false));
            }
        }

        bool IKind.Update(TaskCommand aTask, DBKey aKey, long aUuid, object aModel, string[] aColumns)
        {
            // Each named column is copied from aModel onto the stored row; the result is true only
            // when EditRows reports exactly one row done.
            return EditRows(aTask, aKey, new List<long> { aUuid }, m => { foreach (string c in aColumns) Set(m, c, Get(aModel, c)); return true; }, aColumns).SuccessCount == 1;
        }
    }

    internal static class Kinds
    {
        internal static readonly IKind[] All =
        {
            new BPlan(), new BGroup(), new BKeyword(), new BIdea(), new BAndroid(), new BIos(), new BPhone(), new BHighlight(), new BSublink(),
            new BSeniorGolden(), new BSeniorBooth(), new BSeniorBanner(), new BSeniorCss(), new BSeniorHunter(), new BSeniorImgLink(), new BSeniorAndroid(),
            new BSeniorAndroidMulti(), new BSeniorIos(), new BSeniorIosMulti(), new BSeniorDetail(), new BSeniorBooking()
        };

        /// <summary>
        /// Null when no kind has that type.
        /// </summary>
        internal static IKind Of(EDataType aType) => All.FirstOrDefault(k => k.DataType == aType);
    }
}

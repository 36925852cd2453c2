using System.Collections.Generic;
using System.Data.Common;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.Basic
{
    /// <summary>
    /// The commands every table class written here shares, over its row type T: insert and replace
    /// over all of T's columns, select, update and delete by a where, and the parameters of a row.
    /// </summary>
    public abstract class DTable<T> : DBasic
    {
        public DbCommand GetDeleteCommand(DbConnection aConn, List<SqlWhere> aWhere) => DeleteCommand(aConn, aWhere);
        public DbCommand GetInsertCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT", ColumnsOf(typeof(T)));
        public DbCommand GetReplaceCommand(DbConnection aConn) => InsertCommand(aConn, "INSERT OR REPLACE", ColumnsOf(typeof(T)));
        public DbCommand GetSelectCommand(DbConnection aConn, List<SqlWhere> aWhere, List<SqlSort> aSorts, List<SqlGroup> aGroups, params SqlColumn[] aColumns) => SelectCommand(aConn, aWhere, aSorts, aGroups, aColumns);
        public DbCommand GetUpdateCommand(DbConnection aConn, List<SqlWhere> aWhere, params string[] aColumns) => UpdateCommand(aConn, aWhere, aColumns);
        public void SetParameter(DbCommand aComm, T aModel) => SetModel(aComm, aModel);
        public void SetParameter(DbCommand aComm, T aModel, params string[] aColumns) => SetModel(aComm, aModel, aColumns);
    }
}

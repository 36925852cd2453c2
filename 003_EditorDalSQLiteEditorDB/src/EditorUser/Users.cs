/*
 * Each IUser method passes its arguments unchanged to the DTable helper of the same name; the
 * repeated DDBInfo part adds no members.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Editor.DalInterface.EditorUser;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorUser;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorUser
{
    public partial class DDBInfo : DTable<JW_DBInfo>, IDBInfo
    {
    }

    public partial class DUser : DTable<JW_User>, IUser
    {
        public DbCommand GetCopyCommand(DbConnection aConn, long aSUUID, long aUUID) => CopyCommand(aConn, aSUUID, aUUID);
        public DbCommand GetDeleteCommand(DbConnection aConn, long aUuid) => DeleteCommand(aConn, aUuid);
        public DbCommand GetDeleteReAddCommand(DbConnection aConn, long aSUUID, long aUUID) => DeleteReAddCommand(aConn, aSUUID, aUUID);
        /// <summary>
        /// The two restore overloads differ only in how rows are picked: by a list of SqlWhere
        /// conditions or by a single uuid.
        /// </summary>
        public DbCommand GetRestoreCommand(DbConnection aConn, List<SqlWhere> aWhere) => RestoreCommand(aConn, aWhere);
        public DbCommand GetRestoreCommand(DbConnection aConn, long aUuid) => RestoreCommand(aConn, aUuid);
        public DbCommand GetUpdateCommand(DbConnection aConn, long aUuid, params string[] aColumns) => UpdateCommand(aConn, aUuid, aColumns);
        /// <summary>
        /// The online id is passed as the column-name/value pair "ID", aID, and no PlanID or
        /// GroupID pair follows, unlike the editor tables' upload adds.
        /// </summary>
        public DbCommand GetUploadAddCommand(DbConnection aConn, long aUuid, long aID) => UploadAddCommand(aConn, aUuid, "ID", aID);
        public DbCommand GetUploadUpdateCommand(DbConnection aConn, long aUuid) => UploadUpdateCommand(aConn, aUuid);
    }
}

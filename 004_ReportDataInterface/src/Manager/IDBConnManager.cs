/*
 * Manages connections keyed by DBKey: gets or closes a key's connection, and deletes or clears its
 * database, reporting success as bool.
 */
namespace Report.DataInterface.Manager

{
    using System.Data.Common;

    using Report.Model.Common;


    public interface IDBConnManager
    {
        DbConnection GetConn(DBKey aKey);

        DbConnection GetConnOnce(DBKey aKey);

        void CloseConn(DBKey aKey);

        bool DeleteDatabase(DBKey aKey);

        bool ClearDatabase(DBKey aKey);
    }

}

/*
 * Keeps one SQLite file per DBKey in one folder and applies the schema of the key's kind only when
 * the file did not exist before opening. GetConn caches one shared connection per key, while
 * GetConnOnce returns a fresh connection the caller owns. CloseConn, DeleteDatabase and
 * ClearDatabase close, delete or empty a key's database.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using Editor.DalInterface.Manager;
using Editor.Domain.Common;

namespace Editor.DalSQLite.Manager
{
    /// <summary>
    /// One SQLite file per DBKey in a folder ("AccountDB_123.db"); a file opened the first time is
    /// created with the tables of its kind. GetConn shares one open connection per key.
    /// </summary>
    public class DBConnManager : IDBConnManager
    {
        private readonly string mFolder;
        /// <summary>
        /// Holds the shared connections by key; every access to it happens under lock(mConns).
        /// </summary>
        private readonly Dictionary<DBKey, DbConnection> mConns = new Dictionary<DBKey, DbConnection>();

        public DBConnManager(string aFolder)
        {
            mFolder = aFolder;
        }

        public string GetPath(DBKey aKey)
        {
            // Joins DBType and Key with '_' and adds a .db suffix, so the same key always maps to
            // the same file.
            return Path.Combine(mFolder, aKey.DBType + "_" + aKey.Key + ".db");
        }

        public DbConnection GetConn(DBKey aKey)
        {
            lock (mConns)
            {
                if (!mConns.TryGetValue(aKey, out DbConnection conn)) mConns[aKey] = conn = GetConnOnce(aKey);
                return conn;
            }
        }

        public DbConnection GetConnOnce(DBKey aKey)
        {
            string path = GetPath(aKey);
            // Checked before Open because opening creates a missing file; checked afterwards, the
            // schema would never be applied.
            bool created = !File.Exists(path);
            // Makes sure the folder exists so Open can create the file in it.
            Directory.CreateDirectory(mFolder);
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + path);
            conn.Open();
            if (created) Schema.Apply(conn, aKey.DBType);
            return conn;
        }

        public void CloseConn(DBKey aKey)
        {
            lock (mConns)
            {
                // Removing an absent key does nothing, so CloseConn also works for keys never
                // opened.
                if (mConns.TryGetValue(aKey, out DbConnection conn)) conn.Dispose();
                mConns.Remove(aKey);
            }
        }

        public bool DeleteDatabase(DBKey aKey)
        {
            CloseConn(aKey);
            // Clears pooled handles, which could keep the file open and block the delete.
            SQLiteConnection.ClearAllPools();
            string path = GetPath(aKey);
            if (!File.Exists(path)) return false;
            File.Delete(path);
            return true;
        }

        /// <summary> Empties every table of the key's database. </summary>
        public bool ClearDatabase(DBKey aKey)
        {
            // Reuses the shared connection, which stays open afterwards. Tables are emptied one by
            // one without a transaction, so if one fails, earlier tables stay emptied and the
            // exception propagates.
            DbConnection conn = GetConn(aKey);
            foreach (string table in Schema.TableNames(aKey.DBType))
            {
                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = "DELETE FROM " + table;
                    comm.ExecuteNonQuery();
                }
            }
            return true;
        }
    }
}

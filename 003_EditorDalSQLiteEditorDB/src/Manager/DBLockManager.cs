/*
 * Gives each DBKey its own ReaderWriterLockSlim, made on first use and kept while the manager
 * lives; each Acquire must be paired with the matching Release on the same key and thread.
 */
using System.Collections.Concurrent;
using System.Threading;
using Editor.DalInterface.Manager;
using Editor.Domain.Common;

namespace Editor.DalSQLite.Manager
{
    /// <summary> A reader/writer lock per database key: many readers or one writer. </summary>
    public class DBLockManager : IDBLockManager
    {
        private readonly ConcurrentDictionary<DBKey, ReaderWriterLockSlim> mLocks = new ConcurrentDictionary<DBKey, ReaderWriterLockSlim>();

        /// <summary>
        /// GetOrAdd may run the factory twice in a race but stores one lock, so every caller of a
        /// key shares it.
        /// </summary>
        private ReaderWriterLockSlim Lock(DBKey aKey) => mLocks.GetOrAdd(aKey, k => new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion));

        public void AcquireReader(DBKey aKey) => Lock(aKey).EnterReadLock();

        /// <summary>
        /// Returns false if the lock is not entered within aTimeout milliseconds; release only
        /// after true.
        /// </summary>
        public bool AcquireReader(DBKey aKey, int aTimeout) => Lock(aKey).TryEnterReadLock(aTimeout);

        public void AcquireWriter(DBKey aKey) => Lock(aKey).EnterWriteLock();

        public bool AcquireWriter(DBKey aKey, int aTimeout) => Lock(aKey).TryEnterWriteLock(aTimeout);

        public void ReleaseReader(DBKey aKey) => Lock(aKey).ExitReadLock();

        public void ReleaseWriter(DBKey aKey) => Lock(aKey).ExitWriteLock();
    }
}

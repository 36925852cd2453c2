/*
 * Reader and writer locks keyed by DBKey; each acquire has a timed overload that returns bool, and
 * each lock kind has its own release.
 */
namespace Report.DataInterface.Manager
{
    using Report.Model;
    using Report.Model.Common;

    public interface IDBLockManager
    {
        void AcquireReader(DBKey aKey);
        bool AcquireReader(DBKey aKey, int aTimeout);

        void AcquireWriter(DBKey aKey);
        bool AcquireWriter(DBKey aKey, int aTimeout);

        void ReleaseReader(DBKey aKey);

        void ReleaseWriter(DBKey aKey);
    }
}

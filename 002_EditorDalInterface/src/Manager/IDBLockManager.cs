using System.Data.Common;
using Editor.Domain.Common;

namespace Editor.DalInterface.Manager
{
	/// <summary>
	/// Per-database read and write locks keyed by DBKey. Every acquire must be matched by the
	/// release of the same kind on the same key.
	/// </summary>
	public interface IDBLockManager
	{
		/// <summary>
		/// 获取读锁
		/// </summary>
		/// <param name="aKey">连接key</param>
		void AcquireReader(DBKey aKey);

		/// <summary>
		/// 获取读锁
		/// </summary>
		/// <param name="aKey">连接key</param>
		/// <param name="aTimeout">超时时间</param>
		bool AcquireReader(DBKey aKey, int aTimeout);

		/// <summary>
		/// 获取写锁
		/// </summary>
		/// <param name="aKey">连接key</param>
		void AcquireWriter(DBKey aKey);

		/// <summary>
		/// 获取写锁
		/// </summary>
		/// <param name="aKey">连接key</param>
		/// <param name="aTimeout">超时时间</param>
		bool AcquireWriter(DBKey aKey, int aTimeout);

		/// <summary>
		/// 释放读锁
		/// </summary>
		/// <param name="aKey">连接key</param>
		void ReleaseReader(DBKey aKey);

		/// <summary>
		/// 释放写锁
		/// </summary>
		/// <param name="aKey">连接key</param>
		void ReleaseWriter(DBKey aKey);
	}
}

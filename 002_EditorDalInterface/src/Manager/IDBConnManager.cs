using System.Data.Common;
using Editor.Domain.Common;

namespace Editor.DalInterface.Manager
{
	/// <summary>
	/// Hands out connections per DBKey. GetConn and GetConnOnce are two separate getters, and
	/// CloseConn closes by key.
	/// </summary>
	public interface IDBConnManager
	{
		/// <summary>
		/// 获取连接对象
		/// </summary>
		/// <param name="aKey">连接key</param>
		DbConnection GetConn(DBKey aKey);

		/// <summary>
		/// 获取新连接对象
		/// </summary>
		DbConnection GetConnOnce(DBKey aKey);

		/// <summary>
		/// 关闭连接
		/// </summary>
		/// <param name="aKey">连接key</param>
		void CloseConn(DBKey aKey);

		/// <summary>
		/// 删除数据库文件
		/// </summary>
		/// <param name="aKey">连接key</param>
		bool DeleteDatabase(DBKey aKey);

		/// <summary>
		/// 清空数据库
		/// </summary>
		bool ClearDatabase(DBKey aKey);
	}
}

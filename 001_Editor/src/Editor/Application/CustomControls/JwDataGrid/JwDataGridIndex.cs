/*
 * Keeps an ordered list of long index values for a data grid, where a value's position in the list
 * is its row number. AddFirst puts batches at the front, AddLast appends them, Remove deletes by
 * value, and reads work by row, by row range, or over the whole list. List changes are made under
 * a lock, and the range reads return copies rather than the live list.
 */
using Editor.Domain.Common;
using System.Collections.Generic;

namespace Editor.Application.CustomControls.JwDataGrid
{
    /// <summary>
    /// 数据表格数据管理类
    /// </summary>
    public class JwDataGridIndex
    {
        /// <summary>
        /// Lock object that guards _indexList in every locked method below.
        /// </summary>
        private string _syncRoot = Pro.Common.MyTools.NewGuid();
        /// <summary>
        /// 当前表格对应的数据索引表Key
        /// </summary>
        public DBKey indexKey = new DBKey();
        /// <summary>
        /// 数据索引表
        /// </summary>
        private List<long> _indexList = new List<long>();

        /// <summary>
        /// 从数据起始位置添加一批数据
        /// </summary>
        /// <param name="aIndexs"></param>
        public void AddFirst(List<long> aIndexs)
        {
            lock (_syncRoot)
            {
                if (aIndexs != null && aIndexs.Count > 0)
                {
                    // Inserting at 0 puts the whole batch ahead of the existing rows in its own
                    // order, e.g. [5,6] followed by AddFirst([1,2]) gives [1,2,5,6].
                    _indexList.InsertRange(0, aIndexs);
                }
            }
        }
        /// <summary>
        /// 从数据尾部添加一批数据
        /// </summary>
        /// <param name="aIndexs"></param>
        public void AddLast(List<long> aIndexs)
        {
            lock (_syncRoot)
            {
                if (aIndexs != null && aIndexs.Count > 0)
                {
                    _indexList.AddRange(aIndexs);
                }
            }
        }
        /// <summary>
        /// 清空所有数据索引
        /// </summary>
        public void Clear()
        {
            lock (_syncRoot)
            {
                _indexList.Clear();
            }
        }
        /// <summary>
        /// 删除一批数据
        /// </summary>
        /// <param name="aIndexs"></param>
        public void Remove(List<long> aIndexs)
        {
            lock (_syncRoot)
            {
                if (aIndexs != null && aIndexs.Count > 0)
                {
                    foreach (var item in aIndexs)
                    {
                        // List.Remove drops only the first matching entry and ignores values not
                        // present, so a value listed twice in aIndexs removes two occurrences.
                        _indexList.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// 获取当前表格的所有索引
        /// </summary>
        /// <returns></returns>
        public List<long> GetAll()
        {
            lock (_syncRoot)
            {
                // GetRange returns a new list, so the caller may change the result without
                // affecting the stored indexes.
                return _indexList.GetRange(0, _indexList.Count);
            }
        }
        /// <summary>
        /// 按行数获取对应的数据索引
        /// </summary>
        /// <param name="aPos"></param>
        /// <returns></returns>
        public long GetByPos(int aPos)
        {
            // aPos must be 0 to Count-1, or the list indexer throws ArgumentOutOfRangeException.
            return _indexList[aPos];
        }

        /// <summary>
        /// 按行数范围获取数据索引
        /// </summary>
        /// <param name="aStart"></param>
        /// <param name="aCount"></param>
        /// <returns></returns>
        public List<long> GetByPosRange(int aStart, int aCount)
        {
            // A negative start is clamped to 0, and a count of zero or less becomes 0, which
            // yields an empty list.
            int start = 0;
            if (aStart >= 0)
            {
                start = aStart;
            }
            int count = 0;
            if (aCount > 0)
            {
                count = aCount;
            }

            // A range running past the end returns every index instead of just the tail: with 10
            // rows, start 8 and count 5 give all 10, while start 3 and count 4 give rows 3 to 6.
            if (start + count > _indexList.Count)
            {
                ///获取所有数据
                return GetAll();
            }
            lock (_syncRoot)
            {
                return _indexList.GetRange(start, count);
            }
        }

        /// <summary>
        /// 查询当前表格数据数量
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            lock (_syncRoot)
            {
                return _indexList.Count;
            }
        }
    }
}

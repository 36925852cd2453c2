/*
 * Keeps an ordered index of grid row keys in two structures kept in step: a doubly linked list
 * that holds the display order, and a concurrent dictionary that maps each key to its list node
 * and its DataGridIndexData. Rows are appended one at a time with AddLast or prepended in batches
 * with AddFirst, and a key already present is ignored, so each key appears once. Reads by position
 * through the int indexers go to the list's cached position lookup, while reads by key go to the
 * dictionary. Remove and Clear update both structures so they hold the same set of keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Editor.Domain.Common;

namespace Editor.Application.CustomControls.CustomDataGrid
{
    /// <summary>
    /// Dictionary entry that pairs a row's data with its list node, so removal by key can unlink
    /// the node directly instead of searching the list for it.
    /// </summary>
    public class DataGridDicData
    {
        public object Data;
        public DataGridLinkedNode<DataGridLinkNode> Node;
        public DBKey Key;

        public DataGridDicData(DBKey aKey,ref DataGridLinkedNode<DataGridLinkNode> aNode, object aData)
        {
            this.Node = aNode;
            this.Data = aData;
            this.Key = aKey;
        }
    }

    /// <summary>
    /// One row to index: Index is the row key used both as the dictionary key and in the list node,
    /// and Key may replace indexKey when the row is added.
    /// </summary>
    public class DataGridIndexData
    {
        public DBKey Key;
        public Int64 Index;

        public DataGridIndexData(DBKey aKey,Int64 aIndex)
        {
            this.Index = aIndex;
            this.Key = aKey;
        }
    }

    public class DataGridIndex1
    {
        /// <summary>
        /// Holds the last non-null key seen by AddLast or _AddFirst; it is replaced only when its
        /// ToString text differs from the incoming key's text.
        /// </summary>
        public DBKey indexKey=new DBKey();
        private ConcurrentDictionary<Int64, DataGridDicData> mDataDic;

        private DataGridLinkedList<DataGridLinkNode> gLink;

        /// <summary>
        /// Counts prepends since the last Clear; each prepended node gets the negated count as its
        /// tag, so tags run -1, -2, -3 outward from the head.
        /// </summary>
        private int mFirstCounter = 0;

        /// <summary>
        /// Returns the row keys from position begin to position end inclusive, in list order; see
        /// GetIndexRange for the cases that give null.
        /// </summary>
        public List<Int64> this[int begin, int end]
        {
            get
            {
              return GetIndexRange(begin, end);
            }

        }

        public Int64 this[int post]
        {
            get
            {
                return GetIndexAt(post);
            }
        }


        /// <summary>
        /// Looks up by row key rather than by position; returns null when the key is absent or its
        /// stored data is null.
        /// </summary>
        public DataGridIndexData this[Int64 uuid]
        {
            get
            {
                DataGridDicData data = null;
                if (mDataDic.TryGetValue(uuid, out data))
                {
                    if (data.Data == null)
                    {
                        return null;
                    }

                    return data.Data as DataGridIndexData;
                }

                return null;
            }
        }

        /// <summary>
        /// 
        /// 向前插入
        /// </summary>
        
        /// <param name="datas"></param>
        public void AddFirst(List<DataGridIndexData> datas)
        {
            if (datas != null && datas.Count > 0)
            {
                // Reverse changes the caller's list in place; prepending the reversed items one by
                // one leaves them in their original order at the head, e.g. [a,b,c] is prepended
                // as c, then b, then a, giving a,b,c before the existing rows.
                datas.Reverse();
                foreach (DataGridIndexData d in datas)
                {
                    _AddFirst(d);
                }
            }
        }
        /// <summary>
        /// 向后添加
        /// </summary>
        /// <param name="data"></param>
        public void AddLast(DataGridIndexData data)
        {
            DataGridDicData d = null;
            // A key already indexed is ignored, so a duplicate neither moves the row nor replaces
            // its stored data.
            if (mDataDic.TryGetValue(data.Index, out d))
            {
                return;
            }

            // The node's tag is the list count before insertion, e.g. 0 for the first row appended
            // to an empty index.
            int n = gLink.GetCount();

            DataGridLinkNode node = new DataGridLinkNode(data.Index, n);

            var dNode = gLink.AddLast(node);

            if (data.Key != null)
            {
                if (this.indexKey == null || this.indexKey.ToString() != data.Key.ToString())
                {
                    this.indexKey = data.Key;
                }
            }


            d = new DataGridDicData(data.Key, ref dNode, data);

            mDataDic.TryAdd(data.Index, d);

        }

        public void Clear()
        {
            mDataDic.Clear();
            gLink.Clear();
            // Resetting the counter makes the next prepend start again at tag -1.
            mFirstCounter = 0;
        }

        /// <summary>
        /// The keys come in dictionary order, not in the display order of the list.
        /// </summary>
        public List<Int64> GetAll()
        {
            if (mDataDic != null && mDataDic.Count > 0)
            {
                return mDataDic.Keys.ToList();
            }
            return new List<long>();
        }

        public int GetCount()
        {
            return gLink.GetCount();
        }
        /// <summary>
        /// Unlinks each listed key from the list and drops it from the dictionary; keys that are
        /// not indexed are skipped.
        /// </summary>
        public void Remove(List<Int64> uuidList)
        {
            DataGridDicData d = null;
            foreach (Int64 uuid in uuidList)
            {
                if (mDataDic.TryGetValue(uuid, out d))
                {
                    DataGridLinkedNode<DataGridLinkNode> node = d.Node;
                    if (node != null)
                    {
                        gLink.Remove(node);
                    }
                    DataGridDicData rd = null;
                    mDataDic.TryRemove(uuid, out rd);
                }
            }
        }

        public void Remove(Int64 uuid)
        {
            DataGridDicData d = null;
            if (mDataDic.TryGetValue(uuid, out d))
            {
                DataGridLinkedNode<DataGridLinkNode> node = d.Node;
                if (node != null)
                {
                    gLink.Remove(node);
                }
                DataGridDicData rd = null;
                mDataDic.TryRemove(uuid, out rd);
            }
        }

        private void _AddFirst(DataGridIndexData data)
        {
            DataGridDicData d = null;
            if (mDataDic.TryGetValue(data.Index, out d))
            {
                return;
            }

            ++mFirstCounter;

            // Example: the third prepend since Clear gets tag -3.
            int n = 0 - mFirstCounter;

            DataGridLinkNode node = new DataGridLinkNode(data.Index, n);

            var dNode = gLink.AddFirst(node);

            if (data.Key != null)
            {
                if (this.indexKey == null || this.indexKey.ToString() != data.Key.ToString())
                {
                    this.indexKey = data.Key;
                }
            }


            d = new DataGridDicData(data.Key, ref dNode, data);

            mDataDic.TryAdd(data.Index, d);

        }

        /// <summary>
        /// 获取post行对应索引Key，没有是返回0L
        /// </summary>
        /// <param name="post"></param>
        /// <returns></returns>
        private Int64 GetIndexAt(int post)
        {
            DataGridLinkNode t = null;
            // A post equal to the count passes this check, but no node sits at that position, so
            // it also yields 0.
            if (this.gLink == null || post < 0 || post > this.gLink.GetCount())
            {
                return 0L;
            }

            var rd = this.gLink.GetAt(post);
            if (rd != null && rd.Data != null)
            {

                t = rd.Data;
            }

            if (t == null)
            {
                return 0L;
            }

            return t.Index;
        }

        /// <summary>
        /// 获取a到b行对应索引Key，没有时返回null
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private List<Int64> GetIndexRange(int a, int b)
        {

            List<Int64> rlist = new List<long>();

            // Either bound outside 0..count gives null; an end equal to the count is allowed and
            // just stops at the last node, while a start equal to the count finds no node and
            // gives null.
            if (this.gLink == null || a < 0 || a > this.gLink.GetCount() || b < 0 || b > this.gLink.GetCount())
            {
                return null;
            }
            // Bounds may come in either order, e.g. (5,2) becomes (2,5) and yields up to four
            // keys.
            if (a > b)
            {
                int t2 = b;
                b = a;
                a = t2;
            }
            // Both ends are inclusive; null here means there is no node at position a.
            var links = this.gLink.GetRange(a, b);
            if (links != null)
            {
                foreach (DataGridLinkedNode<DataGridLinkNode> p in links)
                {
                    if (p.Data != null)
                    {
                        rlist.Add(p.Data.Index);
                    }
                }
                return rlist;
            }

            return null;
        }


        public DataGridIndex1()
        {
            this.indexKey = new DBKey();
            this.mDataDic = new ConcurrentDictionary<Int64, DataGridDicData>();
            this.gLink = new DataGridLinkedList<DataGridLinkNode>();
        }
    }
}

/*
 * Doubly linked list with a head, a tail and a count, plus a cache that maps positions to nodes
 * for indexed reads. Every change sets a dirty flag, and the next GetAt rebuilds the whole cache
 * by walking from the head, so a run of changes is followed by a single rebuild. The adds and
 * Clear run under the link lock, and the rebuild runs under the cache lock. Nodes are returned to
 * callers, who may pass them back to Remove later.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Pro.Common;
namespace Editor.Application.CustomControls.CustomDataGrid
{
    internal class DataGridLinkedList<T>
    {
        /// <summary>
        /// Maps zero-based position to node; it matches the list only while mIsDirty is false.
        /// </summary>
        ConcurrentDictionary<int, DataGridLinkedNode<T>> mIndexCache = new ConcurrentDictionary<int, DataGridLinkedNode<T>>();

        private bool mIsDirty = false;

        private object mLinkLock = MyTools.NewGuid();

        private object mCacheLock = MyTools.NewGuid();

        private int mCount = 0;


        private DataGridLinkedNode<T> mHead = null;
   

        private DataGridLinkedNode<T> mTail = null;


        public DataGridLinkedNode<T> AddFirst(T data)
        {
            this.mIsDirty = true;

            lock (mLinkLock)
            {


                DataGridLinkedNode<T> node = new DataGridLinkedNode<T>(data);

                // In an empty list the new node becomes both head and tail.
                if (mCount == 0 || mHead == null)
                {
                    mHead = node;
                    mTail = node;
                }
                else
                {
                    // Example: on a,b the new node x becomes the head, giving x,a,b, so every
                    // cached position shifts by one.
                    mHead.Previous = node;
                    node.Next = mHead;
                    node.Previous = null;
                    mHead = node;
                }
                mCount++;
                return node;
            }


        }


        public DataGridLinkedNode<T> AddLast(T data)
        {
            this.mIsDirty = true;

            lock (mLinkLock)
            {

                DataGridLinkedNode<T> node = new DataGridLinkedNode<T>(data);

                if (mCount == 0 || mHead == null)
                {
                    mHead = node;
                    mTail = node;
                }
                else
                {
                    mTail.Next = node;
                    node.Previous = mTail;
                    node.Next = null;

                    mTail = node;

                }
                mCount++;
                return node;
            }

        }


        public void Clear()
        {
            this.mIsDirty = true;

            lock (mLinkLock)
            {

                var node = mHead;
                while (node != null)
                {

                    // Data is reset on each node, so node references still held elsewhere carry no
                    // payload after Clear.
                    node.Data = default(T);
                    node = node.Next;
                    mHead = null;

                    mHead = node;
                }

                mHead = null;
                mTail = null;

                mCount = 0;

            }
        }

        public int GetCount()
        {
            return mCount;
        }
        public DataGridLinkedNode<T> GetFirst()
        {
            return mHead;
        }

        public DataGridLinkedNode<T> GetLast()
        {
            return mTail;
        }



        public List<DataGridLinkedNode<T>> GetRange(int a, int b)
        {

            // The start node is found through the cache, then the walk follows Next links, so only
            // one lookup is needed.
            var node = GetAt(a);

            if (node == null)
            {
                return null;
            }
            var rlist = new List<DataGridLinkedNode<T>>();
            // The range is inclusive: a=2, b=5 returns up to four nodes, or fewer if the list ends
            // first.
            for (int i = a; i <= b; i++)
            {
                if (node == null)
                {
                    return rlist;
                }
                rlist.Add(node);
                node = node.Next;
            }


            return rlist;
        }

        public DataGridLinkedNode<T> GetAt(int a)
        {
            lock (mCacheLock)
            {
                // The rebuild walks the whole list once; e.g. after AddFirst(x) on a,b the cache
                // becomes 0:x, 1:a, 2:b.
                if (this.mIsDirty)
                {

                    this.mIndexCache.Clear();

                    var node = mHead;
                    for (int i = 0; i < mCount; i++)
                    {

                        this.mIndexCache[i] = node;
                        node = node.Next;
                    }

                    this.mIsDirty = false;
                }
            }

            DataGridLinkedNode<T> p = null;
            // Positions outside 0..count-1 are not in the cache, so they return null.
            if (mIndexCache.ContainsKey(a))
            {
                p = mIndexCache[a];
            }

            return p;
        }




        public void Remove(DataGridLinkedNode<T> node)
        {
            this.mIsDirty = true;

            if (node != null)
            {
                // Removing the head moves the head to the next node; otherwise the previous node
                // is linked past this one.
                if (node.Previous == null || Object.ReferenceEquals(node, mHead))
                {
                    mHead = node.Next;
                }
                else
                {
                    node.Previous.Next = node.Next;
                }

                // Removing the tail moves the tail back to the previous node; otherwise the next
                // node is linked back past this one.
                if (node.Next == null || Object.ReferenceEquals(node, mTail))
                {
                    mTail = node.Previous;
                }
                else
                {
                    node.Next.Previous = node.Previous;
                }



                node = null;
                mCount--;


            }
        }


        /// <summary>
        /// The position is resolved through the cache, so an out-of-range position removes nothing.
        /// </summary>
        public void RemoveAt(int a)
        {
            DataGridLinkedNode<T> node = this.GetAt(a);

            if (node != null)
            {
                this.Remove(node);
            }

        }
    }
}

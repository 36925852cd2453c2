/*
 * Node of the doubly linked list: Data holds the payload, Next and Previous link to its
 * neighbours, and a new node starts unlinked. DataGridLinkedList sets the links, and
 * DataGridIndex1 keeps nodes so it can later remove them directly.
 */
namespace Editor.Application.CustomControls.CustomDataGrid
{
    public class DataGridLinkedNode<T>
    {
        T mData = default(T);
        DataGridLinkedNode<T> mNext = null;
        DataGridLinkedNode<T> mPrevious = null;

        public DataGridLinkedNode(T data)
        {
            this.Data = data;
            this.Previous = null;
            this.Next = null;
        }


        public T Data
        {
            get
            {
                return mData;
            }

            set
            {
                this.mData = value;
            }
        }

        public DataGridLinkedNode<T> Next
        {
            get
            {
                return mNext;
            }
            set
            {
                this.mNext = value;
            }
        }

        public DataGridLinkedNode<T> Previous
        {
            get
            {
                return mPrevious;
            }

            set
            {
                this.mPrevious = value;
            }
        }


    }
}

using System;
using System.Threading;

namespace Editor.Domain.Common.TaskQueue
{
    /// <summary>
    /// Last in, first out: only the newest request runs. Adding a request cancels every earlier
    /// one, the one running included (it sees TaskCancel), and the waiting ones are dropped.
    /// Requests run one at a time on a pool thread.
    /// </summary>
    public class LIFOTaskQueue
    {
        private readonly Action<LIFOTaskState> mWork;
        private readonly object mLock = new object();
        private LIFOTaskState mNext;
        private LIFOTaskState mRunning;
        private bool mIsRunning;

        public LIFOTaskQueue(Action<LIFOTaskState> aWork)
        {
            mWork = aWork;
        }

        /// <summary> Time (ms) the newest request waits for a newer one before it runs. </summary>
        protected virtual int Delay
        {
            get { return 0; }
        }

        public void AddTask(LIFOTaskState aState)
        {
            lock (mLock)
            {
                if (mNext != null)
                    mNext.TaskCancel = true;
                if (mRunning != null)
                    mRunning.TaskCancel = true;
                mNext = aState;
                if (mIsRunning)
                    return;
                mIsRunning = true;
            }
            ThreadPool.QueueUserWorkItem(o => Run());
        }

        private void Run()
        {
            while (true)
            {
                if (Delay > 0)
                    Thread.Sleep(Delay);
                lock (mLock)
                {
                    mRunning = mNext;
                    mNext = null;
                    if (mRunning == null)
                    {
                        mIsRunning = false;
                        return;
                    }
                }
                try
                {
                    mWork?.Invoke(mRunning);
                }
                catch (Exception)
                {
                    // a failed request must not stop the newer ones
                }
                lock (mLock)
                {
                    mRunning = null;
                }
            }
        }
    }
}

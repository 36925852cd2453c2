using System;

namespace Editor.Domain.Common.TaskQueue
{
    /// <summary>
    /// A LIFO queue that waits a moment before running, so a burst of requests (fast selection
    /// changes, typing) runs only the last one.
    /// </summary>
    public class LIFOTaskTimer : LIFOTaskQueue
    {
        public LIFOTaskTimer(Action<LIFOTaskState> aWork) : base(aWork)
        {
        }

        protected override int Delay
        {
            get { return 50; }
        }
    }
}

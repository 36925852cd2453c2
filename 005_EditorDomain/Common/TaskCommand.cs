using System;
using System.Threading;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common
{
    /// <summary>
    /// 委托任务: runs its work function on a pool thread and tells its listeners (progress bar,
    /// background task bar, command registry) about progress, messages, cancel and completion.
    /// </summary>
    public class TaskCommand
    {
        public delegate void WorkEventHandler(TaskCommand aTask, object[] aArgs);
        public delegate void CompleteEventHandler(TaskCommand aTask, bool? aRes, string aWorkMsg, object aWorkData);
        public delegate void CancelEventHandler(TaskCommand aTask);
        public delegate void ShowEventHandler(TaskCommand aTask);
        public delegate void HiddenEventHandler(TaskCommand aTask);
        public delegate void ReportMessageEventHandler(TaskCommand aTask, object aMessage);
        public delegate void ReportValueEventHandler(TaskCommand aTask, double aCurrentValue, double aMaxValue, object aData);

        public event CompleteEventHandler CompleteEvent;
        public event CancelEventHandler CancelEvent;
        public event ShowEventHandler ShowEvent;
        public event HiddenEventHandler HiddenEvent;
        public event ReportMessageEventHandler ReportMessageEvent;
        public event ReportValueEventHandler ReportValueEvent;

        private readonly WorkEventHandler mWorkFun;
        private readonly object mLock = new object();

        public TaskCommand(DBKey aKey, string aTaskName, WorkEventHandler aWorkFun, ETaskType aTaskType, bool? aIsAutoClose)
        {
            Key = aKey;
            TaskName = aTaskName;
            mWorkFun = aWorkFun;
            TaskType = aTaskType;
            IsAutoClose = aIsAutoClose;
        }

        public DBKey Key { get; private set; }

        public string TaskName { get; private set; }

        public ETaskType TaskType { get; private set; }

        /// <summary> true: leave the task bar on any end; null: only on success; false: never. </summary>
        public bool? IsAutoClose { get; private set; }

        public bool IsExcute { get; private set; }

        public bool IsCancel { get; set; }

        public bool IsComplate { get; private set; }

        public double CurrrentValue { get; private set; }

        public double MaxValue { get; private set; }

        /// <summary> Starts the work function on a pool thread; a task runs once. </summary>
        public void AsynExcute(params object[] aArgs)
        {
            if (Start())
                ThreadPool.QueueUserWorkItem(o => Run(aArgs));
        }

        /// <summary> Runs the work function on the caller's thread, with no progress window. </summary>
        public void Excute(params object[] aArgs)
        {
            if (Start())
                Run(aArgs);
        }

        private bool Start()
        {
            lock (mLock)
            {
                if (IsExcute)
                    return false;
                IsExcute = true;
                return true;
            }
        }

        private void Run(object[] aArgs)
        {
            try
            {
                mWorkFun?.Invoke(this, aArgs);
            }
            catch (Exception ex)
            {
                Complate(false, null, ex.Message);
            }
        }

        /// <summary>
        /// Ends the task: true succeeded, false failed, null cancelled or broken. aDelay (ms) lets
        /// the last report reach the screen before the listeners close.
        /// </summary>
        public void Complate(bool? aRes = null, object aWorkData = null, string aWorkMsg = null, int aDelay = 0)
        {
            if (aDelay > 0)
                Thread.Sleep(aDelay);
            IsComplate = true;
            CompleteEvent?.Invoke(this, aRes, aWorkMsg, aWorkData);
        }

        /// <summary> Asks the work function to stop; it sees IsCancel and completes. </summary>
        public void Cancel()
        {
            IsCancel = true;
            CancelEvent?.Invoke(this);
        }

        public void Show()
        {
            ShowEvent?.Invoke(this);
        }

        public void Hidden()
        {
            HiddenEvent?.Invoke(this);
        }

        public void ReportValue(double aCurrentValue, double aMaxValue, object aData = null)
        {
            CurrrentValue = aCurrentValue;
            MaxValue = aMaxValue;
            ReportValueEvent?.Invoke(this, aCurrentValue, aMaxValue, aData);
        }

        public void ReportMessage(object aMessage)
        {
            ReportMessageEvent?.Invoke(this, aMessage);
        }

        public override string ToString()
        {
            return TaskName;
        }
    }
}

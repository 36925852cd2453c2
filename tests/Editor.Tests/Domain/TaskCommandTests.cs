/*
 * Tests TaskCommand: running its work asynchronously, reporting progress, cancelling, and ending
 * when the work throws. Each test attaches to CompleteEvent and waits on an event with a timeout,
 * so a missing completion fails instead of hanging. The work receives the command itself and the
 * arguments passed to AsynExcute. The work ends the command by calling Complate with a result,
 * data and message.
 */
using System.Threading;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Xunit;

namespace Editor.Tests.Domain
{
    public class TaskCommandTests
    {
        /// <summary>
        /// All three tests use the same account database key.
        /// </summary>
        private static DBKey Key()
        {
            return new DBKey { Key = "1", DBType = EDBType.AccountDB };
        }

        [Fact]
        public void WorkRunsOnceAndItsCompletionReachesTheListener()
        {
            int lRuns = 0;
            var lDone = new ManualResetEventSlim();
            bool? lResult = null;
            string lMessage = null;
            object lData = null;
            var lTask = new TaskCommand(Key(), "test", (t, args) =>
            {
                Interlocked.Increment(ref lRuns);
                // Reports 1 of 2, which ends up in CurrrentValue and MaxValue.
                t.ReportValue(1, 2);
                // args[0] is passed on as the completion's data.
                t.Complate(true, args[0], "done");
            }, ETaskType.KeyWord, true);
            lTask.CompleteEvent += (t, res, msg, data) => { lResult = res; lMessage = msg; lData = data; lDone.Set(); };

            lTask.AsynExcute("payload");
            // The second call does not run the work again: the run count stays 1 and the data
            // stays "payload".
            lTask.AsynExcute("again");

            Assert.True(lDone.Wait(5000));
            Assert.Equal(1, lRuns);
            Assert.True(lResult);
            Assert.Equal("done", lMessage);
            Assert.Equal("payload", lData);
            Assert.True(lTask.IsComplate);
            Assert.Equal(1, lTask.CurrrentValue);
            Assert.Equal(2, lTask.MaxValue);
        }

        [Fact]
        public void CancelStopsTheWorkWhichEndsWithNoResult()
        {
            var lStarted = new ManualResetEventSlim();
            var lDone = new ManualResetEventSlim();
            bool lCancelEvent = false;
            bool? lResult = true;
            var lTask = new TaskCommand(Key(), "test", (t, args) =>
            {
                lStarted.Set();
                // The work polls IsCancel, so it stops only after Cancel is called, then completes
                // with a null result.
                while (!t.IsCancel)
                    Thread.Sleep(5);
                t.Complate(null, null, "操作取消");
            }, ETaskType.KeyWord, true);
            lTask.CancelEvent += t => lCancelEvent = true;
            lTask.CompleteEvent += (t, res, msg, data) => { lResult = res; lDone.Set(); };

            lTask.AsynExcute();
            // Cancel is called only once the work has started, so the loop is the thing being
            // stopped.
            Assert.True(lStarted.Wait(5000));
            lTask.Cancel();

            Assert.True(lDone.Wait(5000));
            Assert.True(lCancelEvent);
            Assert.True(lTask.IsCancel);
            Assert.Null(lResult);
        }

        [Fact]
        public void WorkThatThrowsEndsAsFailed()
        {
            var lDone = new ManualResetEventSlim();
            bool? lResult = null;
            string lMessage = null;
            // The work throws, and the exception's message becomes the completion message with a
            // false result.
            var lTask = new TaskCommand(Key(), "test", (t, args) => throw new System.InvalidOperationException("broken"), ETaskType.KeyWord, true);
            lTask.CompleteEvent += (t, res, msg, data) => { lResult = res; lMessage = msg; lDone.Set(); };

            lTask.AsynExcute();

            Assert.True(lDone.Wait(5000));
            Assert.False(lResult);
            Assert.Equal("broken", lMessage);
        }
    }
}

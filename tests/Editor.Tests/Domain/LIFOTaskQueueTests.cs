/*
 * Tests the LIFO queue and timer: of the requests that arrive while work is busy, or within a
 * burst, only the newest one runs.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Editor.Domain.Common.TaskQueue;
using Xunit;

namespace Editor.Tests.Domain
{
    public class LIFOTaskQueueTests
    {
        [Fact]
        public void OnlyTheNewestWaitingRequestRunsAndTheRunningOneIsToldToStop()
        {
            var lRun = new ConcurrentQueue<string>();
            var lFirstRunning = new ManualResetEventSlim();
            var lRelease = new ManualResetEventSlim();
            var lLastDone = new ManualResetEventSlim();
            // The worker records each name it runs. "A" blocks until released, so B and C arrive
            // while it runs; "C" signals the end.
            var lQueue = new LIFOTaskQueue(s =>
            {
                string lName = (string)s.TaskParam[0];
                lRun.Enqueue(lName);
                if (lName == "A")
                {
                    lFirstRunning.Set();
                    lRelease.Wait(5000);
                }
                if (lName == "C")
                    lLastDone.Set();
            });
            var a = new LIFOTaskState("A");
            var b = new LIFOTaskState("B");
            var c = new LIFOTaskState("C");

            lQueue.AddTask(a);
            // A must be running before B and C are added, or nothing would be waiting.
            Assert.True(lFirstRunning.Wait(5000));
            lQueue.AddTask(b);
            lQueue.AddTask(c);
            lRelease.Set();

            Assert.True(lLastDone.Wait(5000));
            Assert.Equal(new[] { "A", "C" }, lRun.ToArray());
            // A ran to its end but was still told to stop; B was dropped in favour of C and never
            // ran.
            Assert.True(a.TaskCancel);
            Assert.True(b.TaskCancel);
            Assert.False(c.TaskCancel);
        }

        [Fact]
        public void TimerRunsOnlyTheLastOfABurst()
        {
            var lRun = new ConcurrentQueue<int>();
            var lDone = new ManualResetEventSlim();
            var lTimer = new LIFOTaskTimer(s => { lRun.Enqueue((int)s.TaskParam[0]); lDone.Set(); });

            for (int i = 0; i < 5; i++)
                lTimer.AddTask(new LIFOTaskState(i));

            Assert.True(lDone.Wait(5000));
            // The pause lets any late run of an earlier item show up before the check that only 4
            // ran.
            Thread.Sleep(200);
            Assert.Equal(new[] { 4 }, lRun.ToArray());
        }
    }
}

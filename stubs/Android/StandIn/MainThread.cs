// Stand-in for Android's main (UI) thread and its Looper: one dedicated thread runs posted work in order,
// with a SynchronizationContext installed so that `await` continuations started on it come back to it.
// This namespace (StandIn) is the host's, not Android's: the device program drives the app through it.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace StandIn
{
    public static class MainThread
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly object gate = new object();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static Thread thread;
        static int pending;
        static long lastBusy;

        // Raised for each exception thrown by posted work; without a handler it is printed to stderr.
        public static event Action<Exception> Error;

        // Runs on the UI thread after each work item (the Forms platform checks which pages are visible).
        internal static Action AfterEach;

        public static void Start()
        {
            lock (gate)
            {
                if (thread != null) return;
                thread = new Thread(Loop) { IsBackground = true, Name = "UI thread" };
                thread.Start();
            }
        }

        public static bool IsCurrent => Thread.CurrentThread == thread;

        public static void Post(Action action)
        {
            Start();
            Interlocked.Increment(ref pending);
            Interlocked.Exchange(ref lastBusy, clock.ElapsedTicks);
            queue.Add(action);
        }

        // Runs the action on the UI thread and waits for it; inline when already there. Exceptions are rethrown.
        public static void Run(Action action)
        {
            if (IsCurrent) { action(); return; }
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
        }

        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            Run(() => { result = func(); });
            return result;
        }

        // True once the UI queue is empty and nothing has run on the UI thread, nor on the thread pool (where
        // background calls and their replies run), for `quiet`; false if `timeout` passes first. The pool is
        // looked at every 10 ms: threads that stay busy all along (the caller's, a host's listener) do not
        // count, nor do a host's brief timer ticks that fall between two looks.
        public static bool WaitIdle(TimeSpan quiet, TimeSpan timeout)
        {
            if (IsCurrent) throw new InvalidOperationException("WaitIdle would wait for itself on the UI thread.");
            var deadline = DateTime.UtcNow + timeout;
            int floor = int.MaxValue;
            long poolChanged = clock.ElapsedTicks;
            while (true)
            {
                long now = clock.ElapsedTicks;
                ThreadPool.GetAvailableThreads(out int free, out _);
                ThreadPool.GetMaxThreads(out int max, out _);
                int busy = max - free;
                if (busy != floor || ThreadPool.PendingWorkItemCount > 0) poolChanged = now;
                floor = Math.Min(floor, busy);
                long since = now - Math.Max(Interlocked.Read(ref lastBusy), poolChanged);
                if (Volatile.Read(ref pending) == 0 && since >= quiet.TotalSeconds * Stopwatch.Frequency) return true;
                if (DateTime.UtcNow > deadline) return false;
                Thread.Sleep(10);
            }
        }

        internal static void Report(Exception e)
        {
            var handler = Error;
            if (handler != null) handler(e);
            else Console.Error.WriteLine("[UI thread] " + e);
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { Report(e); }
                try { AfterEach?.Invoke(); }
                catch (Exception e) { Report(e); }
                Interlocked.Exchange(ref lastBusy, clock.ElapsedTicks);
                Interlocked.Decrement(ref pending);
            }
        }

        sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainThread.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => Run(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}

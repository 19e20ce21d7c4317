using System;
using System.Threading;
using System.Threading.Tasks;

namespace VELVORA.Core
{
    /// <summary>
    /// Executes an async Task method which has a void return value synchronously
    /// </summary>
    public static class AsyncContext
    {
        public static void Run(Func<Task> func)
        {
            var prevCtx = SynchronizationContext.Current;
            try
            {
                // Establish the new context
                var syncCtx = new SingleThreadSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(syncCtx);


                // Invoke the function and alert the context to when it completes
                var t = func();
                // Completion is signalled on the default scheduler, so it still fires while this
                // thread is busy pumping.
                t.ContinueWith(new Action<Task>((a) => syncCtx.Complete()), TaskScheduler.Default);


                // Pump continuations and propagate any exceptions
                syncCtx.RunOnCurrentThread();
                // GetResult rethrows the task's first exception directly instead of wrapping it in
                // an AggregateException.
                t.GetAwaiter().GetResult();
            }
            finally { SynchronizationContext.SetSynchronizationContext(prevCtx); }
        }
    }
}

/*
 * Lets one thread run posted callbacks in posting order: Post only enqueues, and
 * RunOnCurrentThread executes items on its caller until Complete is called and the queue drains.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace VELVORA.Core
{
    public sealed class SingleThreadSynchronizationContext : SynchronizationContext
    {
        private readonly BlockingCollection<KeyValuePair<SendOrPostCallback, object>> queue = 
            new BlockingCollection<KeyValuePair<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add(new KeyValuePair<SendOrPostCallback, object>(d, state));
        }

        public void RunOnCurrentThread()
        {
            // TryTake with an infinite wait returns false only after CompleteAdding and an empty
            // queue.
            while (queue.TryTake(out var workItem, Timeout.Infinite))
                workItem.Key(workItem.Value);
        }

        public void Complete() { queue.CompleteAdding(); }
    }
}

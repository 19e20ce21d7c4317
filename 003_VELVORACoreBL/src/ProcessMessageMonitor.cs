/*
 * Polls a process-message manager on a background task. Start launches a loop that calls Process
 * whenever the isEnabled callback returns true, then waits MilliSecondsInterval milliseconds,
 * until the token is cancelled or the monitor is disposed. Stop cancels the token, and once the
 * task has finished it disposes and clears the task and token source, so Start can run a new loop.
 * Dispose calls Stop once.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace VELVORA.Core.BL
{
    public class ProcessMessageMonitor : IDisposable
    {
        /// <summary>
        /// Static and writable, so a change applies to every monitor and takes effect at the next
        /// wait; DefaultMilliSecondsInterval keeps the initial 30000 ms, which is 30 seconds.
        /// </summary>
        public static int MilliSecondsInterval = 30000;
        public const int DefaultMilliSecondsInterval = 30000;

        private readonly IProcessMessageManager processMessageManager;
        private CancellationTokenSource cancellationTokenSource;
        private Task task;
        private bool isDisposed;
        private readonly Func<bool> isEnabled;

        public ProcessMessageMonitor(IProcessMessageManager processMessageManager, Func<bool> isEnabled)
        {
            this.isEnabled = isEnabled;
            this.processMessageManager = processMessageManager;
        }

        public void Start()
        {
            if (IsRunning())
            {
                return;
            }

            cancellationTokenSource = new CancellationTokenSource();
            task = RunProcessMessage(cancellationTokenSource.Token);
        }

        private bool IsRunning()
        {
            // Stop clears the task only in a continuation, so a Start right after Stop returns
            // without starting until that continuation has run.
            return task != null;
        }

        private Task RunProcessMessage(CancellationToken cancellationToken)
        {
            return Task.Run(() =>
              {
                  try
                  {
                      while (!cancellationToken.IsCancellationRequested && !isDisposed)
                      {
                          cancellationToken.ThrowIfCancellationRequested();

                          if (isEnabled())
                          {
                              ReceiveMessages();
                          }

                          // The delay observes the token, so Cancel cuts the wait short; Wait
                          // reports this as an AggregateException, which the catch below swallows
                          // so the loop ends quietly.
                          Task.Delay(MilliSecondsInterval, cancellationToken).Wait();
                      }
                  }
                  catch (OperationCanceledException)
                  {
                  }
                  catch (AggregateException)
                  {
                  }
              }
          );
        }

        private void ReceiveMessages()
        {
            ExceptionHandlerForDbConnectionKillStatus.Execute(() =>
                {
                    processMessageManager.Process();
                });
        }

        public void Stop()
        {
            if (IsRunning())
            {
                cancellationTokenSource.Cancel();
                task.ContinueWith(t =>
                {
                    task?.Dispose();
                    task = null;

                    cancellationTokenSource?.Dispose();
                    cancellationTokenSource = null;
                });
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    Stop();
                }

                isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}

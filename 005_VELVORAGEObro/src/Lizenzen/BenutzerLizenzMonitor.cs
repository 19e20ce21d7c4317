/*
 * Checks this user's licence on a thread-pool loop, repeating every MilliSecondsInterval, and
 * shuts the application down when the check fails. Start creates the cancellation source and the
 * loop, and Stop cancels both and disposes them once the loop has ended. A failed check is posted
 * to the SynchronizationContext captured when the loop started, where an error message is shown
 * and the process exits.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Lizenzen
{
    public class BenutzerLizenzMonitor
    {
        public const int DefaultMilliSecondsInterval = 60000;

        /// <summary>
        /// Static, so every monitor uses the same interval; the default is 60000 ms, i.e. one check
        /// per minute.
        /// </summary>
        public static int MilliSecondsInterval = DefaultMilliSecondsInterval;

        private readonly Func<bool> isDisposed;

        private readonly BenutzerLizenzManager benutzerLizenzManager;

        private CancellationTokenSource cancellationTokenSource;

        private Task task;

        private IGEObüroParameter parameter;

        private Func<IUserCommunicator> userCommunicatorFactory;

        public BenutzerLizenzMonitor(BenutzerLizenzManager benutzerLizenzManager, Func<bool> isDisposed, IGEObüroParameter parameter, Func<IUserCommunicator> userCommunicatorFactory)
        {
            this.benutzerLizenzManager = benutzerLizenzManager;
            this.isDisposed = isDisposed;
            this.parameter = parameter;
            this.userCommunicatorFactory = userCommunicatorFactory;
        }

        public void Start()
        {
            cancellationTokenSource = new CancellationTokenSource();
            task = ValidateBenutzerLizenz(cancellationTokenSource.Token);
        }

        /// <summary>
        /// The context is taken on the calling thread so Exit runs there later. The loop reads the
        /// cancellationTokenSource field, so it depends on Start having set it first.
        /// </summary>
        public Task ValidateBenutzerLizenz(CancellationToken cancellationToken)
        {
            var context = SynchronizationContext.Current;

            return Task.Run(() =>
            {
                while (cancellationTokenSource.IsCancellationRequested == false && isDisposed() == false)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // Checks are skipped during an active transaction and outside the window
                    // between system start and system end; the loop keeps waiting meanwhile.
                    if (isDisposed() == false
                        && TransactionsGuard.IsActive == false
                        && BaseDataRowViewModel.SystemStarted
                        && BaseDataRowViewModel.SystemFinished == false)
                    {
                        if (benutzerLizenzManager.IsLizenzManipuliert())
                            context.Post(Exit(), null);

                        // This may assign a free licence and call Save, so a check can also change
                        // database state. If manipulation was found just before, a second Exit can
                        // be posted.
                        var hasBenutzerLizenz = benutzerLizenzManager.HasBenutzerLizenzOrTryToAssign(parameter.UserID);
                        if (true.Equals(hasBenutzerLizenz) == false)
                            context.Post(Exit(), null);
                    }

                    // A cancel makes Wait throw, which ends the loop between checks.
                    Task.Delay(MilliSecondsInterval, cancellationTokenSource.Token).Wait();
                }
            }, cancellationTokenSource.Token);
        }

        /// <summary>
        /// Shows the error, then ends the process with exit code 0.
        /// </summary>
        private SendOrPostCallback Exit()
        {
            return _ =>
            {
                ShowErrorMessage();
                ApplicationExit();
            };
        }

        private void ApplicationExit()
        {
            Environment.Exit(0);
        }

        private void ShowErrorMessage()
        {
            userCommunicatorFactory().Error("Lizenzfehler", "Die Lizenz für diesen Benutzer wurde entzogen. Das Programm wird jetzt geschlossen.");
        }

        /// <summary>
        /// Without a prior Start this does nothing. The task and token source are disposed and set
        /// to null only after the loop has actually finished.
        /// </summary>
        public void Stop()
        {
            if (cancellationTokenSource == null)
                return;

            cancellationTokenSource.Cancel();
            task.ContinueWith(t =>
            {
                task.Dispose();
                task = null;
                cancellationTokenSource.Dispose();
                cancellationTokenSource = null;
            });
        }
    }
}

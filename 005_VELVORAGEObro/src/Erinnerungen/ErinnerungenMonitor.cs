/*
 * Runs a background loop that, once per interval, checks the configured search queries for data
 * and opens or flags them. StartErinnerungsMonitor launches CheckAbfragenTask with a fresh token,
 * and StopErinnerungsMonitor cancels it and disposes task and token after the loop ends. Each pass
 * reads the open and notify name lists from the ErinnerungenRepository and, when the prefix toggle
 * is on, looks up the employee's department and group. It then runs a SuchAbfrage's SQL through
 * ExistData only if that query is a candidate to open or notify. Names that have data and are
 * marked for notification collect in AbfragenWithExistingData, and AbfragenChecked fires after
 * each pass that completes.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace VELVORA.GEObüro.Erinnerungen
{
    internal class ErinnerungenMonitor
    {
        /// <summary>
        /// Default pause between passes: 60000 ms, one minute. MilliSecondsInterval starts from
        /// this value.
        /// </summary>
        public const int DefaultMilliSecondsInterval = 60000;
        /// <summary>
        /// Raised from inside the Task.Run body after a pass finishes without an exception, so
        /// handlers run on that pool thread, not on a UI thread.
        /// </summary>
        public event EventHandler AbfragenChecked;

        private CancellationTokenSource cancellationTokenSource;
        private readonly Func<bool> isDisposed;
        private readonly ErinnerungenRepository erinnerungsRepository;
        private readonly Func<List<SuchAbfrage>> suchAbfragen;
        private readonly Action<string> openAbfrage;
        private readonly SuchAbfragenRepository suchAbfragenRepository;
        private readonly MitarbeiterRepository mitarbeiterRepository;
        private readonly IGEObüroParameter parameter;
        private System.Threading.Tasks.Task task;
        private readonly Func<bool> isAutoOpenForPrefixSuchabfragenAktiv;
        private readonly Func<List<string>> openedSuchAbfragen;
        /// <summary>
        /// Rebuilt on each pass: cleared near the start of ProcessAbfragen, then filled with names
        /// whose query returned data and that appear in the notify list.
        /// </summary>
        private List<string> abfragenWithExistingData = new List<string>();

        /// <summary>
        /// Exposes the list itself, not a copy, so readers see the latest pass's contents, or a
        /// pass still being built.
        /// </summary>
        public IEnumerable<string> AbfragenWithExistingData => abfragenWithExistingData;

        public ErinnerungenMonitor(
            Func<bool> disposed
            ,ErinnerungenRepository erinnerungsRepository
            , SuchAbfragenRepository suchAbfragenRepository
            , MitarbeiterRepository mitarbeiterRepository
            , Func<List<SuchAbfrage>> suchAbfragen
            ,Func<List<string>> openedSuchAbfragen
            ,Action<string> openAbfrage
            , IGEObüroParameter parameter
            ,Func<bool> isAutoOpenForPrefixSuchabfragenAktiv
            )
        {
            this.openedSuchAbfragen = openedSuchAbfragen;
            this.isAutoOpenForPrefixSuchabfragenAktiv = isAutoOpenForPrefixSuchabfragenAktiv;
            this.parameter = parameter;
            this.mitarbeiterRepository = mitarbeiterRepository;
            this.suchAbfragenRepository = suchAbfragenRepository;
            this.openAbfrage = openAbfrage;
            this.suchAbfragen = suchAbfragen;
            this.erinnerungsRepository = erinnerungsRepository;
            this.isDisposed = disposed;
        }

        /// <summary>
        /// The fields hold only the most recent token source and task; StopErinnerungsMonitor
        /// cancels and disposes exactly those.
        /// </summary>
        public void StartErinnerungsMonitor()
        {
            cancellationTokenSource = new CancellationTokenSource();
            task = CheckAbfragenTask(cancellationTokenSource.Token);
        }

        public void StopErinnerungsMonitor()
        {
            // Nothing to stop if the monitor was never started or has already been cleaned up.
            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
                // Disposal runs as a continuation, after the loop task has ended, so the token and
                // task are not disposed while the loop still uses them. The fields are nulled
                // there, not immediately.
                task.ContinueWith(t =>
                {
                    task.Dispose();
                    task = null;
                    cancellationTokenSource.Dispose();
                    cancellationTokenSource = null;
                }
                );
            }
        }
        public Task CheckAbfragenTask(CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                try
                {
                    // The loop ends on cancellation or once the isDisposed callback reports true;
                    // both are checked again before each pass.
                    while (!cancellationToken.IsCancellationRequested && !isDisposed())
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        // While a guarded transaction is active, or outside the window between
                        // system start and system finish, the pass is skipped but the interval is
                        // still waited out.
                        if (!isDisposed()
                            && !TransactionsGuard.IsActive
                            && BaseDataRowViewModel.SystemStarted
                            && !BaseDataRowViewModel.SystemFinished)
                        {
                            try
                            {
                                CheckAbfragen(cancellationToken);

                                AbfragenChecked?.Invoke(this, EventArgs.Empty);
                            }
                            catch (Exception ex) when (!(ex is OperationCanceledException))
                            {
                                // A failed pass is skipped; the next pass tries again.
                            }
                        }

                        // The delay honours the token. If cancellation hits during the wait, Wait
                        // throws an AggregateException wrapping the cancellation, which the outer
                        // catch absorbs, ending the task.
                        Task.Delay(MilliSecondsInterval, cancellationToken).Wait();
                    }
                }
                catch (OperationCanceledException)
                {
                    // Task was cancelled, no further action needed
                }
                catch (AggregateException)
                {
                    // Ignore exceptions caused by cancellation
                }
            });

        }

        /// <summary>
        /// Static, so it is shared by every monitor. It is read at each delay, so a change takes
        /// effect from the next wait.
        /// </summary>
        public static int MilliSecondsInterval = DefaultMilliSecondsInterval;

        private void CheckAbfragen(CancellationToken cancellationToken)
        {
            // Both name lists are fetched before any query runs, so one pass works from a
            // consistent snapshot.
            string[] abfragenToOpen = erinnerungsRepository.GetMonitorAbfragen();
            string[] abfragenToNotify = erinnerungsRepository.GetNotificationAbfragen();

            cancellationToken.ThrowIfCancellationRequested();

            ProcessAbfragen(abfragenToOpen, abfragenToNotify, cancellationToken);
        }

        private void ProcessAbfragen(string[] abfragenToOpen, string[] abfragenToNotify, CancellationToken cancellationToken)
        {
            // If either list is null, the whole pass is skipped. The clear below is not reached,
            // so the previous pass's names stay in abfragenWithExistingData.
            if (abfragenToOpen == null || abfragenToNotify == null)
            {
                return;
            }

            abfragenWithExistingData.Clear();
            // When prefix auto-open is off, abteilung and mitarbeiterGruppe are null, which
            // disables prefix matching in ShouldOpenAbfrage.
            bool autoOpen = isAutoOpenForPrefixSuchabfragenAktiv();
            string abteilung = GetAbteilung(autoOpen);
            string mitarbeiterGruppe = GetMitarbeiterGruppe(autoOpen);
            var suchAbfragen = this.suchAbfragen();

            cancellationToken.ThrowIfCancellationRequested();

            ProcessAbfragen(suchAbfragen, abteilung, mitarbeiterGruppe, abfragenToOpen, abfragenToNotify, cancellationToken);
        }

        private void ProcessAbfragen(List<SuchAbfrage> suchAbfragen, string abteilung, string mitarbeiterGruppe, string[] abfragenToOpen, string[] abfragenToNotify, CancellationToken cancellationToken)
        {
            foreach (var item in suchAbfragen)
            {
                ProcessAbfrage(item, abteilung, mitarbeiterGruppe, abfragenToOpen, abfragenToNotify);
                // Cancellation is checked between queries, so a stop request ends the pass after
                // the current query's SQL has run.
                cancellationToken.ThrowIfCancellationRequested();
            }
        }

        private void ProcessAbfrage(SuchAbfrage abfrage, string abteilung, string mitarbeiterGruppe, string[] abfragenToOpen, string[] abfragenToNotify)
        {
            bool existsData = false;
            // Only candidates cost a database round trip. For example, a query named only in the
            // notify list is checked; if it has data it is added to abfragenWithExistingData, but
            // it is not opened unless it is also in the open list or matches a prefix.
            if (ShouldCheckDataExists(abfragenToOpen, abfragenToNotify, abfrage, abteilung, mitarbeiterGruppe))
            {
                existsData = ExistsDataFor(abfrage);

                if (existsData && ShouldNotifyAbfrage(abfrage, abfragenToNotify))
                {
                    abfragenWithExistingData.Add(abfrage.AbfrageName);
                };
            }

            // existsData stays false when no check ran, so nothing opens without a positive data
            // check. ShouldOpenAbfrage is evaluated again here and re-reads which queries are
            // currently open.
            if (existsData && ShouldOpenAbfrage(abfrage, abfragenToOpen, abteilung, mitarbeiterGruppe))
            {
                openAbfrage(abfrage.AbfrageName);
            };
        }

        private string GetMitarbeiterGruppe(bool isAutoOpen)
        {
            // Looked up for parameter.MitarbeiterID once per pass, and only when prefix auto-open
            // is on.
            return isAutoOpen ? mitarbeiterRepository.GetMitarbeitergruppenKurzname(parameter.MitarbeiterID) : null;
        }

        private string GetAbteilung(bool isAutoOpen)
        {
            return isAutoOpen ? mitarbeiterRepository.GetAbteilungsnamen(parameter.MitarbeiterID) : null;
        }

        /// <summary>
        /// The statement comes from the SuchAbfrage itself; the repository only answers whether it
        /// yields data.
        /// </summary>
        private bool ExistsDataFor(SuchAbfrage abfrage)
        {
            string statement = abfrage.GetSQLStatement();
            return suchAbfragenRepository.ExistData(statement);
        }

        private bool ShouldCheckDataExists(string[] abfragenToOpen, string[] abfragenToNotify, SuchAbfrage abfrage, string abteilung, string mitarbeitergruppe)
        {
            return ShouldOpenAbfrage(abfrage, abfragenToOpen, abteilung, mitarbeitergruppe) || ShouldNotifyAbfrage(abfrage, abfragenToNotify);
        }

        private bool ShouldNotifyAbfrage(SuchAbfrage abfrage, string[] abfragenToNotify)
        {
            return abfragenToNotify.Contains(abfrage.AbfrageName);
        }

        /// <summary>
        /// An open query is never reopened. Otherwise a query qualifies if its name is in the open
        /// list, or starts with the department or group name. Example: with abteilung "Bau", a
        /// query named "BauPlan" matches. StartsWith(string) here is culture-sensitive and
        /// case-sensitive.
        /// </summary>
        private bool ShouldOpenAbfrage(SuchAbfrage abfrage, string[] abfragenToOpen, string abteilung, string mitarbeitergruppe)
        {
            var abfr = abfrage.AbfrageName;
            return
                !IsAbfrageOpen(abfrage) &&
                (
                    abfragenToOpen.Contains(abfr)
                    || (abteilung != null && abfr.StartsWith( abteilung ))
                    || (mitarbeitergruppe != null && abfr.StartsWith( mitarbeitergruppe ))
                );
        }

        /// <summary>
        /// Calls the openedSuchAbfragen callback each time, so it reflects the queries open at that
        /// moment.
        /// </summary>
        private bool IsAbfrageOpen(SuchAbfrage abfrage)
        {
            return openedSuchAbfragen().Contains(abfrage.AbfrageName);
        }
    }
}

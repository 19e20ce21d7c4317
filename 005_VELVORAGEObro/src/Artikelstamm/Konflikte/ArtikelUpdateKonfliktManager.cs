/*
 * Takes over row updates for every OleDb adapter the repository creates. It executes each update
 * command itself inside the adapter's transaction. When a write fails on the unique Kurzname
 * constraint, or an imported row should not overwrite an existing one, it builds a Konflikt, gets
 * a decision from the resolver and runs the IKonfliktSolution registered in Autofac under that
 * decision. The write is then retried until the row counts as processed or the whole update is
 * aborted.
 */
using Autofac;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Artikelstamm.Models;
using System;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
    public class ArtikelUpdateKonfliktManager
    {
        private readonly ArtikelKonfliktResolver artikelKonflikt;
        private readonly ConflictResolvingArtikelstammRepository artikelstamm;

        private readonly IComponentContext context;

        /// <summary>
        /// SkipCurrentRow tells the adapter the row is already handled so it runs no command of its
        /// own; SkipAllRemainingRows stops the rest of the update.
        /// </summary>
        private readonly UpdateStatus ProcessedStatus = UpdateStatus.SkipCurrentRow;
        private readonly UpdateStatus AbortStatus = UpdateStatus.SkipAllRemainingRows;

        public ArtikelUpdateKonfliktManager(ConflictResolvingArtikelstammRepository artikelstamm, ArtikelKonfliktResolver artikelKonfliktResolver, IComponentContext context)
        {
            this.context = context;
            this.artikelKonflikt = artikelKonfliktResolver;
            this.artikelstamm = artikelstamm;

            artikelstamm.AdapterCreated += (object sender, OleDbDataAdapterEventArgs e) =>
            {
                e.Adapter.RowUpdating += OnRowUpdating;
            };
        }

        private void OnRowUpdating(object sender, OleDbRowUpdatingEventArgs e)
        {
            // Only update statements are intercepted; inserts and deletes go through the adapter
            // unchanged.
            if (e.StatementType == StatementType.Update)
            {
                Execute(e, () =>
                {

                    // The command is rebuilt from the current row each attempt, so a Kurzname
                    // changed by a solution is written on the retry.
                    var cmd = artikelstamm.CommandBuilder.GetUpdateCommand(e.Row, useColumnsForParameterNames: false);
                    OleDbDateTimeCompatibility.ReplaceDateTimeTypeIn(cmd.Parameters);
                    // Reusing the adapter's connection and transaction keeps this write inside the
                    // same transaction as the rest of the update.
                    cmd.Connection = e.Command.Connection;
                    cmd.Transaction = e.Command.Transaction;
                    cmd.ExecuteNonQuery();
                    e.Command = cmd;
                }, Aktion.Move);
            }
        }

        /// <summary>
        /// Loops until the status is SkipCurrentRow or SkipAllRemainingRows. For example, a row
        /// whose Kurzname clashes goes to the user. If the rename solution sets the suggested
        /// Kurzname, the status stays unchanged, so the next pass runs execute again, and a
        /// successful write sets SkipCurrentRow.
        /// </summary>
        public void Execute(OleDbRowUpdatingEventArgs e, Action execute, Aktion aktion)
        {
            do
            {
                try
                {
                    execute();
                    e.Row.AcceptChanges();
                    e.Status = ProcessedStatus;
                }
                catch (Exception ex)
                {
                    // During an import, rows that should not update existing ones are skipped
                    // whatever the error; for other actions the user is asked.
                    var vorgehen = ShouldSkip(e.Row, aktion) ? KonfliktVorgehen.Skip : KonfliktVorgehen.None;
                    if (IsUniqueKurznameException(ex) || vorgehen == KonfliktVorgehen.Skip)
                    {
                        try
                        {
                            ExecuteSolution(e.Row, aktion, vorgehen);
                            // A skip, or a solution that left the row Detached, needs no further
                            // write; any other outcome loops back to retry.
                            if (vorgehen == KonfliktVorgehen.Skip || e.Row.RowState == DataRowState.Detached)
                            {
                                e.Status = ProcessedStatus;
                            }
                        }
                        catch
                        {
                            // Any failure inside conflict handling, including cancellation by the
                            // user, aborts all remaining rows.
                            e.Status = AbortStatus;
                            throw new OperationCanceledException();
                        }
                    }
                    else
                    {
                        // Errors other than the Kurzname violation propagate unchanged when the
                        // row is not being skipped.
                        throw;
                    }
                }
            }
            while (e.Status != UpdateStatus.SkipCurrentRow && e.Status != UpdateStatus.SkipAllRemainingRows);
        }

        private bool ShouldSkip(DataRow dataRow, Aktion aktion)
        {
            Artikel artikel = new Artikel(dataRow);
            return aktion == Aktion.Import && !artikelstamm.ShouldUpdateExisting(artikel);
        }

        /// <summary>
        /// With vorgehen None the user is asked, and Cancel aborts; a decision without a registered
        /// solution does nothing, so the loop writes the row again.
        /// </summary>
        private void ExecuteSolution(DataRow row, Aktion aktion, KonfliktVorgehen vorgehen)
        {
            Artikel artikel = new Artikel(row);
            // The existing article's Id and a suggested Kurzname are both taken from the same
            // Kurzname and module as the failing row.
            int artikelId = artikelstamm.GetIdBy(artikel.Kurzname, artikel.RechnungsmodulId);
            string newKurzName = artikelstamm.GetNewKurzname(artikel.Kurzname, artikel.RechnungsmodulId);
            Konflikt konflikt = new Konflikt(artikel, artikelId, artikelstamm, newKurzName);
            if (vorgehen == KonfliktVorgehen.None)
            {
                vorgehen = artikelKonflikt.Resolve(aktion, konflikt, newKurzName);
                // Cancel has no solution; it stops the update instead of asking again.
                if (vorgehen == KonfliktVorgehen.Cancel)
                {
                    throw new OperationCanceledException();
                }
            }
            if (context.IsRegisteredWithKey<IKonfliktSolution>(vorgehen))
            {
                context.ResolveKeyed<IKonfliktSolution>(vorgehen).Process(konflikt);
            }
        }

        private bool IsUniqueKurznameException(Exception e)
        {
            // The violation is recognised only by the constraint name appearing in the exception
            // message text.
            return e.Message.Contains("modul_kurzname_uk");
        }
    }

    /// <summary>
    /// Bundles one conflict: the incoming article, the Id it clashes with, the repository and the
    /// suggested Kurzname, as handed to the resolver and the solutions.
    /// </summary>
    public class Konflikt
    {
        public IArtikel Artikel { get; private set; }

        public ConflictResolvingArtikelstammRepository Artikelstamm { get; private set; }

        public int KonfliktArtikelId { get; private set; }

        public string NewKurzName { get; private set; }

        public Konflikt(IArtikel artikel, int konfliktArtikelId, ConflictResolvingArtikelstammRepository artikelstamm, string newKurzName)
        {
            this.NewKurzName = newKurzName;
            this.Artikelstamm = artikelstamm;
            this.Artikel = artikel;
            this.KonfliktArtikelId = konfliktArtikelId;
        }
    }
}

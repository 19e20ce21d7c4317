/*
 * Runs a booking export: every invoice booking group is written through the export writer, the
 * writer is closed, listeners are told the file exists and, outside preview mode, the bookings are
 * marked as booked. All database work happens in a transaction that Export opens, commits and
 * rolls back itself only when the caller has none. On failure the export info is cleared and the
 * exception is rethrown; in every case Buchung.konten is reset.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class BuchungExport
    {
        private readonly IDbConnector connector;
        private readonly IExportInfo exportInfo;
        private readonly IExportWriter exportWriter;

        public event EventHandler BuchFileWritten;
        private readonly IBuchungsExportParameter parameter;

        public IBuchungsExport Exporter { get; }

        public BuchungExport(
            IBuchungsExport exporter,
            IBuchungsExportParameter parameter,
            IExportWriter exportWriter,
            IExportInfo exportInfo,
            IDbConnector connector)
        {
            this.connector = connector;
            this.exportInfo = exportInfo;
            this.exportWriter = exportWriter;
            this.parameter = parameter;
            Exporter = exporter;
        }

        public void Export(bool voransicht)
        {
            // When a transaction already exists, Export joins it and leaves commit and rollback to
            // its owner, so marking bookings as booked stays part of the caller's unit of work.
            bool hasTransaction = connector.ExistTransaction();
            if (!hasTransaction)
            {
                connector.BeginTransaction();
            }

            try
            {
                // The inner finally closes the writer even when writing fails; WriteEnde then does
                // not run, and the outer catch rolls back the export's own transaction.
                try
                {
                    ProcessRechnungsBuchungen(exportWriter);
                    exportWriter.WriteEnde();
                }
                finally
                {
                    //Schreiben zum Abschluss
                    exportWriter.Close();
                }

                // Raised after Close so handlers see the finished file; an exception thrown by a
                // handler still rolls back the export's own transaction and clears the export
                // info.
                OnBuchFileWritten();

                // Schon gebuchte Buchungen (STK bei ST2000) NICHT setzen!
                if (!voransicht)
                {
                    SetBuchungenGebucht();
                }

                if (!hasTransaction)
                {
                    connector.CommitTransaction();
                }

                exportInfo.Open();
            }
            catch (Exception)
            {
                if (!hasTransaction)
                {
                    connector.RollbackTransaction();
                }

                exportInfo.Clear();
                throw;
            }
            finally
            {
                // aufräumen, nächstes mal wieder reinholen!
                Buchung.konten = null;
            }
        }

        private void ProcessRechnungsBuchungen(IExportWriter exportWriter)
        {
            foreach (var rechnungsBuchungen in Exporter.RechnungsBuchungen)
            {
                rechnungsBuchungen.Process(exportWriter);
            }
        }

        private void OnBuchFileWritten()
        {
            if (BuchFileWritten != null)
            {
                BuchFileWritten(this, EventArgs.Empty);
            }
        }

        private void SetBuchungenGebucht()
        {
            foreach (var rechnungsBuchungen in Exporter.RechnungsBuchungen)
            {
                rechnungsBuchungen.SetBuchungenGebucht();
            }
        }
    }
}

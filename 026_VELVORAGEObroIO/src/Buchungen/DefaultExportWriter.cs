/*
 * Base export pipeline. Write optionally swaps the accounts, formats the booking through the
 * export format and passes any non-empty result to the WriteToWriter hook. The stream is lazy and
 * Close only closes it if it was created, so an export that produces no line creates no file.
 */
using System;
using System.Data;
using System.IO;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class DefaultExportWriter : IExportWriter
    {
        public Lazy<StreamWriter> Writer { get; private set; }
        protected readonly IBuchungsExport export;
        private readonly IBuchungsExportFormat exportFormat;
        private readonly IExportInfo exportInfo;

        protected DefaultExportWriter(IBuchungsExport export, IBuchungsExportFormat exportFormat, IExportInfo exportInfo)
        {
            this.exportInfo = exportInfo;
            this.export = export;
            this.exportFormat = exportFormat;
            // The file is opened with append set to false, so an existing file is overwritten.
            Writer = new Lazy<StreamWriter>(() => new StreamWriter(this.exportInfo.FileName, false, this.exportInfo.Encoding));
        }

        public virtual void InitRechnungsBuchungen()
        {
        }

        public void Write(IBuchung buchung, DataTable table, bool withSwap)
        {
            if (withSwap)
            {
                // The swap changes the booking before formatting, so the format sees the swapped
                // accounts.
                buchung.Swap();
            }

            var buchungsSatz = exportFormat.ToString(buchung);

            // Empty results, such as zero amounts, never reach the hook.
            if (!string.IsNullOrEmpty(buchungsSatz))
            {
                WriteToWriter(buchung, buchungsSatz, table, withSwap);
            }
        }

        protected virtual void WriteToWriter(IBuchung buchung, string buchungsExport, DataTable table, bool withSwap)
        {
        }

        public virtual void WriteEnde()
        {
        }

        public void Close()
        {
            if (Writer.IsValueCreated)
            {
                Writer.Value.Close();
            }
        }
    }
}

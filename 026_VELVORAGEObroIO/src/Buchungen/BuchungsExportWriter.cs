/*
 * Writes each booking's preformatted export string as one line to the inherited Writer, ignoring
 * the booking, table and swap flag passed in.
 */
using System.Data;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class BuchungsExportWriter : DefaultExportWriter
    {
        public BuchungsExportWriter(IBuchungsExport export, IBuchungsExportFormat exportFormat, IExportInfo exportInfo) : base(export, exportFormat, exportInfo)
        {
        }

        protected override void WriteToWriter(IBuchung buchung, string buchungsExport, DataTable table, bool withSwap)
        {
            // WriteLine adds the line break that ends each booking's record.
            Writer.Value.WriteLine(buchungsExport);
        }
    }
}

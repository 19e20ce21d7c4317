/*
 * Connects the generic export pipeline to DATEV output. Each formatted line goes to one
 * DatevWriter that shares the base class's lazily opened stream, except bookings flagged as not to
 * be passed to DATEV. The end and init hooks do nothing here.
 */
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class DatevExportWriter : DefaultExportWriter
    {
        private readonly IDatev datevOptions;
        private readonly DatevWriter datevWriter;

        private readonly bool isKontoAuszug;

        public DatevWriter DatevWriter
        {
            get { return this.datevWriter; }
        }

        public DatevExportWriter(IBuchungsExport export, IBuchungsExportFormat exportFormat, IExportInfo exportInfo) : base(export, exportFormat, exportInfo)
        {
            // The stream comes from the base Lazy, so the file is only created when the first
            // record is written. Bis is the exclusive end of the export period.
            datevWriter =
                new DatevWriter(Writer, export.Bis, export.Parameter.FibuVerfahren == FibuVerfahren.EinnahmenÜberschuss, export.Parameter.DatevOptions);
            datevOptions = export.Parameter.DatevOptions;

            // Bank-statement exports are recognised by type, and DatevWriter then filters rows
            // when it looks for the earliest booking date.
            this.isKontoAuszug = export is KontoauszugsBuchungsExport;
        }

        protected override void WriteToWriter(IBuchung buchung, string buchungsExport, System.Data.DataTable table, bool withSwap)
        {
            // Excluded bookings have already been formatted and are only dropped at this point.
            if (!buchung.NichtAnDatevÜbergeben)
            {
                this.DatevWriter.Write(buchung, buchungsExport, table, this.isKontoAuszug);
            }
        }

        public override void WriteEnde()
        {
        }

        public override void InitRechnungsBuchungen()
        {
        }
    }
}

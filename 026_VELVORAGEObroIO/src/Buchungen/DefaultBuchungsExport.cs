/*
 * Holds the settings for one export run: the parameters, the reference date with its derived
 * exclusive end Bis, and a Kennung made from the caller's prefix plus the short name of the
 * selected firm. Subclasses fill RechnungsBuchungen with the booking sources to process.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class DefaultBuchungsExport : IBuchungsExport
    {
        private readonly IDbConnector connector;
        private DateTime datum;
        public IBuchungsExportParameter Parameter { get; private set; }
        public DateTime Datum
        {
            get
            {
                return datum;
            }
            private set
            {
                // Bis is updated only when the value changes. A date of default(DateTime)
                // therefore leaves Bis at its default too. A date at 15:30 gives Bis at midnight
                // of the next day, so "< Bis" covers the whole day.
                if (datum != value)
                {
                    datum = value;
                    Bis = Datum.Date.AddDays(1);
                }
            }
        }

        public DateTime Bis { get; private set; }

        public string Kennung { get; protected set; }

        public IRechnungsBuchungen[] RechnungsBuchungen { get; protected set; }

        public DefaultBuchungsExport(DateTime datum, IBuchungsExportParameter parameter, IDbConnector connector, string kennung)
        {
            this.connector = connector;
            this.Parameter = parameter;
            this.Datum = datum;
            var firma = GetFirma();
            // Without a FirmaId the Kennung is just the prefix, for example "ER". Otherwise the
            // firm's short name is appended.
            Kennung = kennung + firma;
        }

        private string GetFirma()
        {
            if (!Parameter.FirmaId.HasValue)
                return string.Empty;

            return connector.ExecuteScalar<string>(
                    $"select kurzname from GBFirma where id={Parameter.FirmaId}");
        }
    }
}

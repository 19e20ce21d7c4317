/*
 * Export run for incoming invoices. It uses the prefix "ER", sets ExportArt on the shared
 * parameter object and processes one source of non-payment incoming-invoice bookings.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class EingangsrechnungsBuchungsExport : DefaultBuchungsExport
    {
        public EingangsrechnungsBuchungsExport(DateTime datum, IBuchungsExportParameter parameter, IDbConnector connector, IAdressDataManager adressdataManager) :
            base(datum, parameter, connector, "ER")
        {
            // Changes the passed parameter object, so formats that read ExportArt see this value.
            parameter.ExportArt = ExportArt.Eingangsrechnungen;
            RechnungsBuchungen = new IRechnungsBuchungen[]
            {
                new EingangsRechnungsBuchungen(Bis, false, parameter, connector, adressdataManager)
            };
        }
    }
}

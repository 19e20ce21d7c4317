/*
 * Export run for bank statements with the prefix "KA". It sets ExportArt to Kontoauszüge and
 * processes three sources, all limited by Bis: invoice payments, incoming-invoice payments and
 * non-invoice bookings.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class KontoauszugsBuchungsExport : DefaultBuchungsExport
    {
        public KontoauszugsBuchungsExport(DateTime datum, IBuchungsExportParameter parameter, IDbConnector connector, IAdressDataManager adressdataManager) :
            base(datum, parameter, connector, "KA")
        {
            parameter.ExportArt = ExportArt.Kontoauszüge;
            RechnungsBuchungen = new IRechnungsBuchungen[]
            {
                new RechnungsBuchungen(Bis, true, parameter, connector, adressdataManager),
                new EingangsRechnungsBuchungen(Bis, true, parameter, connector, adressdataManager),
                new NichtRechnungsBuchungen(Bis, parameter, connector)
            };
        }
    }
}

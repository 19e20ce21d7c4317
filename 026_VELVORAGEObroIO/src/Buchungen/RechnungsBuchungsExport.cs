/*
 * Invoice booking export under the identifier "RE". It switches the passed parameter to
 * ExportArt.Rechnungen and registers a single RechnungsBuchungen source with onlyZahlungen false,
 * so it exports invoice bookings and leaves payments out.
 */
using System;

using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;


namespace VELVORA.GEObüro.IO.Buchungen
{
	public class RechnungsBuchungsExport : DefaultBuchungsExport
	{
		public RechnungsBuchungsExport(DateTime datum, IBuchungsExportParameter parameter, IDbConnector connector, IAdressDataManager adressdataManager) :
				base(datum, parameter, connector, "RE")
		{
			parameter.ExportArt = ExportArt.Rechnungen;
			RechnungsBuchungen = new IRechnungsBuchungen[]
			{
				new RechnungsBuchungen(Bis, false, parameter, connector, adressdataManager),
			};
		}
	}
}

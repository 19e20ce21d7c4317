/*
 * Builds the SQL that the base class SFibuData runs to fill its DataTable. The result has one row
 * per booking of each invoice that has a booking reference, joined to its process, address, order,
 * order type and any cancelling invoice. The street expression is read from the address data
 * manager on each call, so the query text follows that manager's current value.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using System;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data.SFibu
{
	public class NwData : SFibuData
	{
		/// <summary>
		/// Supplies the SQL expression that is selected under the alias Strasse.
		/// </summary>
		private readonly IAdressDataManager adressDataManager;

		public NwData(IDbConnector connector, IAdressDataManager adressDataManager) : base(connector)
		{
			this.adressDataManager = adressDataManager;
		}

		protected override string GetQuery(int firma, DateTime stichTag)
		{
			// A negative firma means no company filter, so firma 4 adds "and gbrechnung.#Firma=4"
			// and -1 adds nothing.
			string firmaStr = firma >= 0 ? "and gbrechnung.#Firma=" + firma.ToString() : "";

			// The street column expression comes from the address data manager and is inserted
			// verbatim as {0}; the cutoff date is compared as yyyyMMdd text, independent of the
			// culture.
			return
				string.Format(
					@"
									select gbrechnung.Buchungszeichen, gbrechnung.nummer,
										gbrechnung.#Rechnung#storniert, 
										gbbuchung.betrag, #Buchungsart , gbbuchung.ustSatz,
										gbvorgang.datum vorgangsdatum, gbvorgang.frist,
										Anrede,Vorname, Nachname, Firma, 
										gbadresse.plz,gbadresse.ort,{0} Strasse,
										gbauftrag.nummer auftragsnummer, gbauftrag.betreff, 
										gbauftragsart.kurzname auftragsartkurzname, 
										storno.Nummer StornoNummer  
									from gbrechnung 
									left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert
									join gbbuchung on gbrechnung.id=gbbuchung.#rechnung 
									join gbvorgang on gbvorgang.id=gbrechnung.#vorgang 
									join gbadresse on gbadresse.id=gbvorgang.#adresse 
									join gbauftrag on gbauftrag.id=gbrechnung.#auftrag 
									join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart
									where gbrechnung.buchungszeichen is not null and #Buchungsart>0 
												and GBBuchung.Betrag<>0 and GBBuchung.Datum<'{1}' {2} and GBBuchung.buchen=1 
									order by gbrechnung.nummer",
					adressDataManager.Strasse,
					stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture),
					firmaStr);
		}
	}
}

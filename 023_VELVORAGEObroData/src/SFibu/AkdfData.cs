/*
 * Supplies the SQL text for the SFibuData GetQuery hook: one row per invoice that has a
 * Buchungszeichen, with its summed booked amount, Vorgang date and Frist, the address fields, the
 * Abgabeart and the number of any storno invoice. The street expression comes from the address
 * data manager, and the Leistungsdatum column is included only when HasLeistungsdatum reports it
 * exists. CreateAbgabeartTable separately reads the list of Abgabearten through the same
 * connector.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data.SFibu
{
	public class AkdfData : SFibuData, IAkdfData
	{
		private readonly IAdressDataManager adressDataManager;
		private readonly IAKDFEinstellungen akdfData;

		public AkdfData(IAKDFEinstellungen akdfData, IAdressDataManager adressDataManager, IDbConnector connector) : base(connector)
		{
			this.adressDataManager = adressDataManager;
			this.akdfData = akdfData;
		}

		protected override string GetQuery(int firma, DateTime stichTag)
		{
			// The Leistungsdatum column and its join to gbauftraguserdaten are switched on
			// together, so the select never names that table without joining it.
			var isLeistungsdatumDefined = HasLeistungsdatum();
			var leistungsDatum = isLeistungsdatumDefined ? "gbauftraguserdaten.leistungsdatum, " : string.Empty;
			var joinLeistungsDatum = isLeistungsdatumDefined ? "left join gbauftraguserdaten on gbauftrag.id=gbauftraguserdaten._#auftrag " : string.Empty;

			// A negative firma drops the company filter; firma 3 gives "and gbrechnung.#firma=3".
			var filterFirma = firma >= 0 ? "and gbrechnung.#firma=" + firma : "";

			// The subquery sums per invoice all non-zero bookings with #Buchungsart above zero and
			// Buchen=1 dated strictly before the Stichtag, so each invoice yields one row, and
			// invoices without such bookings fall out through the inner join. The Stichtag is
			// written as eight digits year-month-day with the invariant culture, independent of
			// the current culture.
			return 
$@"
select gbrechnung.Buchungszeichen, gbrechnung.Nummer, gbrechnung.öffentlich_rechtlich, 
	gbbuchung.Betrag, 
	gbvorgang.Datum, Frist, gbvorgang.#adresse, 
	gbadresse.ID as adressID, Anrede, GBTitel.Name as Titel, Vorname, Nachname, Firma, Abteilung, GBLand.Kurzname as Nation,{adressDataManager.Strasse} strasse, 
	gbadresse.plz, gbadresse.ort, gbadresse.postfach, gbadresse.postfachplz, gbadresse.postfachort, 
	{leistungsDatum}gbabgabeart.kurzname as AAnummer, gbabgabeart.name as AAname, storno.Nummer StornoNummer
from gbrechnung 
left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert
join (
	select #Rechnung, sum(Betrag) Betrag from GBBuchung 
	where #Buchungsart>0 and Buchen=1 and Betrag<>0 and Datum<'{stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}' 
	group by #Rechnung
) gbbuchung on gbrechnung.id=gbbuchung.#rechnung 
join gbvorgang on gbvorgang.id=gbrechnung.#vorgang 
join gbadresse on gbadresse.id=gbvorgang.#adresse 
join gbauftrag on gbauftrag.id=gbrechnung.#auftrag 
{joinLeistungsDatum}
join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart
left join gbabgabeart on gbauftragsart.#Abgabeart = gbabgabeart.ID
left join gbland on gbland.id=gbadresse.#land 
left join gbtitel on gbtitel.id=gbadresse.#Titel 
where gbrechnung.buchungszeichen is not null {filterFirma} 
order by gbrechnung.nummer";
		}

		/// <summary>
		/// Each row gives the Abgabeart short name as AbgabeartNummer and its name as
		/// AbgabeartBeschreibung.
		/// </summary>
		public DataTable CreateAbgabeartTable()
		{
			var result = new DataTable();
			const string sql = "SELECT GBAbgabeart.Kurzname as AbgabeartNummer, GBAbgabeart.Name as AbgabeartBeschreibung from GBAbgabeart ";
			using (var adapter = connector.CreateDataAdapter(sql))
				adapter.Fill(result);
			return result;
		}
	}

}

/*
 * Builds the SAP export query configured by ISAP_MDAT_IDATEinstellungen, with bank data, a running
 * number and an optional Kontenfindungsmerkmal. It also answers the same lookups as SapData with
 * the same SQL: the Abgabeart number, the country table, the address change date and the previous
 * invoice date. The settings are read on every GetQuery call.
 */
using VELVORA.Core.Data;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System.Data.OleDb;
using System.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;

namespace VELVORA.GEObüro.Data.SFibu
{
	public class SapMdatIdatData : SFibuData, ISapMdatIdatData
	{
		private readonly ISAP_MDAT_IDATEinstellungen sap;

		public SapMdatIdatData(IDbConnector connector, ISAP_MDAT_IDATEinstellungen sap) : base(connector)
		{
			this.sap = sap;
		}

		/// <summary>
		/// Bookings before stichTag are summed per invoice and VAT rate, with the latest booking
		/// date as BuchDatum, and GBKonto is always joined inside the derived table. LfdNummer
		/// counts from 1 in the same order as the final ORDER BY.
		/// </summary>
		protected override string GetQuery(int firma, DateTime stichTag)
		{
			StringBuilder query = new StringBuilder();

			// When the setting is off, a literal of two spaces is selected, so the
			// Kontenfindungsmerkmal column exists either way.
			var kontonfindungsmerkmal = sap.AdressenKontenFindungsMerkmal ? "GBAdresseUserdaten.Kontenfindungsmerkmal" : "'  '";

			// banknr is the GBBlz ID as text when the account number starts with a digit, and
			// otherwise the BIC. auftragsnummerMitAbschnitt appends '+' and the section only when
			// Abschnitt is not null, because isnull turns the missing section into an empty
			// suffix.
			query.Append($@"
select gbrechnung.Buchungszeichen, GBRechnung.Nummer, GBRechnung.ID rechnungID, gbrechnung.öffentlich_rechtlich,cast(null as money) Ust,
	gbbuchung.*,
	gbvorgang.Datum, gbvorgang.Frist,
	gbadresse.ID as adressID, Anrede, 
	#PAnrede, GBTitel.Name Titel, GBTitel.Adelstitel, GBTitel.akademischer_Titel,
	Firma, gbadresse.Abteilung, Vorname, Nachname, Vorname2, Nachname2, kundennummer, 
	Strasse, Hausnr, plz, ort, GBLand.SAPid, postfach, postfachplz, postfachort, gbadresse.kurzname, gbadresse.datum_geändert as adatum,
	gbauftrag.ID as #Auftrag, gbauftrag.objekt, GBAuftrag.Nummer+isnull('+'+cast(GBAuftrag.Abschnitt as varchar),'') as auftragsnummerMitAbschnitt,
	gbauftragsart.Finanzposition Fipos,gbabgabeart.nummer as abgabeartnummer, GBAuftragUserdaten.*, 
	gbkonto.Name Kostenträger, CAST(CASE WHEN konfig.value('(/AnsatzKonfigurationen/UstAbrechnen)[1]','nvarchar(max)') like 'false' THEN 1 ELSE 0 END as BIT) ustfrei,storno.Nummer StornoNummer,  
	gbadresse.Kontonr, CASE WHEN ISNUMERIC( LEFT(gbadresse.Kontonr,1))=1 THEN cast(GBBlz.ID as nvarchar(20)) ELSE GBBlz.BIC END banknr, gbblz.Name Bank,
	ROW_NUMBER() OVER (ORDER BY abs(gbrechnung.nummer), gbvorgang.Datum) AS LfdNummer,
	{kontonfindungsmerkmal} Kontenfindungsmerkmal
from gbrechnung 
left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert
left join GBRechnungsdaten ON GBRechnungsdaten.ID=GBRechnung.#Rechnungsdaten 
join (
	select #Rechnung,ustSatz,sum(Betrag) Betrag, max(Datum) as BuchDatum");
			// Each optional column added to the inner select list here is also added to the GROUP
			// BY below, so both places must change together or SQL Server rejects the query.
			if (sap.PrüfeHoheitlichenKontenbereich)
			{
				query.Append($", Kontonummer 'Buchungskonto' ");
			}
			if (sap.KontonamenAusgeben != KontonamenAusgabe1.aus)
			{
				query.Append($",GBKonto.Name Kontoname ");
			}
			query.Append($@"
	from GBBuchung join GBKonto on GBKonto.ID = GBBuchung.#Konto");
			query.Append($@"
	where Betrag<>0 and Buchen=1 and #Buchungsart>0 and #Buchungsart%100 <> 3 and Datum<'{stichTag.ToString("yyyyMMdd", CultureInfo.InvariantCulture)}' group by #Rechnung,ustSatz");
			if (sap.PrüfeHoheitlichenKontenbereich)
			{
				query.Append(",GBKonto.Kontonummer");
			}
			if (sap.KontonamenAusgeben != KontonamenAusgabe1.aus)
			{
				query.Append(",GBKonto.Name");
			}
			query.Append($@"
) gbbuchung ON gbrechnung.id=gbbuchung.#rechnung 
join gbvorgang ON gbvorgang.id=gbrechnung.#vorgang 
join gbadresse ON gbadresse.id=gbvorgang.#adresse 
left join GBAdresseUserdaten ON GBAdresseUserdaten._#Adresse = GBAdresse.ID
left join GBBlz on GBBlz.id=GBAdresse.#Blz
join gbauftrag ON gbauftrag.id=gbrechnung.#auftrag 
join gbauftragsart ON gbauftragsart.id=gbauftrag.#auftragsart 
left join gbabgabeart on gbauftragsart.#abgabeart = gbabgabeart.id 
left join GBKonto ON GBKonto.ID=gbadresse.#Konto 
left join GBAuftragUserdaten on gbauftrag.id=GBAuftragUserdaten._#Auftrag 
left join GBTitel on GBTitel.id=#Titel 
left join GBLand on GBLand.id=#Land ");

			// A negative firma adds no WHERE clause, so all companies are included.
			if (firma >= 0)
			{
				query.AppendFormat("where gbrechnung.#Firma={0} ", firma);
			}

			query.Append($@"
order by abs(gbrechnung.nummer), gbvorgang.Datum");

			return query.ToString();
		}

		/// <summary>
		/// The right join keeps order types without an Abgabeart and returns a null number for
		/// them.
		/// </summary>
		public object GetAbgabeart(int auftragsArt)
		{
			string query = "select GBAbgabeart.Nummer from GBAbgabeart right join GBAuftragsart on GBAbgabeart.id=GBAuftragsart.#Abgabeart where GBAuftragsart.ID=" + auftragsArt;
			return connector.ExecuteScalar<object>(query);
		}

		public DataTable CreateLänderTable()
		{
			var result = new DataTable();

			string s = "select Kurzname, SAPid from GBLand";
			using (var adapter = connector.CreateDataAdapter(s))
			{
				adapter.Fill(result);
			}

			return result;
		}

		public void SetAdresseGeändert(DateTime stichtag, int adressId)
		{
			// Only the date part is written, as yyyyMMdd, independent of the culture.
			connector.CreateCommand("update GBAdresse set datum_geändert='" + stichtag.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "' where id=" + adressId).ExecuteNonQuery();
		}

		/// <summary>
		/// Looks for the latest invoice with a smaller ID and the same booking reference, dated
		/// within the range with both ends included; a null reference is matched as an empty
		/// string.
		/// </summary>
		public object GetLastrechdate(DateTime rechDatum, DateTime ersteDatenAbgabe, string buchungszeichen, int rechnungID)
		{
			// Dates are put into the SQL as yyyyMMdd HH:mm:ss text, independent of the culture;
			// only the booking reference is passed as a parameter.
			var query = $@"
select top 1 Datum 
from GBRechnung 
where Datum<='{rechDatum.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture)}' and Datum >='{ersteDatenAbgabe.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture)}' and buchungszeichen=? and ID<{rechnungID} 
order by datum desc";
			var command = connector.CreateCommand(query);
			command.Parameters.AddWithValue("?", buchungszeichen ?? "");
			return command.ExecuteScalar();
		}
	}
}

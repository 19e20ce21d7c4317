/*
 * Builds the main SAP export query and answers the ISapData lookups: the Abgabeart number of an
 * order type, the country table with SAP IDs, marking an address as changed, and finding the
 * latest earlier invoice with the same booking reference. The shape of the query depends on the
 * ISAPEinstellungen settings and on the street expression of the address data manager, and both
 * are read on each call.
 */
using VELVORA.Core.Data;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System.Data.OleDb;
using System.Data;

namespace VELVORA.GEObüro.Data.SFibu
{
	public class SapData : SFibuData, ISapData
	{
		private readonly IAdressDataManager adressDataManager;
		private readonly ISAPEinstellungen sap;

		public SapData(IDbConnector connector, IAdressDataManager adressDataManager, ISAPEinstellungen sap) : base(connector)
		{
			this.sap = sap;
			this.adressDataManager = adressDataManager;
		}

		/// <summary>
		/// Bookings before stichTag are summed per invoice into the derived table gbbuchung, which
		/// is joined to process, address, title, order, order type, account, order user data and
		/// country. ustfrei is 1 when the UstAbrechnen node of the konfig XML reads false.
		/// </summary>
		protected override string GetQuery(int firma, DateTime stichTag)
		{
			StringBuilder query = new StringBuilder();
			query.Append("select gbrechnung.Buchungszeichen, GBRechnung.Nummer, GBRechnung.ID rechnungID, gbrechnung.öffentlich_rechtlich,");
			query.Append("gbbuchung.*, cast(null as money) Ust,");
			query.Append("gbvorgang.Datum, gbvorgang.Frist,");
			query.Append("gbadresse.ID as adressID, Anrede, ");
			query.Append("#PAnrede, gbtitel.name Titel, Vorname, Nachname,Firma, gbadresse.Abteilung, Vorname2, Nachname2,");
			query.Append(adressDataManager.Strasse); query.Append(" strasse, plz, ort, postfach, postfachplz, postfachort, gbadresse.kurzname, gbadresse.datum_geändert as adatum, aa.bemerkung adrinfo, ");
			query.Append("gbauftrag.ID #Auftrag, gbauftrag.objekt,");
			query.Append("gbauftragsart.Finanzposition Fipos, GBAuftragUserdaten.*, ");
			query.Append("gbkonto.Name Kostenträger, GBLand.SAPid as SAPid , CAST(CASE WHEN konfig.value('(/AnsatzKonfigurationen/UstAbrechnen)[1]','nvarchar(max)') like 'false' THEN 1 ELSE 0 END as BIT) ustfrei,storno.Nummer StornoNummer ");
			query.Append("from gbrechnung left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert ");
			query.Append("left join GBRechnungsdaten ON GBRechnungsdaten.ID=GBRechnung.#Rechnungsdaten ");
			query.Append("join (");

			query.Append("select #Rechnung, ");
			// With KeineUstBuchen, ustSatz becomes the constant 0. The filter then keeps bookings
			// whose #Buchungsart%100 equals 3, and ustSatz is left out of the GROUP BY, giving one
			// summed row per invoice.
			if (sap.KeineUstBuchen)
				query.Append("cast (0 as real) ");

			query.Append("ustSatz, sum(Betrag) Betrag");
			// When account names are wanted, GBKonto is joined inside the derived table and its
			// Name is both selected and grouped, so an invoice splits into one row per account
			// name.
			if (sap.KontonamenAusgeben != KontonamenAusgabe.aus)
			{
				query.Append(", GBKonto.Name Kontoname");
			}

			query.Append(" from GBBuchung ");
			if (sap.KontonamenAusgeben != KontonamenAusgabe.aus)
			{
				query.Append(" join GBKonto on GBKonto.ID = GBBuchung.#Konto ");
			}
			// The cutoff is compared as a yyyyMMdd date string, which the server reads the same
			// whatever the client's date format.
			query.Append("where Betrag<>0 and Buchen=1 and #Buchungsart>0 " + (sap.KeineUstBuchen ? "" : "and #Buchungsart%100 <> 3") + " and Datum<'");
			query.Append(stichTag.ToString("yyyyMMdd", CultureInfo.InvariantCulture)); query.Append("' group by #Rechnung");
			if (!sap.KeineUstBuchen)
			{
				query.Append(", ustSatz");
			}
			if (sap.KontonamenAusgeben != KontonamenAusgabe.aus)
			{
				query.Append(", GBKonto.Name");
			}
			query.Append(") gbbuchung ON gbrechnung.id=gbbuchung.#rechnung ");

			query.Append("join gbvorgang ON gbvorgang.id=gbrechnung.#vorgang ");
			query.Append("join gbadresse ON gbadresse.id=gbvorgang.#adresse ");
			query.Append("left join gbtitel ON gbtitel.id=#titel ");
			query.Append("join gbauftrag ON gbauftrag.id=gbrechnung.#auftrag ");
			query.Append("left join gbauftragadresse aa ON aa.#adresse=gbvorgang.#adresse and aa.#auftrag=gbauftrag.id and aa.bemerkung is not null ");
			query.Append("join gbauftragsart ON gbauftragsart.id=gbauftrag.#auftragsart ");
			query.Append("left join GBKonto ON GBKonto.ID=gbadresse.#Konto ");
			query.Append("left join GBAuftragUserdaten on gbauftrag.id=GBAuftragUserdaten._#Auftrag ");
			query.Append("left join GBLand on GBLand.id=GBAdresse.#Land ");

			// A negative firma leaves out the WHERE clause entirely, so invoices of every company
			// are returned.
			if (firma >= 0)
				query.Append("where gbrechnung.#Firma=" + firma + " ");

			query.Append("order by abs(gbrechnung.nummer), gbvorgang.Datum");


			return query.ToString();
		}

		public object GetAbgabeart(int auftragsArt)
		{
			// The right join keeps the order type row even when it has no Abgabeart, in which case
			// the Nummer returned is null; an unknown order type yields no row.
			string query = "select GBAbgabeart.Nummer from GBAbgabeart right join GBAuftragsart on GBAbgabeart.id=GBAuftragsart.#Abgabeart where GBAuftragsart.ID=" + auftragsArt;
			return connector.ExecuteScalar<object>(query);
		}

		public DataTable CreateLänderTable()
		{
			var dt = new DataTable();
			var query = "select Kurzname, SAPid from GBLand";
			using (var adapter = connector.CreateDataAdapter(query))
			{
				adapter.Fill(dt);
			}

			return dt;
		}

		public void SetAdresseGeändert(DateTime datum, int id)
		{
			// Only the date part is written, as yyyyMMdd, independent of the culture.
			connector.CreateCommand($"update GBAdresse set datum_geändert='{datum.ToString("yyyyMMdd", CultureInfo.InvariantCulture)}' where id={id}").ExecuteNonQuery();
		}

		/// <summary>
		/// Returns the Datum of the latest invoice with the same booking reference and a smaller
		/// ID, dated between ersteDatenAbgabe and rechDatum with both ends included. A null
		/// reference is matched as an empty string.
		/// </summary>
		public object GetLastrechdate(DateTime rechDatum, DateTime ersteDatenAbgabe, string buchungszeichen, int rechnungID)
		{
			string query = $"select top 1 Datum from GBRechnung where Datum<='{rechDatum.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture)}' and Datum >='{ersteDatenAbgabe.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture)}' and buchungszeichen=? and ID<{rechnungID} order by datum desc";
			var command = connector.CreateCommand(query);
			command.Parameters.AddWithValue("?", buchungszeichen ?? "");
			return command.ExecuteScalar();
		}
	}
}

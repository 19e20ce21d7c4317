/*
 * Exports bookings that belong to no invoice and no incoming invoice, are still flagged buchen=1
 * and are dated before the cutoff. GetWhere is shared by the select in GetSelect and the update in
 * SetBuchungenGebucht, so the rows that are reset are the rows that were exported. Process reads
 * all rows and hands each one to the writer. Because the filter requires buchen=1, calling
 * SetBuchungenGebucht before Process leaves nothing to export.
 */
using System;
using System.Data;
using System.Data.OleDb;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Buchungen;


namespace VELVORA.GEObüro.IO.Buchungen
{
	public class NichtRechnungsBuchungen : IRechnungsBuchungen
	{
		private readonly DateTime bis;
		private readonly IDbConnector connector;
		private readonly IBuchungsExportParameter parameter;


		public NichtRechnungsBuchungen(DateTime bis, IBuchungsExportParameter parameter, IDbConnector connector)
		{
			this.connector = connector;
			this.parameter = parameter;
			this.bis = bis;
		}


		public void Process(IExportWriter writer)
		{
			ExportNichtRechnungen(writer);
		}

		void ExportNichtRechnungen(IExportWriter writer)
		{
			// Sorting by account number, date and ID gives a fixed order within each account.
			string select = GetSelect() + "order by Konto.Kontonummer, GBBuchung.Datum, GBBuchung.ID";
			var ds = new DataSet();
			using (var da = connector.CreateDataAdapter(select))
			{
				da.Fill(ds);
			}
			var table = ds.Tables[0];
			foreach (DataRow row in table.Rows)
			{
				var buchung = new Buchung(row, true);
				buchung.LeistungsdatumAusgeben = false;
				// The select negates Betrag, so a stored 100 arrives as -100 and is swapped
				// whenever KontenTauschen is set.
				bool bKontenTauschen = parameter.KontenTauschen && buchung.Betrag < 0m;
				writer.Write(buchung, table, bKontenTauschen);
			}
		}

		public void SetBuchungenGebucht()
		{
			string update = "update GBBuchung set buchen=0 " + this.GetWhere();
			connector.CreateCommand(update).ExecuteNonQuery();
		}
		public string GetSelect()
		{
			string where = GetWhere();
			// The counter account comes from a left join and may be missing; its BU flag then
			// defaults to false through ISNULL. Leistungsdatum is simply the booking date here.
			return string.Format(@"
select -Betrag Betrag, GBBuchung.Datum, GBBuchung.Belegnr, Konto.Kontonummer,  gegenkonto.Kontonummer Gegenkonto
			, USTSatz, GBBuchung.Rechnungsnr, Buchungstext
			, buchungKost.Nummer as Kostenstelle
			, null as #Eingangsrechnung 
			, StornoRechnung.Nummer storniert
			, konto.[BU_Schlüssel_ausgeben]
			, CAST(ISNULL(gegenkonto.[BU_Schlüssel_ausgeben],0) AS BIT) as [BU_Schlüssel_ausgeben_Gegenkonto]
			, GBBuchung.Datum as Leistungsdatum
from GBBuchung 
join GBKonto konto on #Konto=konto.ID 
left join GBKonto gegenkonto on #Konto#Gegenkonto=gegenkonto.ID 
left join GBRechnung StornoRechnung ON StornoRechnung.ID=#Rechnung#storniert
left join GBKostenstelle buchungKost on buchungKost.ID = gbbuchung.#Kostenstelle 
{0}", where);
		}

		public string GetWhere()
		{
			// The cutoff is exclusive and formatted invariantly as yyyyMMdd, so a Bis on the first
			// of a month leaves that day out.
			var where = string.Format("where #Rechnung is null and #Eingangsrechnung is null and buchen=1 and GBBuchung.Datum<'{0}'", bis.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));

			// A null FirmaId exports bookings of all firms.
			if (parameter.FirmaId != null)
			{
				where += " and GBBuchung.#Firma=" + parameter.FirmaId;
			}

			return where;
		}
	}
}

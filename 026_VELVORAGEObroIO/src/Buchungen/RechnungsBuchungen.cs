/*
 * Exports bookings tied to outgoing invoices: either the invoice bookings themselves or only the
 * payments (Buchungsart -1), as chosen by onlyZahlungen. GetWhere holds the shared filter and
 * GetSelect joins invoice, address, cost centre and debitor data. In cash-basis mode (payments
 * with EinnahmenÜberschuss), WriteEinnahmeÜberschuss rebuilds each invoice's bookings row by row,
 * using state carried between calls. It collects the results, which are sorted and written once
 * every row has been read. Otherwise each row goes straight to the writer through
 * WriteBilanzierung. Rows with account -1 halt output and end in an exception listing their
 * invoice numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Text;

using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;


namespace VELVORA.GEObüro.IO.Buchungen
{
	public class RechnungsBuchungen : IRechnungsBuchungen
	{
		private readonly IAdressDataManager adressDataManager;
		private readonly DateTime bis;
		private readonly IDbConnector connector;
		private readonly bool isEinnahmenÜberschuss;
		private readonly bool onlyZahlungen;
		private readonly IBuchungsExportParameter parameter;


		public RechnungsBuchungen(DateTime bis, bool onlyZahlungen, IBuchungsExportParameter parameter, IDbConnector connector, IAdressDataManager adressDataManager)
		{
			this.adressDataManager = adressDataManager;
			this.connector = connector;
			this.parameter = parameter;
			this.onlyZahlungen = onlyZahlungen;
			this.bis = bis;
			// einnahmenueberschussrechnung
			isEinnahmenÜberschuss = onlyZahlungen && this.parameter.FibuVerfahren == FibuVerfahren.EinnahmenÜberschuss;
		}

		public string GetSelect()
		{
			var select = new StringBuilder(2000);
			// The old account number is used when the invoice is flagged UstAlt and an old number
			// exists. The text is built as booking text, then name, then ", Plz Ort". A cost
			// centre on the booking wins over the invoice's.
			select.Append(string.Format(@"
select Betrag, GBBuchung.Datum, GBBuchung.Belegnr, debitor.Kontonummer debitorKontonummer
		, case when GBRechnung.UstAlt=1 and Konto.Kontonummer_alt is not null
			then Konto.Kontonummer_alt
			else Konto.Kontonummer end Kontonummer
		, USTSatz, GBRechnung.Nummer
		, isnull(Buchungstext+' ','')+{0}+isnull(', '+GBAdresse.Plz+' '+GBAdresse.Ort,'') buchungstext
		, ISNULL(buchungKost.Nummer, GBKostenstelle.Nummer) as Kostenstelle
		, null as #Eingangsrechnung
		, StornoRechnung.Nummer storniert
		, konto.[BU_Schlüssel_ausgeben]
		, CAST(ISNULL(gegenkonto.[BU_Schlüssel_ausgeben],0) AS BIT) as [BU_Schlüssel_ausgeben_Gegenkonto]
		, GBRechnung.Leistungsdatum
		, GBAdresse.Kurzname, {1} as Name1, Anrede,  #Buchungsart, buchen, #Rechnung ID, GBRechnung.Buchungszeichen
		, Vorname, Nachname, Firma, konto.[Nicht_an_DATEV_übergeben]
from GBBuchung
join GBKonto konto on #Konto=konto.id
left join GBKonto gegenkonto on #Konto#Gegenkonto=gegenkonto.ID
left join (
	GBRechnung
	join GBVorgang on GBVorgang.ID=GBRechnung.#Vorgang
	join GBAuftrag on GBAuftrag.ID=GBRechnung.#Auftrag
	join GBAuftragsart on GBAuftragsart.ID=#Auftragsart
	join GBAdresse on GBAdresse.ID=GBVorgang.#Adresse
	left join GBKostenstelle on GBRechnung.#Kostenstelle = GBKostenstelle.ID
	left join GBKonto debitor on GBAdresse.#Konto=debitor.ID
	) on #rechnung=GBRechnung.ID 
left join GBRechnung StornoRechnung ON StornoRechnung.ID=GBRechnung.#Rechnung#storniert
left join GBKostenstelle buchungKost on buchungKost.ID = gbbuchung.#Kostenstelle 
", adressDataManager.FirmaOderPersonOhneLF, adressDataManager.FirmaOderPerson));
			string where = GetWhere();
			// In cash-basis mode every booking (Buchungsart >= -1) of each invoice that has a
			// pending payment is selected, not only the payment, so revenue and tax rows are
			// present to split the payment across.
			if (isEinnahmenÜberschuss)
			{
				select.Append(string.Format(@"
	where #Buchungsart>=-1 and GBBuchung.Datum<'{0}' and #Rechnung in
	(
	select #Rechnung from GBBuchung {1}
	) ", this.bis.ToString("yyyyMMdd", CultureInfo.InvariantCulture), where));
			}
			else
			{
				select.Append(where);
			}
			return select.ToString();
		}

		public string GetWhere()
		{
			// "=" restricts the filter to payments and "<>" to all other types. Invoices numbered
			// -1 are excluded.
			var where = string.Format(@"
	where GBRechnung.Nummer<>-1 and #Rechnung is not null
	and GBBuchung.Datum<'{0}' and buchen=1
	and #Buchungsart>=-1 and #Buchungsart{1}-1", bis.ToString("yyyyMMdd", CultureInfo.InvariantCulture), onlyZahlungen ? "=" : "<>");
			// wenn FiBu-Firma angegeben, nur Rechnungen dieser Firma ermitteln
			if (parameter.FirmaId != null)
			{
				where += " and GBBuchung.#Firma=" + parameter.FirmaId;
			}
			return where;
		}

		public void Process(IExportWriter writer)
		{
			ExportRechnungen(writer);
		}

		private void WriteBilanzierung(DataTable table, Buchung buchung, IExportWriter writer)
		{
			// Without gross bookings the tax rate is cleared before writing.
			if (!parameter.BruttoBuchungen)
			{
				buchung.UstSatz = 0;
			}

			// Invoice bookings are never swapped; payments are swapped when KontenTauschen is off
			// or the amount is negative.
			var BIsChange = onlyZahlungen && (!parameter.KontenTauschen || buchung.Betrag < 0);
			writer.Write(buchung, table, BIsChange);
		}
		private void WriteEinnahmeÜberschuss(
			ArrayList al, ArrayList anrechbuchungen, ref Buchung ustbuchung, ref int lastID,
			ArrayList einnahmenÜberschussBuchungen, Buchung buchung
		)
		{
			// Rows arrive sorted by invoice, so a new ID resets the per-invoice lists and the
			// pending tax booking.
			if (buchung.RechnungsId != lastID)
			{
				lastID = buchung.RechnungsId;
				al.Clear();
				anrechbuchungen.Clear();
				ustbuchung = null;
			}
			var type = buchung.Buchungsart;
			// Types of 100 and above are held back and merged into the next Storno-typed row of
			// the same invoice.
			if ((int)type >= 100)
			{
				anrechbuchungen.Add(buchung);
				return;
			}
			switch ((BuchungsArt)((int)type % 100))
			{
				case BuchungsArt.Storno:
					foreach (Buchung anrechBuchung in anrechbuchungen)
					{
						buchung.Betrag += anrechBuchung.Betrag;
						anrechBuchung.BuSchlüsselAusgeben = buchung.BuSchlüsselAusgebenGegenKonto;
						anrechBuchung.Konto = buchung.Gegenkonto;
						anrechBuchung.Datum = buchung.Datum;
						if (buchung.Buchen)
						{
							einnahmenÜberschussBuchungen.Add(anrechBuchung.Copy());
						}
					}
					anrechbuchungen.Clear();
					foreach (Buchung zahlung in al)
					{
						if (buchung.Betrag == 0)
						{
							break;
						}
						// Revenue rows are skipped once their open gross is used up, except the
						// last row, which takes any remainder.
						if (zahlung.Brutto != 0 || al.IndexOf(zahlung) >= al.Count - 1)
						{
							var zahlungsBetrag = zahlung.Brutto;
							var diff = buchung.Betrag;
							// If the remaining amount would push this row's open gross across
							// zero, only that open gross is taken and the rest moves on. With open
							// gross 119 and diff -150, betrag is -119 and -31 remains; with diff
							// -50, betrag is -50 and nothing remains.
							var betrag = zahlungsBetrag + diff >= 0 && zahlungsBetrag < 0 || zahlungsBetrag + diff < 0 && zahlungsBetrag >= 0
								? -zahlungsBetrag
								: diff;
							if (buchung.Buchen)
							{
								// kontoNummer holds the old counter account, which now also
								// becomes Konto, so the Gegenkonto can be restored after the copy
								// is emitted.
								int kontoNummer = buchung.Konto = buchung.Gegenkonto;
								bool BuSchlüsselAusgeben = buchung.BuSchlüsselAusgeben = buchung.BuSchlüsselAusgebenGegenKonto;
								buchung.Gegenkonto = zahlung.Gegenkonto;
								buchung.BuSchlüsselAusgebenGegenKonto = zahlung.BuSchlüsselAusgebenGegenKonto;
								buchung.UstSatz = zahlung.UstSatz;
								buchung.Buchungsart = zahlung.Buchungsart;
								// The net amount is derived from the revenue row's rate and
								// rounded to cents away from zero: -50 at 19% gives -42.02, so the
								// tax booking gains 7.98.
								var nettobetrag = System.Math.Round(betrag / (1m + (decimal)zahlung.UstSatz / 100m), 2, MidpointRounding.AwayFromZero);
								if (buchung.UstSatz != 0)
								{
									if (ustbuchung == null)
									{
										// Needs the tax row to have been seen earlier for this
										// invoice; the sort order puts it before the payments.
										throw new ApplicationException(string.Format(RM.T("Rechnung {0}: Ust-Buchung fehlt", 47), buchung.Rechnungsnr));
									}
									ustbuchung.Konto = buchung.Konto;
									ustbuchung.BuSchlüsselAusgeben = buchung.BuSchlüsselAusgeben;
									ustbuchung.Betrag -= betrag - nettobetrag;
								}
								buchung.Brutto = -betrag;
								buchung.Betrag = -nettobetrag;
								einnahmenÜberschussBuchungen.Add(buchung.Copy());
								buchung.Gegenkonto = kontoNummer;
								buchung.BuSchlüsselAusgebenGegenKonto = BuSchlüsselAusgeben;
							}
							// Carries the unassigned rest to the next revenue row and reduces this
							// row's open gross by the part just assigned.
							buchung.Betrag = diff - betrag;
							zahlung.Brutto += betrag;
						}
					}

					// wenn Storno-Zahlung zu gross, dann Restzahlung in letzter Buchung verrechnen, damit
					// wieder 0 rauskommt
					if (buchung.Betrag != 0)
					{
						if (einnahmenÜberschussBuchungen.Count > 0)
						{
							// The leftover is booked onto the most recently emitted booking, as
							// gross or as net with the tax difference added to the tax booking.
							var zahlung = (Buchung)einnahmenÜberschussBuchungen[einnahmenÜberschussBuchungen.Count - 1];
							if (parameter.BruttoBuchungen)
							{
								zahlung.Brutto -= buchung.Betrag;
							}
							else
							{
								var netto = System.Math.Round(buchung.Betrag / (1m + (decimal)zahlung.UstSatz / 100m), 2, MidpointRounding.AwayFromZero);
								zahlung.Betrag -= netto;
								// UST-Buchung anpassen
								if (ustbuchung != null)
								{
									ustbuchung.Betrag -= buchung.Betrag - netto;
								}
							}
						}
					}

					// The accumulated tax booking is emitted with the payment's receipt number,
					// date and text. It is then zeroed so the next payment on the same invoice
					// starts from nothing.
					if (ustbuchung != null && ustbuchung.Betrag != 0 && buchung.Buchen)
					{
						ustbuchung.Belegnr = buchung.Belegnr;
						ustbuchung.Datum = buchung.Datum;
						ustbuchung.Text = buchung.Text;
						ustbuchung.UstSatz = 0;
						einnahmenÜberschussBuchungen.Add(ustbuchung.Copy());
						ustbuchung.Betrag = 0;
					}

					break;
				case BuchungsArt.Umsatzsteuer:
					// The tax row's own amount is discarded; it only accumulates the tax share of
					// later payments.
					buchung.Betrag = 0;
					ustbuchung = buchung;
					break;
				default:
					al.Add(buchung);
					break;
			}
		}

		private void ExportRechnungen(IExportWriter writer)
		{
			// select erzeugen
			var select = new StringBuilder(GetSelect());
			select.Append(" order by ");
			// The cash-basis ordering groups rows by invoice and places type 2 first, then the
			// other types ascending, then payments with buchen=0 before those with buchen=1.
			// Payments are otherwise ordered by account and date, and invoices by number with the
			// largest amounts first.
			select.Append(isEinnahmenÜberschuss
				? @"#Rechnung, case #Buchungsart when -1 then 999+buchen when 2 then -1 else #Buchungsart end"
				: onlyZahlungen
					? "Konto.Kontonummer, GBBuchung.Datum, GBBuchung.ID"
					: "abs(GBRechnung.Nummer), abs(Betrag) desc");

			// Daten holen
			var ds = new DataSet();
			using (var da = connector.CreateDataAdapter(select.ToString()))
			{
				da.Fill(ds);
			}
			// Buchungen exportieren
			var table = ds.Tables[0];
			// bei Anrechnung wird von folgenden Buchungen die Ust abgezogen
			var bl = new ArrayList();
			var anrechBuchungsliste = new ArrayList();
			// UST-Buchung (die letzte, welche noch nicht verrechnet wurde)
			Buchung ustBuchung = null;
			var lastRechnungsID = -1;
			writer.InitRechnungsBuchungen();
			var einnahmenÜberschussBuchungen = new ArrayList();
			var alleUnbuchbareDebRechnungen = new List<string>();
			foreach (DataRow row in table.Rows)
			{
				var buchung = new Buchung(row, false);
				// Once an invoice without a debitor account is seen, no further rows are written,
				// but scanning continues so the exception can name every affected invoice.
				if (buchung.Konto == -1 && !alleUnbuchbareDebRechnungen.Contains(buchung.Rechnungsnr))
				{
					alleUnbuchbareDebRechnungen.Add(buchung.Rechnungsnr);
				}
				if (alleUnbuchbareDebRechnungen.Count == 0)
				{
					if (isEinnahmenÜberschuss)
					{
						WriteEinnahmeÜberschuss(bl, anrechBuchungsliste, ref ustBuchung, ref lastRechnungsID, einnahmenÜberschussBuchungen, buchung);
					}
					else
					{
						WriteBilanzierung(table, buchung, writer);
					}
				}
			}
			if (alleUnbuchbareDebRechnungen.Count > 0)
			{
				throw new ApplicationException($"Dem Kostenträger der folgenden Rechnungen wurde kein Debitorenkonto zugewiesen: {string.Join(", ", alleUnbuchbareDebRechnungen.ToArray())}");
			}
			// EÜR sortieren und an Writer übergeben
			if (isEinnahmenÜberschuss)
			{
				// ArrayList.Sort orders the rebuilt bookings through Buchung's own comparison.
				einnahmenÜberschussBuchungen.Sort();
				foreach (Buchung buchung in einnahmenÜberschussBuchungen)
				{
					// Held-back rows of type 100 and above are never swapped.
					bool BIsChange = (int)buchung.Buchungsart < 100 && parameter.KontenTauschen && buchung.Betrag < 0;
					writer.Write(buchung, table, BIsChange);
				}
			}
		}

		public void SetBuchungenGebucht()
		{
			// GBRechnung is joined because the shared filter refers to GBRechnung.Nummer.
			var command = @"
update GBBuchung 
set buchen=0 
from GBBuchung 
join GBRechnung on #Rechnung=GBRechnung.ID 
" + GetWhere();
			connector.CreateCommand(command).ExecuteNonQuery();
		}
	}
}

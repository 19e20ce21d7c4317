/*
 * Writes SAP transfer files as fixed-width text lines in three record types: 002 for addresses,
 * 500 for receivables that carry a Buchungszeichen, and 750 for postings without one. OpenBuchFile
 * builds the file name from a configured date format and a per-day counter. ExportAdresse and
 * BuchePosten then emit one CRLF-terminated line per accepted row, and CloseBuchFile stores the
 * counter only when the run succeeded. Each record type keeps its own running Datensatzzähler.
 * Every written 500 or 750 row is also collected in kontrolliste, so WriteReport can list it
 * afterwards.
 */
namespace VELVORA.GEObüro.IO
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Text;
	using VELVORA.Core;
	using VELVORA.GEObüro.Contracts.SFibu;
	using VELVORA.GEObüro.Contracts.SFibu.Data;
	using VELVORA.GEObüro.Contracts.SFibu.IO;

	using VELVORA.GEObüro.Contracts.Data;

	public class SFibuSAP : AutoBuchzeichen
	{
		private ISAPEinstellungen sap;

		/// <summary>
		/// Running record counters, one per record type. Each is incremented just before its record
		/// is written, so the first record of a type gets 0000001 and numbering continues for the
		/// lifetime of this instance.
		/// </summary>
		private long count002;
		private long count500;
		private long count750;
		private DataTable länderTable;

		private IVariablenErsetzer e;

		/// <summary>
		/// Today's short date, a space and one counter character. OpenBuchFile sets it and
		/// CloseBuchFile persists it under SAPCOUNTER.
		/// </summary>
		private string sapcounter;
		/// <summary>
		/// Rechnung number of the previous 500 record, used by the default VVREF mode so that
		/// consecutive records of the same Rechnung carry the reference only once.
		/// </summary>
		private string lastRechnung = string.Empty;

		/// <summary>
		/// The numeric values are written as the three-digit Syntaxkennzeichen: 001/002 in address
		/// records, 400/410 in 500 records, and 100, 300 or 410 in 750 records.
		/// </summary>
		protected enum BuchungsSchlüssel { Neu = 1, Ändern = 2, Verrechnung = 100, Umbuchung = 300, Rechnung = 400, Storno = 410 }

		private readonly ISapData sapData;
		
		/// <summary>
		/// Rows actually written as 500 or 750 records, in write order; address rows are not added.
		/// 500 rows hold the overwritten gross Betrag and Ust.
		/// </summary>
		private List<DataRow> kontrolliste = new List<DataRow>();

		public SFibuSAP( ISFibuParameter parameter, ISAPEinstellungen sap, ISFibuData fibuData, ISapData sapData, IVariablenErsetzer variablenErsetzer, IAdressDataManager adressDataManager):
			base( parameter, fibuData, adressDataManager)
		{
			this.sapData = sapData;
			this.sap = sap;
			e = variablenErsetzer;
			encoding = Encoding.Default;
			// With AbgabeartWählen off, abgabeartAuto is set, so the Abgabeart comes from the SAP
			// settings rather than a user choice.
			abgabeartAuto = ! sap.AbgabeartWählen;	// Abgabeart aus sap-Mandantendatei verwenden
		}

		public override string GetBuchzeichen( bool onlyFormat, string abgabeartId, int auftragId, int auftragsArt, int adressId, long rechnungsNummer)
		{
			// With FortlaufendesBuchungszeichen the base numbering is used unchanged; otherwise
			// the number is derived from the Abgabeart of the Auftragsart and the address id.
			if ( sap.FortlaufendesBuchungszeichen)
				return base.GetBuchzeichen( onlyFormat, abgabeartId, auftragId, auftragsArt, adressId, rechnungsNummer);

			object abgabeart = sapData.GetAbgabeart( auftragsArt);	// abgabeart aus Auftrag
			// A non-int result (for example null or DBNull) or anything above 9999 aborts, because
			// the Abgabeart must fit the four-digit block.
			if ( abgabeart is int == false || (int)abgabeart > 9999)	// max 4-stellig
				throw new ApplicationException( "Abgabeart ist ungültig");
			// Example: Abgabeart 12, adressId 345, AdressNummernBasis 100000 gives
			// "5.0012.100345.". The check digit appended next makes 12 digits once the dots are
			// removed. d6 pads but does not cut, so a sum above 999999 yields a longer number.
			var buchzeichen = string.Format( "5.{0:d4}.{1:d6}.", abgabeart, adressId + Convert.ToInt32( sap.AdressNummernBasis));
			// The check digit is computed over the prefix with a trailing "0" and then appended to
			// the dotted prefix.
			return buchzeichen += makeModulo11Prüfz( buchzeichen + "0");
		}

		protected override void OpenBuchFile( string fname)
		{
			try
			{
				// The passed-in name is replaced entirely: sap.Dateiname is used as a custom
				// DateTime format string, and an invalid pattern surfaces as an
				// ApplicationException.
				fname = DateTime.Now.ToString( sap.Dateiname);
			}
			catch
			{
				throw new ApplicationException( "ungültige Angabe im Format für den Dateinamen");
			}
			// "nnn" is not a DateTime format specifier, so it survives the formatting and is
			// replaced by the three-digit day of year, e.g. the 32nd day gives "032".
			fname = fname.Replace( "nnn", DateTime.Now.DayOfYear.ToString( "000"));

			sapcounter = parameter.Read( "SAPCOUNTER", false);
			// The length 12 check assumes a ten-character short date plus a space and the counter
			// character at index 11. A missing value, a different length or a date other than
			// today restarts the sequence at "1".
			if ( sapcounter == null || sapcounter.Length != 12 || !sapcounter.StartsWith( DateTime.Today.ToShortDateString())) 
				sapcounter = DateTime.Today.ToShortDateString() + " 1";
			else
			{
				// Increments the character code, so "1" becomes "2" for the second file of the
				// same day; after "9" it continues with "A".
				char c = sapcounter[11];
				c++;
				// ':' follows '9' in the character table, so the sequence runs 1..9, then A, B and
				// on.
				if ( c == ':') c = 'A';
				sapcounter = DateTime.Today.ToShortDateString() + " " + c.ToString();
			}
			// Every '$' in the file name becomes the counter character, giving each file of the
			// day a distinct name.
			fname = fname.Replace( '$', sapcounter[ 11]);

			base.OpenBuchFile( fname);
			länderTable = sapData.CreateLänderTable();

		}

		protected override void CloseBuchFile( bool ok)
		{
			base.CloseBuchFile( ok);
			// The counter is saved only for a successful file, so a failed run reuses the same
			// counter character next time.
			if ( ok)
				parameter.Write( "SAPCOUNTER", sapcounter);
		}

		/// <summary>
		/// Cuts s to length or pads it with spaces to exactly length characters. Example: "Meier,
		/// Hans" (11) with 30 gets 19 spaces. An empty string stays empty because 0 % length is 0.
		/// </summary>
		private string SetStringLengthTo( int length, string s)
		{
			if ( s.Length > length)
				s = s.Substring( 0, length);	// cut string
			int d = s.Length % length;
			if ( d > 0)
				s += new string( ' ', length - d);
			return s;
		}
		#region Export Adresse
		protected override void ExportAdresse( DataRow row)
		{
			// Rows without a Buchungszeichen produce no address record.
			if ( row[ "Buchungszeichen"].ToString().Length == 0)
				return;	// nur Adressen mit Kundennummer übergeben

			DateTime adressdatum = DateTime.Now;	// adressdatum ist entweder gesetztes Datum (Adressänderung) oder jetzt

			DateTime rechdatum = (DateTime)row[ "Datum"];
			// An explicit adatum is taken as the address change date. Without one, "now" is used
			// and the address is flagged as changed for the Stichtag.
			if ( row[ "adatum"] is DateTime)
				adressdatum = (DateTime)row[ "adatum"];
			else	
				sapData.SetAdresseGeändert( stichtag, (int)row[ "adressID"]); 	// sonst Adressdaten geändert 

			BuchungsSchlüssel buchungsschlüssel = BuchungsSchlüssel.Neu;
			object lastRechdate = sapData.GetLastrechdate( rechdatum, sap.ErsteDatenAbgabe, row[ "Buchungszeichen"].ToString(), (int)row[ "rechnungID"]);
			// If a Rechdate newer than the address date exists, the address was already sent and
			// is skipped. An older one means the address changed since, so the record is sent as
			// Ändern (002) instead of Neu (001).
			if ( lastRechdate != null && lastRechdate is DateTime) 
			{
				if ( (DateTime) lastRechdate > adressdatum)
					return;		// schon übertragen
				buchungsschlüssel = BuchungsSchlüssel.Ändern;
			}

			// Sets adatum to DateTime.MinValue on every row with this Buchungszeichen, this one
			// included. Later duplicates therefore take the DateTime branch, and any recorded
			// Rechdate then skips them.
			foreach ( DataRow r in row.Table.Rows)
				if ( row[ "Buchungszeichen"].Equals( r[ "Buchungszeichen"]))
					r[ "adatum"] = DateTime.MinValue;		// alle weiteren gleichlautenden Adressen aus Datei entfernen

			string name1 = string.Empty, name2 = string.Empty, titel = string.Empty;
			string anrede = row[ "Anrede"].ToString();
			if ( adressDataManager.IsFirmaRow( row))	// Firma
			{
				// For a company, every non-empty line of Firma, then Abteilung and "Vorname
				// Nachname" when present, becomes a name piece.
				List<string> namenHoldingList = new List<string>( row[ "Firma"].ToString().Split( Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
				if ( row[ "Abteilung"] is string)
					namenHoldingList.Add( row[ "Abteilung"].ToString());
				if ( row[ "Nachname"] is string)
				{
					string p = row[ "Vorname"].ToString();
					if ( p.Length > 0) p += " ";
					p += row[ "Nachname"] + "";
					namenHoldingList.Add( p);
				}

				// Each piece is padded to the next multiple of 30, so it starts a new 30-character
				// block. Example: "Muster GmbH" fills block 1 (11+19) and "Bau" then makes 33,
				// padded to 60. Appending stops once 120 characters are reached.
				foreach( string n in namenHoldingList)
				{
					if ( name1.Length >= 120) // 4 * 30 als Obergrenze, rest wird zum Dateiende der Zeile geschrieben, vom SOP-Konverter ignoriert
						break;
					name1 += n;
					int d = name1.Length % 30;
					if ( d > 0) name1 += new string(' ', 30-d);
				}
			}
			else
			{
				name1 = row[ "Nachname"].ToString();
				name2 = row[ "Vorname"].ToString();
				string name1b = row[ "Nachname2"].ToString();
				string name2b = row[ "Vorname2"].ToString();
				if ( name2.Length > 0)
				{
					// A second surname together with a first name means two persons share the
					// address.
					if ( name1b.Length > 0)
					{
						if ( sap.EheleuteAnzeigen)
						{										// gemeinsame Adresse auf Briefen
							// Example: "Meier","Hans","Meier","Erika" gives name2 "Hans und
							// Erika"; different surnames give name1 "Meier, Hans und Schulz,
							// Erika" and an empty name2.
							if ( name1 == name1b)				// Nachname gleich 
								name2 += " und " + name2b;
							else
							{
								name1 += ", " + name2 + " und " + name1b + ", " + name2b;
								name2 = string.Empty;
							}
						}
						else
						{										// nur eine Adresse
							// Without EheleuteAnzeigen the first person becomes "Nachname,
							// Vorname", cut or padded to 30 characters.
							name1 = string.Format( "{0}, {1}", name1, name2);
							name1b = string.Format( "{0}, {1}", name1b, name2b);
							name1 = SetStringLengthTo( 30, name1);
							name1b = SetStringLengthTo( 30, name1b);
						}
					}
				}
				else if ( name1b.Length > 0)
				{
					int a = name1.Length % 30;
					if ( a > 0) name1 += new string(' ', 30-a);
					name1 += name1b;
				}
				// A missing Anrede falls back to the name of the ANREDE enum member stored as an
				// ID in #PAnrede.
				if ( anrede.Length == 0 && row.IsNull( "#PAnrede") == false)
				{ // aus der Anrede aus der Tabelle[Persönliche Anrede] ausgelesene ENUM-ID
					ANREDE t = (ANREDE)row[ "#PAnrede"]; // ENUM-ID in ENUM-Wert auslesen und in einen Stringjetzt umwandeln
					anrede = t.ToString();
				}
				titel = row[ "Titel"].ToString();
			}

			write( -8, sap.Systemnr);				// 8 Empfangendes System
			write( "0000000");						// 7 Referenzschlüssel
			write( "002");							// 3 immer 002
			write( DateTime.Today.ToString( "yyyyMMdd"));	// 8 Erzeugungsdatum
			write( -3, sap.Gerätenummer);			// 3 
			// The Haushaltsjahr moves one year ahead when the Rechnung date is on or after the
			// configured start, e.g. year Y becomes Y+1. Without a configured start it is the
			// calendar year.
			int year = rechdatum.Year;				// 4 Haushaltsjahr
			if ( sap.Beginn_Haushaltsjahr != null && rechdatum >= sap.Beginn_Haushaltsjahr)
				year++;
			write( year.ToString( "0000"));
			printSpaces( 2);						// 2 reserv.
			write( "000");							// 4 immer 000
			write( -4, sap.Ortskennziffer);			// 4 
			printSpaces( 2);						// 2
			printSpaces( 7);						// 7
			write( (++count002).ToString( "0000000"));	// 7 Datensatzzähler
			write( ((int)buchungsschlüssel).ToString( "000"));		// 3 Syntaxkennzeichen
			// Dots are removed so that "5.0012.100345.7" fits the 12-character field as
			// "500121003457".
			write( -12, row[ "Buchungszeichen"].ToString().Replace( ".", ""));		// 12 Geschäftspartner/Buchungszeichen-Nr.
			printSpaces( 4);						// 4 reserv.
			printSpaces( 11);						// 11 Zahlungsempfänger
			// 120 characters give room for the four 30-character name blocks built above.
			write( -40 * 3, name1);					// 120 Name 1 (Nachname oder Firmenname)
			write( -5, row[ "PLZ"]);				// 5 Postleitzahl
			write( -28, row[ "Ort"]);				// 28 Ort
			SFibu.Strasse strasse = new SFibu.Strasse( row[ "Strasse"].ToString());
			write( -28, strasse.Name);				// 28 Straße
			printSpaces( 28);						// 28 Straße 2
			printSpaces( 30);						// 30 reserv.
			printSpaces( 5);						// 5 reserv.
			printSpaces( 28);						// 28 Ortsteil
			printSpaces( 28);						// 28 reserv.
			printSpaces( 12);						// 12 reserv.
			printSpaces( 3);						// 3 reserv.
			// Only a boxed true yields "20". False and DBNull both yield "40".
			string forderungsart = true.Equals( row[ "öffentlich_rechtlich"]) ? "20" : "40";	// öff.-rechtlich : privatrechtl
			write( -2, forderungsart);				// 2 p-2 
			printSpaces( 2);						// 2 reserv.
			printSpaces( 12);						// 12 reserv.
			printSpaces( 3);						// 3 reserv.
			printSpaces( 28);						// 28 reserv.
			printSpaces( 4);						// 4 reserv.
			printSpaces( 30);						// 30 reserv.
			printSpaces( 30);						// 30 reserv.
			printSpaces( 30);						// 30 reserv.
			write( -28, row[ "Kurzname"]);			// 28 Suchwort
			printSpaces( 15);						// 15 SWIFT-Code (BIC)
			printSpaces( 15);						// 15 reserv.
			write( -8, titel);						// 8 Akademischer Titel
			printSpaces( 8);						// 8 reserv.
			write( -6, strasse.Hausnummer + strasse.Zusatz);// 6 Hausnummer
			printSpaces( 6);						// 6 reserv.
			write( -10, row[ "Postfach"]);			// 10 Postfach
			printSpaces( 10);						// 10 reserv.
			write( -3, row[ "SAPid"]);				// 3 Techn.geschäftsbereich
			printSpaces( 3);						// 3 reserv.
			// The Anrede is transmitted only when enabled in the SAP settings; otherwise the field
			// is written empty.
			write( -15, sap.Anrede ? anrede : string.Empty);	// 15 Anrede
			printSpaces( 15);						// 15 reserv.
			printSpaces( 20);						// 20 reserv.
			printSpaces( 20);						// 20 reserv.
			printSpaces( 20);						// 20 reserv.
			printSpaces( 20);						// 20 reserv.
			write( -30, name2);						// 30 Name 2 (Vorname bzw. Zusatzbezeichnung)
			printSpaces( 30);						// 30 reserv.
			write( "\r\n");
		}
		#endregion

		#region Export Buchung
		/// <summary>
		/// The Buchungszeichen decides the record type: with one a 500 receivable record is
		/// written, without one a 750 posting.
		/// </summary>
		protected override void BuchePosten( DataRow row)
		{
			if ( row[ "Buchungszeichen"].ToString().Length == 0)
				write750( row);
			else
				write500( row);
		}

		/// <summary>
		/// Builds one 500 record, converts the amount to gross with tax, and writes the results
		/// back into the row before it is added to kontrolliste.
		/// </summary>
		private void write500( DataRow row)
		{
			if ( row[ "Buchungszeichen"].ToString().Length == 0)
				return;		// nur Posten mit Zahlungsfrist
			DateTime erfliefer = (DateTime)row["Datum"];
			// Frist, when set, becomes the due date; otherwise the Rechnung date is used.
			DateTime buchungsdatum = row.IsNull( "Frist") ? erfliefer : (DateTime)row[ "Frist"];
			string rechnumbuch = GetRechnungsNummer( row).ToString();
			if ( sap.StornoUnterdrücken)
				rechnumbuch = rechnumbuch.Replace( "-", "");		// - Zeichen aus Storno-Rechnumbuch-Feld entfernen
			// A longer Rechnumvorsatz acts as a template: the number overwrites its rightmost
			// characters. Example: "RE000000" with "4711" gives "RE004711". A number as long as
			// the template or longer is used as is.
			if ( sap.Rechnumvorsatz.Length > rechnumbuch.Length)
			{
				StringBuilder B = new StringBuilder( sap.Rechnumvorsatz);
				for( int i = 0; i < rechnumbuch.Length; i++)
					B[ sap.Rechnumvorsatz.Length - rechnumbuch.Length + i] = rechnumbuch[ i];
				rechnumbuch = B.ToString();
			}
			decimal betrag = (decimal)row[ "Betrag"], brutto, ges_ust = Decimal.Zero;
			float ust_satz = (float)row[ "ustSatz"];
			// A negative amount marks a Storno (410). From here on only the absolute value is
			// used, so the written amounts are always positive.
			BuchungsSchlüssel buchungsschlüssel = betrag < Decimal.Zero ? BuchungsSchlüssel.Storno : BuchungsSchlüssel.Rechnung;
			betrag = Math.Abs( betrag);
			int ust_code;
			if ( ust_satz == 0)
			{
				// A zero rate writes code 001 or 000 depending on UstFreiCode001, and gross equals
				// net.
				ust_code = sap.UstFreiCode001 ? 001 : 0;	// 001 ausgeben bzw. 0=leer
				brutto = betrag;
			}
			else
			{
				ust_code = (int)ust_satz;
				// The 7 % rate is coded as 70; other rates are written as their whole-number
				// value, e.g. 19 as 019.
				if ( ust_code == 7)
					ust_code = 70;
				// Tax is rounded half away from zero to cents. Example: 100.00 at 19 gives 19.00
				// and gross 119.00.
				ges_ust = Math.Round( betrag * (decimal)( ust_satz / 100), 2, MidpointRounding.AwayFromZero);
				brutto = betrag + ges_ust;
				// BGA mode recomputes the tax as the share contained in the gross amount, using
				// codes 13/15 for 16/19 %. Example: 119.00 with factor 16.78 gives 119 −
				// 119·100/116.78 ≈ 17.10. Other rates leave p at 0, which gives code 0 and a tax
				// of 0.
				if( sap.UmsatzsteuerBGAAktiv)
				{
					ust_code = 0;
					float p = 0;
					if ( ust_satz == 16)
					{
						ust_code = 13;
						p = 13.84F; // Brutto-Faktor
					}
					else if ( ust_satz == 19)
					{
						ust_code = 15;
						p = 16.78F; // Brutto-Faktor
					}
					ges_ust = Math.Round( brutto - brutto * (decimal)( 100D / (100D + p)) , 2);
				}
			}
			// The row is overwritten with gross and tax so that the protocol lists the same values
			// as the file.
			row[ "Betrag"] = brutto;	// aktualisierte Werte speichern
			row[ "Ust"] = ges_ust;

			#region schreibe Satz
			write( -8, sap.Systemnr);				// 8 Empfangendes System
			write( "0000000");						// 7 Referenzschlüssel
			write( "500");							// 3 immer 500
			write( erfliefer.ToString( "yyyyMMdd"));	// 8 Erzeugungsdatum
			write( -3, sap.Gerätenummer);			// 3 
			int year = erfliefer.Year;				// 4 Haushaltsjahr
			if ( sap.Beginn_Haushaltsjahr != null && erfliefer >= sap.Beginn_Haushaltsjahr)
				year++;
			write( year.ToString( "0000"));
			printSpaces( 2);						// 2 reserv.
			write( "000");							// 4 immer 000
			write( -4, sap.Ortskennziffer);			// 4 
			printSpaces( 2);						// 2
			printSpaces( 7);						// 7
			write( (++count500).ToString( "0000000"));	// 7 Datensatzzähler
			write( ((int)buchungsschlüssel).ToString( "000"));		// 3 Syntaxkennzeichen
			write( -12, row[ "Buchungszeichen"].ToString().Replace( ".", ""));	// 12 Geschäftspartner/Buchungszeichen-Nr.
			printSpaces( 3);						// 3 reserv.
			printSpaces( 4);						// 4 Organisationseinheit
			write( year.ToString( "0000"));			// 4 Zuordnungsjahr
			printSpaces( 4);						// 4 Bezugsart
			printSpaces( 6);						// 6 Buchungsereignis
			// Amounts go out as whole cents, rounded half up, in 11 digits: 119.00 becomes
			// "00000011900".
			write( ( (int)( brutto * 100 + (decimal)0.5)).ToString( "00000000000"));	// 11 Forderung (ges.8.2)
			printSpaces( 2);						// 2 Kennung Ratenzahlung
			write( ( (int)( ges_ust * 100 + (decimal)0.5)).ToString( "00000000000"));	// 11 Ust (ges.8.2)
			write( ust_code.ToString( "000"));		// 3 Ust-Code
			printSpaces( 3);						// 3 reserv.
			// The due date is written only when FristAusgeben is set; otherwise the field stays
			// blank.
			string fälligkeit = sap.FristAusgeben ? buchungsdatum.ToString( "yyyyMMdd") : string.Empty;
			write( -8, fälligkeit);					// 8 Fälligkeit- (Zahlungstermin bzw. Ablaufdatum Stundungsfrist)
			write( erfliefer.ToString( "yyyyMMdd"));	// 8 Beleg-/Valutadatum
			// "$r" in the configured text becomes the Rechnung number, and the result then passes
			// through the variable replacement for the row's Auftrag.
			string bezeichnung = sap.Forderungsbezeichnung.Replace( "$r", rechnumbuch);
			bezeichnung = e.Konvertiere( bezeichnung, (int)row[ "#Auftrag"]);
			write( -28, bezeichnung);				// 28 Bezeichnung
			printSpaces( 28);						// 28
			printSpaces( 28);						// 28
			printSpaces( 32);						// 32 reserv.
			printSpaces( 28);						// 28 reserv.
			printSpaces( 2);						// 2 reserv.
			printSpaces( 5);						// 5 reserv.
			printSpaces( 2);						// 2 reserv.
			printSpaces( 8);						// 8 reserv.
			printSpaces( 6);						// 6 reserv.
			printSpaces( 1);						// 1 reserv.
			printSpaces( 8);						// 8 reserv.
			printSpaces( 10);						// 10 reserv.
			printSpaces( 1);						// 1 reserv.
			printSpaces( 5);						// 5 reserv.
			printSpaces( 1);						// 1 reserv.
			printSpaces( 28);						// 28 reserv.
			printSpaces( 28);						// 28 reserv.
			printSpaces( 28);						// 28 reserv.
			printSpaces( 27);						// 27 reserv.
			printSpaces( 3);						// 3 reserv.
			printSpaces( 2);						// 2 reserv.
			printSpaces( 15);						// 15 reserv.
			printSpaces( 8);						// 8 reserv.
			printSpaces( 6);						// 6 reserv.
			printSpaces( 1);						// 1 reserv.
			write( -4, sap.Buchungskreis);			// 4 Buchungskreis
			write( -10, GetKostenstelle( row));		// 10 Kostenstelle (aus Adrinfo aus Default.ini)
			write( -12, GetAuftrag( row));			// 12 Auftrags-, Versicherungsfall- oder Schadensnummer (aus Adrinfo aus Default.ini)
			write( -10, GetSachkonto( row));		// 10 Sachkonto (aus Adrinfo aus Default.ini)
			printSpaces( 24);						// 24 Funktionsbereich
			write( -24, GetFipos( row));			// 24 Fipos (aus Adrinfo aus Default.ini)
			printSpaces( 5);						// 5 reserv.
			printSpaces( 2);						// 2 Prüfziffer des Einzahlungsscheines
			printSpaces( 2);						// 2 reserv.
			printSpaces( 15);						// 15 reserv.
			bezeichnung = sap.Segmenttext.Replace( "$r", rechnumbuch);
			bezeichnung = e.Konvertiere( bezeichnung, (int)row[ "#Auftrag"]);
			write( -50, bezeichnung);				// 50 Segmenttext
			string vvef;
			// Controls the Abrechnungsreferenz: never, on every record, or by default only on the
			// first of consecutive records with the same Rechnung number.
			switch( sap.VvrefAusgeben)
			{
				case VVREFAusgabe.nein:		// leerlassen
					vvef = string.Empty;
					break;
				case VVREFAusgabe.immer:	// Rechnumbuch
					vvef = rechnumbuch;
					break;
				default:	// erste Rechnung je Adresse
					vvef = lastRechnung != rechnumbuch ? rechnumbuch : string.Empty;
					break;
			}
			write( -16, vvef);						// 16 Abverecnungsreferenz, verdichtet alle Beträge aus Mahnungen auf eine Adresse
			// Updated in every mode, so switching modes between records does not break the
			// comparison.
			lastRechnung = rechnumbuch;
			printSpaces( 16);						// 16 reserv.
			write( "\r\n");
			#endregion

			// Only rows that reached this point appear in the report.
			kontrolliste.Add( row);
		}

		private string GetKostenstelle( DataRow row)	// aus Zeile, Adrinfo, PreisArt
		{
			string r = string.Empty;
			if ( sap.KontonamenAusgeben == KontonamenAusgabe.als_Kostenstelle)
				r = row[ "Kontoname"].ToString().Split()[ 0];
			return r;
		}

		/// <summary>
		/// Finanzposition from the Vorgangsart wins, then Fipos from the Preisart, then the
		/// configured internal value. The first non-empty source is used, in the form
		/// "Fipos/Auftrag/Sachkonto".
		/// </summary>
		private string GetFinanzpositionBUA500( DataRow row)	// aus Zeile, Adrinfo, PreisArt
		{
			string s = string.Empty;
			if ( row.Table.Columns.Contains( "Finanzposition"))
				s = row[ "Finanzposition"].ToString();							// aus Vorgangsart
			if ( s.Length == 0)
				s = row[ "Fipos"].ToString();									// aus Preisart
			if ( s.Length == 0)
				s = sap.FinanzpositionIntern;
			return s;
		}

		private string GetSachkonto( DataRow row)	// aus Zeile, Adrinfo, PreisArt
		{
			string s = string.Empty;
			// When a Sachkonto column exists its value is used even if empty. Otherwise the third
			// part of the Finanzposition is used.
			if( row.Table.Columns.Contains( "Sachkonto"))
				s = row[ "Sachkonto"].ToString();								// aus Vorgangsart
			else
				s = ( GetFinanzpositionBUA500( row) + "//").Split( "/".ToCharArray())[2];			// aus Preisart
			return s;
		}

		private string GetAuftrag( DataRow row)	// aus Zeile, Adrinfo, PreisArt
		{
			string r = string.Empty;
			// Kontoname overrides the Auftrag part only in the als_Auftrag mode.
			if ( sap.KontonamenAusgeben == KontonamenAusgabe.als_Auftrag)
				r = row[ "Kontoname"].ToString().Split()[ 0];
			else
				r = ( GetFinanzpositionBUA500( row) + "//").Split( "/".ToCharArray())[1];
			return r;
		}

		private string GetFipos( DataRow row)	// aus Zeile, Adrinfo, PreisArt
		{
			return ( GetFinanzpositionBUA500( row) + "//").Split( "/".ToCharArray())[0];
		}

		/// <summary>
		/// Builds one 750 posting for a row without a Buchungszeichen. The account assignment is
		/// assembled from Finanzposition, Kostenträger, adrinfo and Kontoname, in that order of
		/// precedence.
		/// </summary>
		private void write750( DataRow row)
		{
			if ( sap.DisableBUA750)
				return;
			// Any tax rate other than zero aborts the export with an ApplicationException.
			if ( (float)row[ "ustSatz"] != 0F)
				throw new ApplicationException( "Rechnungen ohne Buchungszeichen dürfen keine Umsatzsteuer enthalten!");

			DateTime erfliefer = (DateTime)row["Datum"];
			DateTime buchungsdatum = row.IsNull( "Frist") ? erfliefer : (DateTime)row[ "Frist"];
			string rechnumbuch = GetRechnungsNummer( row).ToString();
			decimal betrag = (decimal)row[ "Betrag"];
			string fipos, auftrag, sachkonto, fipos2, sachkonto2, kostenstelle, kostenstelle2;
			fipos = auftrag = sachkonto = fipos2 = sachkonto2 = kostenstelle = kostenstelle2 = null;
			string aname = string.Empty;	// Kontoname
			string finanzpos;
			if ( row.Table.Columns.Contains( "Finanzposition"))
				finanzpos = row[ "Finanzposition"].ToString();							// aus Vorgangsart
			else
				finanzpos = string.Empty;

			// The order here differs from GetFinanzpositionBUA500: the configured internal value
			// comes before Fipos from the Preisart.
			if ( finanzpos.Length == 0)
				finanzpos = sap.FinanzpositionIntern;
			if ( finanzpos.Length == 0)
				finanzpos = row[ "Fipos"].ToString();									// aus Preisart
			// The appended "/" guarantees fp[1]. Example: "1100/200/300" yields "1100", "200" and
			// "300", so sachkonto2 is "300".
			string[] fp = (finanzpos + "/").Split( "/".ToCharArray());
			fipos = fp[ 0];
			auftrag = fp[1];
			if ( fp.Length >= 3)
				sachkonto2 = fp[ 2];

			// Kostenträger is read as "Kostenstelle/Kostenstelle2/Fipos2"; the appended "/"
			// guarantees index 1.
			string[] kostenträger = (row[ "Kostenträger"].ToString() + "/").Split( "/".ToCharArray());
			kostenstelle = kostenträger[ 0];
			kostenstelle2 = kostenträger[ 1];
			if ( kostenträger.Length >= 3)
				fipos2 = kostenträger[ 2];

			string[] adrinfo = row[ "adrinfo"].ToString().Split( "/".ToCharArray());	// über adrinfo können Sachkonto, Fipos, Auftrag überschrieben werden
			// adrinfo needs at least three parts to count. A non-empty first part replaces fipos
			// and moves the previous fipos into kostenstelle; non-empty second and third parts
			// override kostenstelle2 and fipos2.
			if ( adrinfo.Length >= 3)
			{
				if ( adrinfo[ 0].Length > 0)
				{
					kostenstelle = fipos;
					fipos = adrinfo[ 0];
				}
				if ( adrinfo[ 1].Length > 0)
					kostenstelle2 = adrinfo[ 1];
				if ( adrinfo[ 2].Length > 0)
					fipos2 = adrinfo[ 2];
			}

			// Without any account assignment the row is dropped silently. No record is written,
			// the counter stays unchanged and the row is not listed.
			if ( row[ "Kostenträger"].ToString().Length == 0 && adrinfo.Length < 3)
				return;	// keine Kontierung: Forderung kann nicht bebucht werden, Post wird ignoriert

			if ( sap.KontonamenAusgeben != KontonamenAusgabe.aus)
			{
				// The first word of Kontoname becomes the Auftrag, or in the als_Kostenstelle mode
				// the value written as Verrechnungsart.
				aname = row[ "Kontoname"].ToString().Split()[ 0];
				if ( sap.KontonamenAusgeben == KontonamenAusgabe.als_Auftrag)
					auftrag = aname;
				else if ( sap.KontonamenAusgeben == KontonamenAusgabe.als_Kostenstelle)
					sachkonto = aname;
			}

			#region Verrechnung
			// For negative amounts with Verrechnung active, the two account pairs are swapped so
			// the credit side is posted on the opposite accounts.
			if ( sap.Verrechnung && betrag < Decimal.Zero)		// Summe negativ: Verrechnung umkehren für Habenposten
			{
				string v = sachkonto2;
				sachkonto2 = fipos2;
				fipos2 = v;
				string u = sachkonto;
				sachkonto = kostenstelle2;
				kostenstelle2 = u;
			}
			#endregion

			#region schreibe Satz
			write( -8, sap.Systemnr);				// 8 Empfangendes System
			write( "0000000");						// 7 Referenzschlüssel
			write( "750");							// 3 immer 750
			write( erfliefer.ToString( "yyyyMMdd"));	// 8 Erzeugungsdatum
			write( -3, sap.Gerätenummer);			// 3 
			int year = erfliefer.Year;				// 4 Haushaltsjahr
			if ( sap.Beginn_Haushaltsjahr != null && erfliefer >= sap.Beginn_Haushaltsjahr)
				year++;
			write( year.ToString( "0000"));
			printSpaces( 2);						// 2 reserv.
			// Verrechnung always writes 800. Otherwise a negative amount writes 000 and any other
			// amount writes 900.
			string sollHabenKennzeichen = sap.Verrechnung ? "800" : ( betrag < Decimal.Zero ? "000" : "900");
			write( sollHabenKennzeichen);								// 3 000 für Haben,900 für Soll
			write( -4, sap.Ortskennziffer);			// 4 
			printSpaces( 9);						// 9
			write( (++count750).ToString( "0000000"));	// 7 Datensatzzähler
			BuchungsSchlüssel buchungsschlüssel;
			// Verrechnung uses 300 for negative and 100 for other amounts; without it, 410 is used
			// for negative and 300 for other amounts.
			if ( sap.Verrechnung)
				buchungsschlüssel = betrag < Decimal.Zero ? BuchungsSchlüssel.Umbuchung + 0 : BuchungsSchlüssel.Verrechnung + 0;
			else
				buchungsschlüssel = betrag < Decimal.Zero ? BuchungsSchlüssel.Storno : BuchungsSchlüssel.Umbuchung + 0;
			write( ((int)buchungsschlüssel).ToString( "000"));		// 3 Syntaxkennzeichen
			write( -12, fipos);						// 12 Rechnungs-/Auftrags-/Buchungsnummer
			printSpaces( 3);						// 3 reserv.
			printSpaces( 4);						// 4 Organisationseinheit
			// The Bezugsjahr is filled only when a Haushaltsjahr start is configured.
			if ( sap.Beginn_Haushaltsjahr != null)
				write( year.ToString( "0000"));		// 4 Bezugsjahr
			else
				printSpaces( 4);
			printSpaces( 4);						// 4 Bezugsart
			printSpaces( 6);						// 6 Makro-Aufggabengebiet-Nr.
			// Unlike the 500 record, the cents are truncated here, not rounded: 12.345 becomes
			// 1234.
			write( 11, ( (int)( Math.Abs( betrag) * 100)).ToString( "00000000000"));	// 11 Bruttobetrag in EURO-Cent
			printSpaces( 2);						// 2 Kennung für Ratenzahlung
			printSpaces( 11);						// 11 reserv.
			printSpaces( 3);						// 3 reserv.
			printSpaces( 3);						// 3 Mahngebiet
			// The Frist, or the Rechnung date when none is set, serves as the Belegdatum here,
			// whereas the 500 record writes it as the due date.
			write( buchungsdatum.ToString( "yyyyMMdd"));	// 8 Belegdatum
			write( erfliefer.ToString( "yyyyMMdd"));	// 8 erfüllungsdatum
			string s = sap.Forderungsbezeichnung.Replace( "$r", rechnumbuch);
			s = e.Konvertiere( s, (int)row[ "#Auftrag"]);
			write( -25, s);							// 25 Textbezeichnung
			printSpaces( 8);						// 8 reserv.
			printSpaces( 10);						// 10 reserv.
			printSpaces( 28);						// 28 reserv.
			printSpaces( 32);						// 32 reserv.
			printSpaces( 28);						// 28 reserv.
			printSpaces( 2);						// 2 reserv.
			write( -12, kostenstelle);				// 12 Kostenstelle
			printSpaces( 3);						// 3 reserv.
			printSpaces( 6);						// 6 Haushaltsstelle
			printSpaces( 6);						// 6 Objekt
			printSpaces( 11);						// 11 Zahlungsträger/Empfänger
			printSpaces( 1);						// 1 reserv.
			printSpaces( 1);						// 1 reserv.
			printSpaces( 6);						// 6 reserv.
			printSpaces( 6);						// 6 reserv.
			printSpaces( 15);						// 15 reserv.
			printSpaces( 8);						// 8 Mahngebiet
			printSpaces( 6);						// 6 Vorgang
			printSpaces( 1);						// 1 reserv.
			write( -4, sap.Buchungskreis);			// 4 Buchungskreis
			write( -10, kostenstelle2);				// 10 Kostenstelle

			printSpaces( 12);						// 12 Aufgabe
			write( -10, fipos2);					// 10 Fipos
			printSpaces( 24);						// 24 Funktionsbereich
			printSpaces( 24);						// 24 reserv.
			printSpaces( 5);						// 5 reserv.
			printSpaces( 2);						// 2 Zahlungsbedingung
			printSpaces( 2);						// 2 reserv.
			write( -10, sachkonto);					// 10 Verrechnungsart
			write( -12, auftrag);					// 12 Auftrag
			write( -10, sachkonto2);				// 10 Sachkonto
			printSpaces( 24);						// 24 FB-gebiet
			printSpaces( 24);						// 24 reserv.
			printSpaces( 30);						// 30 Zuschlüsselung
			printSpaces( 8);						// 8 reserv.
			printSpaces( 4);						// 4 reserv.
			printSpaces( 5);						// 5 Mobilfunk
			printSpaces( 8);						// 8 reserv.
			write( "\r\n");
			#endregion
			// Only rows that were actually written reach the control list.
			kontrolliste.Add( row);
		}
		#endregion

		public override void WriteReport()
		{
			// Writes the protocol of all written 500 and 750 rows, and also a CSV version when
			// KontrolllisteCsvErzeugen is set.
			Protokoll( "SAP", kontrolliste);
			if ( sap.KontrolllisteCsvErzeugen)
				WriteCsvProtokoll( "SAP", kontrolliste);
		}
	}

}

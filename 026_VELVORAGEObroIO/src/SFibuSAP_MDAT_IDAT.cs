/*
 * Exports invoice postings and customer master data into SAP fixed-width files: MDAT for
 * addresses, IDAT for invoice items and, depending on AusgabeformatFürInterneRechnungen, a KOAS or
 * SABU file for internal invoices. OpenBuchFile opens each file through the base class and keeps
 * one writer per file. Each write method first points the shared streamWriter field at its own
 * writer, and CloseBuchFile closes the writers one by one. BuchePosten sends a posting row to KOAS
 * or SABU and then to IDAT, and ExportAdresse writes MDAT. Every written row is collected for the
 * control lists built by WriteReport.
 */
namespace VELVORA.GEObüro.IO;

using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

/// <summary>
/// Uses the base class's GetBuchzeichen and CheckBuchzeichen only when
/// sap.FortlaufendesBuchungszeichen is set; otherwise it builds Buchzeichen itself from the
/// Abgabeart and the address id.
/// </summary>
public class SFibuSAP_MDAT_IDAT: AutoBuchzeichen
{
	/// <summary>
	/// Written as a three-digit key through ToString("000"), so Neu becomes "001" and Ändern "002",
	/// unless sap.FesterBuchungsSchlüssel supplies a fixed value.
	/// </summary>
	private enum BuchungsSchlüssel
	{
		Neu = 1,
		Ändern = 2
	}

	private readonly ISAP_MDAT_IDATEinstellungen sap;
	private readonly ISapMdatIdatData sapMdatIdatData;

	/// <summary>
	/// Each writer is captured right after its base.OpenBuchFile call, because every call replaces
	/// the inherited streamWriter; a writer stays null when its file is not opened.
	/// </summary>
	private StreamWriter streamWriterIDAT;
	private StreamWriter streamWriterKOAS;
	/// <summary>
	/// Holds the name of the KOAS file or, in SABU mode, the SABU file; CloseBuchFile uses it to
	/// delete an empty KOAS file.
	/// </summary>
	private string fileNameKOAS;
	private StreamWriter streamWriterMDAT;

	private DataTable länderTable;
	/// <summary>
	/// Rows written to IDAT, KOAS or SABU, in output order; WriteReport removes duplicates before
	/// listing them.
	/// </summary>
	private readonly List<DataRow> kontrolliste = new();

	/// <summary>
	/// count numbers KOAS records and countSabu numbers SABU records; OpenBuchFile resets both to 0
	/// and each record takes the current value before incrementing.
	/// </summary>
	int count = 0;
	int countSabu = 0;
	/// <summary>
	/// Today's short date, a space and one counter character at index 11; the character goes into
	/// the file names through '$'.
	/// </summary>
	string sapcounter;

	/// <summary>
	/// False for the first IDAT line of an invoice and true after it; FlushRechnung clears it, so
	/// only an invoice's first line carries the invoice number in the VV-Ref field.
	/// </summary>
	private bool folgezeile;

	private readonly IVariablenErsetzer e;

	private readonly FieldDescriptorConverter<SFibuExport.SabuType> converter = new();

	private StreamWriter streamWriterSabu;

	public SFibuSAP_MDAT_IDAT(ISFibuParameter parameter, ISAP_MDAT_IDATEinstellungen sap, ISFibuData fibuData, ISapMdatIdatData sapMdatIdatData, IVariablenErsetzer variablenErsetzer, IAdressDataManager adressDataManager)
		: base(parameter, fibuData, adressDataManager)
	{
		this.sapMdatIdatData = sapMdatIdatData;
		this.sap = sap;
		e = variablenErsetzer;
		// The inherited encoding and abgabeartAuto fields are taken from the SAP settings;
		// abgabeartAuto is the inverse of AbgabeartWählen.
		encoding = GetEncoding(sap.FileEncoding);
		abgabeartAuto = !sap.AbgabeartWählen;
	}

	public override string GetBuchzeichen(bool onlyFormat, string abgabeartId, int auftragId, int auftragsArt, int adressId, long rechnungsNummer)
	{
		// With continuous numbering the base class builds the Buchzeichen and this method's own
		// format is never used.
		if (sap.FortlaufendesBuchungszeichen)
			return base.GetBuchzeichen(onlyFormat, abgabeartId, auftragId, auftragsArt, adressId, rechnungsNummer);

		var abgabeart = sapMdatIdatData.GetAbgabeart(auftragsArt);
		// The Abgabeart must be an int of at most 9999 so that it fits the four-digit d4 field; a
		// missing or non-int value throws.
		var abgabeartValid = (abgabeart is int) && (int) abgabeart <= 9999;
		if (!abgabeartValid)
			throw new ApplicationException("Abgabeart ist ungültig");

		// Example: Abgabeart 12, adressId 345 and AdressNummernBasis 100000 give "5.0012.100345.".
		// The d6 format pads to at least six digits but does not cut longer numbers.
		var buchZeichen = $"5.{(int) abgabeart:d4}.{adressId + Convert.ToInt32(sap.AdressNummernBasis):d6}.";
		// The check digit is computed over the prefix with a trailing "0" and then appended after
		// the final dot.
		buchZeichen += makeModulo11Prüfz(buchZeichen + "0");

		return buchZeichen;
	}

	protected override void CheckBuchzeichen(string buchZeichen)
	{
		// Computed Buchzeichen skip the base check and are accepted as built.
		if (sap.FortlaufendesBuchungszeichen)
			base.CheckBuchzeichen(buchZeichen);
	}

	protected override void OpenBuchFile(string fname)
	{
		// Counters and the country table are rebuilt for every export run.
		count = 0;
		countSabu = 0;
		länderTable = sapMdatIdatData.CreateLänderTable();

		sapcounter = parameter.Read("SAPCOUNTER", false);
		// A missing value, a value of the wrong length or one from an earlier day starts the
		// counter at '1'. Twelve characters is a ten-character short date plus a space and the
		// counter. A run on the same day moves on to the next character.
		if (sapcounter == null || sapcounter.Length != 12 || !sapcounter.StartsWith(DateTime.Today.ToShortDateString()))
			sapcounter = DateTime.Today.ToShortDateString() + " 1";
		else {
			// Incrementing the char steps through the character codes; after '9' it continues with
			// 'A', 'B' and onward. formatDateiname puts this same character into the file names.
			var number = sapcounter[11];
			number++;
			if (number == ':') number = 'A';
			sapcounter = DateTime.Today.ToShortDateString() + " " + number;
		}
		// The files are opened in a fixed order: IDAT, then KOAS or SABU, then MDAT. Only one of
		// KOAS and SABU can open, because both test the same setting.
		base.OpenBuchFile(formatDateiname(sap.Dateiname_IDAT));
		streamWriterIDAT = streamWriter;

		// fileNameKOAS is assigned inside the call, so it holds the name of whichever
		// internal-invoice file was opened.
		if (sap.AusgabeformatFürInterneRechnungen == AusgabeFormatInterneRechnungen.KOAS) {
			base.OpenBuchFile(fileNameKOAS = formatDateiname(sap.Dateiname_KOAS));
			streamWriterKOAS = streamWriter;
		}

		if (sap.AusgabeformatFürInterneRechnungen == AusgabeFormatInterneRechnungen.SABU) {
			base.OpenBuchFile(fileNameKOAS = formatDateiname(sap.Dateiname_SABU));
			streamWriterSabu = streamWriter;
		}

		base.OpenBuchFile(formatDateiname(sap.Dateiname_MDAT));
		streamWriterMDAT = streamWriter;
	}

	private string formatDateiname(string format)
	{
		string name;
		try {
			// DateTime.Now formats the date parts of the pattern. "nnn" then becomes the
			// three-digit day of the year and '$' the counter character; on day 45 with counter
			// '3', "nnn" turns into "045" and '$' into '3'. Any exception, such as one from an
			// invalid pattern, is rethrown as an ApplicationException with a German message.
			name = DateTime.Now.ToString(format);
			name = name.Replace("nnn", DateTime.Now.DayOfYear.ToString("000"));
			name = name.Replace('$', sapcounter[11]);
		} catch {
			throw new ApplicationException("ungültige Angabe im Format für den Dateinamen");
		}

		return name;
	}

	protected override void CloseBuchFile(bool ok)
	{
		// Each block sets streamWriter to one file's writer before base.CloseBuchFile, which works
		// on the current streamWriter; the order here is SABU, KOAS, IDAT, MDAT.
		if (streamWriterSabu != null) {
			streamWriter = streamWriterSabu;
			streamWriter.Flush();
			var i = streamWriter.BaseStream.Length;

			base.CloseBuchFile(ok);
		}
		if (streamWriterKOAS != null) {
			streamWriter = streamWriterKOAS;
			streamWriter.Flush();
			// The length is read after Flush so that buffered output counts; it must be read
			// before base.CloseBuchFile, which closes the stream.
			var deleteEmpty = streamWriter.BaseStream.Length == 0;
			base.CloseBuchFile(ok);

			// An empty KOAS file is deleted and removed from buchFiles, so it is not reported as
			// an output file.
			if (deleteEmpty) {
				File.Delete(Path.Combine(fibupfad, fileNameKOAS));
				buchFiles.Remove(Path.Combine(fibupfad, fileNameKOAS));
			}
		}

		if (streamWriterIDAT != null) {
			streamWriter = streamWriterIDAT;
			base.CloseBuchFile(ok);
		}

		if (streamWriterMDAT != null) {
			streamWriter = streamWriterMDAT;
			base.CloseBuchFile(ok);
			// The counter is saved only after a successful run. After a failed run the next run on
			// the same day gets the same counter character again.
			if (ok)
				parameter.Write("SAPCOUNTER", sapcounter);
		}
	}

	protected override void ExportAdresse(DataRow row)
	{
		// Rows without a Buchzeichen are internal invoices (see IsInterneRechnung) and get no MDAT
		// record.
		if (row["Buchungszeichen"].ToString().Length == 0)
			return;

		streamWriter = streamWriterMDAT;

		var adatum = DateTime.Now;
		var rechdat = (DateTime) row["Datum"];
		// Without a stored change date the address is treated as changed now and is marked as
		// changed at stichtag.
		if (row["adatum"] is DateTime)
			adatum = (DateTime) row["adatum"];
		else
			sapMdatIdatData.SetAdresseGeändert(stichtag, (int)row["adressID"]);
		var lrd = sapMdatIdatData.GetLastrechdate(rechdat, sap.ErsteDatenAbgabe, row["Buchungszeichen"].ToString(), (int)row["rechnungID"]);
		var bs = BuchungsSchlüssel.Neu;
		// If the last invoice date is later than the address change date, the address has not
		// changed since then and no record is written. Otherwise an address that is already known
		// gets the change key.
		if (lrd != null && lrd is DateTime) {
			if ((DateTime) lrd > adatum)
				return;
			bs = BuchungsSchlüssel.Ändern;
		}

		// With this setting a row that has a customer number is sent as a new record even when it
		// would otherwise be a change.
		if (sap.BuchungsschlüsselNeuBeiKundenNr && bs != BuchungsSchlüssel.Neu && !string.IsNullOrEmpty(row["kundennummer"].ToString())) {
			bs = BuchungsSchlüssel.Neu;
		}

		// Every row with the same Buchzeichen gets DateTime.MinValue as its change date. A later
		// row for that Buchzeichen that has a last invoice date then fails the date check and is
		// not written again.
		foreach (DataRow r in row.Table.Rows) {
			if (!row["Buchungszeichen"].Equals(r["Buchungszeichen"]))
				continue;
			r["adatum"] = DateTime.MinValue;
		}

		// firma is the negation of IsFirmaRow. In the writes below, true selects the personal
		// layout (Vorname, Nachname, Anrede) and false the company lines taken from Firma.
		var firma = !adressDataManager.IsFirmaRow(row);
		var vorname = row["Vorname"].ToString();
		var vorname2 = row["Vorname2"].ToString();
		var name1 = row["Nachname"].ToString();

		var namenszusatz = string.Empty;
		if (sap.ErweiterteAdressübertagungFelder)
			adressDataManager.GetGetrenntenNamenszusatzNachname(row["Nachname"].ToString(), out namenszusatz, out name1);
		var name2 = row["Nachname2"].ToString();

		// Couples mode needs a non-empty first pair (Vorname + name1) and a non-empty second pair
		// (Vorname2 + Nachname2); the name lines then read "Nachname, Vorname" and "Nachname2,
		// Vorname2".
		var eheleuteAutomatik = sap.Eheleuteautomatik && !string.IsNullOrEmpty(vorname + name1) && !string.IsNullOrEmpty(vorname2 + name2);
		var hausnr = new SFibu.Strasse("X " + row["Hausnr"]);
		var anrede = row["Anrede"].ToString();
		if (anrede.Length == 0 && !row.IsNull("#PAnrede") && firma) {
			var v = (ANREDE) row["#PAnrede"];
			anrede = v.ToString();
		}

		if (sap.AnredeHerrToHerrn && anrede == "Herr")
			anrede = "Herrn";

		// Splitting on both CR and LF with RemoveEmptyEntries turns "A\r\nB" into ["A", "B"],
		// whichever line break the text uses.
		var firmaParts = row["Firma"].ToString().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		var firmaName3 = firmaParts.Length > 2 ? firmaParts[2] : string.Empty;
		var firmaName4 = firmaParts.Length > 3 ? firmaParts[3] : string.Empty;
		var namenszeile = new List<string>(firmaParts);
		if (row["Abteilung"] is string)
			namenszeile.Add(row["Abteilung"].ToString());

		if (!firma && sap.AnsprechpartnerÜbergeben && !string.IsNullOrEmpty(row["Vorname"].ToString() + row["Nachname"])) {
			var anredeKurz = row.IsNull("#PAnrede") ? string.Empty : ((ANREDE) row["#PAnrede"]) + " ";
			namenszeile.Add($"{anredeKurz}{vorname} {name1}");
		}
		var sapNamszeile3 = (namenszeile.Count > 2) ? namenszeile[2] : string.Empty;
		var sapNamszeile4 = (namenszeile.Count > 3) ? namenszeile[3] : string.Empty;

		write(-8, sap.Systembezeichnung);
		write(-3, sap.Mandant);
		write("002");
		// A fixed key from the settings takes priority over the computed Neu/Ändern key.
		write((sap.FesterBuchungsSchlüssel ?? (int)bs).ToString("000"));
		write(DateTime.Today.ToString("yyyyMMdd"));
		WriteLaufendeNummer(row);
		// An invoice dated on or after Beginn_Haushaltsjahr is assigned to the year after its
		// calendar year.
		var jahr = rechdat.Year;
		if (sap.Beginn_Haushaltsjahr != null && rechdat >= sap.Beginn_Haushaltsjahr)
			jahr++;
		write(jahr.ToString("0000"));
		// The dots are removed, so "5.0012.100345." followed by its check digit is written as
		// eleven digits plus that check digit.
		write0(20, row["Buchungszeichen"].ToString().Replace(".", ""));
		write(-10, row["Kundennummer"]);
		// "N" is written only for the personal layout without couples mode; company rows and
		// couples get "J".
		write(firma && !eheleuteAutomatik ? "N" : "J");
		write(-40, firma ? eheleuteAutomatik ? $"{name1}, {vorname}" : vorname : namenszeile.Count > 0 ? namenszeile[0] : string.Empty);
		write(-40, firma ? eheleuteAutomatik ? $"{name2}, {vorname2}" : name1 : namenszeile.Count > 1 ? namenszeile[1] : string.Empty);
		write(-40, firma ? string.Empty : sap.Namenzeile34 ? firmaName3 : sapNamszeile3);
		write(-40, firma ? string.Empty : sap.Namenzeile34 ? firmaName4 : sapNamszeile4);
		write(-30, sap.Anrede && firma && !eheleuteAutomatik ? anrede : string.Empty);

		// The extended mode fills the three 20-character fields with academic title, noble title
		// and the name prefix split off Nachname; otherwise only the title field is filled and the
		// other two stay blank.
		if (sap.ErweiterteAdressübertagungFelder) {
			write(-20, sap.Titel ? row["akademischer_Titel"].ToString() : string.Empty);
			write(-20, row["Adelstitel"].ToString());
			adressDataManager.GetGetrenntenNamenszusatzNachname(row["Nachname"].ToString(), out var bez, out namenszusatz);
			write(-20, bez);
		} else {
			write(-20, sap.Titel ? row["Titel"].ToString() : string.Empty);
			printSpaces(20);
			printSpaces(20);
		}
		write(-20, row["Kurzname"]);
		printSpaces(20);
		printSpaces(8);
		write(-40, firma ? row["Abteilung"] : string.Empty);
		write(-40, row["Ort"]);
		printSpaces(40);
		write(-10, row["PLZ"].ToString());
		write(-10, row["postfachplz"]);
		write(-10, row["postfach"]);
		write(-60, row["Strasse"].ToString());
		write(-10, hausnr.Hausnummer);
		write(-10, hausnr.Zusatz);
		write(-3, row["SAPid"].ToString());
		printSpaces(4);
		write(" ");
		printSpaces(35);
		write(-2, row["Kontenfindungsmerkmal"]);
		printSpaces(50);
		printSpaces(50);
		printSpaces(20);
		write("ALLG");
		write(sap.Datenherkunft);
		printSpaces(15);
		printSpaces(18);
		printSpaces(60);
		printSpaces(1);
		printSpaces(34);
		printSpaces(8);
		printSpaces(3);
		printSpaces(3);
		printSpaces(30);
		printSpaces(10);
		printSpaces(30);
		printSpaces(10);
		printSpaces(50);
		write(-4, sap.Ortskennziffer);
		printSpaces(10);
		printSpaces(24);
		printSpaces(2);
		printSpaces(4);

		int steuerZeichenPos = 580;
		// The field widths of this optional block add up to 109, the amount taken from
		// steuerZeichenPos, so the "/" marker keeps its place relative to the end of the fields.
		if (!string.IsNullOrEmpty(sap.Berechtigungsgruppe) || !string.IsNullOrEmpty(sap.MerkmalEA)) {
			printSpaces(1);
			printSpaces(20);
			printSpaces(3);
			write(-4, sap.Berechtigungsgruppe);
			printSpaces(1);
			printSpaces(8);
			printSpaces(25);
			write(-1, sap.MerkmalEA);
			printSpaces(4);
			printSpaces(4);
			printSpaces(12);
			printSpaces(1);
			printSpaces(4);
			printSpaces(1);
			printSpaces(1);
			printSpaces(5);
			printSpaces(4);
			printSpaces(1);
			printSpaces(4);
			printSpaces(1);
			write(-4, sap.Buchungskreis);
			steuerZeichenPos -= 109;
		}

		if (sap.SteuerzeichenAusgabe)
			write(steuerZeichenPos, "/");
		write("\r\n");
	}

	protected override void BuchePosten(DataRow row)
	{
		// Internal-invoice output is chosen by setting; IDAT output follows in every case but is
		// skipped for rows that IsSabuAusgabe assigns to SABU.
		switch (sap.AusgabeformatFürInterneRechnungen) {
		case AusgabeFormatInterneRechnungen.KOAS:
			WriteKoas(row);
			break;
		case AusgabeFormatInterneRechnungen.SABU:
			WriteSabu(row);
			break;
		case AusgabeFormatInterneRechnungen.nicht_ausgeben:
			break;
		}

		WriteIdat(row);
	}

	private void WriteKoas(DataRow row)
	{
		if (IsInterneRechnung(row))
			writeKOAS(row);
	}

	private bool IsInterneRechnung(DataRow row)
	{
		// An empty Buchzeichen marks an internal invoice.
		return row["Buchungszeichen"].ToString().Length == 0;
	}

	/// <summary>
	/// Picks one part of a pipe-separated name: "a|b|c" gives "a" when there is VAT, "b" when VAT
	/// is zero and "c" when forceUstFrei is set and there are exactly three parts. A name without
	/// "|" is returned unchanged.
	/// </summary>
	private string GetFinanzpositionsString(decimal ust, string kontoname, bool forceUstFrei)
	{
		if (kontoname.Contains("|")) {
			var splitted = kontoname.Split('|');
			if (forceUstFrei && splitted.Length == 3)
				kontoname = splitted[2];
			else
				kontoname = ust == 0 ? splitted[1] : splitted[0];
		}
		return kontoname;
	}

	private void WriteLaufendeNummer(DataRow row)
	{
		// Either the row's LfdNummer formatted to seven digits or seven zeros.
		if (sap.LfdNummerAusgeben)
			write("{0:0000000}", row["LfdNummer"]);
		else
			write("0000000");
	}

	private void writeIdat(DataRow row)
	{
		// Builds one IDAT line for a posting. It overwrites the row's Betrag and Ust with the
		// computed gross amount and VAT, so the control lists show the exported values.
		streamWriter = streamWriterIDAT;

		var buDat = GetBuchungsDatum(row);
		var rechdat = GetRechnungsDatum(row);
		// Without a due date the invoice date is used; KOAS uses the posting date instead.
		var frist = row.IsNull("Frist") ? rechdat : (DateTime) row["Frist"];
		var storno = CreateRechnungsStorno(row);
		var rechnr = GetRechnungsNummer(storno);
		// Hyphens are removed before the prefix overlay; "$r" in the position text is replaced by
		// this value.
		var rn = rechnr.ToString().Replace("-", "");
		rn = AddVorsatzNr(rn);

		var positionsText = string.Empty;
		if (sap.Positionstext != null && sap.Positionstext != string.Empty) {
			positionsText = sap.Positionstext.Replace("$r", rn);
			positionsText = e.Konvertiere(positionsText, (int) row["#Auftrag"]);
		}

		// The amount is made positive; storno is signalled by DGUT and the Belegart, not by the
		// sign of the amount.
		var _betrag = (decimal) row["Betrag"];
		var ustSatz = (float) row["ustSatz"];
		_betrag = Math.Abs(_betrag);

		// Tax-exempt sovereign treatment needs a zero rate, an int Abgabeartnummer and that number
		// in the configured list.
		var exemptUstInhoheitlichenBereich =
			ustSatz == 0 &&
			row["Abgabeartnummer"] is int &&
			sap.GetAbgabeartenHoheitlicherBereich().Contains(row["Abgabeartnummer"].ToString());

		var useUstKeyForInhoheitlichenBereich =
			sap.PrüfeHoheitlichenKontenbereich &&
			sap.GetKontenHoheitlicherBereich().Contains(row["Buchungskonto"].ToString());

		var berechnung = new SFibuExport.SapUmsatzsteuerWerte(
			ustSatz,
			_betrag,
			exemptUstInhoheitlichenBereich,
			sap.UmsatzsteuerBGAAktiv,
			sap.UstSatzTabelleDef,
			useUstKeyForInhoheitlichenBereich
		);
		var _ust = berechnung.Umsatzsteuer;
		var ustKey = berechnung.UstKey;
		// Stored back into the row so that later steps, such as the HTML list, read the computed
		// values.
		row["Betrag"] = berechnung.BruttoBetrag;
		row["Ust"] = _ust;
		var konten = GetKonten(row, _ust);

		write(-8, sap.Systembezeichnung);

		// MandantIDAT, if set, replaces the general Mandant only in IDAT.
		var mandantId = string.IsNullOrEmpty(sap.MandantIDAT) ? sap.Mandant : sap.MandantIDAT;
		write(-3, mandantId);
		write("500");
		write(storno.IsStorniert ? "DGUT" : "DREC");
		write("ALLG");
		write(rechdat.ToString("yyyyMMdd"));

		WriteLaufendeNummer(row);

		var jahr = rechdat.Year;
		if (sap.Beginn_Haushaltsjahr != null && rechdat >= sap.Beginn_Haushaltsjahr)
			jahr++;
		write(jahr.ToString("0000"));
		if (sap.HostVerarbeitungAusgeben)
			write("D" + rechdat.ToString("yyyyMMdd"));
		else
			printSpaces(9);
		write(4, sap.Datenherkunft);
		write0(20, row["Buchungszeichen"].ToString().Replace(".", ""));
		printSpaces(4);
		if (sap.VeranlagungsjahrAusgeben)
			write(jahr.ToString("0000"));
		else
			printSpaces(4);
		printSpaces(4);
		write(-5, "EUR");
		// Adding 0.5 before the int cast rounds half up: 12.345 gives 1234.5 + 0.5 = 1235 cents.
		write0(16, ((int) (berechnung.BruttoBetrag * 100 + 0.5m)).ToString());
		if (sap.UstUndUstSchluesselAnzeigen) {
			// A zero rate leaves the VAT amount blank, or writes sixteen zeros for a storno when
			// StornoUstFreiBetragMitNullenFüllen is set; the key is written in both cases.
			if (ustSatz == 0) {
				if (sap.StornoUstFreiBetragMitNullenFüllen && storno.IsStorniert)
					write(new string('0', 16));
				else
					printSpaces(16);
			}
			else
				write0(16, ((int) (_ust * 100 + 0.5m)).ToString());

			write(ustKey);
		} else {
			printSpaces(18);
		}
		write(frist.ToString("yyyyMMdd"));
		write(-50, positionsText);
		printSpaces(1);
		printSpaces(1);
		write(-2, storno.IsStorniert ? sap.BelegartStorno : sap.BelegartRechnung);
		printSpaces(1);
		printSpaces(1);

		// On the first line of an invoice this field holds the invoice number, unless it is a
		// storno and StornierungInVvRefAusgeben is off. In every other case it holds the storno's
		// invoice number (with prefix) or stays empty, as
		// StornierungsRechnungsnummerInVvRefAusgeben decides.
		write(-35, !folgezeile && (!storno.IsStorniert || sap.StornierungInVvRefAusgeben) ? rn : !sap.StornierungsRechnungsnummerInVvRefAusgeben ? string.Empty : GetStornoRechnungsnummer(storno) ?? string.Empty);

		// The second reference field gets the number only on the first line of a storno, and only
		// if neither DisableKVREF nor StornierungInVvRefAusgeben is set.
		write(-35, storno.IsStorniert && !folgezeile && !sap.DisableKVREF && !sap.StornierungInVvRefAusgeben ? rn : string.Empty);
		printSpaces(1);
		write(-4, sap.Buchungskreis);

		// konten[1] fills either the 10-character Auftrag field or the 12-character account field;
		// the other gets null, which Format turns into blanks.
		var sapAuftragsnr = sap.Kostenstelle_statt_Auftrag ? konten[1] : null;
		var sapKonto = !sap.Kostenstelle_statt_Auftrag ? konten[1] : null;

		write(Format(sapAuftragsnr, sap.AuftragKostenstelleAusgabe, 10));
		write(Format(sapKonto, sap.AuftragKostenstelleAusgabe, 12));

		var sapKost2 = konten[2];
		// An empty value is replaced by ten spaces before write0.
		if (sapKost2.Length == 0)
			sapKost2 = new string(' ', 10);
		write0(10, sapKost2);
		write(-24, konten[3]);
		printSpaces(16);
		if (sap.KameraleFinanzpositionAusgeben)
			write(-24, konten[0]);
		else
			printSpaces(24);
		printSpaces(2);
		printSpaces(4);
		printSpaces(1);
		printSpaces(8);
		write(-4, sap.Ortskennziffer);
		printSpaces(15);
		printSpaces(5);
		printSpaces(3);
		printSpaces(3);
		printSpaces(2);
		write(buDat.ToString("yyyyMMdd"));
		write(buDat.ToString("yyyyMMdd"));

		var steuerZeichenPos = 524;
		// The 81 blanks plus the one-character MerkmalEA give the 82 taken from steuerZeichenPos.
		if (!string.IsNullOrEmpty(sap.MerkmalEA))
		{
			printSpaces(81);
			write(-1, sap.MerkmalEA);
			steuerZeichenPos -= 82;
		}
		if (sap.SteuerzeichenAusgabe)
			write(steuerZeichenPos, "/");
		write("\r\n");
		kontrolliste.Add(row);
		// Marks the following lines of the same invoice, until FlushRechnung resets the flag.
		folgezeile = true;
	}

	private string GetStornoRechnungsnummer(RechnungsStorno storno)
	{
		var rechnunsgnummer = storno?.RechnungsNummer.ToString();
		return rechnunsgnummer == null ? null : AddVorsatzNr(rechnunsgnummer);
	}

	/// <summary>
	/// Writes the number over the right end of the prefix when the prefix is longer: prefix
	/// "RE000000" and number "1234" give "RE001234". A number as long as the prefix or longer is
	/// returned unchanged.
	/// </summary>
	private string AddVorsatzNr(string rechnr)
	{
		if (sap.Rechnumvorsatz.Length > rechnr.Length) {
			var rechdat = new System.Text.StringBuilder(sap.Rechnumvorsatz);
			for (var i = 0; i < rechnr.Length; i++)
				rechdat[sap.Rechnumvorsatz.Length - rechnr.Length + i] = rechnr[i];
			rechnr = rechdat.ToString();
		}
		return rechnr;
	}

	/// <summary>
	/// Splits the account string on "/". Example: "A/B" becomes "A/B///" and then
	/// ["A","B","","",""], and "1234" becomes "///1234" and then ["","","","1234"]. In both cases
	/// at least four parts exist, so indexes 0 to 3 are always valid. All parts are trimmed before
	/// they are returned.
	/// </summary>
	private string[] GetKonten(DataRow row, decimal ust)
	{
		var kontieren = string.Empty;

		if (row.Table.Columns.Contains("Finanzposition")) {
			kontieren = row["Finanzposition"].ToString();
		}

		if (kontieren.Length == 0) {
			kontieren = row["Fipos"].ToString();
		}

		kontieren = GetFinanzpositionsString(ust, kontieren, (bool) row["UstFrei"]);
		// With zero VAT a configured tax-free Finanzposition replaces the value chosen from the
		// row.
		if (ust == 0 && sap.FinanzpositionUstfrei.Length > 0)
			kontieren = sap.FinanzpositionUstfrei;

		if (kontieren.Contains("/")) {
			kontieren += "///";
		} else {
			kontieren = "///" + kontieren;
		}

		var konten = kontieren.Split("/".ToCharArray());
		if (sap.KontonamenAusgeben != KontonamenAusgabe1.aus)
		{
			var kn = row["Kontoname"].ToString();
			kn = GetFinanzpositionsString(ust, kn, (bool) row["UstFrei"]);
			if (kn.Trim().Length > 0)
			{
				switch (sap.KontonamenAusgeben)
				{
					case KontonamenAusgabe1.als_Auftrag:
						konten[1] = kn;
						break;
					case KontonamenAusgabe1.als_Sachkonto:
						konten[2] = kn;
						break;
					// Only the non-empty parts of a slash-separated Kontoname replace the matching
					// positions, so "/X" replaces only konten[1].
					case KontonamenAusgabe1.als_Finanzposition:
						kn += "///";
						var kns = kn.Split("/".ToCharArray());
						for (var i = 0; i < konten.Length && i < kns.Length; i++)
							if (kns[i].Length > 0)
								konten[i] = kns[i];
						break;
				}
			}
		}

		if (sap.SachkontoAusZusAuftragsdaten)
		{
			konten[2] = GetSachkontoFromAuftrag(row);
		}

		for (var i = 0; i < konten.Length; i++)
			konten[i] = konten[i].Trim();

		return konten;
	}

	private string GetSachkontoFromAuftrag(DataRow row)
	{
		var sachkonto = string.Empty;
		if (row.Table.Columns.Contains("Sachkonto"))
			sachkonto = row["Sachkonto"].ToString();
		return sachkonto;
	}

	private DateTime GetRechnungsDatum(DataRow row)
	{
		return (DateTime) row["Datum"];
	}

	/// <summary>
	/// Empty text gives range blanks. Otherwise MitFührendenNullen selects GetLeadingCharString
	/// with '0', and any other setting selects GetFollowingCharString with ' '.
	/// </summary>
	private string Format(string text, RangeFormat rangeFormat, int range)
	{
		var rs = new System.Text.StringBuilder();
		if (string.IsNullOrEmpty(text)) {
			rs.Append(new string(' ', range));
		} else {
			rs.Append(rangeFormat == RangeFormat.MitFührendenNullen ? GetLeadingCharString('0', range, text) : GetFollowingCharString(' ', range, text));
		}
		return rs.ToString();
	}

	private void WriteSabu(DataRow row)
	{
		if (IsSabuAusgabe(row))
			writeSabu(row);
	}

	/// <summary>
	/// With an Auftrag Sachkonto check configured, only rows whose Sachkonto matches go to SABU.
	/// Without it, internal invoices go there, and with Sabu_inklusive_Buchzeichen in SABU mode
	/// every row does.
	/// </summary>
	private bool IsSabuAusgabe(DataRow row)
	{
		return ShouldAuftragsSachkontoBeVerified() && IsSabuAuftragsSachkonto(row) ||
		       !ShouldAuftragsSachkontoBeVerified() && (ShouldSabuWriteExterneRechnung() || IsInterneRechnung(row));
	}

	private bool IsSabuAuftragsSachkonto(DataRow row)
	{
		return GetSachkontoFromAuftrag(row) == sap.Sabu_AuftragsSachkontoForWriting;
	}

	private bool ShouldAuftragsSachkontoBeVerified()
	{
		return sap.SachkontoAusZusAuftragsdaten && !string.IsNullOrEmpty(sap.Sabu_AuftragsSachkontoForWriting);
	}

	private bool ShouldSabuWriteExterneRechnung()
	{
		return sap.AusgabeformatFürInterneRechnungen == AusgabeFormatInterneRechnungen.SABU &&
		       sap.Sabu_inklusive_Buchzeichen;
	}

	/// <summary>
	/// IDAT gets exactly the rows for which IsSabuAusgabe is false. Without the Sachkonto check an
	/// internal invoice therefore never reaches IDAT, whatever the output format.
	/// </summary>
	private void WriteIdat(DataRow row)
	{
		if (!IsSabuAusgabe(row))
			writeIdat(row);
	}

	/// <summary>
	/// Fills a SabuType per row and lets the FieldDescriptorConverter serialize it into a single
	/// record line; LFD_DS takes countSabu before the increment, starting at 0.
	/// </summary>
	private void writeSabu(DataRow row)
	{
		streamWriter = streamWriterSabu;

		var storno = CreateRechnungsStorno(row);
		var rechnr = GetRechnungsNummer(row);
		var konten = GetKonten(row, rechnr);
		var auftragsNummer = GetAuftragsnummer(row);
		var sabuType = new SFibuExport.SabuType
		{
			SYSID = sap.Systembezeichnung,
			MDT_DS = sap.Mandant,
			LFD_DS = countSabu++,
			MERKMAL_SI = GetStornoMerkmal(storno),
			BUKRS = sap.Buchungskreis,
			BLDAT = GetRechnungsDatum(row),
			BUDAT = GetBuchungsDatum(row),
			BETRAG = GetBetragInCent(row),
			SGTXT = GetPositionstext(row, rechnr),
			KSTAR = sap.Sabu_Sachkonto,
			KOSTL = row["Kostenstelle"].ToString(),
			GKONT = GetSachkontoFromAuftrag(row),
			GKOSTL = GetSabuKonto(konten),
			AUFNR = auftragsNummer
		};

		var serialized = (string) converter.ConvertTo(sabuType, typeof(string));
		write(serialized);
		writeLineFeed();

		kontrolliste.Add(row);
	}

	/// <summary>
	/// With Sabu_inklusive_Buchzeichen the second Kostenträger part is used, otherwise the third.
	/// </summary>
	private string GetSabuKonto((string field1, string field2, string field3) konten)
	{
		return sap.Sabu_inklusive_Buchzeichen ? konten.field2 : konten.field3;
	}

	private string GetAuftragsnummer(DataRow row)
	{
		if (!sap.Sabu_Auftragsnummer_ausgeben)
			return string.Empty;
		return string.IsNullOrEmpty(sap.Auftragsnr) ? row.GetValue<string>("auftragsnummerMitAbschnitt") : sap.Auftragsnr;
	}

	/// <summary>
	/// SABUMerkmalSI.SAStorno swaps the codes: invoices get "SE" and stornos "SA"; with any other
	/// setting invoices get "SA" and stornos "SE".
	/// </summary>
	private string GetStornoMerkmal(RechnungsStorno storno)
	{
		return storno.IsStorniert ? GetStornoMerkmal() : GetRechnungMerkmal();
	}

	private string GetRechnungMerkmal()
	{
		return sap.Sabu_Merkmal_SI == SABUMerkmalSI.SAStorno ? "SE" : "SA";
	}

	private string GetStornoMerkmal()
	{
		return sap.Sabu_Merkmal_SI == SABUMerkmalSI.SAStorno ? "SA" : "SE";
	}

	/// <summary>
	/// Rows without a Kostenträger are skipped. A non-zero VAT rate aborts the export with an
	/// exception.
	/// </summary>
	private void writeKOAS(DataRow row)
	{
		var kostenTraeger = row["Kostenträger"].ToString();
		if (kostenTraeger.Length == 0)
			return;

		(kostenTraeger + "/").Split("/".ToCharArray());
		if ((float) row["ustSatz"] != 0)
			throw new ApplicationException("Rechnungen ohne Buchungszeichen dürfen keine Umsatzsteuer enthalten!");

		streamWriter = streamWriterKOAS;

		var buDat = GetBuchungsDatum(row);
		var frist = row.IsNull("Frist") ? buDat : (DateTime) row["Frist"];
		var rechnr = GetRechnungsNummer(row);
		GetBetrag(row);

		var konten = GetKonten(row, rechnr);

		write(-3, sap.Mandant);
		write(-4, sap.Buchungskreis);
		write(-10, konten.field1.PadLeft(10, '0'));
		// count numbers the KOAS records of a run, beginning at 0.
		write0(6, count++);
		write("SE");
		// GetBetragInCent cuts off instead of rounding: 12.349 gives 1234, while IDAT rounds.
		write0(16, GetBetragInCent(row));
		write(buDat.ToString("yyyyMMdd"));
		printSpaces(10);
		write(-12, sap.Auftragsnr);
		printSpaces(24);

		write(-10, konten.field2.PadLeft(10, '0'));

		write(frist.ToString("yyyyMMdd"));
		write(buDat.ToString("yyyyMMdd"));
		write("EUR  ");
		printSpaces(12);
		printSpaces(3);
		printSpaces(24);
		printSpaces(16);
		printSpaces(24);
		printSpaces(16);
		printSpaces(16);
		write(-50, GetPositionstext(row, rechnr));
		write("YS");
		write(-10, konten.field3);
		printSpaces(12);
		printSpaces(24);
		writeLineFeed();

		kontrolliste.Add(row);
	}

	/// <summary>
	/// The Kostenträger must split into exactly three "/" parts. Otherwise it returns three empty
	/// strings when Sabu_inklusive_Buchzeichen is set, and throws with the invoice number when it
	/// is not.
	/// </summary>
	private (string field1, string field2, string field3) GetKonten(DataRow row, long rechnr)
	{
		var kostenTraeger = row["Kostenträger"].ToString().Split("/".ToCharArray());

		if (kostenTraeger.Length != 3)
		{
			if (sap.Sabu_inklusive_Buchzeichen)
				return ("", "", "");
			throw new ApplicationException($"Rechnung {rechnr}: Konto des Kostenträgers enthält keine gültige Definition für KSTAR/GKONT/KOSTL");
		}
		return (kostenTraeger[0], kostenTraeger[1], kostenTraeger[2]);
	}

	private string GetPositionstext(DataRow row, long rechnr)
	{
		var positionsText = string.Empty;
		if (sap.Positionstext != null && sap.Positionstext != string.Empty)
		{
			positionsText = sap.Positionstext.Replace("$r", rechnr.ToString());
			positionsText = e.Konvertiere(positionsText, (int)row["#Auftrag"]);
		}

		return positionsText;
	}

	private decimal GetBetrag(DataRow row)
	{
		return (decimal) row["Betrag"];
	}

	/// <summary>
	/// The cast to int drops fractions of a cent: 19.999 gives 1999.
	/// </summary>
	private int GetBetragInCent(DataRow row)
	{
		return (int) (Math.Abs(GetBetrag(row)) * 100);
	}

	private DateTime GetBuchungsDatum(DataRow row)
	{
		return (DateTime) row["BuchDatum"];
	}

	/// <summary>
	/// Resets the first-line flag before the base class finishes the invoice, so the next invoice
	/// starts with a first line.
	/// </summary>
	protected override void FlushRechnung(DataRow fibuRow)
	{
		folgezeile = false;
		base.FlushRechnung(fibuRow);
	}

	/// <summary>
	/// Duplicates, for example from invoices with several lines, are removed once for all formats.
	/// A final run uses the base Protokoll, a trial run a text file; CSV and HTML files are
	/// optional.
	/// </summary>
	public override void WriteReport()
	{
		var list = Distinct(kontrolliste);
		if (endgültig)
			Protokoll("SAP MDAT/IDAT", list);
		else
			WriteTxtProtokoll("SAP MDAT-IDAT", list);

		if(sap.KontrolllisteCsvErzeugen)
			WriteCsvProtokoll("SAP MDAT-IDAT", list);

		if (sap.KontrolllisteHtmlErzeugen)
			WriteHtmlProtokoll(list);
	}

	private void WriteTxtProtokoll(string schnittstellenBez, List<DataRow> kontrolliste)
	{
		var fileName = $"Kontroll-Liste {schnittstellenBez}{DateTime.Now:yyyyMMddHHmm}.txt";
		var filePath = Path.Combine(fibupfad, fileName);
		var result = GetTxtProtokoll(schnittstellenBez, kontrolliste);
		WriteStringToFile(result, filePath);
	}

	private void WriteHtmlProtokoll(List<DataRow> kontrolliste)
	{
		const string schnittstellenBez = "SAP";
		var fileName = $"Kontroll-Liste {schnittstellenBez}{DateTime.Now:yyyyMMddHHmm}.html";
		var filePath = Path.Combine(fibupfad, fileName);
		var result = GetHtmlProtokoll(schnittstellenBez, kontrolliste);
		WriteStringToFile(result, filePath);
	}

	protected string GetHtmlProtokoll(string schnittstellenBez, List<DataRow> rowList)
	{
		var result = new System.Text.StringBuilder();
		// In the interpolated string the doubled braces yield literal CSS braces.
		result.Append($"<HTML>{Environment.NewLine}<head>{Environment.NewLine}    <style>{Environment.NewLine}      .newpage {{ page-break-before: always }}{Environment.NewLine}    </style>{Environment.NewLine}</head>{Environment.NewLine}<BODY>");

		if (!sap.SplitKontrollListe)
		{
			CreateKontrollListeFromRowList(schnittstellenBez, rowList, result, DateTime.Now);
		}
		else
		{
			CreateEinzelAusgabeFromGroupList(schnittstellenBez, rowList, result);
		}

		result.Append("</BODY></HTML>");

		return result.ToString();
	}

	private static string GetVgArt(DataRow row)
	{
		// This reads characters 2 to 5 of the Buchzeichen, which is the four-digit Abgabeart in
		// "5.0012.…". Rows with a Buchzeichen shorter than six characters get an empty VG-Art.
		var buchungszeichen = row["Buchungszeichen"].ToString();
		return buchungszeichen.Length < 6 ? string.Empty : buchungszeichen.Substring(2, 4);
	}

	/// <summary>
	/// Writes one list per VG-Art with a page break after each, then a summary table with the gross
	/// total per VG-Art and a footer over all rows; every section shares one timestamp.
	/// </summary>
	private void CreateEinzelAusgabeFromGroupList(string schnittstellenBez, List<DataRow> rowList,
	                                              System.Text.StringBuilder builder)
	{
		var timeStamp = DateTime.Now;
		foreach (var vgArt in GetVgArtList(rowList))
		{
			var rowsInVgArt = rowList.Where(row => GetVgArt(row) == vgArt).ToList();
			CreateKontrollListeFromRowList(schnittstellenBez, rowsInVgArt, builder, timeStamp);
			builder.Append($"<div class=newpage></div>");
		}

		builder.Append($"<H1>Datenträgerbegleitschein vom {timeStamp}</H1>");
		// Rows are grouped by the VG-Art read from the Buchzeichen; rows whose Buchzeichen is too
		// short are summed under the empty key.
		var statistik = rowList.GroupBy(row => GetVgArt(row))
		                       .Select(g => new
		                        {
			                        Art = GetVgArt(g.First()),
			                        Brutto = g.Sum(r => GetBruttoFrom(r)),
			                        Anzahl = g.Count()
		                        })
		                       .ToList();
		builder.Append(
			$@"
	<BR>
	<TABLE border=1>
		<TR>
			<TH>VG / VG-Art</TH>
			<TH>Summe (EUR)</TH>
		</TR>
	");

		// The doubled braces in this interpolated text become {0} and {1}, which string.Format
		// fills per row.
		var protoRow = $@"
		<TR>
			<TD>{{0}}</TD>
			<TD>{{1}}</TD>
		</TR>
	";

		foreach (var summe in statistik)
		{
			builder.Append(string.Format(protoRow, summe.Art, summe.Brutto));
		}

		AddFooter(statistik.Sum(summe=>summe.Anzahl), builder, statistik.Sum(summe=>summe.Brutto));
	}

	private List<string> GetVgArtList(List<DataRow> rowList)
	{
		return rowList.Select(row => GetVgArt(row)).Distinct().ToList();
	}

	private void CreateKontrollListeFromRowList(string schnittstellenBez, List<DataRow> rowList,
	                                            System.Text.StringBuilder builder, DateTime zeitStempel)
	{
		builder.Append($"<H1>Kontroll-Liste {schnittstellenBez} vom {zeitStempel}</H1>");
		builder.Append($"<H2>Geschäftsjahr {stichtag.Year}</H2>");
		builder.Append(
			$@"
	<BR>
	<TABLE border=1>
		<TR>
			<TH>VG / VG-Art</TH>
			<TH>Hauptvorgang IDAT /<BR>Buchungsart ZSTP</TH>
			<TH>Betrag (EUR)</TH>
			<TH>Fällig</TH>
			<TH>Name / Firma, Anschrift<BR>Bankverbindung<BR>(MDAT, BDAT)</TH>
			<TH>Positionstext (IDAT)</TH>
		</TR>
	");
		var protoRow = $@"
		<TR>
			<TD>{{0}}</TD>
			<TD>{{1}}</TD>
			<TD>{{2}}</TD>
			<TD>{{3}}</TD>
			<TD nowrap>{{4}}{{5}}</TD>
			<TD>{{6}}</TD>
		</TR>
	";

		Decimal summe;
		summe = 0;
		// Sums the gross amounts of all rows for the footer; stornos with negative amounts lower
		// the total.
		foreach (var row in rowList)
		{
			var betrag = GetBruttoFrom(row);
			var rn = GetRechnungsNummer(row);
			var name = GetNameFrom(row);

			summe += betrag;
			// The kind of entry follows the sign of the gross amount: negative gives DGUT,
			// anything else DREC.
			var stornoKz = betrag < 0 ? "DGUT" : "DREC";
			var frist = (row["Frist"] is DateTime) ? ((DateTime) row["Frist"]).ToShortDateString() : "";
			var adresse = new[]{name, $"{row["Strasse"]} {row["Hausnr"]}".Trim(), $"{row["Plz"]} {row["Ort"]}".Trim()};
			// Trimming the characters ',' and ' ' removes separators left at the ends by empty
			// parts, so an empty name does not start the address with ", ".
			var sAdresse = string.Join(", ", adresse).Trim(", ".ToCharArray());
			var bank = new[]{row["Kontonr"].ToString(), row["banknr"].ToString(), row["Bank"].ToString()};
			var sBank = string.Join(", ", bank).Trim(", ".ToCharArray());
			// The bank details are added to the address cell after a semicolon, and only when
			// there are any.
			if (!string.IsNullOrEmpty(sBank))
				sBank = ";" + sBank;
			builder.Append(string.Format(protoRow, row["Buchungszeichen"], stornoKz, betrag.ToString("n"), frist,
			                             sAdresse, sBank, rn));
		}

		AddFooter(rowList.Count, builder, summe);
	}

	private void AddFooter(int anzahlDatensätze, System.Text.StringBuilder builder, Decimal summe)
	{
		const string footer = @"
		</TABLE>
		<BR>
		Summe: {0}<BR>
		Anzahl Datensätze: {1}<BR>
		<BR>
		<BR>
		<BR>
		<BR>
		<BR>
		<TABLE border=0>
			<TR>
				<TD width=300px>
					<HR>
				</TD>
				<TD width=100px>
				</TD>
				<TD width=300px>
					<HR>
				</TD>
			</TR>
			<TR>
				<TD nowrap align='center'>
					&nbsp;sachlich und rechnerisch richtig&nbsp;
				</TD>
				<TD>
				</TD>
				<TD nowrap align='center'>
					&nbsp;zur Annahme angeordnet&nbsp;
				</TD>
			</TR>
		</TABLE>
		";
		// The total is formatted as currency of the current culture and the record count is shown
		// as given.
		builder.Append(string.Format(footer, summe.ToString("C"), anzahlDatensätze));
	}
}

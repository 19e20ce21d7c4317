/*
 * Builds invoice documents for this billing control and prepares the data they print.
 * CreateRechnungsOptionen gathers shares, template variables, bookings, revenue accounts and
 * cost-regulation details into one RechnungsOptionen, and CreateRechnungsdokument hands that to a
 * correspondence assistant to get an invoice ID. An invoice table exported as HTML is merged into
 * an RTF template at the "[#Rechnungstabelle#]" placeholder, either in memory with the DevExpress
 * document server or through Word automation over the clipboard. The remaining methods set up,
 * filter and reload the expense and hours tables, and create the calculation that each table row
 * is assigned to when none exists yet.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.RTF;
using VELVORA.GEObüro.Events;
using VELVORA.GEObüro.Mircosoft.Office;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using Microsoft.Office.Interop.Word;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator, IAddBerechnung, IKoStatParameter, IXRechnungParameter
{
	/// <summary>
	/// Runs the correspondence assistant for one invoice and returns the ID that GetRechnungsID
	/// produces; the using declaration disposes the assistant once the method ends.
	/// </summary>
	private int CreateRechnungsdokument(RechnungsOptionen optionen, Action<string> onParserEnde)
	{
		using GBSchriftverkehrAssistent schriftverkehrsAssistent = schriftverkehrsManager.GetNewSchriftverkehrsAssistent(showPrintDialog: false, FormDetail);
		// Subscribed before GetRechnungsID is called so the caller's callback is in place for
		// whatever that call triggers.
		schriftverkehrsAssistent.ParserEnd += onParserEnde;
		schriftverkehrsAssistent.AddObjekt(new AbrechnungsObjekt(this));
		RechnungsAusgabe rechnungsAusgabe = (RechnungsAusgabe)comboBoxAusgabe.SelectedValue;
		schriftverkehrsAssistent.Text = rechnungsAusgabe.Name;
		// An offer number is only looked up for final invoices and offers, and only when the
		// selected item in the rate combo is an offer with a real number (NummerID above -1).
		if (rechnungsAusgabe.Rechnungsart == RechnungsArten.Schlußrechnung || rechnungsAusgabe.Rechnungsart == RechnungsArten.Angebot)
		{
			GBComboBoxRechnungsdaten.RechnungsdatenComboItem rechnungsdatenComboItem = (GBComboBoxRechnungsdaten.RechnungsdatenComboItem)comboBoxAnsatz.SelectedItem;
			if (rechnungsdatenComboItem.Art == GBComboBoxRechnungsdaten.RechnungsdatenComboItem.ART.Angebot && rechnungsdatenComboItem.NummerID > -1)
			{
				optionen.Angebotsnummer = GetAngebotsnummer(rechnungsdatenComboItem.NummerID);
			}
		}
		int rechnungID = GetRechnungsID(schriftverkehrsAssistent, optionen);
		schriftverkehrsAssistent.Close();
		return rechnungID;
	}

	/// <summary>
	/// Replaces every placeholder in the RTF template with the HTML file's content and overwrites
	/// the template file with the result.
	/// </summary>
	private void InsertHtmlIntoRtfByDevExpress(string htmlDatei, string tmpVorlage)
	{
		using RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
		richEditDocumentServer.LoadDocument(tmpVorlage, DocumentFormat.Rtf);
		ReplaceWithClipboard(richEditDocumentServer, "[#Rechnungstabelle#]", htmlDatei);
		WriteRtfTo(tmpVorlage, richEditDocumentServer);
	}

	private void WriteRtfTo(string tmpVorlage, RichEditDocumentServer rtfEdit)
	{
		string contents = rtfEdit.Document.RtfText.Replace("\\u228", "").Replace("\\u196", "").Replace("\\u246", "")
			.Replace("\\u214", "")
			.Replace("\\u252", "")
			.Replace("\\u220", "")
			.Replace("\\u223", "")
			.Replace("\\u8220", "")
			.Replace("\\u8221", "");
		// Encoding.Default writes with the system's ANSI code page, which matches the escape
		// removal above.
		File.WriteAllText(tmpVorlage, contents, Encoding.Default);
	}

	/// <summary>
	/// Inserts the HTML file's content directly with InsertDocumentContent rather than going
	/// through the clipboard. Each pass searches again because the previous insertion has shifted
	/// positions.
	/// </summary>
	private void ReplaceWithClipboard(RichEditDocumentServer rtfEdit, string text, string htmlFile)
	{
		DocumentRange[] foundRanges;
		DocumentRange documentRange = null;
		do
		{
			// A pass that finds nothing jumps via continue to the while condition, which then ends
			// the loop because foundRanges is empty.
			foundRanges = rtfEdit.Document.FindAll(text, SearchOptions.None);
			if (foundRanges.Length == 0)
			{
				continue;
			}
			DocumentRange range = foundRanges[0];
			// On the first pass documentRange is null, so any match counts as new. If the first
			// match ends where the last insertion ended, documentRange is set to null, which stops
			// the loop instead of replacing the same spot again.
			if (range.End != documentRange?.End)
			{
				rtfEdit.Document.Selection = range;
				rtfEdit.Document.Delete(range);
				// The range was just deleted, so range.Start is the insertion point;
				// KeepSourceFormatting keeps the HTML table's own formatting.
				rtfEdit.Document.InsertDocumentContent(range.Start, htmlFile, DocumentFormat.Html, InsertOptions.KeepSourceFormatting);
				documentRange = range;
			}
			else
			{
				documentRange = null;
			}
		}
		while (documentRange != null && foundRanges.Length != 0);
	}

	/// <summary>
	/// Does nothing when no Word instance is available. Otherwise it does the replacement and then
	/// shuts that instance down.
	/// </summary>
	private void InsertHtmlIntoRtfByWord(string htmlDatei, string tmpVorlage)
	{
		Microsoft.Office.Interop.Word.Application wordInstance = wordHelper.WordInstance;
		if (wordInstance != null)
		{
			ErsetzeRechnungstabellen(tmpVorlage, htmlDatei);
			object Missing = global::System.Reflection.Missing.Value;
			// Marking the Normal template as saved keeps Quit from prompting to save it; the three
			// Missing arguments keep Word's default quit options.
			wordInstance.NormalTemplate.Saved = true;
			wordInstance.Quit(ref Missing, ref Missing, ref Missing);
			Marshal.ReleaseComObject(wordInstance);
			wordInstance = null;
		}
	}

	/// <summary>
	/// A load and save round trip through the DevExpress server rewrites the template's RTF and
	/// then applies the same escape removal as WriteRtfTo.
	/// </summary>
	private void MakeRtfWordCompatible(string tmpVorlage)
	{
		using RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
		richEditDocumentServer.LoadDocument(tmpVorlage, DocumentFormat.Rtf);
		WriteRtfTo(tmpVorlage, richEditDocumentServer);
	}

	/// <summary>
	/// DirectoryInfo.Create also creates any missing parent folders, so a company subfolder two
	/// levels down is made in one call.
	/// </summary>
	private void CreateAbrechnungsmodulSubFolderIfNotExist()
	{
		DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(GEObüroMain.TempVerzeichnis, GetAbrechnungsmodulSubfolder()));
		if (!directoryInfo.Exists)
		{
			directoryInfo.Create();
		}
	}

	/// <summary>
	/// Returns "Abrechnungsmodule" or, when the main form's company filter has a selected value
	/// above -1, "Abrechnungsmodule" combined with that company's Kurzname, for example
	/// Abrechnungsmodule\ABC.
	/// </summary>
	private string GetAbrechnungsmodulSubfolder()
	{
		string subfolder = "Abrechnungsmodule";
		if (GEObüroMain.gbform.FirmaFilterCombobox != null && (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue > -1)
		{
			ComboBoxEditWrapper.SQLComboItem firmaItem = (ComboBoxEditWrapper.SQLComboItem)GEObüroMain.gbform.FirmaFilterCombobox.SelectedItem;
			subfolder = Path.Combine(subfolder, firmaItem.Kurzname);
		}
		return subfolder;
	}

	/// <summary>
	/// Collects everything the invoice generator needs. Bookings are read from the billing helper's
	/// booking list, so the calculations must already be up to date. It throws ApplicationException
	/// when a service has no account.
	/// </summary>
	private RechnungsOptionen CreateRechnungsOptionen(bool voransicht)
	{
		decimal betrag = new ÜbernahmeConverter().GetBetrag(AnsatzKonfigurationen.ÜbernahmegebührenAutomatik);
		// Both shares default to 1, so the whole amount goes to this cost bearer. With a split by
		// total, a total share of 3 and a bearer share of 1 give ZählerAnteil "1" and NennerAnteil
		// "3".
		float nennerAnteil = 1f;
		float zählerAnteil = 1f;
		if (AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Gesamtsumme)
		{
			nennerAnteil = AufteilungsBerechnung.AufteilungsManager.GesamtAufteilung.GetGesamtAnteilsWert();
			zählerAnteil = AufteilungsBerechnung.AufteilungsManager.GesamtAufteilung.GetAnteilsWert(AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerID);
		}
		RechnungsAusgabe rechnungsAusgabe = comboBoxAusgabe.SelectedValue as RechnungsAusgabe;
		// ISNULL turns a missing revenue account on the order type into -1, so Convert.ToInt32
		// always receives a number.
		string cmdText = "select ISNULL(#Konto#Erlöskonto,-1) as #Konto\r\n\t\t\t\t\t\t\t\t\t\t\t\tFROM gbauftragsart \r\n\t\t\t\t\t\t\t\t\t\t\t\tinner join gbauftrag on gbauftrag.#auftragsart=gbauftragsart.ID \r\n\t\t\t\t\t\t\t\t\t\t\t\tWHERE gbauftrag.ID=" + AuftragsID;
		int auftragsartErlöskonto = Convert.ToInt32(GBDB.Instance.CreateCommand(cmdText).ExecuteScalar());
		TypeConverter converter = TypeDescriptor.GetConverter(typeof(RechnungsArten));
		RechnungsOptionen rechnungsOptionen = new RechnungsOptionen((int)ds.Tables[0].Rows[0]["ID"])
		{
			AbschnittVon = 0,
			NennerAnteil = nennerAnteil.ToString(),
			ZählerAnteil = zählerAnteil.ToString(),
			Voransicht = voransicht,
			Ansatz = AnsatzKonfigurationen.Ansatznummer,
			Ansatzname = (AnsatzKonfigurationen.Ansatzname ?? string.Empty),
			AuftragID = AuftragsID,
			Rechnungsart = rechnungsAusgabe.Rechnungsart,
			RechnungsartName = converter.ConvertToString(rechnungsAusgabe.Rechnungsart),
			UstAlt = (UstAbrechnung_ == UstAbrechnung.alt),
			ÖRF = IsÖrf,
			IstVzaNetto = (GEObüroMain.GBEinstellungen.Anrechnung == GEObüroEinstellungen.ANRECHNUNG.Nettobetrag),
			AuftragsartErlöskonto = auftragsartErlöskonto,
			Aufteilung = GetDefaultAufteilung(),
			KoDatum = StandardAbrechnungsmodul.Instance.Datum,
			KoDatumGesetz = StandardAbrechnungsmodul.Instance.DatumInkraft,
			KoGVBLDatum = StandardAbrechnungsmodul.Instance.GesetzUndVerordnungsblattDatum,
			KoLand = StandardAbrechnungsmodul.Instance.Land,
			AbzurechnendeNebenkostenIDs = GetIDs(NebenkostenTable, AnsatzKonfigurationen.Nebenkostenautomatik),
			AbzurechnendeTagezeilenIDs = GetIDs(StundenTable, AnsatzKonfigurationen.Stundenautomatik)
		};
		// The German and English variable names carry the same values, so templates in either
		// language find them.
		rechnungsOptionen.VariablenHash.Add("uebernahmeinfo", betrag.ToString("F2"));
		rechnungsOptionen.VariablenHash.Add("feeforassumptioninfo", betrag.ToString("F2"));
		// With the Übernahme automation set to Nein the fee variables are empty strings, so the
		// template prints nothing. Otherwise they hold the amount in currency format.
		string übernahmegebühr = (AnsatzKonfigurationen.ÜbernahmegebührenAutomatik == AnsatzKonfigurationen.Automatik.Nein) ? "" : betrag.ToString("C");
		rechnungsOptionen.VariablenHash.Add("uebernahmegeb", übernahmegebühr);
		rechnungsOptionen.VariablenHash.Add("feeforassumption", übernahmegebühr);
		GesamtSummenBerechnung gesamtSummenBerechnung = abrechnungsartenListe.AbrechnungsHelper.GetStandardBerechnung(StandardAbrechnungsmodul.GesamtsummeGuid) as GesamtSummenBerechnung;
		// Sums of the sovereign (ÖRF) part and of the other services from the total-sum
		// calculation, in currency format.
		rechnungsOptionen.VariablenHash.Add("sumörfnet", gesamtSummenBerechnung.SummeHoheitlich.ToString("C"));
		rechnungsOptionen.VariablenHash.Add("sumsonnet", gesamtSummenBerechnung.SummeSonstiges.ToString("C"));
		if (AbrechnungsartBerechnung.BerechnungsInfo.Ausgabe.Rechnungsart == RechnungsArten.Angebot)
		{
			// Unless the rounding goes out through the template command, both variables show zero
			// in currency format instead of being left out. The template can therefore use them in
			// any case.
			rechnungsOptionen.VariablenHash.Add("endbetrag_gerundet", (GEObüroMain.GBEinstellungen.AusgabeAngebotRundungen2 == AusgabeRundung.über_Vorlagenkommando) ? GesamtSummenBerechnung.RundungGesamtBetragStatic.ToString("C") : 0m.ToString("C"));
			rechnungsOptionen.VariablenHash.Add("rundungsbetrag", (GEObüroMain.GBEinstellungen.AusgabeAngebotRundungen2 == AusgabeRundung.über_Vorlagenkommando) ? GesamtSummenBerechnung.RundungsBetragStatic.ToString("C") : 0m.ToString("C"));
		}
		VorschussAbschlagBerechnung vorschussAbschlagBerechnung = null;
		// Only the first advance/instalment calculation is used. Its selected invoice IDs are
		// joined with tabs, for example {12, 15} gives "12\t15" after the trailing tab is cut off.
		foreach (AbrechnungsartBerechnung abrechnungsartBerechnung in Berechnungen)
		{
			if (abrechnungsartBerechnung is VorschussAbschlagBerechnung)
			{
				vorschussAbschlagBerechnung = (VorschussAbschlagBerechnung)abrechnungsartBerechnung;
				int[] rechnungsIDAuswahl = vorschussAbschlagBerechnung.RechnungsIDAuswahl;
				// With no selected invoices Vza stays unset, but the calculation is still kept for
				// GetAbschlagskonto below.
				if (rechnungsIDAuswahl.Length == 0)
				{
					break;
				}
				StringBuilder stringBuilder = new StringBuilder();
				foreach (int rechnungsID in rechnungsIDAuswahl)
				{
					stringBuilder.Append(rechnungsID);
					stringBuilder.Append('\t');
				}
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Length--;
				}
				rechnungsOptionen.Vza = stringBuilder.ToString();
				break;
			}
		}
		rechnungsOptionen.VuInfoBetrag = GetVuInfoBetrag();
		// Values from the calculations in the billing list win over the standard module's defaults
		// set in the initializer.
		GetKoDetails(voransicht, out string koDatum, out string koDatumGesetz, out string koGVBLDatum, out string koLand);
		// The dates are overwritten together but the country separately, because an article
		// calculation sets only the country and clears the dates.
		if (koDatum != null)
		{
			rechnungsOptionen.KoDatum = koDatum;
			rechnungsOptionen.KoDatumGesetz = koDatumGesetz;
			rechnungsOptionen.KoGVBLDatum = koGVBLDatum;
		}
		if (koLand != null)
		{
			rechnungsOptionen.KoLand = koLand;
		}
		decimal übernahmeSumme = default(decimal);
		foreach (AbrechnungsartBerechnung.CalculateItem buchungsListe in abrechnungsartenListe.AbrechnungsHelper.BuchungsListe)
		{
			// A booking needs either a revenue account Guid or a module account ID; if both are
			// missing, the message names the service and its parent service.
			if (buchungsListe.Erlöskonto == Guid.Empty && !buchungsListe.Berechnung.ModulKontoId.HasValue)
			{
				throw new ApplicationException(string.Format(ml.ml_string(4649, "Der Leistung '{0} - {1}' oder deren  Hauptleistung '{2} - {3}' wurde kein Konto zugewiesen."), buchungsListe.Berechnung.Paragraph, buchungsListe.Berechnung.Name, buchungsListe.Berechnung.Owner.Paragraph, buchungsListe.Berechnung.Owner.Name));
			}
			// The flag passed after the booking type is true only for normal or reduced VAT.
			rechnungsOptionen.AddBuchungErlösKonto(buchungsListe.Buchungsbetrag, AbrechnungsartBerechnung.GetSteuersatz(buchungsListe.Umsatzsteuer, UstAbrechnung_), buchungsListe.Erlöskonto, buchungsListe.Buchungsart, buchungsListe.Umsatzsteuer == Umsatzsteuer.Normal || buchungsListe.Umsatzsteuer == Umsatzsteuer.Verringert, buchungsListe.Berechnung.ModulKontoId, buchungsListe.Berechnung);
			// Only bookings from takeover calculations add to the amount written into
			// uebernahmeinfokt with two decimals.
			if (buchungsListe.Berechnung is ÜbernahmeBerechnung)
			{
				übernahmeSumme += buchungsListe.Buchungsbetrag;
			}
		}
		rechnungsOptionen.VariablenHash.Add("uebernahmeinfokt", übernahmeSumme.ToString("F2"));
		// When an instalment account is found, instalment bookings are always moved to it; revenue
		// bookings are moved as well only on an instalment invoice.
		int? abschlagskonto = GetAbschlagskonto(rechnungsOptionen, vorschussAbschlagBerechnung);
		if (abschlagskonto.HasValue)
		{
			if (rechnungsOptionen.Rechnungsart == RechnungsArten.Abschlagsrechnung)
			{
				rechnungsOptionen.ReplaceKontoInErlösen(abschlagskonto.Value);
			}
			rechnungsOptionen.ReplaceKontenInAbschlägen(abschlagskonto.Value);
		}
		// The booking list is only shown to super users or when the KOMASTER licence module is
		// active.
		if (GEObüroMain.IsSuperUser || GEObüroMain.LizenzManager.Module.KOMASTER)
		{
			ShowBuchungen(rechnungsOptionen.Buchungen);
		}
		return rechnungsOptionen;
	}

	/// <summary>
	/// Prefers the instalment account from the advance/instalment calculation and otherwise falls
	/// back to the booking account the options map to that calculation's revenue account, or to
	/// Guid.Empty when there is none. Returns null when neither exists.
	/// </summary>
	private int? GetAbschlagskonto(IRechnungsOptionen optionen, VorschussAbschlagBerechnung vorschussAbschlag)
	{
		if (optionen.Rechnungsart == RechnungsArten.Abschlagsrechnung && vorschussAbschlag == null)
		{
			// An instalment invoice without a selected calculation gets a new, initialised one
			// from the standard module, so an account can still be found.
			vorschussAbschlag = (VorschussAbschlagBerechnung)AbrechnungsartenListe.AbrechnungsHelper.StandardAbrechnungsmodul.CreateBerechnung("c8d24009-febd-4f6a-bcc3-66fe7b0fa671");
			vorschussAbschlag.InitBerechnung();
		}
		int? buchungskonto = optionen.GetBuchungskonto((vorschussAbschlag != null) ? vorschussAbschlag.ErlösKontoID : Guid.Empty);
		int? abschlagskonto = vorschussAbschlag?.GetAbschlagskonto();
		if (!abschlagskonto.HasValue)
		{
			return buchungskonto;
		}
		return abschlagskonto;
	}

	private decimal GetVuInfoBetrag()
	{
		return new UnterlagenConverter().GetBetrag(AnsatzKonfigurationen.UnterlagenAutomatik);
	}

	/// <summary>
	/// Walks the billing list and reports the date, law date, gazette date and country of the cost
	/// regulation that applies. Results stay null when no row supplies them.
	/// </summary>
	private void GetKoDetails(bool voransicht, out string koDatum, out string koDatumGesetz, out string koGVBLDatum, out string koLand)
	{
		koDatum = null;
		koDatumGesetz = null;
		koGVBLDatum = null;
		koLand = null;
		IAbrechnungsmodul abrechnungsmodul = null;
		foreach (DataRow row in abrechnungsartenListe.DataTable.Rows)
		{
			// Rows without a calculation object are skipped.
			if (!(row["_AbrechnungsartBerechnung"] is AbrechnungsartBerechnung abrechnungsartBerechnung))
			{
				continue;
			}
			IAbrechnungsmodul buchungsAbrechnungsmodul = abrechnungsartBerechnung.GetBuchungsAbrechnungsmodul();
			if (buchungsAbrechnungsmodul is ÖRFModul)
			{
				// Two different ÖRF modules in one invoice are an error unless the setting allows
				// combining cost regulations.
				if (!GEObüroMain.GBEinstellungen.AllowKombinationInRechnungen && abrechnungsmodul != null && abrechnungsmodul != buchungsAbrechnungsmodul)
				{
					throw new ApplicationException(ml.ml_string(4650, "Sie dürfen Kostenordnungen in Rechnungen nicht kombinieren."));
				}
				abrechnungsmodul = buchungsAbrechnungsmodul;
				koDatum = buchungsAbrechnungsmodul.Datum;
				koGVBLDatum = buchungsAbrechnungsmodul.GesetzUndVerordnungsblattDatum;
				koDatumGesetz = buchungsAbrechnungsmodul.DatumInkraft;
				koLand = buchungsAbrechnungsmodul.Land;
				// In a preview and for final invoices or offers, the first ÖRF module decides and
				// the scan stops. Otherwise, without permission to combine, the scan goes on so a
				// second, different ÖRF module still raises the exception above; later rows may
				// also overwrite the values.
				if (!voransicht && Ausgabe.Rechnungsart != RechnungsArten.Schlußrechnung && Ausgabe.Rechnungsart != RechnungsArten.Angebot)
				{
					if (GEObüroMain.GBEinstellungen.AllowKombinationInRechnungen)
					{
						break;
					}
					continue;
				}
				break;
			}
			// An article calculation sets the country to "LV" and clears the two dates, leaving
			// the gazette date as it was; later rows overwrite earlier ones.
			if (abrechnungsartBerechnung is ArtikelBerechnung)
			{
				koLand = "LV";
				koDatum = null;
				koDatumGesetz = null;
			}
			else if (buchungsAbrechnungsmodul is IKostenordnung)
			{
				koDatum = buchungsAbrechnungsmodul.Datum;
				koDatumGesetz = buchungsAbrechnungsmodul.DatumInkraft;
				koGVBLDatum = buchungsAbrechnungsmodul.GesetzUndVerordnungsblattDatum;
				koLand = buchungsAbrechnungsmodul.Land;
			}
		}
	}

	/// <summary>
	/// Word must first copy the HTML document to the clipboard, because the paste step inserts
	/// whatever the clipboard holds at each placeholder. The Word window is shown or hidden
	/// according to the settings.
	/// </summary>
	private void ErsetzeRechnungstabellen(string tmpVorlage, string htmlDatei)
	{
		((_Application)wordHelper.WordInstance).Visible = GEObüroMain.GBEinstellungen.WordFensterAnzeige;
		CopyAllFromDocument(htmlDatei);
		PasteOnDocument(tmpVorlage, "[#Rechnungstabelle#]");
	}

	/// <summary>
	/// Opens the template in Word and, for each search text, replaces one match at a time with the
	/// clipboard content. The document is saved after each paste and then closed and released.
	/// </summary>
	private void PasteOnDocument(string tmpVorlage, params string[] findTexts)
	{
		Microsoft.Office.Interop.Word.Document document = wordHelper.OpenDocument(tmpVorlage);
		Selection selection = ((_Application)wordHelper.WordInstance).Selection;
		foreach (string findText in findTexts)
		{
			// The search wraps around the document, so the loop runs until no match is left
			// anywhere.
			while (FindInWord(selection, findText))
			{
				selection.PasteAndFormat(WdRecoveryType.wdFormatOriginalFormatting);
				// After a paste the selection is collapsed behind the inserted content, so End is
				// at least Start and the paragraph marks next to it are checked.
				if (selection.End >= selection.Start)
				{
					DeleteLastReturn(selection);
				}
				((_Document)document).Save();
			}
		}
		((_Document)document).Close();
		Marshal.ReleaseComObject(document);
		document = null;
	}

	/// <summary>
	/// Removes a paragraph mark directly before and one directly after the selection end, dropping
	/// empty lines left around the pasted table.
	/// </summary>
	private void DeleteLastReturn(Selection selection)
	{
		Range previousChar = GetCharFromSelection(selection, -1);
		DeleteReturn(previousChar);
		Range nextChar = GetCharFromSelection(selection, 1);
		DeleteReturn(nextChar);
	}

	/// <summary>
	/// Returns a one-character range next to the selection end; with End 120, an offset of -1 gives
	/// 119 to 120 and an offset of 1 gives 120 to 121.
	/// </summary>
	private Range GetCharFromSelection(Selection selection, int offset)
	{
		int start = selection.End;
		int end = selection.End;
		if (offset < 0)
		{
			start += offset;
		}
		else
		{
			end += offset;
		}
		return ((_Document)selection.Document).Range(start, end);
	}

	/// <summary>
	/// Deletes the character only if it is a paragraph mark.
	/// </summary>
	private void DeleteReturn(Range lastChar)
	{
		if (lastChar.Text == "\r")
		{
			lastChar.Delete();
		}
	}

	/// <summary>
	/// Copies the whole HTML document to the clipboard through the Word selection, then closes and
	/// releases the document.
	/// </summary>
	private void CopyAllFromDocument(string htmlDatei)
	{
		Microsoft.Office.Interop.Word.Document document = wordHelper.OpenDocument(htmlDatei);
		((_Application)wordHelper.WordInstance).Selection.WholeStory();
		((_Application)wordHelper.WordInstance).Selection.Copy();
		((_Document)document).Close();
		Marshal.ReleaseComObject(document);
	}

	/// <summary>
	/// Runs Word's find-and-replace on the selection and returns whether a match was found.
	/// Replacing the first match with an empty string leaves the selection at that spot, ready for
	/// the paste.
	/// </summary>
	private bool FindInWord(Selection selection, string findText)
	{
		object replaceWith = "";
		object replace = WdReplace.wdReplaceOne;
		object forward = true;
		object wrap = WdFindWrap.wdFindContinue;
		object format = false;
		object matchKashida = false;
		object matchAlefHamza = false;
		object ignoreSpace = false;
		object ignorePunct = false;
		object matchCase = false;
		// ExecuteOld is invoked by reflection with positional arguments, so this array order
		// decides each value's meaning and must not be changed.
		object[] parameters = new object[11]
		{
			findText,
			matchCase,
			ignorePunct,
			ignoreSpace,
			matchAlefHamza,
			matchKashida,
			forward,
			wrap,
			format,
			replaceWith,
			replace
		};
		return (bool)selection.Find.GetType().InvokeMember("ExecuteOld", BindingFlags.InvokeMethod, null, selection.Find, parameters);
	}

	/// <summary>
	/// Rebinds the expense and hours grids to their helpers and installs filters driven by the rate
	/// configuration.
	/// </summary>
	private void InitRechnungsdaten()
	{
		// Earlier filters and helpers are detached first; the new ones are registered afterwards
		// so the next call can detach them again.
		eventDisposer.Detach();
		gridControlContainerNebenkosten.Init(NebenkostenTableHelper);
		gridControlContainerStunden.Init(StundenTableHelper);
		AnsatzKonfigurationen.SetRechnungsdatenTables(NebenkostenTable, StundenTable);
		StundenTableHelper.Filter = new RechnungsdatenDataViewFilter
		{
			Parameter = AnsatzKonfigurationen
		};
		NebenkostenTableHelper.Filter = new NebenkostenDataViewFilter
		{
			Parameter = AnsatzKonfigurationen
		};
		StundenTableHelper.SetFilter();
		NebenkostenTableHelper.SetFilter();
		eventDisposer.Add(StundenTableHelper.Filter);
		eventDisposer.Add(NebenkostenTableHelper.Filter);
		eventDisposer.Add(StundenTableHelper);
		eventDisposer.Add(NebenkostenTableHelper);
		// Module calculations are reset before rows are selected automatically, so the selection
		// starts from a clean state.
		AbrechnungsartenListe.AbrechnungsHelper.ResetModulBerechnungen();
		AutoSetNebenkosten(AnsatzKonfigurationen.NebenkostenAutoAuswahl);
		// The second and third calls limit the auto-selection to the rows whose Nebenkostenart is
		// 2 or 1.
		AutoSetNebenkosten(AnsatzKonfigurationen.NebenkostenAutoÜbernahmegebühr, "[#Nebenkostenart] = " + 2);
		AutoSetNebenkosten(AnsatzKonfigurationen.NebenkostenAutoUnterlagen, "[#Nebenkostenart] = " + 1);
	}

	/// <summary>
	/// Ja always selects the rows; Neu selects them only for a new record. Any pending grid edit is
	/// committed first so the selection sees the current values.
	/// </summary>
	private void AutoSetNebenkosten(AnsatzKonfigurationen.AutoAuswahl auswahl, string rowFilter = null)
	{
		if (auswahl == AnsatzKonfigurationen.AutoAuswahl.Ja || (isNeu && auswahl == AnsatzKonfigurationen.AutoAuswahl.Neu))
		{
			gridControlContainerNebenkosten.GridControl.MainView.UpdateCurrentRow();
			SetAuswahl(NebenkostenTableHelper, rowFilter);
		}
	}

	/// <summary>
	/// Finds the expense calculation for this expense type, VAT rate and booking type, or adds one
	/// from the standard module and rebuilds the helper. If the added item is not a
	/// NebenkostenBerechnung, the finder searches again after the rebuild; the result can still be
	/// null.
	/// </summary>
	public NebenkostenBerechnung GetNebenkostenBerechnung(int nebenkostenartID, Umsatzsteuer ust, Buchungsart buchungsart)
	{
		INebenkostenFinder nebenkostenFinder = new NebenkostenFinderFactory().CreateFinder(abrechnungsartenListe.AbrechnungsHelper, nebenkostenartID, ust, buchungsart);
		NebenkostenBerechnung nebenkostenBerechnung = nebenkostenFinder.Find();
		if (nebenkostenBerechnung == null)
		{
			nebenkostenBerechnung = AddAbrechnung(nebenkostenFinder.GetGuid(), StandardAbrechnungsmodul.Instance, true) as NebenkostenBerechnung;
			abrechnungsartenListe.AbrechnungsHelper.Rebuild();
		}
		if (nebenkostenBerechnung == null)
		{
			nebenkostenBerechnung = nebenkostenFinder.Find();
		}
		return nebenkostenBerechnung;
	}

	/// <summary>
	/// Returns the first staff-group time calculation and adds one from the standard module when
	/// there is none. The result can be null if adding it fails.
	/// </summary>
	public AbrechnungsartBerechnung GetStundenBerechnung()
	{
		MitarbeitergruppenZeitabrechnung mitarbeitergruppenZeitabrechnung = abrechnungsartenListe.AbrechnungsHelper.GetFirstBerechnungOfType<MitarbeitergruppenZeitabrechnung>() as MitarbeitergruppenZeitabrechnung;
		if (mitarbeitergruppenZeitabrechnung == null)
		{
			AddAbrechnung("72de8ba8-f8dd-426c-8438-a4aa15f54d0c", StandardAbrechnungsmodul.Instance, true);
			abrechnungsartenListe.AbrechnungsHelper.Rebuild();
			mitarbeitergruppenZeitabrechnung = (abrechnungsartenListe.AbrechnungsHelper.GetFirstBerechnungOfType<MitarbeitergruppenZeitabrechnung>() as MitarbeitergruppenZeitabrechnung);
		}
		return mitarbeitergruppenZeitabrechnung;
	}

	public void CreateAuftragsDatenTables()
	{
		// Each expense row is matched to its calculation through the callback; Equals(true) also
		// treats a DBNull flag as not revenue without a cast error.
		InitDatenTables(NebenkostenTableHelper, delegate(DataRow row)
		{
			// The "_Erlöse" flag turns revenue rows into Erlös and all other rows into Auslagen.
			Buchungsart buchungsart = row["_Erlöse"].Equals(true) ? Buchungsart.Erlös : Buchungsart.Auslagen;
			return GetNebenkostenBerechnung((int)row["#Nebenkostenart"], (Umsatzsteuer)row["_UstSatz"], buchungsart);
		});
		InitDatenTables(StundenTableHelper, (DataRow row) => GetStundenBerechnung());
	}

	/// <summary>
	/// Reloads both tables and, if the calculation form is open, passes the new tables to it so it
	/// shows the same data.
	/// </summary>
	public void RefreshDatenTables()
	{
		RefreshDatenTables(NebenkostenTableHelper);
		RefreshDatenTables(StundenTableHelper);
		if (abrechnungsartForm != null && abrechnungsartForm.Visible)
		{
			abrechnungsartForm.RefreshNebenkostenTable(NebenkostenTableHelper.DataTable);
			abrechnungsartForm.RefreshStundenTable(StundenTableHelper.DataTable);
		}
	}

	private void InitDatenTables(RechnungsdatenTableHelper helper, RechnungsdatenTableHelper.ZuweisungsBerechnungsCallback zuweisungsBerechnung)
	{
		// RechnungsdatenID is turned into an int with Convert.ToInt32 before the helper loads the
		// rows for this order.
		helper.Init(Convert.ToInt32(RechnungsdatenID), AuftragsID, zuweisungsBerechnung);
	}

	/// <summary>
	/// Loads into a new DataTable and hands it to the helper, which updates its own table from it.
	/// </summary>
	public void RefreshDatenTables(RechnungsdatenTableHelper helper)
	{
		DataTable dataTable = new DataTable();
		helper.LoadTable(dataTable);
		helper.RefreshTable(dataTable);
	}
}

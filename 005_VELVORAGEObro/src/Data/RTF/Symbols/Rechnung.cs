/*
 * Supplies the invoice and offer values that an RTF letter template asks for, and writes the
 * finished invoice or offer to the database inside the letter's transaction. The constructor fixes
 * the invoice options and the order IDs. InitSchriftverkehr then attaches this object and its
 * transaction handlers to the letter assistant. StartSchriftverkehr checks the total, assigns a
 * number and renders the template, and each macro symbol in the template calls one of the handler
 * methods listed in Symbole. When the transaction starts, the handlers save the process, invoice,
 * credited advances and bookings. On rollback, unused numbers go back to the settings counters.
 * The fields rechnungsnummer, angebotsnummer and überschreiben carry that state from numbering
 * through saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Autofac;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.AuftragAdresse.Behaviors;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using SchriftNET;

namespace VELVORA.GEObüro.Data.RTF.Symbols {
	public class Rechnung : Objekt {
		/// <summary>
		/// Zero means no invoice number has been assigned yet; the save, rollback and title code
		/// all test for that.
		/// </summary>
		long rechnungsnummer;
		long angebotsnummer;
		public int RechnungsID { get; private set; }

		public long Rechnungsnummer
		{
			get { return rechnungsnummer; }
		}

		protected override string tablename {
			get { return null; }
		}
		protected override string select {
			get { return null; }
		}

		/// <summary>
		/// Process record for the invoice, created in InitSchriftverkehr; RechnungsFrist can change
		/// its deadline while the template renders.
		/// </summary>
		Vorgang rechvorgang;
		/// <summary>
		/// Order ID as first passed in the options, kept before getAuftragIDs may replace the
		/// options' AuftragID with a section's ID.
		/// </summary>
		int hauptauftragID;

		/// <summary>
		/// Comma-separated order IDs spliced into IN (...) lists when marking items billed and
		/// locking orders.
		/// </summary>
		string abschnittIDs;

		GBSchriftverkehrAssistent schrift;
		/// <summary>
		/// True only when the constructor built the options itself from the booking file; it
		/// switches booking sums, the overwrite check and the lookup of existing IDs.
		/// </summary>
		bool v2;
		string buchZeichen;
		int? _kostenstelle;
		IRechnungsOptionen rechnungsOptionen;
		/// <summary>
		/// Set by rechnungsNummerSetzen when a number passed in from the template refers to an
		/// existing invoice or offer that is rewritten, so existing rows are updated and the number
		/// is not returned to the counter on rollback.
		/// </summary>
		bool überschreiben;
		/// <summary>
		/// Guards OnBeforeTransactionCommit so the title is extended only once.
		/// </summary>
		bool textWasSet;

		/// <summary>
		/// Builds a new table on each call, mapping every macro name to its handler and its
		/// parameter types; several names share RechnungsPosten, which tells them apart by the
		/// symbol's name.
		/// </summary>
		protected override ObjektSymbol[] Symbole {
			get {
				return new ObjektSymbol[] {
					 new ObjektSymbol("rechnungsid", new ResultFunktion(ControlID), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.Int }),
					 new ObjektSymbol("rechnungsvariable", new ResultFunktion(RechnungsVariable), new Symbol.ParamTypen[] { Symbol.ParamTypen.String }),
					 new ObjektSymbol("_rechdat", new ResultFunktion(RechnungsDatum)),
					 new ObjektSymbol("_leistdat", new ResultFunktion(LeistungsDatum)),
					 new ObjektSymbol("rechart", new ResultFunktion(RechnungsArt)),
                     new ObjektSymbol("_kodatum", new ResultFunktion(KostenordnungsDatum)),
					 new ObjektSymbol("kogdatum", new ResultFunktion(KostenordnungsInkraftSeit)),
					 new ObjektSymbol("kogvbldatum", new ResultFunktion(KostenordnungsGesetzUndVerordnungsblattDatum)),
                     new ObjektSymbol("land", new ResultFunktion(KostenordnungsLand), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("vuinfo", new ResultFunktion(VuInfoBetrag)),
					 new ObjektSymbol("rechnr", new ResultFunktion(RechnungsNummer)),
					 new ObjektSymbol("angebotsnummer", new ResultFunktion(AngebotsNummer)),
					 new ObjektSymbol("bestellnummer", new ResultFunktion(Bestellnummer)),
					 new ObjektSymbol("geschäftsnummer", new ResultFunktion(Geschäftsnummer)),
					 new ObjektSymbol("projektnummer", new ResultFunktion(Projektnummer)),
					 new ObjektSymbol("xrechnungbem", new ResultFunktion(XRechnungBemerkung)),
					 new ObjektSymbol("vertragsnummer", new ResultFunktion(Vertragsnummer)),
					 new ObjektSymbol("abrechnungszeitraumvon", new ResultFunktion(AbrechnungszeitraumVon)),
					 new ObjektSymbol("abrechnungszeitraumbis", new ResultFunktion(AbrechnungszeitraumBis)),
					 new ObjektSymbol("erechnungformat", new ResultFunktion(ERechnungFormat)),
					 new ObjektSymbol("erechnungzahlungsbedingung", new ResultFunktion(ERechnungZahlungsbedingung)),
					 new ObjektSymbol("bt", new ResultFunktion(Bt), new Symbol.ParamTypen[] { Symbol.ParamTypen.Int }),
					 new ObjektSymbol("rechfrist", new ResultFunktion(RechnungsFrist), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.Datum | Symbol.ParamTypen.Int }),
					 new ObjektSymbol("anteilzaehler", new ResultFunktion(AnteilZähler)),
					 new ObjektSymbol("anteilnenner", new ResultFunktion(AnteilNenner)),
					 new ObjektSymbol("buchzeichen", new ResultFunktion(BuchZeichen), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("kostenstelle", new ResultFunktion(Kostenstelle), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("erlöskonto", new ResultFunktion(ErlösKonto), new Symbol.ParamTypen[] { Symbol.ParamTypen.Int }),
					 new ObjektSymbol("ustsatz", new ResultFunktion(UstSatz), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("euroausgeben", new ResultFunktion(EuroAusgeben)),
					 new ObjektSymbol("gesamterl", new ResultFunktion(RechnungsPosten), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("gesamtausp", new ResultFunktion(RechnungsPosten), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("gesamtust", new ResultFunktion(RechnungsPosten), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("vza_netto", new ResultFunktion(RechnungsPosten), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("vza_ust", new ResultFunktion(RechnungsPosten), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),	//DevQ70904
					 new ObjektSymbol("vza_ustfrei", new ResultFunktion(RechnungsPosten), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),	//DevQ82743
					 new ObjektSymbol("ustfreierloese", new ResultFunktion(RechnungsPosten), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("ustfreiauslagen", new ResultFunktion(RechnungsPosten), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("sumörfnet", new ResultFunktion(SumÖrfNet), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("sumsonnet", new ResultFunktion(SumSonNet), new Symbol.ParamTypen[] { Symbol.ParamTypen.Optional | Symbol.ParamTypen.String }),
					 new ObjektSymbol("_dm", new ResultFunktion(DMKonvert), new Symbol.ParamTypen[] { Symbol.ParamTypen.Double }),
				};
			}
		}

		/// <summary>
		/// Matches the symbol name against the German key or its entry in enTranslation; when the
		/// key has no entry, translatedName stays null and only the exact German name matches.
		/// </summary>
		private bool Is(string name, string expect) {
			string translatedName;
			enTranslation.TryGetValue(expect, out translatedName);
			return name == expect || name == translatedName;
		}

		public string SumÖrfNet(ObjektSymbol s) {
			// A value stored in the variable hash wins; otherwise a formatted zero is returned.
			if(!rechnungsOptionen.VariablenHash.ContainsKey("sumörfnet"))
				return Objekt.MoneyFormat(0M);
			return rechnungsOptionen.VariablenHash["sumörfnet"].ToString();
		}

		public string SumSonNet(ObjektSymbol s) {
			if(!rechnungsOptionen.VariablenHash.ContainsKey("sumsonnet"))
				return Objekt.MoneyFormat(0M);
			return rechnungsOptionen.VariablenHash["sumsonnet"].ToString();
		}

		/// <summary>
		/// Booking sums are used for the second version of the booking data, for the simple invoice
		/// form and for every name other than vza_netto or vza_ust; only those two names, in the
		/// remaining cases, are computed from the billing tree. For example, with v2 false and the
		/// form "Einfache Rechnung", vza_netto reaches CalcBeträge, which adds credited advances
		/// only for v2, so it yields zero.
		/// </summary>
		public string RechnungsPosten(ObjektSymbol s) {
			string name = s.Name;
			if (v2 || IsEinfacheRechnung() || !IsVorschussAbschlagKommandoForNettoOrUst(name)){
				return CalcBeträge(name);
			}
			return CalcVorschussAbschlagNettoUst(name);
		}

		private bool IsEinfacheRechnung() {
			return rechnungsOptionen.Formular == "Einfache Rechnung";
		}

		private bool IsVorschussAbschlagKommandoForNettoOrUst(string name){
			return IsVzaNettoKommando(name) || IsVzaUstKommando(name);
		}

		private bool IsVzaUstKommando(string name) {
			return Is(name, "vza_ust");
		}

		/// <summary>
		/// Adds up the amounts of one category across all bookings: tax-free and taxable revenue
		/// and expenses are split by UstPfllichtig, and both VAT kinds go into gesamtust. Credited
		/// advances count with reversed sign, so a credited net of 200 gives -200.
		/// Abschlag_angerechnet adds nothing, and an unknown booking kind aborts with an exception.
		/// </summary>
		private string CalcBeträge(string name) {
			decimal ergebnis = 0.0M;
			foreach (ISchriftverkehrsBuchung buchungInterface in rechnungsOptionen.Buchungen) {
				// The cast requires every booking in the options to be a Buchung; any other
				// implementation throws InvalidCastException.
				Buchung buchung = (Buchung)buchungInterface;
				decimal betrag = buchung.Betrag;
				switch (buchung.Buchungsart) {
					case BuchungsArt_V2.Erlös:
						if (Is(name, "ustfreierloese"))
							if (!buchung.UstPfllichtig)
								ergebnis += betrag;
						if (Is(name, "gesamterl"))
							if (buchung.UstPfllichtig)
								ergebnis += betrag;
						break;
					case BuchungsArt_V2.Auslagen:
						if (Is(name, "ustfreiauslagen"))
							if (!buchung.UstPfllichtig)
							    ergebnis += betrag;
						if (Is(name, "gesamtausp"))
						    if(buchung.UstPfllichtig)
						        ergebnis += betrag;
						break;
					case BuchungsArt_V2.Umsatzsteuer_nachgefordert:
					case BuchungsArt_V2.Umsatzsteuer:
						if (Is(name, "gesamtust"))
							ergebnis += betrag;
						break;
					case BuchungsArt_V2.Abschlag_angerechnet_netto:
						if (v2) //in SQL-Version schon abgezogen
							if (Is(name, "vza_netto"))
								ergebnis += -betrag;
						break;
					case BuchungsArt_V2.Umsatzsteuer_angerechnet:
						if (v2)
							if (Is(name, "vza_ust"))
								ergebnis += -betrag;
						break;
					case BuchungsArt_V2.Abschlag_angerechnet:
						break;
					default:
						throw new ApplicationException("ungültige Buchungsart");
				}
			}
			return Objekt.MoneyFormat(ergebnis);
		}

		/// <summary>
		/// Chooses net or VAT from each node and sums over all advance computations of the current
		/// billing info, using the recursive helpers below.
		/// </summary>
		private string CalcVorschussAbschlagNettoUst(string name){
			Func<INettoUstBetrag, decimal> calc;
			if(IsVzaNettoKommando(name)){
				calc = b => b.NettoBetrag;
			} else{
				calc = b => b.UstBetrag;
			}
			IEnumerable<AbrechnungsartBerechnung> berechnungen = AbrechnungsartBerechnung.BerechnungsInfo.Berechnungen.OfType<VorschussAbschlagBerechnung>();
			return Objekt.MoneyFormat(GetNettoOrUstBetrag(berechnungen, calc));
		}

		private bool IsVzaNettoKommando(string name) {
			return Is(name, "vza_netto");
		}

		/// <summary>
		/// Every advance and every node below it is summed with the same sign, and the total is
		/// negated, as CalcBeträge negates the credited bookings. Example: an advance of net 100
		/// with a child of 30 gives -(100 + 30) = -130. A null list counts as 0.
		/// </summary>
		private decimal GetNettoOrUstBetrag(IEnumerable<AbrechnungsartBerechnung> berechnungen, Func<INettoUstBetrag, decimal> calc){
			if(berechnungen == null){
				return 0.00M;
			}
			IEnumerable<INettoUstBetrag> source = berechnungen.OfType<INettoUstBetrag>();
			decimal result = 0.00M;
			foreach(INettoUstBetrag item in source){
				result -= GetNettoOrUstBetrag(item, calc);
			}
			return result;
		}

		private decimal GetNettoOrUstBetrag(INettoUstBetrag item, Func<INettoUstBetrag, decimal> calc){
			decimal result = calc(item);
			VorschussAbschlagBerechnung vzaBerechnung = item as VorschussAbschlagBerechnung;
			// Nodes whose IsEmptyState is set contribute only their own amount; their children and
			// virtual children are skipped.
			if(vzaBerechnung != null && !vzaBerechnung.IsEmptyState){
				result -= GetNettoOrUstBetrag(vzaBerechnung.Children, calc);
				result -= GetNettoOrUstBetrag(vzaBerechnung.VirtualChildren, calc);
			}
			return result;
		}

		/// <summary>
		/// Plain total of all booking amounts, credited advances included; it drives the
		/// zero-invoice warning, the zero-invoice end date and the stored offer amount.
		/// </summary>
		private decimal RechnungsSumme()
		{
			decimal result = 0.0M;
			foreach (ISchriftverkehrsBuchung buchungInterface in rechnungsOptionen.Buchungen)
			{
				Buchung buchung = (Buchung)buchungInterface;
				result += buchung.Betrag;
			}
			return result;
		}

		/// <summary>
		/// The next advance number is one more than the count of invoices of the main order with
		/// process type 3, not counting the current invoice number; two earlier advances give 3.
		/// </summary>
		private string getAbschlagsnummer() {
			string cmd = "select count(*)+1 as Anzahl from gbvorgang join gbrechnung on #vorgang=gbvorgang.id where #vorgangsart = 3 and gbrechnung.#auftrag = " + hauptauftragID.ToString() + "and gbrechnung.Nummer != " + rechnungsnummer.ToString();
			return Convert.ToInt32(GBDB.Instance.CreateCommand(cmd).ExecuteScalar()).ToString();
		}

		/// <summary>
		/// Looks the name up first in the variable hash, then treats abschlagsnummer specially, and
		/// then, outside the old version, reads a public instance property of RechnungsOptionen of
		/// that name, ignoring case.
		/// </summary>
		public string RechnungsVariable(ObjektSymbol s) {
			string name = ((string)s.GetParameter(0)).ToLower();
			string value = "";
			//Zuerst im VariablenHash suchen
			if (rechnungsOptionen.VariablenHash.ContainsKey(name))
				return rechnungsOptionen.VariablenHash[name].ToString();
			// This name is counted in the database each time it is asked for and is never taken
			// from the options.
			if (name == "abschlagsnummer")
				return getAbschlagsnummer();
			//Danach im RechnungsOptionen-Objekt
			if (!rechnungsOptionen.AlteVersion) {
				PropertyInfo pi = typeof(RechnungsOptionen).GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
				object theValue = null;
				if (pi == null) {
					// Names with no matching property fall back to these two fixed cases; any
					// other name leaves theValue null.
					switch (name.ToLower()) {
						case "adr_zwischen":
							theValue = rechnungsOptionen.ÜberZwischenempfänger;
							break;
						case "__koformat":
							theValue = "%V.%2N";
							break;
						}
					}
				else {
					theValue = pi.GetValue(rechnungsOptionen, null);
				}
				// Booleans render as "J" or "N"; any other non-null value uses ToString, so an
				// empty string property also counts as unknown below.
				if (theValue is bool) {
					value = ((bool)theValue) ? "J" : "N";
				} else if (theValue != null) {
					value = theValue.ToString();
				}
			}
			// Every empty result reports a hint to the letter, apart from ansatzname, which may be
			// empty.
			if (value == "" && name.ToLower() != "ansatzname") {
				s.Schrift.Hinweis(string.Format(ml.ml_string(2682, "Rechnungsvariable '{0}' unbekannt"), name));
			}
			return value;
		}
		public string UstSatz(ObjektSymbol s) {
			// Parameter "V" selects the reduced rate, and only outside the old version; any other
			// or missing parameter gives the normal rate.
			if (!rechnungsOptionen.AlteVersion && s.ParameterDefined(0) && s.GetParameter(0).ToString() == "V") 
				return rechnungsOptionen.UstSatzVerringert.ToString();
			else
				return rechnungsOptionen.UstSatz.ToString();
		}
		/// <summary>
		/// Drops everything from the first "(" on and trims, so "Schlußrechnung (KO)" becomes
		/// "Schlußrechnung"; a "(" at position zero is kept, because pos must be greater than 0.
		/// </summary>
		public string RechnungsArt(ObjektSymbol s) {
			string result = rechnungsOptionen.RechnungsartName;
			int pos = result.IndexOf("(");
			if (pos > 0) result = result.Substring(0, pos);
			return result.Trim();
		}
		public string KostenordnungsLand(ObjektSymbol s) {
			// Parameter "k" (any case) returns the stored short code; otherwise the code is
			// replaced by its full name from the cost regulation manager, and a null code stays
			// null.
			bool kurz = false;
			if (s.ParameterDefined(0))
				kurz = ((string)s.GetParameter(0)).ToLower() == "k";
			string result = rechnungsOptionen.KoLand;
			if (!kurz && result != null)
				result = (string)GEObüroMain.gbform.KostenordnungsManager.KONamen[result];
			return result;
		}
		public string KostenordnungsDatum(ObjektSymbol s){
            // The string "01.01.1900" marks an unset date and is returned as an empty string;
            // SpeichereRechnung relies on this to store DBNull.
            if (rechnungsOptionen.KoDatum != "01.01.1900") {
                return rechnungsOptionen.KoDatum;
            }

            return string.Empty;
		}

		public string KostenordnungsInkraftSeit(ObjektSymbol s){
			if(rechnungsOptionen.KoDatumGesetz != "01.01.1900") {
				return rechnungsOptionen.KoDatumGesetz;
			}
			return string.Empty;
		}

		public string KostenordnungsGesetzUndVerordnungsblattDatum(ObjektSymbol s){
			if(rechnungsOptionen.KoGVBLDatum != "01.01.1900") {
				return rechnungsOptionen.KoGVBLDatum;
			}
			return string.Empty;
		}

		public string VuInfoBetrag(ObjektSymbol s){
			// A value in the variable hash wins; otherwise the options' amount is formatted with
			// two decimals in the current culture, e.g. 12.5 gives "12.50".
			return rechnungsOptionen.VariablenHash.ContainsKey("vuinfo") ? rechnungsOptionen.VariablenHash["vuinfo"].ToString() : rechnungsOptionen.VuInfoBetrag.ToString("F2");
		}
		public string AnteilZähler(ObjektSymbol s) {
			return rechnungsOptionen.ZählerAnteil;
		}
		public string AnteilNenner(ObjektSymbol s) {
			return rechnungsOptionen.NennerAnteil;
		}
		/// <summary>
		/// Always answers "n", so templates never switch to euro output through this symbol.
		/// </summary>
		public string EuroAusgeben(ObjektSymbol s) {
			return "n";
		}
		public string RechnungsNummer(ObjektSymbol s) {
			return rechnungsnummer.ToString();
		}

		public string AngebotsNummer(ObjektSymbol s) {
			return angebotsnummer.ToString();
		}

		public string RechnungsDatum(ObjektSymbol s) {
			return rechnungsOptionen.RechnungsDatumString;
		}

		public string LeistungsDatum(ObjektSymbol s) {
			return rechnungsOptionen.LeistungsdatumString;
		}

		public string Geschäftsnummer(ObjektSymbol s) {
			return rechnungsOptionen.XRechnungGeschäftsnummer;
		}

		public string Projektnummer(ObjektSymbol s){
			return rechnungsOptionen.XRechnungProjektnummer;
		}

		public string Projektname(ObjektSymbol s){
			return rechnungsOptionen.XRechnungProjektname;
		}

		public string Bestellnummer(ObjektSymbol s) {
			return rechnungsOptionen.XRechnungBestellnummer;
		}

		public string Vergabenummer(ObjektSymbol s){
			return rechnungsOptionen.XRechnungVergabenummer;
		}

		public string Vertragsnummer(ObjektSymbol s) {
			return rechnungsOptionen.XRechnungVertragsnummer;
		}

		public string XRechnungBemerkung(ObjektSymbol s){
			return rechnungsOptionen.XRechnungBemerkung;
		}

		public string XRechnungVerwendungszweck(ObjektSymbol s){
			return rechnungsOptionen.XRechnungVerwendungszweck;
		}

		public string AbrechnungszeitraumVon(ObjektSymbol s) {
			return rechnungsOptionen.XRechnungAbrechnungszeitraumVonString;
		}

		public string AbrechnungszeitraumBis(ObjektSymbol s) {
			return rechnungsOptionen.XRechnungAbrechnungszeitraumBisString;
		}

		public string ERechnungFormat(ObjektSymbol s) {
			return rechnungsOptionen.GetERechnungFormatString();
		}

		public string ERechnungZahlungsbedingung(ObjektSymbol s) {
			return rechnungsOptionen.ERechnungZahlungsbedingung;
		}

		/// <summary>
		/// Returns an e-invoice field by its numeric index; dates render as short dates, other
		/// values through their type converter, and a missing, non-int or null field gives an empty
		/// string.
		/// </summary>
		public string Bt(ObjektSymbol s){
			if(s.ParameterDefined(0)){
				object parameter = s.GetParameter(0);
				if(parameter is int){
					int indexBt = (int)parameter;
					object valueBt = rechnungsOptionen.ERechnungFields.GetBt<object>(indexBt);
					if(valueBt is DateTime){
						return ((DateTime)valueBt).ToShortDateString();
					}
					if(valueBt != null) {
						return TypeDescriptor.GetConverter(valueBt.GetType()).ConvertToString(valueBt);
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// A parameter changes the deadline stored later with the process: a date is taken as
		/// given, any other value is read as days after the process date, so 14 gives the process
		/// date plus 14 days. It needs InitSchriftverkehr first, because rechvorgang is created
		/// there.
		/// </summary>
		public string RechnungsFrist(ObjektSymbol s) {
			if (s.ParameterDefined(0)) {
				object frist = s.GetParameter(0);
				rechvorgang.Frist = (frist is DateTime ? (DateTime)frist : rechvorgang.Datum.AddDays(Convert.ToInt32(frist)));
			}
			return rechvorgang.Frist.ToShortDateString();
		}

		public string Dummy(ObjektSymbol s) {
			return "";
		}

		public string DMKonvert(ObjektSymbol s) {
			// The parameter must already be a double or the cast throws; 10 gives "19.5583 DM",
			// formatted in the current culture.
			double val = (double)s.GetParameter(0);
			return (val * 1.95583).ToString() + " DM";
		}

		private string _buchungszeichen
		{
			get
			{
				return buchZeichen;
			}
			// Writing the field also copies the value into the options, so both stay the same.
			set
			{
				buchZeichen = value;
				rechnungsOptionen.Buchzeichen = buchZeichen;
			}
		}

		/// <summary>
		/// Caches the first non-null result, so later calls ignore their parameter. Without a
		/// parameter, a short-lived Autofac container is built with the export modules and the
		/// letter parameters, the financial accounting info is resolved from it, and the container
		/// is disposed after it has supplied the reference.
		/// </summary>
		public string BuchZeichen(ObjektSymbol s)
		{
			if (_buchungszeichen == null)
			{
				if (s.ParameterDefined(0))
				{
					_buchungszeichen = s.GetParameter(0).ToString();
				}
				else
				{
					ContainerBuilder builder = new ContainerBuilder();
					builder.RegisterModule(new DataExportModule(true));
					builder.RegisterModule(new SFibuExportModule(GEObüroMain.LizenzManager, GEObüroMain.GBEinstellungen.SFibuFormat));
					builder.Register<ISchriftverkehrsParameter>(c => new SchriftverkehrsParameter(schrift, rechnungsnummer));
					using (Autofac.IContainer container = builder.Build()){
						ISFibuInfo sFibuInfo = container.Resolve<ISFibuInfo>();
						_buchungszeichen = sFibuInfo.GetBuchzeichen();
					}
				}
			}
			return _buchungszeichen;
		}

		/// <summary>
		/// Always renders as an empty string; it only sets the cost centre that SpeichereRechnung
		/// stores. A parameter is converted to int, and without one the user is asked, except in
		/// preview.
		/// </summary>
		public string Kostenstelle(ObjektSymbol s) {
			if (s.ParameterDefined(0)) {
				_kostenstelle = Convert.ToInt32(s.GetParameter(0));
			} else {
				if (!rechnungsOptionen.Voransicht)
					GetKostenstelle(s.Schrift, ref _kostenstelle);
			}
			return string.Empty;
		}

		/// <summary>
		/// Kostenstellen-Behandlung, ggf. in abgeleiteten Klasse überschreiben 
		/// </summary>
		public virtual void GetKostenstelle(GBSchriftverkehrAssistent schrift, ref int? kostenstelle) {
			DialogEventParameters dpar = new DialogEventParameters();
			dpar.DialogTyp = DialogEventParameters.DialogTypen.Auswahl;
			dpar.Hinweis = ml.ml_string(5468, "Bitte geben Sie die Kostenstelle ein");
			dpar.Parameter = new string[] { "KostenstelleGesperrt", "" };
			schrift.OnDialog(dpar);
			// An empty or cancelled answer keeps the current value; a non-numeric answer throws
			// FormatException from Convert.ToInt32.
			if (!string.IsNullOrEmpty(dpar.Result)) {
				kostenstelle = Convert.ToInt32(dpar.Result);
			}
		}

		/// <summary>
		/// Renders nothing; it only records the revenue account that SpeichereBuchungen uses for
		/// bookings that have no account yet.
		/// </summary>
		public string ErlösKonto(ObjektSymbol s) {
			erlösKonto = (int)s.GetParameter(0);
			return string.Empty;
		}

		/// <summary>
		/// -1 means no account chosen yet; SpeichereBuchungen then reads the order type's revenue
		/// account and keeps it here.
		/// </summary>
		int erlösKonto = -1;

		public Rechnung(IRechnungsOptionen rechnungsOptionen) {
			// Without options passed in, they are built from the booking file and v2 is set, which
			// makes InitSchriftverkehr load the bookings from the order type later.
			if (rechnungsOptionen == null)
            {
				this.rechnungsOptionen = new RechnungsOptionen();
				this.rechnungsOptionen.LeseBuchungsFile();
				v2 = true;
			} else {
				this.rechnungsOptionen = rechnungsOptionen;
			}
			this.rechnungsOptionen.CheckRechnungsVariablen();
			// Finalising a real invoice, not a preview, is refused at construction when the user
			// has the Keine_Rechnungen right.
			if (!this.rechnungsOptionen.Voransicht && IsRechnung() && GEObüroMain.meineRechte.Keine_Rechnungen)
				throw new ApplicationException(ml.ml_string(2683, "Keine Berechtigung zum endgültigen Schreiben von Rechnungen!"));
			getAuftragIDs();
		}

		public string getVorlagenSuchpfad(GBSchriftverkehrAssistent schrift) {
			// Three search paths separated by ";": the invoice folder below the configured
			// template path, which must already end with a separator, the assistant's own path,
			// and the demo templates below the application folder.
			return String.Format("{0}Rechnung\\;{1};{2}", GEObüroMain.GBEinstellungen.Vorlagenpfad, schrift.Suchpfad, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"demo\vorlagen\Rechnung\"));
		}

		/// <summary>
		/// Must run before StartSchriftverkehr: it stores the assistant, attaches the transaction
		/// handlers, and creates rechvorgang, which the template symbols and the save path use.
		/// </summary>
		public void InitSchriftverkehr(GBSchriftverkehrAssistent schrift) {
			this.schrift = schrift;
			DateTime datum = rechnungsOptionen.RechnungsDatum;
			schrift.Suchpfad = getVorlagenSuchpfad(schrift);
			// An invoice dated today keeps the current time; any other date is used exactly as
			// stored.
			schrift.Datum = (datum.Date == DateTime.Today ? DateTime.Now : datum);
			schrift.CommandHandler.Commands = rechnungsOptionen.VariablenHash;
			schrift.AfterTransactionStarted += new EventHandler(OnAfterTransactionStarted);
			schrift.BeforeTransactionCommit += new EventHandler(OnBeforeTransactionCommit);
            schrift.AfterTransactionRollback += new EventHandler(schrift_AfterTransactionRollback);
			schrift.Show();
			// The order ID is set before LeseBuchungen, because that call reads #Auftragsart from
			// the order's data row.
			schrift.Auftrag.ID = rechnungsOptionen.AuftragID;
			schrift.Auftrag.SetKorrespondenznr = ((int)rechnungsOptionen.Rechnungsart < 4);
			if (v2) rechnungsOptionen.LeseBuchungen((int)schrift.Auftrag.DataRow["#Auftragsart"]);
			schrift.Adresse.ID = rechnungsOptionen.AdressID;
			schrift.Adresstyp = "Kostenträger";
			schrift.ParentName = "Rechnung";
			schrift.AddMacroFileFromInstall("rechrtf.mak");
			schrift.AddObjekt(this);

			rechvorgang = new Vorgang(null);
			// Process type 3 for an Abschlagsrechnung, otherwise 4. Quotes use 256 (see
			// OnAfterTransactionStarted).
			rechvorgang.VorgangsartId = rechnungsOptionen.Rechnungsart == RechnungsArten.Abschlagsrechnung ? 3 : 4;
			rechvorgang.Datum = schrift.Datum;

			//Fristen vorbelegen
			if(rechnungsOptionen.ÖRF && GEObüroMain.GBEinstellungen.ÖrfFrist > 0) {
				rechvorgang.Frist = rechvorgang.Datum.AddDays(GEObüroMain.GBEinstellungen.ÖrfFrist);
			}
		}

		public bool Silence { get; set; }

		/// <summary>
		/// The order of steps matters: the zero-total confirmation and the credit check can stop
		/// the run before a number is taken, so a cancelled run consumes no number.
		/// </summary>
		public bool StartSchriftverkehr(GBSchriftverkehrAssistent schrift) {
			bool result = false;
			decimal res = RechnungsSumme();

			//Warnung bei 0-Rechnung
			if (res == 0.0M ) {
				if (MessageBox.Show(ml.ml_string(2684, "wirklich Rechnung mit Betrag 0 schreiben ?"), ml.ml_string(69, "Rechnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
					return result;
			}

			//Kreditüberschreitungsformular einblenden, falls nötig.
			if (PrüfeAdresseAufKreditwürdigkeitBeiKostenträger.KreditÜberschritten(rechnungsOptionen.AdressID, res))
				return result;

			// Numbers are set before rendering, so the rechnr and angebotsnummer symbols and the
			// transaction handlers see them.
			rechnungsNummerSetzen();
			result = schrift.DoRtfFile(rechnungsOptionen.Formular + ".rtf", rechnungsOptionen.Voransicht);
			// The number notice appears only for a real invoice that was written for good and not
			// silenced; for offers, a separate notice outside the old version.
			if (result && IsRechnung() && !schrift.Voransicht && !schrift.Nachbearbeiten && !Silence) {
				MessageBox.Show(string.Format(ml.ml_string(2685, "Rechnungsnummer '{0}' wurde vergeben!"), rechnungsnummer), ml.ml_string(2028, "Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (result) {
				if (rechnungsOptionen.Rechnungsart == RechnungsArten.Angebot || rechnungsOptionen.Rechnungsart == RechnungsArten.Angebot_Runden){
					if (!schrift.Voransicht && !schrift.Nachbearbeiten && !rechnungsOptionen.AlteVersion)
						MessageBox.Show(string.Format(ml.ml_string(3209, "Angebotsnummer '{0}' wurde vergeben!"), angebotsnummer), ml.ml_string(2028, "Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			return result;
		}

		/// <summary>
		/// True for Nebenrechnung, Abschlagsrechnung and Schlußrechnung; other kinds such as offers
		/// and documents get no invoice number.
		/// </summary>
		private bool IsRechnung(){
			RechnungsArten rechnungsArt = rechnungsOptionen.Rechnungsart;
			return IsRechnungForStundenNebenkostenAbrechnen() || rechnungsArt == RechnungsArten.Abschlagsrechnung;
		}

		private bool IsRechnungForStundenNebenkostenAbrechnen(){
			RechnungsArten rechnungsArt = rechnungsOptionen.Rechnungsart;
			return rechnungsArt == RechnungsArten.Nebenrechnung || rechnungsArt == RechnungsArten.Abschlagsrechnung || rechnungsArt == RechnungsArten.Schlußrechnung;
		}

		/// <summary>
		/// Runs the whole flow with its own assistant. An ApplicationException from either step is
		/// shown as a message; other exceptions leave through the using block.
		/// </summary>
		public bool StartV2() {
			bool result = false;
			using (GBSchriftverkehrAssistent schrift = new GBSchriftverkehrAssistent(false)) {
				try {
					InitSchriftverkehr(schrift);
					result = StartSchriftverkehr(schrift);
				} catch (ApplicationException ex) {
					MessageBox.Show(ex.Message, ml.ml_string(134, "Abbruch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				if (schrift != null && schrift.Visible)
					schrift.Close();
			}
			// The two temporary files are deleted once the run has ended, whatever its result.
			File.Delete(GEObüroMain.getNameStatNr("Buchung"));
			File.Delete(GEObüroMain.getNameStatNr("Rechnung"));
			return result;
		}

		/// <summary>
		/// Generiert eine neue Rechnungsnummer aber nur wenn noch keine vorhanden ist und verwendete Ansatz keine Rechnungsnummer im RTF-Aufruf unterstützt
		/// und entscheidet, ob die übergebene Rechnungsnummer im RTF-Aufruf einmalig oder doch doch dauerhaft verwendet wird. 
		/// </summary>
		private void rechnungsNummerSetzen()
		{
			// A preview never takes a number, and an existing number is never replaced, so
			// repeated calls are harmless.
			if (rechnungsOptionen.Voransicht || rechnungsnummer != 0)
				return;

			überschreiben = false;

			switch (rechnungsOptionen.Rechnungsart)
			{
				case RechnungsArten.Angebot:
				case RechnungsArten.Angebot_Runden:
					{
						if (rechnungsOptionen.AlteVersion)
							return;

						// A passed-in offer number is used as given; overwrite mode, and the reuse
						// of the old offer's document, apply only when both KoDatum and KoLand are
						// set.
						var angebotsnummer = rechnungsOptionen.Angebotsnummer;
						if (angebotsnummer != null && angebotsnummer.Length > 0)
						{
							this.angebotsnummer = Convert.ToInt32(angebotsnummer);
							//-- wenn ein Kostenanteil gesetzt ist, wird das Angebot mit der angegebenen Nummer überschrieben
							if (rechnungsOptionen.KoDatum != null && rechnungsOptionen.KoLand != null)
							{
								überschreiben = true;
								schrift.DocumentID = GBDB.Instance.CreateCommand("select #Dokument from GBVorgang where id=(select top 1 #Vorgang from GBAngebot where Nummer=" + this.angebotsnummer + " and [#Auftrag]="+hauptauftragID+")").ExecuteScalar();
							}

						}
						else
						{
							//Nummer automatisch vergeben
							this.angebotsnummer = GEObüroMain.GBEinstellungen.Angebotsnummer++;
						}
						break;
					}
				case RechnungsArten.Nebenrechnung:
				case RechnungsArten.Abschlagsrechnung:
				case RechnungsArten.Schlußrechnung:
						{
							// A number from the template is reused; with KoDatum and KoLand set,
							// it overwrites that invoice, reusing its document and, depending on
							// the export format, its booking reference.
							string nummer = rechnungsOptionen.Rechnungsnummer;
							//kommt die Nummer vom RTF-Aufruf?
							if (!string.IsNullOrEmpty(nummer))
							{
								rechnungsnummer = Convert.ToInt64(nummer);
								//Falls Rechnung aus der bestehenden Rechnung abweicht, also eine Rechnung überschrieben wird
								if (rechnungsOptionen.KoDatum != null && rechnungsOptionen.KoLand != null)
								{
									string where = string.Format("#Auftrag={0} and Nummer={1}", schrift.Auftrag.ID, rechnungsnummer);
									object rechnungsdatenID = GBDB.Instance.ExecuteScalar<object>("Select #Rechnungsdaten from GBRechnung where " + where);
									// In the second version of the booking data, an invoice that
									// already has SQL billing data cannot be overwritten, and the
									// run is aborted.
									if (rechnungsdatenID is int && (int)rechnungsdatenID > 0 && v2)
										throw new ApplicationException(ml.ml_string(2146, "Sie können mit der alten Kostenordnung keine Rechnungen überschreiben, die mit dem neuen SQL-Abrechnungsmodul erzeugt wurden."));
									überschreiben = true;
									string query = "select #Dokument from GBVorgang where id=(select top 1 #Vorgang from GBRechnung where " + where + ")";
									schrift.DocumentID = GBDB.Instance.ExecuteScalar<object>(query );
									if (ReUseBuchungszeichen())
										_buchungszeichen = GBDB.Instance.ExecuteScalar<string>("select Buchungszeichen from GBRechnung where " + where );
									else
										_buchungszeichen = null;
								}
							}
							else
							{
								//Nummer automatisch vergeben
								rechnungsnummer = GEObüroMain.GBEinstellungen.GetNextRechnungsNummer(schrift.Auftrag.Firma());
							}	
							// The order's correspondence number is set to one below the invoice
							// number, e.g. 1041 for invoice 1042; AcceptChanges marks the row
							// unchanged so the value does not show as a pending edit.
							schrift.Auftrag.DataRow["Korrespondenznr"] = rechnungsnummer - 1;
							schrift.Auftrag.DataRow.AcceptChanges();
						}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The old booking reference is kept unless the format is SAP without continuous
		/// references, or INFOMA Doppik with references set to be reassigned.
		/// </summary>
		private bool ReUseBuchungszeichen() {
			return ((GEObüroMain.GBEinstellungen.SFibuFormat != SFIBUFormat.SAP ||
			         GEObüroMain.GBEinstellungen.SFibuSap_MDAT_IDATEinstellungen.FortlaufendesBuchungszeichen) &&
			        (GEObüroMain.GBEinstellungen.SFibuFormat != SFIBUFormat.INFOMA_DOPPIK ||
			         !GEObüroMain.GBEinstellungen.SFibuInfomaDoppikEinstellungen.BuchzeichenNeuVergeben));
		}

        /// <summary>
        /// Hands unused numbers back to the settings counters, so the next invoice or offer can
        /// take them again; in overwrite mode the numbers belonged to existing records and stay.
        /// The order's firm is made current before the invoice number is written back.
        /// </summary>
        private void schrift_AfterTransactionRollback(object sender, EventArgs e) {
			if (rechnungsnummer != 0 && !überschreiben) {
				GEObüroEinstellungen.aktuelleFirma = schrift.Auftrag.Firma();
				GEObüroMain.GBEinstellungen.Rechnungsnummer = rechnungsnummer;
				rechnungsnummer = 0;
			}
			if (angebotsnummer != 0 && !überschreiben) {
				GEObüroMain.GBEinstellungen.Angebotsnummer = angebotsnummer;
				angebotsnummer = 0;
			}
		}

		/// <param name="rechnungsdatenID">ID in der Tabelle GBRechnungsdaten</param>
		/// <param name="löscheNurAbgerechnet">bei false wird auch GBRechnung.Rechnungsdaten auf null gesetzt und ..._Rechnungsdatenartikelstamm auf null gesetzt</param>
        public void LöscheRechnungsdaten(int rechnungsdatenID, bool löscheNurAbgerechnet = false) {
			// With löscheNurAbgerechnet false, invoices are detached from the billing data first,
			// and the item rows lose their link as well as their billed flag.
			if (!löscheNurAbgerechnet) {
				string delete = "update GBRechnung set #Rechnungsdaten=null where #Rechnungsdaten=" + rechnungsdatenID.ToString();
				GBDB.Instance.CreateCommand(delete).ExecuteNonQuery();
			}
			// The subselect text is inserted as-is into the IN (...) of each reset statement, so
			// the item rows are matched by their billing article IDs in the database.
			string artikelstammIDs = "select ID from GBRechnungsdatenArtikelstamm where #Rechnungsdaten=" + rechnungsdatenID.ToString();
			string reset = string.Format(getResetNebenkostenSQL(löscheNurAbgerechnet), artikelstammIDs);
			GBDB.Instance.CreateCommand(reset).ExecuteNonQuery();
			reset = string.Format(getResetTagezeilenSQL(löscheNurAbgerechnet), artikelstammIDs);
			GBDB.Instance.CreateCommand(reset).ExecuteNonQuery();
		}

		/// <summary>
		/// Writes everything for a final run inside the open transaction. For an invoice, an
		/// overwrite first finds the old IDs, deletes the old bookings and resets the billed items,
		/// so nothing is counted twice. Then the process, the invoice row, the credited advances
		/// and the bookings are saved in that order, since the later steps need the invoice ID. IDs
		/// that are not used stay -1 when they reach ExecuteVorgangSqlCmd.
		/// </summary>
		private void OnAfterTransactionStarted(object o, EventArgs e) {
			if (!schrift.Voransicht) {

				int vorgangID = -1;
				int angebotsnummerID = -1;
				int rechnungsnummerID = -1;

				if (rechnungsnummer != 0) {
					if (überschreiben) {
						getIDs(isRechnung: true, vorgangID: out vorgangID, nummerID: out rechnungsnummerID);
						LöscheBuchungen(rechnungsnummerID);
						if (!rechnungsOptionen.AlteVersion) {
							resetNebenkosten(rechnungsnummerID, resetAbgerechnet:false);
							resetTagezeilen(rechnungsnummerID, löscheNurAbgerechnet:false);
						}
					}
					vorgangID = SpeichereVorgang(isRechnung: true, vorgangID: vorgangID, vorgang: rechvorgang);
					rechnungsnummerID = SpeichereRechnung(vorgangid: vorgangID, rechnungid: rechnungsnummerID);
					RechnungsID = rechnungsnummerID;
					AbschlagAnrechnen(rechnungsnummerID);
					SpeichereBuchungen(rechnungsnummerID);
					// && binds tighter than ||: the old version marks items billed only for final
					// invoices, while the new version marks them for every invoice kind.
					if (rechnungsOptionen.AlteVersion && rechnungsOptionen.Rechnungsart == RechnungsArten.Schlußrechnung || 
						!rechnungsOptionen.AlteVersion && IsRechnungForStundenNebenkostenAbrechnen()) {
						//nicht in AbrechneLauf damit auch bei Korrespondenznummer Abgerechnet gesetzt wird
						AbgerechnetSetzen();
					}
					if (rechnungsOptionen.Rechnungsart == RechnungsArten.Schlußrechnung) {
						GesperrtSetzen();
					}
				} else if (angebotsnummer != 0) {
					// Offers always get a fresh process object with process type 256; in overwrite
					// mode it takes over the existing process ID.
					var neuerVorgang =new Vorgang(null) {VorgangsartId = 256, Datum = schrift.Datum};
					if (überschreiben) {
						getIDs(isRechnung: false, vorgangID: out vorgangID, nummerID: out angebotsnummerID);
					}
					vorgangID = SpeichereVorgang(isRechnung: false, vorgangID: vorgangID, vorgang: neuerVorgang);
					SpeichereAngebot(vorgangid: vorgangID, angebotsID: angebotsnummerID);
				}
				schrift.Auftrag.ExecuteVorgangSqlCmd(vorgangID, angebotsnummerID, rechnungsnummerID);

			}
		}

		private void OnBeforeTransactionCommit(object o, EventArgs e) {
			// Without a title, the text becomes the form name for documents, or otherwise the kind
			// name plus the number, e.g. "Schlußrechnung 1042". An existing title gets the invoice
			// number, or else the offer number, in brackets.
			if (!textWasSet) {
				if (!schrift.hasTitel) {
					schrift.Text = rechnungsOptionen.Rechnungsart == RechnungsArten.Dokument ? rechnungsOptionen.Formular : rechnungsOptionen.Rechnungsart.ToString();
					if (rechnungsnummer != 0) schrift.Text += " " + rechnungsnummer;
				} else {
					if (rechnungsnummer != 0)
						schrift.Text += String.Format(" ({0})", rechnungsnummer);
					else
						if (angebotsnummer != 0)
							schrift.Text += String.Format(" ({0})", angebotsnummer);
				}
				textWasSet = true;
			}
		}

		/// <summary>
		/// Finds the row and process IDs of the record being overwritten and throws when it is
		/// missing. In the second version, an invoice for a section is matched through its main
		/// order; the old version matches the letter's own order. Offers are matched through the
		/// main order, and only the first row found is used.
		/// </summary>
		private void getIDs(bool isRechnung, out int vorgangID, out int nummerID) {
			vorgangID = 0;
			nummerID = 0;
			string getIDs;
			if (isRechnung) {
				if (v2)
					getIDs = String.Format(@"
Select GBRechnung.ID, #Vorgang
from GBRechnung
join GBAuftrag on #Auftrag=GBAuftrag.ID
where
	case when Abschnitt is null then #Auftrag else #Auftrag#Hauptauftrag end={0}
	and GBRechnung.Nummer={1}
", hauptauftragID, rechnungsnummer);
				else
					getIDs = String.Format(@"
SELECT r.ID, r.#Vorgang
FROM GBRechnung AS r
JOIN GBAuftrag AS a ON a.ID = r.#Auftrag
WHERE a.ID = {0} AND r.Nummer = {1}", schrift.Auftrag.ID, rechnungsnummer);
			} else
				getIDs = String.Format(@"Select ID, #Vorgang from GBAngebot where [#Auftrag]={0} and Nummer={1}", hauptauftragID, angebotsnummer);

			bool gefunden;
			using (OleDbDataReader reader = GBDB.Instance.CreateCommand(getIDs).ExecuteReader()) {
				if (gefunden = reader.Read()) {
					nummerID = (int)reader.GetValue(0);
					vorgangID = (int)reader.GetValue(1);
				}
				reader.Close();
			}
			if (!gefunden)
				throw new ApplicationException(String.Format(ml.ml_string(2688, "zu überschreibende {0} nicht gefunden"), isRechnung ? ml.ml_string(69, "Rechnung") : ml.ml_string(4559, "Angebot")));
		}

		private int SpeichereVorgang(bool isRechnung, int vorgangID, Vorgang vorgang) {
			// For an existing process, the deadline is captured before ID and Datum are assigned
			// and then written back, so the deadline chosen here is not lost.
			if (vorgangID > 0) {
				DateTime frist = vorgang.Frist;
				vorgang.ID = vorgangID;
				vorgang.Datum = schrift.Datum;
				vorgang.Frist = frist;
			}
			vorgang.AuftragId = schrift.Auftrag.ID;
			vorgang.AdresseId = schrift.Adresse.ID;
			if (isRechnung) {
				if (RechnungsSumme() == 0.00M) //Eine 0-Rechnung gilt als storniert
					vorgang.Ende = schrift.Datum;
				vorgang.Korrespondenznr = rechnungsnummer;
			} else {
				vorgang.Korrespondenznr = angebotsnummer;
			}
			//damit Word-Dokumente ohne SFibu-Änderungen ggf. überschrieben werden können
			if (schrift.DocumentID != null)
				vorgang.DokumentId = (int)schrift.DocumentID;
			vorgang.Save();
			return vorgang.ID;
		}

		private int SpeichereAngebot(int vorgangid, int angebotsID) {
			// IDs below 1 insert a new offer and return its new identity from the trailing select;
			// the parameters are positional and must follow the order of the ? markers.
			bool insert = (angebotsID < 1);
			string angebot = insert ? "insert into gbangebot (nummer,#firma, betrag,#auftrag, #vorgang,#rechnungsdaten) values(?,?,?,?,?,?); select coalesce(Scope_Identity(),@@IDENTITY);" :
				"update gbangebot set nummer=?,#firma= ?, betrag=?, #auftrag=?, #vorgang=?, #rechnungsdaten=? where id=" + angebotsID;
			using (OleDbCommand cmd = GBDB.Instance.CreateCommand(angebot)) {
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(angebotsnummer));
				// A current firm of -1 is stored as null.
				if (GEObüroEinstellungen.aktuelleFirma == -1)
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(null));
				else
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(GEObüroEinstellungen.aktuelleFirma));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(RechnungsSumme()));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(schrift.Auftrag.ID));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(vorgangid));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(rechnungsOptionen.RechnungsdatenID));
				if (insert) {
					angebotsID = Convert.ToInt32(cmd.ExecuteScalar());
				} else {
					cmd.ExecuteNonQuery();
				}
			}
			return angebotsID;
		}

		private int SpeichereRechnung(int vorgangid, int rechnungid) {
			// Inserts when no ID is given, otherwise updates that row; fourteen positional
			// parameters follow the column order of the statement.
			bool insert = (rechnungid < 1);
			string rechnung = insert ?
			"insert into gbrechnung (nummer, #auftrag, #vorgang, datum, Leistungsdatum, öffentlich_rechtlich, kodatum, koland, buchungszeichen, rechnungsansatz,ustalt,#rechnungsdaten,#kostenstelle,#Firma) values(?,?,?,?,?,?,?,?,?,?,?,?,?,?); select coalesce(Scope_Identity(),@@IDENTITY);" :
			"update gbrechnung set nummer=?, #auftrag=?, #vorgang=?, datum=?, Leistungsdatum = ?, öffentlich_rechtlich=?, kodatum=?, koland=?, buchungszeichen=?, rechnungsansatz=?, ustalt=?, #rechnungsdaten=?, #Kostenstelle=?,#Firma=? where id=" + rechnungid;

		    // KostenordnungsDatum does not read its symbol argument, so null is passed; the unset
		    // date comes back empty.
		    string deFormatedDate = KostenordnungsDatum(null);
			using (OleDbCommand cmd = GBDB.Instance.CreateCommand(rechnung)) {
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(rechnungsnummer));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(schrift.Auftrag.ID));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(vorgangid));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(schrift.Datum));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(rechnungsOptionen.Leistungsdatum));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(rechnungsOptionen.ÖRF));
				// The parameter is created with a date to fix its type, then gets the parsed cost
				// regulation date, parsed in the current culture, or DBNull when none is set.
				var kodatum = GBDB.Instance.CreateParameter(DateTime.Today);
				kodatum.Value = !string.IsNullOrEmpty(deFormatedDate) ? (object)DateTime.Parse(deFormatedDate) : DBNull.Value;
				cmd.Parameters.Add(kodatum);
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(rechnungsOptionen.KoLand));
				// An empty booking reference is stored as null.
				if (_buchungszeichen != null && _buchungszeichen.Length == 0)
					_buchungszeichen = null;
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(_buchungszeichen));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(rechnungsOptionen.Ansatz));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(rechnungsOptionen.UstAlt));
				cmd.Parameters.Add(rechnungsOptionen.AlteVersion ? GBDB.Instance.CreateParameter(null) : GBDB.Instance.CreateParameter(rechnungsOptionen.RechnungsdatenID));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(_kostenstelle));
				cmd.Parameters.Add(CreateParameterFirma());
				if (insert) {
					rechnungid = Convert.ToInt32(cmd.ExecuteScalar());
				} else {
					// An update that touches no row aborts the save with an exception.
					if (cmd.ExecuteNonQuery() == 0)
						throw new Exception(ml.ml_string(5469, "Die Rechnung konnte nicht gespeichert werden. Möglicherweise wurde versucht die Firma zu ändern."));
				}
			}
			return rechnungid;
		}

		/// <summary>
		/// Links each advance in the tab-separated Vza list to this invoice and books it back
		/// against it. In overwrite mode, advances already linked to this invoice are released
		/// first, so removed advances are freed. Each link must update exactly one row.
		/// </summary>
		private void AbschlagAnrechnen(int rechnungsid) {
			string cmd;
			if (überschreiben) {
				//bisherige Abschläge freigeben
				cmd = "update gbrechnung set #rechnung#angerechnet_in=null where #rechnung#angerechnet_in=" + rechnungsid;
				GBDB.Instance.CreateCommand(cmd).ExecuteNonQuery();
			}
			string vza = rechnungsOptionen.Vza;
			if (vza == null) return;
			foreach (var v in vza.Split('\t')) {
				int vzaid = Convert.ToInt32(v);
				cmd = "update gbrechnung set #rechnung#angerechnet_in=? where id=?";
				using (OleDbCommand command = GBDB.Instance.CreateCommand(cmd)) {
					command.Parameters.Add(GBDB.Instance.CreateParameter(rechnungsid));
					command.Parameters.Add(GBDB.Instance.CreateParameter(vzaid));
					if (command.ExecuteNonQuery() != 1)
						throw new ApplicationException(string.Format(ml.ml_string(2689, "Abschlag: Fehler bei: {0}"), command.CommandText));
				}
				DateTime heute = schrift.Datum;
				// Net-only crediting leaves out bookings whose kind modulo 100 is 3.
				string buchungsartQuery = (rechnungsOptionen.IstVzaNetto ? "and #buchungsart%100 <> 3 " : string.Empty);

				// Sums the advance's bookings per account, rate, base kind and firm, with the sign
				// reversed, and moves the kind up by 100: kinds 3 and 203 both become 103. A total
				// of 500 is credited as -500.
				cmd = string.Format(@"
select {0} as #rechnung,cast('{1}' as smalldatetime) as datum,-sum(betrag) as betrag,#konto,ustsatz,#buchart+100 as #Buchungsart,cast(1 as bit) as buchen, #Firma
from (
	select *, #buchungsart%100 #buchart 
	from gbbuchung 
	where (#buchungsart between 1 and 3 or #buchungsart between 201 and 203) {2}and #rechnung={3}
) a 
group by #konto, ustsatz, #buchart,#Firma", rechnungsid, heute.ToIso8601(), buchungsartQuery, vzaid);

				using (DataTable dt = GBDB.Instance.CreateTableAndFill(cmd)) {
					if (dt.Rows.Count == 0) {
						throw new ApplicationException(string.Format(ml.ml_string(2689, "Abschlag: Fehler bei: {0}"), cmd));
					}
					dt.Columns.Add("Signatur", typeof(string));

					const int Vorsteuer = 103;
					Dictionary<float, int> kontenUstSatzZuordnung = new Dictionary<float, int>();

					// Rate-to-account map taken from the first Vorsteuer row found for each rate,
					// used to redirect discount rows below.
					if (!rechnungsOptionen.IstVzaNetto) {
						foreach (DataRow row in dt.Rows) {
							float ustSatz = (float)row["UstSatz"];
							if ((int)row["#Buchungsart"] == Vorsteuer) {
								if (!kontenUstSatzZuordnung.ContainsKey(ustSatz)) {
									kontenUstSatzZuordnung.Add(ustSatz, (int)row["#Konto"]);
								}
							}
						}
					}

					foreach (DataRow row in dt.Rows) {
						// Discount rows are removed for net crediting; otherwise each is turned
						// into a Vorsteuer row on the account mapped to its rate, worth -amount ×
						// rate / 100. Example: -50 at 19 gives 9.5. A rate with no Vorsteuer row
						// makes the dictionary lookup throw.
						if ((int)row["#Konto"] == GEObüroMain.GBEinstellungen.Skonto_gegeben.Nummer) {
							if (rechnungsOptionen.IstVzaNetto) {
								row.Delete();
							}
							else{
								decimal alterBetrag = (decimal)row["betrag"];
								float ustSatz = (float)row["UstSatz"];
								row["#Konto"] = kontenUstSatzZuordnung[ustSatz];
								row["Betrag"] = -alterBetrag * (decimal)ustSatz / 100;
								row["#Buchungsart"] = Vorsteuer;
							}
						}
					}
					
					// AcceptChanges drops the rows marked deleted, so they are not included in the
					// bulk insert; the empty Signatur column fills the last name in the column
					// list.
					dt.AcceptChanges();
					BuchungsStore buchungssave = new BuchungsStore(GBDB.Instance, GBForm.GEObüroParameter);
					buchungssave.BulkBuchungen("#rechnung, datum, betrag, #konto, ustsatz, #Buchungsart, buchen, #Firma, Signatur", dt);
				}
			}
		}

		private void AbgerechnetSetzen() {
			// The old version marks by date range; the new version marks by explicit item IDs.
			DateTime abrDatBis = rechnungsOptionen.AbrechnenDatumBis;
			if (rechnungsOptionen.AlteVersion) {
				DateTime abrDatVon = rechnungsOptionen.AbrechnenDatumVon;
				// wenn ein Schlußmonat angegben ist wird dieser abgerechnet
				abrDatBis = abrDatBis.AddDays(1).Date;
				string rechFilter = string.Format("where #Auftrag in ({0}) and Datum>= '{1}' and Datum<'{2}'", abschnittIDs, abrDatVon.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture), abrDatBis.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture));
				string cmdNebenkosten = "update GBNebenkosten set abgerechnet=1 " + rechFilter;
				GBDB.Instance.CreateCommand(cmdNebenkosten).ExecuteNonQuery();
				string cmdStundenzeilen = "update GBTagezeile set abgerechnet=1 " + rechFilter;
				GBDB.Instance.CreateCommand(cmdStundenzeilen).ExecuteNonQuery();
			} else {
				//es gibt keinen Zeitraum mehr
				const string baseCmd = "where ID IN ({0})";
				if (rechnungsOptionen.AbzurechnendeNebenkostenIDs != null && rechnungsOptionen.AbzurechnendeNebenkostenIDs.Length > 0){
					string filter = string.Format(baseCmd, GBDB.GetIdAuflistung(rechnungsOptionen.AbzurechnendeNebenkostenIDs));
					string cmdNebenkosten = "update GBNebenkosten set abgerechnet=1 " + filter;
					GBDB.Instance.CreateCommand(cmdNebenkosten).ExecuteNonQuery();
				}
				
				//Nebenkosten (und Stunden (s.u.)) werden auch an den Hauptauftrag verbucht
				//auch im VZA-Modus. Somit müssen hier auch die Nebenkosten auf Auftragsteilen 
				//und Abschlagsrechnugen abgerechnet werden
				string cmdNebenkosten1 =
				               @"
update GBNebenkosten 
set abgerechnet=1 " + 
				               String.Format(@"
from GBNebenkosten
join gbauftrag ON GBNebenkosten.#Auftrag=gbauftrag.ID
WHERE (GBNebenkosten.#AUFTRAG IN ({0}) OR gbauftrag.#AUFTRAG#Hauptauftrag IN ({0}) AND gbauftrag.Abschnitt is not null)
AND GBNebenkosten.#Abrechnungsart=3", abschnittIDs);
				GBDB.Instance.CreateCommand(cmdNebenkosten1).ExecuteNonQuery();

				if (rechnungsOptionen.AbzurechnendeTagezeilenIDs != null && rechnungsOptionen.AbzurechnendeTagezeilenIDs.Length > 0){
					string filter = string.Format(baseCmd, GBDB.GetIdAuflistung(rechnungsOptionen.AbzurechnendeTagezeilenIDs));
					string cmdTagezeilen = "update GBTagezeile set abgerechnet=1 " + filter;
					GBDB.Instance.CreateCommand(cmdTagezeilen).ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Locks every order in abschnittIDs from AbrechnenDatumBis on, written in an invariant
		/// culture format.
		/// </summary>
		private void GesperrtSetzen(){
			DateTime abrDatBis = rechnungsOptionen.AbrechnenDatumBis;
			string cmdGesperrtSeit = String.Format("update GBAuftrag set gesperrt_seit='{0}' where id in ({1})", abrDatBis.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture), abschnittIDs);
			GBDB.Instance.CreateCommand(cmdGesperrtSeit).ExecuteNonQuery();
		}

		private void LöscheBuchungen(int rechnungsid) {
			string cmd = string.Format(getLöscheBuchungenSQL(), rechnungsid);
			GBDB.Instance.CreateCommand(cmd).ExecuteNonQuery();
		}

		private string getLöscheBuchungenSQL() {
			// The {0} receives a single invoice ID.
			return "Delete GBBuchung where #rechnung IN({0})";
		}

		private void resetNebenkosten(int rechnungsID, bool resetAbgerechnet) {
			GBDB.Instance.CreateCommand(
				string.Format(getResetNebenkostenSQL(resetAbgerechnet), selectRechnungsdatenArtikelstammIDs(rechnungsID))
            ).ExecuteNonQuery();
		}

		private string getResetNebenkostenSQL(bool löscheNurAbgerechnet){
			return getResetSQL("GBNebenkosten", löscheNurAbgerechnet);
		}

		private void resetTagezeilen(int rechnungsID, bool löscheNurAbgerechnet) {
            GBDB.Instance.CreateCommand(
                string.Format(getResetTagezeilenSQL(löscheNurAbgerechnet), selectRechnungsdatenArtikelstammIDs(rechnungsID))
            ).ExecuteNonQuery();
		}

		private string getResetTagezeilenSQL(bool löscheNurAbgerechnet){
			return getResetSQL("GBTagezeile", löscheNurAbgerechnet);
		}

		/// <summary>
		/// The placeholder "({0})" is appended after formatting so that it survives for the
		/// caller's second Format. With true and GBTagezeile this gives: update GBTagezeile set
		/// abgerechnet=0 where _RechnungsdatenArtikelstamm in ({0}).
		/// </summary>
		private string getResetSQL(string tabellenName, bool löscheNurAbgerechnet) {
			string sqlSetClause = "abgerechnet=0" + (löscheNurAbgerechnet ? "" : ",_RechnungsdatenArtikelstamm = null");
			return string.Format("update {0} set {1} where _RechnungsdatenArtikelstamm in ", tabellenName, sqlSetClause) + "({0})";
		}

		private string selectRechnungsdatenArtikelstammIDs(int rechnungsID) {
            return "select GBRechnungsdatenArtikelstamm.ID from GBRechnungsdatenArtikelstamm inner join GBRechnung on GBRechnung.#Rechnungsdaten=GBRechnungsdatenArtikelstamm.#Rechnungsdaten where GBRechnung.ID=" + rechnungsID.ToString();
		}

		private OleDbParameter CreateParameterFirma() {
			// The parameter is created with an int so it gets an integer type, then receives the
			// order's firm.
			OleDbParameter result = GBDB.Instance.CreateParameter(0);
			result.Value = GetFirmaId();
			return result;
		}

		private int GetFirmaId() {
			return schrift.Auftrag.Firma();
		}

		private void SpeichereBuchungen(int rechnungsid) {
			foreach (ISchriftverkehrsBuchung buchungInterface in rechnungsOptionen.Buchungen) {
				Buchung buchung = (Buchung)buchungInterface;
				// Credited advance bookings are skipped here; AbschlagAnrechnen stores their
				// counter-bookings.
				if (buchung.Buchungsart != BuchungsArt_V2.Abschlag_angerechnet && buchung.Buchungsart != BuchungsArt_V2.Umsatzsteuer_angerechnet && buchung.Buchungsart != BuchungsArt_V2.Abschlag_angerechnet_netto) {
					if (buchung.KontoID < 0) { //noch kein Konto gesetzt
						// The order type's revenue account is queried at most once per instance
						// and is then cached in erlösKonto; an order type without one aborts the
						// save.
						if (erlösKonto < 0) {
							string query = "Select #Konto#Erlöskonto from GBAuftragsart where id=" + schrift.Auftrag.DataRow["#Auftragsart"];
							object kontoID = GBDB.Instance.CreateCommand(query).ExecuteScalar();
							if (kontoID is int)
								erlösKonto = (int)kontoID;
							else
								throw new Exception(ml.ml_string(2690, "Buchung: Das Konto ist nicht zugewiesen") + buchung);
						}
						buchung.KontoID = erlösKonto;
					}
					// Only these three kinds are mapped; any other kind is stored with type 0.
					BuchungsArt buchungsart = 0;
					switch (buchung.Buchungsart) {
						case BuchungsArt_V2.Erlös:
							buchungsart = BuchungsArt.Erlös;
							break;
						case BuchungsArt_V2.Umsatzsteuer_nachgefordert:
							buchungsart = BuchungsArt.Umsatzsteuer;
							break;
						case BuchungsArt_V2.Auslagen:
							buchungsart = BuchungsArt.Auslage;
							break;
					}
					GBBuchung dbBuchung = new GBBuchung {
						C_Rechnung = rechnungsid,
						Datum = schrift.Datum,
						Betrag = buchung.Betrag,
						C_Konto = buchung.KontoID,
						UStSatz = (float)buchung.UstSatz,
						C_Buchungsart = (int)buchungsart,
						buchen = true,
						C_Firma = GetFirmaId()
					};
					BuchungsStore buchungssave = new BuchungsStore(GBDB.Instance, GBForm.GEObüroParameter);
					buchungssave.SaveBuchung(dbBuchung, "#rechnung, datum, betrag, #konto, ustsatz, #Buchungsart, buchen,#Firma, Signatur");
				}
			}
		}

		/// <summary>
		/// The main order ID is kept, and a starting section of 1 or more replaces the options'
		/// AuftragID with that section's order ID. For a range, all sections from von to bis are
		/// appended: von 2, bis 4 with section IDs 11 to 13 gives "11,11,12,13", and the repeated
		/// ID is harmless inside an IN list.
		/// </summary>
		private void getAuftragIDs() {
			hauptauftragID = rechnungsOptionen.AuftragID;
			int abschnittVon = rechnungsOptionen.AbschnittVon;
			int abschnittBis = rechnungsOptionen.AbschnittBis;
			if (abschnittVon >= 1) {
				string query = "select ID from GBAuftrag where #Auftrag#Hauptauftrag=" + hauptauftragID + " and Abschnitt=" + abschnittVon;
				rechnungsOptionen.AuftragID = (int)GBDB.Instance.CreateCommand(query).ExecuteScalar();
			}
			abschnittIDs = rechnungsOptionen.AuftragID.ToString();
			if (abschnittVon != abschnittBis && abschnittVon >= 1 && abschnittBis >= 1) {
				string query = String.Format("select ID from GBAuftrag where #Auftrag#Hauptauftrag={0} and Abschnitt between {1} and {2}", hauptauftragID, abschnittVon, abschnittBis);
				using (DataTable DT = GBDB.Instance.CreateTableAndFill(query)) {
					StringBuilder ids = new StringBuilder(abschnittIDs);
					foreach (DataRow row in DT.Rows) {
						ids.Append(",");
						ids.Append(row[0]);
					}
					abschnittIDs = ids.ToString();
				}
			}
		}
	}
}

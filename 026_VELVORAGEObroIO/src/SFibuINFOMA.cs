/*
 * Writes a pipe-separated booking export by overriding the hooks of AutoBuchzeichen. BuchePosten
 * sums the net amounts of an invoice's rows per VAT rate into plist. FlushRechnung then writes one
 * record per rate whose sums are not zero, with its tax and gross amounts and address fields, and
 * empties plist. OpenBuchFile builds the file name from the current settings. CloseBuchFile raises
 * the file number after a final, successful run and saves the settings.
 */
using System;
using System.Collections;
using System.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO {
    public class SFibuINFOMA : AutoBuchzeichen {
        private IINFOMAEinstellungen pInData;
        /// <summary>
        /// Running record number shared by every record this instance writes; it grows by 10000 per
        /// record and is never reset in this class.
        /// </summary>
        private int lineNr;
        private readonly IInfomaData infomaData;
        /// <summary>
        /// UstSatzPosten entries, at most one per VAT rate, for the invoice being collected;
        /// emptied at the end of FlushRechnung.
        /// </summary>
        ArrayList plist = new ArrayList();

        public SFibuINFOMA(ISFibuParameter parameter, ISFibuData fibuData, IInfomaData infomaData,IAdressDataManager adressDataManager)
            : base(parameter, fibuData, adressDataManager) {
            this.infomaData = infomaData;
            // Read again in OpenBuchFile, so a settings reset before opening is picked up.
            pInData = parameter.SFibuInfomaEinstellungenDef;
            encoding = System.Text.Encoding.Default;
        }

        protected override void CheckBuchzeichen(string buchzeichen) {
            if (buchzeichen.Length == 0) {
                return;
            }
            // Longer input only triggers a warning and is not rejected; an empty value is skipped
            // without a check.
            if (buchzeichen.Length > 16) {
                parameter.ShowErrorMessage("Achtung! Mehr als 16 Zeichen eingegeben.", "SFibuInfoma");
            }
        }

        protected override void OpenBuchFile(string fname) {
            // When the run is final, settings are reset before pInData is re-read, so the file
            // name below uses the values after the reset.
            if (endgültig)
                parameter.ResetEinstellungen();
            pInData = parameter.SFibuInfomaEinstellungenDef;
            string exts = String.Empty;
            if (!String.IsNullOrEmpty(pInData.DateiEndung)) {
                exts = "." + pInData.DateiEndung;
            }
            // For example, AbgabenArt "A", DateiNr "00041" and extension "txt" give
            // "KSAIMP00041.txt". Without an extension no dot is added.
            base.OpenBuchFile("KS" + pInData.AbgabenArt + "IMP" + pInData.DateiNr + exts);
        }

        protected override void BuchePosten(DataRow fibuRow) {
            int i;
            UstSatzPosten posten = null;
            // Linear search by exact float equality of the rate; a rate not found leaves i equal
            // to plist.Count.
            for (i = 0; i < plist.Count; ++i) {
                posten = (UstSatzPosten) plist[i];
                if (posten.ustSatz == (float) fibuRow["ustSatz"])
                    break;
            }
            if (i >= plist.Count)         // nicht in Liste: dann neuen Eintrag
            {
                posten = new UstSatzPosten();
                posten.ustSatz = (float)fibuRow["ustSatz"];
                posten.istBetrag = 0;
                posten.sollBetrag = 0;
                plist.Add(posten);
            }
            decimal betrag = (decimal)fibuRow["betrag"];
            // Cancelled rows are subtracted into istBetrag, so it ends up negative. Other rows add
            // to sollBetrag.
            if (CreateRechnungsStorno(fibuRow).IsStorniert) {
                posten.istBetrag -= betrag;
            }
            else {
                posten.sollBetrag += betrag;
            }
        }

        protected override void FlushRechnung(DataRow fibuRow) {

            DateTime buchungsdatum = (DateTime)fibuRow["Datum"];
            var rechnungsStorno=CreateRechnungsStorno(fibuRow);
            // The date written as Buchungsdatum is "frist", else the invoice date; cancelled
            // invoices use StornoFrist instead.
            DateTime frist = (!fibuRow.IsNull("frist")) ? (DateTime)fibuRow["frist"] : buchungsdatum;
            if (rechnungsStorno.IsStorniert) {
                frist = (DateTime)fibuRow["StornoFrist"];
            }
            for (int i = 0; i < plist.Count; ++i) {
                UstSatzPosten posten = plist[i] as UstSatzPosten;
                // Rates whose sums are both zero produce no record.
                if (posten.istBetrag != 0.00m || posten.sollBetrag != 0.00m) {
                    decimal ustBetrag, betrag;
                    if (rechnungsStorno.IsStorniert) {
                        // Worked example for a cancellation at 19% with istBetrag -100.00: tax is
                        // round(-100 * 19 / 100, 2) = -19.00 and betrag is -round(-100 - 19) =
                        // 119.00, then tax becomes 19.00. The product is computed in double and
                        // float before it is converted back to decimal.
                        ustBetrag = decimal.Round((decimal)(Convert.ToDouble(posten.istBetrag) * posten.ustSatz) / 100.0m, 2);
                        betrag = -decimal.Round(posten.istBetrag + ustBetrag, 2);
                        ustBetrag = -ustBetrag;
                    }
                    else {
                        // Regular case: sollBetrag 100.00 at 19% gives tax 19.00 and gross 119.00.
                        ustBetrag = decimal.Round((decimal)(Convert.ToDouble(posten.sollBetrag) * posten.ustSatz) / 100.0m, 2);
                        betrag = decimal.Round(posten.sollBetrag + ustBetrag, 2);
                    }
                    float ustSatz = posten.ustSatz;
                    string sf1, sf2, sf3, sf4, sf5;
                    int anredeSchluessel;
                    object abgabeArt;
                    string bruttoBetrag, ustBetragBetrag;
                    long rechnungsnr;
                    if (adressDataManager.IsFirmaRow(fibuRow)) {
                        string[] zf;
                        zf = fibuRow["Firma"].ToString().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        sf1 = zf[0];
                        // For "A\r\nB", sf2 is B and sf3 is Abteilung. For a single line "A", sf2
                        // is Abteilung and sf3 is the formatted person name.
                        sf2 = zf.Length > 1 && zf[1].Length != 0 ? zf[1] : fibuRow["Abteilung"].ToString();
                        if (zf.Length > 2 && zf[2].Length != 0)
                            sf3 = zf[2];
                        else if (zf.Length > 1 && zf[1].Length != 0)
                            sf3 = fibuRow["Abteilung"].ToString();
                        else
                            sf3 = adressDataManager.FormatName(fibuRow["Vorname"].ToString(), fibuRow["Nachname"].ToString(), false);
                        sf4 = zf[0];
                    }
                    else {
                        sf1 = adressDataManager.FormatName(fibuRow["Vorname"].ToString(), fibuRow["Nachname"].ToString(), false);
                        sf2 = adressDataManager.FormatName(fibuRow["Vorname2"].ToString(), fibuRow["Nachname2"].ToString(), false);
                        sf3 = fibuRow["Abteilung"].ToString();
                        // Without a second person, Abteilung moves up to sf2 so that no gap is
                        // left.
                        if (String.IsNullOrEmpty(sf2)) {
                            sf2 = sf3; sf3 = "";
                        }
                        sf4 = adressDataManager.FormatName(fibuRow["Vorname"].ToString(), fibuRow["Nachname"].ToString(), true).Replace(", ", " ");
                    }
                    sf5 = sf1;
                    if (!String.IsNullOrEmpty(sf2))
                        sf5 = sf5 + " " + sf2;
                    if (!String.IsNullOrEmpty(sf3))
                        sf5 = sf5 + " " + sf3;

                    anredeSchluessel = GetAnredeSchluessel(fibuRow["anrede"].ToString());
                    abgabeArt = infomaData.GetAbgabeart((int)fibuRow["#Auftragsart"]);

                    write("{0}|", pInData.AbgabenArt);
                    write("{0}|", pInData.DateiNr);
                    // The first record gets 10000, the second 20000, and so on.
                    lineNr += 10000;
                    write("{0}|", lineNr.ToString());
                    write("{0}|", DateTime.Now.ToShortDateString());
                    write("{0}|", DateTime.Now.ToShortTimeString());
                    write("1|");
                    write("01|");
                    write("1|");
                    // The Abgabeart field is filled only when the setting asks for it and the
                    // lookup returned an int; otherwise it stays empty.
                    if (pInData.AbgabeartAusgabe && abgabeArt is int) {
                        write("{0}|", (int)abgabeArt);
                    }
                    else {
                        write("|");
                    }
                    write("|");
                    write("7|");   // Buchungsstelle
                    write("|");         // Tiefe
                    write("{0}|", "GEO" + fibuRow["AdressID"].ToString());      // Gläubigernr.
                    write("JA|");       // Gläubigerflag
                    write("{0:D2}|", anredeSchluessel);   // Anredeschlüssel
                    write("{0}|", subString(sf5, 0, 30));  // Anschr.-Zeile 1
                    write("{0}|", subString(sf5, 30, 30));  // Anschr.-Zeile 2
                    write("{0}|", subString(sf5, 60, 30));  // Anschr.-Zeile 3
                    write("{0}|", subString(sf4, 0, 30));  // Anschr.-Zeile 4
                    write("{0}|", subString(fibuRow["strasse"].ToString(), 0, 30));  // Straße
                    write("{0}|", subString(fibuRow["plz"].ToString(), 0, 10));   // PLZ
                    write("{0}|", subString(fibuRow["ort"].ToString(), 0, 30));  // Ort
                    write("|||");    // Bundesland, Postfach, PB-PLZ
                    write("{0}|", subString(fibuRow["Nation"].ToString(), 0, 10)); // Staatsangehörigkeit
                    write("{0}|", subString(fibuRow["telefon"].ToString(), 0, 30)); // Tel.-nr.
                    write("{0}|", subString(fibuRow["handy"].ToString(), 0, 30));   //Handy.-nr
                    write("{0}|", subString(fibuRow["fax"].ToString(), 0, 30));   // Fax-nr
                    write("{0}|", subString(fibuRow["email"].ToString(), 0, 30)); // E-Mail
                    write("{0}|", subString(fibuRow["web"].ToString(), 0, 30)); // Homepage
                    write("|||||"); // veranlagende Stelle, Gläubigerart, -gruppe, Diskettennr, Ausgabedatum
                    write("NEIN|"); // Vollstreckung möglich
                    write("NEIN|"); // Verzinsung möglich
                    write("|||||||||||||||||||||||||||||"); // Speicherplatz
                    // Cancelled records are marked 1 here and 5 in the Auftragseingabeflag below;
                    // others get 0 in both.
                    write("{0}|", rechnungsStorno.IsStorniert ? "1" : "0"); // Buch.-flag
                    write(pInData.Haushaltsjahr + "|");    // HH-Jahr
                    write("|"); // Auftragssichtvermerk
                    write("{0}|", subString(fibuRow["buchungszeichen"].ToString().Replace(".", ""), 0, 16)); // BZ
                    write("EUR|"); // Fremdwährung
                    write("{0}|", frist.ToShortDateString()); // Buchungsdatum
                    write("0|"); // Buchungsart
                    write("{0}|", rechnungsStorno.IsStorniert ? "5" : "0"); // Auftragseingabeflag
                    write("{0}|", buchungsdatum.ToShortDateString()); // Rechnungsdatum
                    // Written without sign. A zero amount gives an empty field. With a culture
                    // that uses "." for grouping, 1234.5 formats as "1.234,50" and becomes
                    // "1234,50".
                    bruttoBetrag = betrag != 0 ? System.Math.Abs(betrag).ToString("N2").Replace(".", "") : string.Empty;
                    write(bruttoBetrag + "|"); // Buchungsbetrag
                    ustBetragBetrag = ustBetrag != 0 ? System.Math.Abs(ustBetrag).ToString("N2").Replace(".", "") : string.Empty;

                    write(ustBetragBetrag + "|"); // Umsatzsteuer
                    // A zero rate leaves the field empty instead of writing 0.
                    if (ustSatz > 0f) {
                        write("{0:N2}|", ustSatz);
                    }
                    else {
                        write("|");
                    }
                    rechnungsnr = GetRechnungsNummer(rechnungsStorno);
                    write("{0}|", subString(fibuRow["betreff"].ToString(), 0, 27)); // Kassenzeichen
                    write("{0}|", subString(fibuRow["betreff"].ToString(), 0, 27)); // Aktenzeichen
                    write("Bescheid-Nr.{0}|", rechnungsnr); // Verwendungszweck-Zeile 1
                    write("{0}|", subString(fibuRow["buchungszeichen"].ToString().Replace(".", ""), 0, 16)); // Verwendungszweck-Zeile 2
                    write("{0}|", subString(GetGemarkungUndFlurstück(fibuRow), 0, 27)); // Verwendungszweck-Zeile 3
                    write("||||||||||"); // Verwendungszweck-Zeilen 4,5,6,7  Steu.-pfl.LB
                    write("|{0}|||||||||", pInData.Veranlagungsjahr); // 05, Vjahr, 06, 07, 08, 09, 00, Vorauszahlung, 77
                    write("||||||||||"); // Jahr 1, 11, 12, 13, 14, 15, 16
                    write("||||||||||"); // jahr 2,  11, 12, 13, 14, 15, 16
                    write("||||||||||"); // jahr 3,  11, 12, 13, 14, 15, 16
                    write("||||||||||"); // jahr 4,  11, 12, 13, 14, 15, 16
                    write("||||||||||"); // jahr 5,  11, 12, 1399, 2099, 3099, 4099

                    writeLineFeed();

                    // Sums are zeroed after writing, and the list is cleared after the loop, so
                    // the next invoice starts empty.
                    posten.istBetrag = 0;
                    posten.sollBetrag = 0;
                }
            }

            plist.Clear();
        }

        /// <summary>
        /// Joins gemarkung and flurstück with a comma, or returns gemarkung alone when there is no
        /// flurstück.
        /// </summary>
        private string GetGemarkungUndFlurstück(DataRow fibuRow) {
            var gemarkung = fibuRow["gemarkung"].ToString();
            if (fibuRow["flurstück"].ToString() != string.Empty) {
                gemarkung += "," + fibuRow["flurstück"].ToString();
            }
            return gemarkung;
        }

        /// <summary>
        /// Looks up the salutation text in the configured list, ignoring case, and returns the key
        /// of the first match. An empty text is looked up as "&lt;leer&gt;", so it can be
        /// configured too. No match yields 0, written as "00".
        /// </summary>
        private int GetAnredeSchluessel(string anrede) {
            int anredeSchluessel = 0;
            if (anrede.Length==0) {
                anrede = "<leer>";
            }
            
            foreach (IAnrede a in pInData.Anreden) {
                if (String.Compare(anrede, a.AnredeText, true) == 0) {
                    anredeSchluessel = a.Schluessel;
                    break;
                }
            }
            return anredeSchluessel;
        }

        protected override string getBuchzeichen(int abgabeart, int buchzeichennr) {
            // For example, abgabeart 12 and number 345 give "5" + "0012" + "000345" =
            // "50012000345", 11 characters.
            return String.Format("5{0:d4}{1:d6}", abgabeart, buchzeichennr);
        }

        protected override void CloseBuchFile(bool ok) {
            base.CloseBuchFile(ok);
            if (endgültig & ok) {
                // DateiNr must parse as an integer. "00041" becomes "00042", padded to at least
                // five digits.
                pInData.DateiNr = $"{1 + Convert.ToInt32(pInData.DateiNr):00000}";
                parameter.SaveEinstellungen();
            }
        }

        /// <summary>
        /// Running totals for one VAT rate: istBetrag collects cancelled amounts and sollBetrag
        /// regular ones.
        /// </summary>
        protected class UstSatzPosten {
            public decimal istBetrag, sollBetrag;
            public float ustSatz;
        }

    }
}

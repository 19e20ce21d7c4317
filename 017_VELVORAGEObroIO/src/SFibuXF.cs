/*
 * Builds an XFinanz XML export of billing rows, plus a plain-text control list of the same rows.
 * OpenBuchFile must run first, because it creates the XmlDocument with its FINANZDATEN root and
 * KOPF header, and every later step appends to that document. BuchePosten and ExportAdresse only
 * buffer rows. Each FlushRechnung turns the buffered postings into one ANORDNUNG block and empties
 * the buffer. CloseBuchFile adds the collected ADRESSSTAMM blocks when version 1.5 is set and
 * writes the document to the base class's stream, while version 1.9 embeds each address in its
 * position. WriteReport lists every buffered posting with totals per Finanzposition in a print-job
 * text file.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// Keeps the document, its root node and three row lists across calls. kontrolliste is never
    /// cleared, so WriteReport covers every row this instance has buffered.
    /// </summary>
    public class SFibuXF : AutoBuchzeichen
    {
        // -- Konstruktoren ---------------------------------------------------
        //

        public SFibuXF(ISFibuParameter parameter,
                       IXFEinstellungen xf,
                       ISFibuData fibuData,
                       IXfData xfData,
                       IVariablenErsetzer variablenErsetzer,
                       IAdressDataManager adressDataManager,
                       IAdresse adresse,
                       IGEObüroEinstellungen geobüroEinstellungen) :
            base(parameter, fibuData, adressDataManager)
        {
            this.xfData = xfData;
            this.adresse = adresse;

            this.geobüroEinstellungen = geobüroEinstellungen;

            einstellungen = xf;

            konverter = variablenErsetzer;

            encoding = Encoding.Default;
        }

        // -- Protected Methods -----------------------------------------------
        //

        protected override void CheckBuchzeichen(string buchzeichen)
        {
        }

        /// <summary>
        /// abgabeart is ignored. The Buchzeichen is PkVorsatz followed by the number padded to
        /// eight digits, so 42 gives PkVorsatz + "00000042".
        /// </summary>
        protected override string getBuchzeichen(int abgabeart, int buchzeichennr)
        {
            return einstellungen.PkVorsatz + buchzeichennr.ToString("00000000");
        }

        /// <summary>
        /// Fills BEHOERDE and FACHBEREICH from the company text of the given address id and returns
        /// the same node, so callers can keep appending to it.
        /// </summary>
        private XmlNode fillAdresse(XmlNode adresse, object adressID)
        {
            string behoerde = null, fachbereich = null;

            if (adressID is int)
            {
                string firma = xfData.GetFirma((int)adressID);

                if (firma != null)
                {
                    // Splits on both CR and LF and drops empty pieces, so "Amt\r\n\r\nBauamt"
                    // yields two lines: the first becomes BEHOERDE, the second FACHBEREICH, and
                    // any further lines are ignored.
                    string[] firmaZeilen = firma.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (firmaZeilen.Length != 0)
                    {
                        behoerde = firmaZeilen[0];
                    }

                    if (firmaZeilen.Length > 1)
                    {
                        fachbereich = firmaZeilen[1];
                    }
                }
            }

            // Both elements are appended even when adressID is not an int or no company text
            // exists; their text is then null.
            AppendChild(adresse, "BEHOERDE").InnerText = behoerde;
            AppendChild(adresse, "FACHBEREICH").InnerText = fachbereich;

            return adresse;
        }

        /// <summary>
        /// Output version switches. An AusgabeArt that is neither 1.5 nor 1.9 makes both false,
        /// which gives the non-1.5 naming and header value but none of the 1.9-only elements.
        /// </summary>
        private bool IsVersion_1_5Aktiv => einstellungen.AusgabeArt == XFAusgabeArt._1_5;

        private bool IsVersion_1_9Aktiv => einstellungen.AusgabeArt == XFAusgabeArt._1_9;

        /// <summary>
        /// Creates an element in the current document and appends it as the last child, so element
        /// order in the output follows the order of calls.
        /// </summary>
        private XmlNode AppendChild(XmlNode node, string name)
        {
            return node.AppendChild(xml.CreateElement(name));
        }

        protected override void OpenBuchFile(string fname)
        {
            try
            {
                // The incoming fname is discarded. Dateiname is used as a custom DateTime format
                // for the current time, and a format it rejects surfaces as an
                // ApplicationException.
                fname = DateTime.Now.ToString(einstellungen.Dateiname);
            }
#pragma warning disable CA1031 // Do not catch general exception types
            catch
            {
                throw new ApplicationException("ungültige Angabe im Format für den Dateinamen");
            }
#pragma warning restore CA1031 // Do not catch general exception types

            // Opens the output under the generated name before any XML is built.
            base.OpenBuchFile(fname);

            // Id-to-text lookups used for TITEL, LAND and a firm's EMPFAENGER. An id that is
            // missing from them makes the indexer throw KeyNotFoundException.
            titelHash = xfData.CreateTitelHash();

            landHash = xfData.CreateLandHash();

            // Each open starts a fresh document. finanzdaten is the root that every ANORDNUNG and
            // ADRESSSTAMM block is appended to later.
            xml = new XmlDocument();

            finanzdaten = AppendChild(xml, "FINANZDATEN");

            XmlAttribute attr = xml.CreateAttribute("xmlns:xsi");

            attr.Value = "http://www.w3.org/2001/XMLSchema-instance";

            finanzdaten.Attributes.Append(attr);

            attr = xml.CreateAttribute("xsi:noNamespaceSchemaLocation");

            attr.Value = "http://standards.sakd.de/arbeitsstand/XFinanzV1.5_final.xsd";

            finanzdaten.Attributes.Append(attr);

            XmlNode kopf = AppendChild(finanzdaten, "KOPF");

            XmlNode ereignis = AppendChild(kopf, "EREIGNIS");

            AppendChild(ereignis, "ERSTELLUNGSZEITPUNKT").InnerText = DateTime.Now.ToString("s");

            AppendChild(ereignis, "BESCHREIBUNG");

            // fillAdresse returns the node it was given, so VERFAHREN ends up under ABSENDER after
            // BEHOERDE and FACHBEREICH.
            XmlNode absender = fillAdresse(AppendChild(kopf, "ABSENDER"), parameter.BüroAdresse);

            XmlNode verfahren = AppendChild(absender, "VERFAHREN");

            AppendChild(verfahren, "FIRMA").InnerText = parameter.CompanyName;

            AppendChild(verfahren, "PRODUKT").InnerText = parameter.ProductName;

            AppendChild(verfahren, "VERSION").InnerText = parameter.AssemblyProductVersion;

            // The receiver id comes from the settings; if Empfänger is not an int, both elements
            // stay without text.
            fillAdresse(AppendChild(kopf, "EMPFAENGER"), einstellungen.Empfänger);

            // Only version 1.5 writes "01.05"; every other AusgabeArt, including 1.9, writes
            // "1.0".
            AppendChild(kopf, "SCHNITTSTELLENVERSION").InnerText = IsVersion_1_5Aktiv ? "01.05" : "1.0";
        }

        protected override void CloseBuchFile(bool ok)
        {
            // No XML is written unless ok, but the base close still runs.
            if (ok)
            {
                // Because the 1.5 address blocks are appended only here, they follow all ANORDNUNG
                // blocks in the file.
                if (IsVersion_1_5Aktiv)
                {
                    ExportAdresseNach_1_5();
                }

                // Writes to the base stream with the StreamWriter's encoding. The XmlTextWriter is
                // flushed but not closed, which leaves the stream for base.CloseBuchFile.
                XmlTextWriter xw = new XmlTextWriter(streamWriter.BaseStream, streamWriter.Encoding);

                xw.Formatting = Formatting.Indented;

                xw.WriteStartDocument();

                xml.WriteContentTo(xw);              // XmlDocument

                xw.WriteEndDocument();

                xw.Flush();
            }

            base.CloseBuchFile(ok);
        }

        /// <summary>
        /// Version 1.9 places the full address inside each position's PKVOLLSTAENDIG as
        /// INHABER/PERSONVOLLST.
        /// </summary>
        private void ExportAdresseNach_1_9(DataRow row, XmlNode pkvollst)
        {
            XmlNode inhaber = AppendChild(pkvollst, "INHABER");
            XmlNode personVollst = AppendChild(inhaber, "PERSONVOLLST");
            ExportAdresse(row, personVollst);
        }

        /// <summary>
        /// Emits one ADRESSSTAMM per row collected by ExportAdresse, in collection order.
        /// </summary>
        private void ExportAdresseNach_1_5()
        {
            foreach (DataRow row in adressen)
            {
                XmlNode adressStammNode = AppendChild(finanzdaten, "ADRESSSTAMM");

                ExportAdresse(row, adressStammNode);
            }
        }

        /// <summary>
        /// Only buffers the row; the 1.5 output happens in CloseBuchFile. Rows without a
        /// Buchungszeichen are skipped, since that value becomes PERSONENNUMMER.
        /// </summary>
        protected override void ExportAdresse(DataRow fibuRow)
        {
            if (!fibuRow.IsNull("Buchungszeichen")) // kann laut LTW-Spezifikation 1.5 nicht null sein
            {
                adressen.Add(fibuRow);
            }
        }

        /// <summary>
        /// The numeric values are what ANREDE carries. The names are compared literally against the
        /// Anrede column text.
        /// </summary>
        private enum Anreden
        {
            keine = 0,
            An = 1,
            Eheleute = 2,
            Firma = 3,
            Frau = 4,
            Frau_und_Herrn = 5,
            Frauen = 6,
            Fräulein = 7,
            Herr = 8,
            Herren = 9,
            Herrn_und_Frau = 10,
            Sonstige = 999,
        }

        /// <summary>
        /// Writes ADRESSE, then ANREDE, NAME, PERSONENNUMMER and PERSONTYP, then either
        /// TITEL/VORNAME for persons or EMPFAENGER for firms, all under stammNode.
        /// </summary>
        private void ExportAdresse(DataRow r, XmlNode stammNode)
        {
            XmlNode adresse = AppendChild(stammNode, "ADRESSE");

            string hausnr = r["Hausnr"].ToString(),
                   hausnrzus = string.Empty;

            int i;
            // Splits at the first non-digit. "12a" gives HAUSNUMMER 12 and HAUSNUMMERNZUSATZ a;
            // "a12" gives no HAUSNUMMER and the whole text as suffix; an all-digit value leaves no
            // suffix.
            for (i = 0; i < hausnr.Length; i++)
            {
                if (!char.IsDigit(hausnr[i]))
                {
                    hausnrzus = hausnr.Substring(i);
                    hausnr = hausnr.Substring(0, i);
                    break;
                }
            }

            if (hausnr.Length > 0)
            {
                AppendChild(adresse, "HAUSNUMMER").InnerText = hausnr;
            }

            // Ortsteil may be missing as a column; the other columns read here must exist.
            if (r.Table.Columns.Contains("Ortsteil") && !r.IsNull("Ortsteil"))
            {
                AppendChild(adresse, "ORTSTEIL").InnerText = r["Ortsteil"] as string;
            }

            AppendChild(adresse, "ORT").InnerText = r["Ort"].ToString();

            AppendChild(adresse, "POSTLEITZAHL").InnerText = r["PLZ"].ToString();

            string strasse = r["Strasse"].ToString();

            if (strasse.Length > 0)
            {
                AppendChild(adresse, "STRASSE").InnerText = strasse;
            }

            if (hausnrzus.Length > 0)
            {
                AppendChild(adresse, "HAUSNUMMERNZUSATZ").InnerText = hausnrzus;
            }

            if (!r.IsNull("#Land"))
            {
                AppendChild(adresse, "LAND").InnerText = landHash[(int)r["#Land"]];
            }

            if (!r.IsNull("PostfachPLZ"))
            {
                AppendChild(adresse, "PLZ_POSTFACH").InnerText = r["PostfachPLZ"] as string;
            }

            if (!r.IsNull("Postfach"))
            {
                AppendChild(adresse, "POSTFACH").InnerText = r["Postfach"] as string;
            }

            string name = r["Firma"].ToString();

            Anreden anrede = Anreden.keine;

            if (!r.IsNull("Anrede"))
            {
                // The comparison is exact and case-sensitive, so "Frau_und_Herrn" matches but
                // "Frau und Herrn" with spaces leaves keine.
                string[] anreden = Enum.GetNames(typeof(Anreden));
                foreach (string s in anreden)
                {
                    if (s == r["Anrede"].ToString())
                    {
                        anrede = (Anreden)Enum.Parse(typeof(Anreden), s);
                        break;
                    }
                }
            }

            // An empty Firma marks a private person. This decides where NAME comes from, the
            // PERSONTYP (1 person, 2 firm) and which trailing elements follow.
            bool isPerson = (name.Length == 0);

            if (isPerson)
            {
                name = r["Nachname"].ToString();
                // A second surname is added only when it differs: A and B give "A / B", while A
                // and A give "A".
                if (!r.IsNull("Nachname2") && (r["Nachname2"].ToString() != name))
                {
                    name += " / " + r["Nachname2"];
                }

                // Persons fall back to the #Panrede pair only when no Anrede text matched; firms
                // never do. Pairs not listed below, such as a second salutation without a first,
                // leave keine, so ANREDE is omitted.
                if (anrede == Anreden.keine)
                {
                    // as int? yields null for DBNull, so a missing second salutation compares
                    // equal to null.
                    int? panrede = r["#Panrede"] as int?;
                    int? panrede2 = r["#Panrede#Panrede2"] as int?;

                    if (panrede == (int)ANREDE.Herr && panrede2 == null)
                    {
                        anrede = Anreden.Herr;
                    }
                    else if (panrede == (int)ANREDE.Frau && panrede2 == null)
                    {
                        anrede = Anreden.Frau;
                    }
                    else if (panrede == (int)ANREDE.Herr && panrede2 == (int)ANREDE.Frau)
                    {
                        anrede = Anreden.Herrn_und_Frau;
                    }
                    else if (panrede == (int)ANREDE.Frau && panrede2 == (int)ANREDE.Herr)
                    {
                        anrede = Anreden.Frau_und_Herrn;
                    }
                    else if (panrede == (int)ANREDE.Herr && panrede2 == (int)ANREDE.Herr)
                    {
                        anrede = Anreden.Herren;
                    }
                    else if (panrede == (int)ANREDE.Frau && panrede2 == (int)ANREDE.Frau)
                    {
                        anrede = Anreden.Frauen;
                    }
                }
            }

            if (anrede != Anreden.keine)
            {
                AppendChild(stammNode, "ANREDE").InnerText = ((int)anrede).ToString();
            }

            AppendChild(stammNode, "NAME").InnerText = name;

            // The same Buchungszeichen is written as INHABER_PERSONENNUMMER in each position,
            // which links the two.
            AppendChild(stammNode, "PERSONENNUMMER").InnerText = r["Buchungszeichen"].ToString();

            AppendChild(stammNode, "PERSONTYP").InnerText = isPerson ? "1" : "2";

            if (isPerson)
            {
                if (!r.IsNull("#Titel"))
                {
                    AppendChild(stammNode, "TITEL").InnerText = titelHash[(int)r["#Titel"]];
                }

                string vorname = r["Vorname"].ToString();
                // Vorname2 is joined with " und " without checking whether it matches Vorname,
                // unlike the Nachname2 step.
                if (!r.IsNull("Vorname2"))
                {
                    vorname += " und " + r["Vorname2"];
                }

                AppendChild(stammNode, "VORNAME").InnerText = vorname;
            }
            else
            {
                // For firms the contact person is concatenated from salutation name, title, first
                // name and surname. Each part except the surname is followed by a space, and
                // missing parts simply drop out.
                string empfaenger = string.Empty;

                if (!r.IsNull("#Panrede"))
                {
                    // Unboxes #Panrede as an ANREDE value and writes its enum name.
                    empfaenger += ((ANREDE)r["#Panrede"]).ToString() + " ";
                }

                if (!r.IsNull("#Titel"))
                {
                    empfaenger += titelHash[(int)r["#Titel"]] + " ";
                }

                if (!r.IsNull("Vorname"))
                {
                    empfaenger += r["Vorname"] + " ";
                }

                if (!r.IsNull("Nachname"))
                {
                    empfaenger += r["Nachname"];
                }

                AppendChild(stammNode, "EMPFAENGER").InnerText = empfaenger;
            }
        }

        /// <summary>
        /// Buffers the posting twice: buchungen feeds the next FlushRechnung and kontrolliste feeds
        /// the report. Rows without a Buchungszeichen are left out of both.
        /// </summary>
        protected override void BuchePosten(DataRow fibuRow)
        {
            if (!fibuRow.IsNull("Buchungszeichen")) // kann laut LTW-Spezifikation 1.5 nicht null sein
            {
                buchungen.Add(fibuRow);
                kontrolliste.Add(fibuRow);
            }
        }

        /// <summary>
        /// Turns the postings buffered since the last flush into one ANORDNUNG block numbered with
        /// fibuRow's invoice number, then clears the buffer. With nothing buffered it writes
        /// nothing.
        /// </summary>
        protected override void FlushRechnung(DataRow fibuRow)
        {
            if (buchungen.Count == 0)
                return;

            long rechnungsNummer = GetRechnungsNummer(fibuRow);

            // Element names derive from this prefix: version 1.5 uses "ANORDUNG" and every other
            // version "ANORDNUNG", giving for example ANORDUNGSDATUM or ANORDNUNGSDATUM.
            string anordnungsName = IsVersion_1_5Aktiv ? "ANORDUNG" : "ANORDNUNG";
            XmlNode anordnung = AppendChild(finanzdaten, anordnungsName);

            // The order date is the export time, not the posting date.
            AppendChild(anordnung, anordnungsName + "SDATUM").InnerText = GetDatumFrom(DateTime.Now);

            AppendChild(anordnung, anordnungsName + "SNUMMEREXTERN").InnerText = rechnungsNummer.ToString();

            decimal anordnungsBetrag = 0;
            // An empty setting yields null, and the matching KONTIERUNG child (PRODUKT, KONTO or
            // PK_EA_Nummer) is then skipped for every position.
            SFibuExport.XfKonto produkt = CreateXfKonto(einstellungen.Produkt);
            SFibuExport.XfKonto konto = CreateXfKonto(einstellungen.Konto);
            SFibuExport.XfKonto ustKonto = CreateXfKonto(einstellungen.UstKennung);

            foreach (DataRow r in buchungen)
            {
                XmlNode anordnungsPosition = AppendChild(anordnung, anordnungsName + "_POSITION");

                AppendChild(anordnungsPosition, "AKTENZEICHEN").InnerText = r["auftragsnummer"].ToString();

                XmlNode ags_gkz = AppendChild(anordnungsPosition, "AGS_GKZ");
                AppendChild(ags_gkz, "GEMEINDEKENNZIFFER").InnerText = einstellungen.Gkz;
                if (einstellungen.AGS != null)
                {
                    AppendChild(ags_gkz, "AGS").InnerText = einstellungen.AGS.ToString();
                }

                AppendChild(anordnungsPosition, "BUCHUNGSTEXT").InnerText = formatiere(r, einstellungen.Buchungstext);

                // Ustsatz must hold a float. A nonzero rate selects the second Finanzposition
                // alternative when one exists.
                float mwstSatz = (float)r["Ustsatz"];
                // Appending "//" guarantees at least three parts. "E/4711" becomes E, 4711, "", ""
                // and "A/1234/5678" becomes A, 1234, 5678, "", "". A fourth and fifth part, when
                // non-empty, become UNTERKONTO and MASSNAHME.
                string[] finanzposition = (GetFinanzposition(r, mwstSatz != 0) + "//").Split('/');

                XmlNode kontierung = AppendChild(anordnungsPosition, "KONTIERUNG");
                // EINNAHMEART is created only on first use, either for its own text or as the
                // parent of PK_EA_Nummer, so it is absent when neither applies.
                Lazy<XmlNode> einnahmeArt = new Lazy<XmlNode>(() => AppendChild(kontierung, "EINNAHMEART"));

                if (finanzposition[0].Length > 0)
                {
                    AppendChild(kontierung, "KENNZEICHEN_KONTENBEREICH").InnerText = finanzposition[0];
                }

                // A non-empty third part selects GLIEDERUNG/GRUPPIERUNG. Otherwise the second part
                // alone becomes the EINNAHMEART text, so E/4711 gives 4711.
                if (finanzposition[2].Length > 0)
                {
                    AppendChild(kontierung, "GLIEDERUNG").InnerText = finanzposition[1];
                    AppendChild(kontierung, "GRUPPIERUNG").InnerText = finanzposition[2];

                    string unterkonto = finanzposition.Length > 3 ? finanzposition[3] : string.Empty;

                    if (unterkonto.Length > 0)
                    {
                        AppendChild(kontierung, "UNTERKONTO").InnerText = unterkonto;
                    }

                    string massnahme = finanzposition.Length > 4 ? finanzposition[4] : string.Empty;

                    if (massnahme.Length > 0)
                    {
                        AppendChild(kontierung, "MASSNAHME").InnerText = massnahme;
                    }
                }
                else
                {
                    if (finanzposition[1].Length > 0)
                    {
                        einnahmeArt.Value.InnerText = finanzposition[1];
                    }
                }

                if (ustKonto != null)
                {
                    AppendChild(einnahmeArt.Value, "PK_EA_Nummer").InnerText = ustKonto.GetKonto(mwstSatz);
                }

                if (produkt != null)
                {
                    AppendChild(kontierung, "PRODUKT").InnerText = produkt.GetKonto(mwstSatz);
                }

                if (konto != null)
                {
                    AppendChild(kontierung, "KONTO").InnerText = konto.GetKonto(mwstSatz);
                }

                AppendChild(anordnungsPosition, "VERWENDUNGSZWECK").InnerText = formatiere(r, einstellungen.Verwendungszweck);

                // Position numbers count from 1 in buffer order. IndexOf returns the first
                // occurrence, so a row object buffered twice gets the same number both times.
                AppendChild(anordnungsPosition, "APNUMMER").InnerText = (buchungen.IndexOf(r) + 1).ToString();

                // Net is rounded to cents first, and VAT is computed from the rounded net with
                // midpoints away from zero. For 10.05 at 19 % that gives 1.9095, so 1.91, and
                // BRUTTOBETRAG 11.96.
                decimal netto = Math.Round((decimal)r["Betrag"], 2),
                        ust = Math.Round(netto * (decimal)(mwstSatz / 100), 2, MidpointRounding.AwayFromZero);

                // GESAMTBETRAG sums the already rounded gross amounts, so it equals the total of
                // the positions.
                anordnungsBetrag += netto + ust;

                XmlNode betragFaellig = AppendChild(anordnungsPosition, "BETRAGFAELLIG");

                DateTime datum = (DateTime)r["Datum"];

                // Version 1.9 writes LEISTUNGSDATUM both on the position and under KLR, and adds
                // PERIODE, PERIODE_JAHR and VERANLAGUNGSJAHR further down.
                if (IsVersion_1_9Aktiv)
                {
                    string datumToNoted = GetDatumFrom(datum);
                    AppendChild(anordnungsPosition, "LEISTUNGSDATUM").InnerText = datumToNoted;

                    XmlNode klr = AppendChild(anordnungsPosition, "KLR");
                    AppendChild(klr, "LEISTUNGSDATUM").InnerText = datumToNoted;
                }

                DateTime frist = (DateTime)r["Frist"];

                AppendChild(betragFaellig, "FAELLIGKEITSDATUM").InnerText = GetDatumFrom(frist);

                AppendChild(betragFaellig, "BRUTTOBETRAG").InnerText = (netto + ust).ToString(CultureInfo.InvariantCulture);

                // NETTOBETRAG and the rate are written only for taxed postings; untaxed ones carry
                // just the gross amount.
                if (mwstSatz != 0)
                {
                    AppendChild(betragFaellig, "NETTOBETRAG").InnerText = netto.ToString(CultureInfo.InvariantCulture);

                    AppendChild(betragFaellig, "MEHRWERTSTEUERSATZ").InnerText = mwstSatz.ToString(CultureInfo.InvariantCulture);
                }

                XmlNode personenKonto = AppendChild(anordnungsPosition, "PERSONENKONTO");

                XmlNode pkVollst = AppendChild(personenKonto, "PKVOLLSTAENDIG");

                if (IsVersion_1_9Aktiv)
                {
                    ExportAdresseNach_1_9(r, pkVollst);
                }

                AppendChild(pkVollst, "INHABER_PERSONENNUMMER").InnerText = r["Buchungszeichen"].ToString();

                string jahr = GetJahrFrom(datum);

                if (IsVersion_1_9Aktiv)
                {
                    string monat = GetMonatFrom(datum);

                    AppendChild(anordnungsPosition, "PERIODE").InnerText = monat;

                    AppendChild(anordnungsPosition, "PERIODE_JAHR").InnerText = jahr;
                }

                AppendChild(anordnungsPosition, "TYP").InnerText = "01";

                if (IsVersion_1_9Aktiv)
                {
                    AppendChild(anordnungsPosition, "VERANLAGUNGSJAHR").InnerText = jahr;
                }
            }

            AppendChild(anordnung, "ANZAHL_POSITIONEN").InnerText = buchungen.Count.ToString();

            AppendChild(anordnung, "GESAMTBETRAG").InnerText = anordnungsBetrag.ToString(CultureInfo.InvariantCulture);

            // The budget year comes from the first buffered posting's Datum, read before the
            // buffer is cleared.
            DateTime rechnungsDatum = (DateTime)buchungen[0]["Datum"];

            AppendChild(anordnung, "HAUSHALTSJAHR").InnerText = GetJahrFrom(rechnungsDatum);

            // Clearing lets the next FlushRechnung start a new block, while kontrolliste keeps the
            // rows.
            buchungen.Clear();
        }

        private string GetJahrFrom(DateTime dateTime)
        {
            return dateTime.Year.ToString();
        }

        private string GetMonatFrom(DateTime dateTime)
        {
            return dateTime.ToString("MM");
        }

        private string GetDatumFrom(DateTime dateTime)
        {
            string datum;
            datum = dateTime.ToString("yyyy-MM-dd");

            return datum;
        }

        /// <summary>
        /// Null or empty setting text means no account mapping. Otherwise the text is parsed, and
        /// GetKonto is later called with each position's VAT rate.
        /// </summary>
        private SFibuExport.XfKonto CreateXfKonto(string text)
        {
            return string.IsNullOrEmpty(text) ? null : new SFibuExport.XfKonto(new SFibuExport.XfKontoParser(text), geobüroEinstellungen);
        }

        /// <summary>
        /// Text without '$' is returned unchanged, and the variable replacer is not called for it.
        /// </summary>
        private string formatiere(DataRow row, string format)
        {
            if (format.IndexOf('$') >= 0)
            {
                long rechungsnr = GetRechnungsNummer(row);

                // $r uses the absolute invoice number, so a negative number appears without its
                // sign. $pk is replaced next, and only then does the replacer see the text
                // together with the row's #Auftrag id.
                format = format.Replace("$r", Math.Abs(rechungsnr).ToString());

                format = format.Replace("$pk", row["Buchungszeichen"].ToString());

                format = konverter.Konvertiere(format, (int)row["#Auftrag"]);
            }

            return format;
        }

        /// <summary>
        /// Reports every row in kontrolliste, which means all postings buffered by BuchePosten
        /// since construction.
        /// </summary>
        public override void WriteReport()
        {
            Protokoll(kontrolliste);
        }

        /// <summary>
        /// Writes the control list to DruckPfad\&lt;id&gt;.txt for a new print job, closes it, and
        /// then registers the file with that job.
        /// </summary>
        private void Protokoll(ArrayList liste)
        {
            int id = parameter.GetDruckAuftrag("Kontroll-Liste XFinanz", ".txt");

            string fileName = string.Format(@"{0}\{1}.txt", parameter.DruckPfad, id);

            using (StreamWriter kw = new StreamWriter(fileName, false, Encoding.Default))
            {
                kw.WriteLine("Kontroll-Liste XFinanz vom " + DateTime.Now);

                kw.WriteLine();

                kw.WriteLine("Rechnungsdatum Fälligkeitsdatum Rechnungsnummer Buchungszeichen Name/Anschrift                                 Mwst.        Netto         Brutto");
                kw.WriteLine("------------------------------------------------------------------------------------------------------------------------------------------------");

                int rechnCount = 0,
                    stornoCount = 0;

                decimal rechnSumNetto = 0,
                        rechnSumUst = 0,
                        rechnSumBrutto = 0,
                        stornoSumNetto = 0,
                        stornoSumUst = 0,
                        stornoSumBrutto = 0;

                Dictionary<string, Summe> summen = new Dictionary<string, Summe>();

                foreach (DataRow r in liste)
                {
                    decimal ustBetrag = 0,
                            brutto = 0;

                    if (!r.IsNull("Betrag"))
                        brutto = (decimal)r["Betrag"];

                    // Betrag is taken as the untaxed base: 100 at 19 % gives 1.19*100-100 = 19.00.
                    // The variable brutto then holds 100 and is printed under Netto, while netto
                    // holds 119.00 and is printed under Brutto.
                    if (!r.IsNull("ustSatz"))
                        ustBetrag = Math.Round((decimal)(((float)r["ustSatz"] + 100) / 100) * brutto - brutto, 2);

                    decimal netto = brutto + ustBetrag;

                    // Storno status decides which running total the amounts join; the final Summe
                    // line adds both.
                    RechnungsStorno rs = CreateRechnungsStorno(r);
                    if (rs.IsStorniert)
                    {
                        stornoCount++;
                        stornoSumNetto += brutto;
                        stornoSumUst += ustBetrag;
                        stornoSumBrutto += netto;
                    }
                    else
                    {
                        rechnCount++;
                        rechnSumNetto += brutto;
                        rechnSumUst += ustBetrag;
                        rechnSumBrutto += netto;
                    }

                    // FinanzPosition Summieren
                    bool isUstPflichtig = ustBetrag != 0;
                    // The per-Finanzposition totals pick the alternative the same way the export
                    // does and are keyed by the chosen text.
                    string fPos = GetFinanzposition(r, isUstPflichtig);
                    if (!summen.TryGetValue(fPos, out Summe summe))
                    {
                        summe = new Summe();
                        summen.Add(fPos, summe);
                    }
                    summe.Mwst += ustBetrag;
                    summe.Brutto += brutto;
                    summe.Netto += netto;

                    // The shared IAdresse is pointed at this row's ID before each Format call, so
                    // the formatted salutation and street/place belong to this row.
                    adresse.ID = (int)r["ID"];

                    // Firms show the first line of Firma; persons show the two formatted parts
                    // followed by the formatted first name and surname.
                    string adr = adressDataManager.IsFirmaRow(r) ? (r["Firma"].ToString().Split(Environment.NewLine.ToCharArray()))[0]
                        : string.Format("{0} {1} {2}", adresse.Format("%T"), adresse.Format("%>T"), adressDataManager.FormatName(r["Vorname"].ToString(), r["Nachname"].ToString(), false));

                    string straßeOrt = string.Format("{0} {1}", adresse.Format("%s"), adresse.Format("%o"));

                    string frist = ((DateTime)r["frist"]).ToShortDateString();

                    long rechungsnr = GetRechnungsNummer(rs);

                    // Fixed column widths line up with the header line above; the street/place
                    // goes on a second, indented line.
                    kw.WriteLine("{0}     {1,-17}{2,-16}{3,-15} {4,-40}{5,12}{6,14}{7,14}",
                                 ((DateTime)r["Datum"]).ToShortDateString(),
                                 frist,
                                 rechungsnr,
                                 r["Buchungszeichen"],
                                 adr,
                                 ustBetrag.ToString("f"),
                                 brutto.ToString("f"),
                                 netto.ToString("f"));

                    kw.WriteLine("                                                                {0,-40}", straßeOrt);
                }

                kw.WriteLine("------------------------------------------------------------------------------------------------------------------------------------------------");
                kw.Write("Summe Rechnung: {0,3} Stk                                                                                 ", rechnCount);
                kw.WriteLine("{0,12}{1,14}{2,14}", rechnSumUst.ToString("f"), rechnSumNetto.ToString("f"), rechnSumBrutto.ToString("f"));
                kw.Write("Summe Storno:   {0,3} Stk                                                                                 ", stornoCount);
                kw.WriteLine("{0,12}{1,14}{2,14}", stornoSumUst.ToString("f"), stornoSumNetto.ToString("f"), stornoSumBrutto.ToString("f"));
                kw.Write("Summe:                                                                                                  ");
                kw.WriteLine("{0,12}{1,14}{2,14}", (rechnSumUst + stornoSumUst).ToString("f"), (rechnSumNetto + stornoSumNetto).ToString("f"), (rechnSumBrutto + stornoSumBrutto).ToString("f"));
                kw.WriteLine(Environment.NewLine);

                foreach (string key in summen.Keys)
                {
                    Summe summe = summen[key];

                    // HasMwst is true when the summed tax is zero, so those groups are labelled
                    // UST-frei.
                    string ust = summe.HasMwst ? "UST-frei" : "UST-pfl.";
                    // Pads with spaces and cuts to 104 characters so the amounts line up with the
                    // total rows above; a long Finanzposition key is cut off.
                    string z = string.Format("Summe {0}: {1}                                                                                                ", ust, key).Substring(0, 33 + 71);
                    kw.Write(z);
                    kw.WriteLine("{0,12}{1,14}{2,14}", summe.Mwst.ToString("f"), summe.Brutto.ToString("f"), summe.Netto.ToString("f"));
                }

                kw.WriteLine(Environment.NewLine);
                kw.WriteLine("Die Beträge sind, wie oben angegeben, anzunehmen und zu buchen." + Environment.NewLine + Environment.NewLine + Environment.NewLine);
                kw.WriteLine("________________________________\t\t\t___________________________________");
                kw.WriteLine("sachlich und rechnerisch richtig\t\t\tUnterschrift des Anordnungsbefugten");
            }

            // The file is registered only after the using block has closed it.
            parameter.AddDruckAuftrag(id, fileName);
        }

        /// <summary>
        /// Finanzposition holds alternatives separated by '|'. For "A/1|B/2", taxed rows get B/2
        /// and untaxed rows A/1, and a single alternative serves both. Empty pieces are dropped, so
        /// at least one non-empty alternative must exist.
        /// </summary>
        private string GetFinanzposition(DataRow row, bool isUstpflichtig)
        {
            string[] finanzpositionen = ((string)row["Finanzposition"])
                .Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (isUstpflichtig && finanzpositionen.Length > 1)
            {
                return finanzpositionen[1];
            }

            return finanzpositionen[0];
        }

        // -- Member Variables ------------------------------------------------
        //

        private class Summe
        {
            /// <summary>
            /// True when the summed tax is zero.
            /// </summary>
            public bool HasMwst => Mwst == 0;

            public decimal Mwst { get; set; }

            public decimal Netto { get; set; }

            public decimal Brutto { get; set; }
        }

        private readonly IAdresse adresse;
        private readonly IGEObüroEinstellungen geobüroEinstellungen;
        private Dictionary<int, string> titelHash;
        private Dictionary<int, string> landHash;
        private readonly IXfData xfData;
        private XmlDocument xml;
        private XmlNode finanzdaten;

        private IXFEinstellungen einstellungen;

        private IVariablenErsetzer konverter;

        /// <summary>
        /// Never cleared, so it grows across all flushes for WriteReport.
        /// </summary>
        private ArrayList kontrolliste = new ArrayList();

        /// <summary>
        /// Postings of the current invoice, emptied by FlushRechnung.
        /// </summary>
        private List<DataRow> buchungen = new List<DataRow>();

        /// <summary>
        /// Rows for the version 1.5 ADRESSSTAMM blocks, written only in CloseBuchFile.
        /// </summary>
        private List<DataRow> adressen = new List<DataRow>();
    }
}

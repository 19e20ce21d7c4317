/*
 * Exports invoices as two fixed-width text files: for each invoice, FlushRechnung writes an
 * address record to AGEO.TXT through the base class writer and a matching amount record to
 * PGEO.TXT, and OpenBuchFile puts the same header record at the top of both. Problems found while
 * writing, such as a missing postcode or an overlong name, go to AKDF_ERR.LOG. CloseBuchFile
 * deletes that log when writeErrorFile counted nothing and otherwise may open it. It also makes
 * .BAK.TXT copies of the output. WriteReport rereads PGEO.TXT, totals the amounts per Abgabeart
 * and queues a summary text for printing. The nested Strassen class splits a street line into the
 * name, house number and suffix fields of an AGEO record.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// Subclass of AutoBuchzeichen that overrides its open, close, flush and Buchzeichen hooks to
    /// produce the AGEO/PGEO pair instead of a single booking file.
    /// </summary>
    public class SFibuAKDF : AutoBuchzeichen
    {
        /// <summary>
        /// Source of the Abgabeart table that WriteReport fills with totals.
        /// </summary>
        private readonly IAkdfData akdfData;
        /// <summary>
        /// Read once in the constructor; writePGEOFile reads the leistungsdatum column only when
        /// this is set.
        /// </summary>
        private readonly bool hasLeistungsdatum;
        /// <summary>
        /// Prefix naming the current invoice and Kassenzeichen; FlushRechnung sets it, and
        /// getAnredeSchluessel reads it for its own log lines.
        /// </summary>
        private string Fehlermeldung = string.Empty;
        private readonly IAKDFEinstellungen pAkdfData;
        private StreamWriter PGEOWriter; // akdf-data Anordnung, 1) A..file, Stammdaten 2) P..file, Rechnungsdaten. Beide immer zusammen
        private StreamWriter AKDFErrWriter;
        /// <summary>
        /// Incremented by writeErrorFile; CloseBuchFile deletes the log when it is still zero.
        /// </summary>
        private int msgcount;
        /// <summary>
        /// Print job number from GetDruckAuftrag; -1 until WriteReport requests one.
        /// </summary>
        private int doc = -1;
        private StreamWriter kontrollWriter;
        public bool AllowOpenErrorFile { get; set; }

        public SFibuAKDF(ISFibuParameter parameter, IAKDFEinstellungen akdf, ISFibuData fibuData, IAkdfData akdfData, IAdressDataManager adressDataManager)
            : base(parameter, fibuData, adressDataManager)
        {
            this.akdfData = akdfData;
            pAkdfData = akdf;
            append = false;
            // Eleven weights, the same count as the 11-character strings that both getBuchzeichen
            // branches pass to makeModulo11Prüfz.
            fakTab = new int[] { 5, 4, 3, 2, 7, 6, 5, 4, 3, 2, 0 };
            // Picks the Buchzeichen layout, either grouped with hyphens or eleven plain digits;
            // getBuchzeichen branches on the same Format value.
            format = akdf.Format == AKDFFormate.FFFFVVVP ? "xxx-x-xxx-p" : "xxxxxxxxxxp";
            // The Abgabeart is chosen automatically unless the settings ask for it to be chosen by
            // hand.
            abgabeartAuto = !pAkdfData.AbgabeartWählen;
            hasLeistungsdatum = this.fibuData.HasLeistungsdatum();
            AllowOpenErrorFile = true;
        }
        /// <summary>
        /// Requires a Gemeindekennziffer of one to four characters, because both record types write
        /// it into a four-character field; throws ApplicationException otherwise.
        /// </summary>
        private void checkEinstellungen()
        {
            if (pAkdfData.Gkz.Length == 0 || pAkdfData.Gkz.Length > 4)
                throw new ApplicationException(String.Format("Der Wert für '{0}' ist falsch oder fehlt!", "Gemeindekennziffer"));
        }

        /// <summary>
        /// Ignores fname and always opens AGEO.TXT through the base class first, so streamWriter
        /// exists before the header is written to it. A bad Gkz throws after that file is opened
        /// but before PGEO.TXT and the log exist.
        /// </summary>
        protected override void OpenBuchFile(string fname)
        {
            base.OpenBuchFile("AGEO.TXT");
            checkEinstellungen();
            PrintVerwaltungssatz(streamWriter);
            string aktFname = Path.Combine(fibupfad, "PGEO.TXT");
            // Opened with the append flag that the constructor set to false, so each run replaces
            // PGEO.TXT.
            PGEOWriter = new StreamWriter(aktFname, append, encoding);
            PrintVerwaltungssatz(PGEOWriter);
            string akdferr = Path.Combine(fibupfad, "AKDF_ERR.LOG");
            // The error log is always overwritten, and the message counter restarts with it.
            AKDFErrWriter = new StreamWriter(akdferr, false, encoding);
            msgcount = 0;
        }

        protected virtual void PrintVerwaltungssatz(StreamWriter SWriter)
        {
            StreamWrite(SWriter, "{0,1}", "G"); // Satzart, G=Gemeindekanal
            StreamWrite(SWriter, "{0,1}", "J"); // Sortierkennung, J=Jahresweise
            StreamWrite(SWriter, "{0,3}", "HKX"); // Quellkennung
            StreamWrite(SWriter, new string(' ', 16)); // Druckauftragsnummer
            // A fixed placeholder is written as the creation date, not the current date.
            StreamWrite(SWriter, "{0,10}", "00.00.0000"); // Erstelldatum
            StreamWrite(SWriter, new string(' ', 30)); // Angaben des Herstellers

            StreamWrite(SWriter, new string(' ', 383)); // Reserve

            StreamWriteLineFeed(SWriter);
        }

        /// <summary>
        /// All StreamWrite overloads end in the virtual StreamWrite(StreamWriter, string), so one
        /// override changes output for the header, the PGEO records and the error log. The AGEO
        /// body is written through the base write calls and is not affected.
        /// </summary>
        protected virtual void StreamWriteLineFeed(StreamWriter SWriter)
        {
            SWriter.Write(Environment.NewLine);
        }
        protected virtual void StreamWrite(StreamWriter SWriter, string text)
        {
            SWriter.Write(text);
        }
        protected void StreamWrite(StreamWriter SWriter, string text, object arg1)
        {
            StreamWrite(SWriter, string.Format(text, arg1));
        }
        protected void StreamWrite(StreamWriter SWriter, string text, object arg1, object arg2)
        {
            StreamWrite(SWriter, string.Format(text, arg1, arg2));
        }
        protected void StreamWrite(StreamWriter SWriter, string text, object arg1, object arg2, object arg3)
        {
            StreamWrite(SWriter, string.Format(text, arg1, arg2, arg3));
        }
        protected void StreamWrite(StreamWriter SWriter, string text, params object[] args)
        {
            StreamWrite(SWriter, string.Format(text, args));
        }

        /// <summary>
        /// Closes and backs up PGEO.TXT, settles the error log, then lets the base class close
        /// AGEO.TXT before that file is backed up. Null checks let this run even when OpenBuchFile
        /// stopped partway.
        /// </summary>
        protected override void CloseBuchFile(bool ok)
        {
            if (PGEOWriter != null)
            {
                PGEOWriter.Close();
                PGEOWriter = null;
                string pgeoname = Path.Combine(fibupfad, "PGEO.TXT");
                if (File.Exists(pgeoname))
                    File.Copy(pgeoname, Path.Combine(fibupfad, "PGEO.BAK.TXT"), true);
            }
            if (AKDFErrWriter != null)
            {
                AKDFErrWriter.Close();
                AKDFErrWriter = null;
                string akdferr = Path.Combine(fibupfad, "AKDF_ERR.LOG");
                // Only writeErrorFile raises msgcount, so the file is removed when no call to it
                // happened during this run.
                if (msgcount == 0)
                    File.Delete(akdferr);
                if (AllowOpenErrorFile && File.Exists(akdferr))
                    Process.Start(akdferr);
            }
            base.CloseBuchFile(ok);
            var fname = (string)buchFiles[0];
            // Turns a name ending in a four-character extension into a backup name, for example
            // AGEO.TXT becomes AGEO.BAK.TXT; the copy overwrites an older backup.
            File.Copy(fname, fname.Substring(0, fname.Length - 4) + ".BAK.TXT", true);
        }

        /// <summary>
        /// Builds the Buchzeichen text with a check digit at the end. For FFFFVVVP, Abgabeart 1234
        /// and number 5 give "123-4-005-" plus the digit computed over "123-4-005-0". The other
        /// layout pads to "000012" + "0005" for Abgabeart 12, and the digit is computed over
        /// "00001200050". Both inputs are 11 characters long.
        /// </summary>
        protected override string getBuchzeichen(int abgabeart, int buchzeichennr)
        {
            if (pAkdfData.Format == AKDFFormate.FFFFVVVP)
            {
                string asch = abgabeart.ToString("d4");
                var bz = string.Format("{0}-{1}-{2:d3}-", asch.Substring(0, 3), asch[3], buchzeichennr);
                return bz + makeModulo11Prüfz(bz + "0").ToString();
            }
            else
            {
                string asch = abgabeart.ToString("d6");
                string bz = buchzeichennr.ToString("d4");
                string tmp = string.Format("{0}{1}", asch, bz);
                return string.Format("{0}{1}", tmp, makeModulo11Prüfz(tmp + "0"));
            }
        }
        /// <summary>
        /// Writes one AGEO and one PGEO record per invoice, in that order, so line n of each file
        /// describes the same invoice.
        /// </summary>
        protected override void FlushRechnung(DataRow fibuRow)
        {
            long rgnr = GetRechnungsNummer(fibuRow);
            Fehlermeldung = String.Format("Rechnung {0}, Kassenzeichen {1}: ", rgnr, fibuRow["buchungszeichen"]);
            writeAGEOFile(fibuRow, Fehlermeldung);
            writePGEOFile(fibuRow, Fehlermeldung);
        }

        protected override void BuchePosten(DataRow fibuRow)
        {
        }

        /// <summary>
        /// Strips the hyphen and dot separators, cuts the result to 11 characters and left-pads it
        /// with zeros. "123-4-005-7" becomes "12340057" and then "00012340057". The column must
        /// hold a string; a null would fail at Replace.
        /// </summary>
        private string FormatBuchungsZeichen(DataRow fibuRow)
        {
            var bz = fibuRow["buchungszeichen"] as string;
            bz = bz.Replace("-", ""); // Format 3 DS-TGO
            bz = bz.Replace(".", ""); // Format 6. AKDF
            if (bz.Length > 11)
                bz = bz.Substring(0, 11);
            for (int i = bz.Length; i < 11; i++)
                bz = bz.Insert(0, "0");
            return bz;
        }

        /// <summary>
        /// Writes one AGEO record: 25 characters of key data, a 318-character address block and 101
        /// characters of trailing fields. Without cuts or padding elsewhere, that is 444
        /// characters. Missing or suspect data is logged, but the record is still written so both
        /// files keep the same record count.
        /// </summary>
        private void writeAGEOFile(DataRow fibuRow, string Fehlermeldung)
        {
            string bz = FormatBuchungsZeichen(fibuRow);
            var rgdatum = (DateTime)fibuRow["Datum"];
            write(-4, pAkdfData.Gkz); // Kommunalkennzahl
            write(new string('0', 4)); // Verzeichnisnummer
            write(-11, bz); // zur Abgabeart gehörende Buchungszeichennr.
            // Only logs the missing Abgabeart; the empty value is still written into its
            // four-character field.
            if (fibuRow["AAnummer"].ToString().Length == 0) // AAnummer .. Abgabeart, falls mehrere Adressen mit einer Rechnung/Festsetzung
                writeErrorFile(AKDFErrWriter, Fehlermeldung, "Abgabeart fehlt!");
            write(-4, fibuRow["AAnummer"].ToString());
            write(-2, "P "); // Satzart = P
            // A deleted address still gets a record, with the whole address block filled with 318
            // blanks.
            if (fibuRow["#adresse"].ToString().Length == 0)
            {
                writeErrorFile(AKDFErrWriter, Fehlermeldung, "Adresse ist gelöscht!");
                write(new string(' ', 318));
            }
            else
            {
                string titel = "";
                string name = "";
                string vorname = "";
                if (adressDataManager.IsFirmaRow(fibuRow))
                {
                    name = fibuRow["Firma"].ToString().Split()[0];
                    // Takes the first non-empty line of a multi-line Firma value as the name; the
                    // assignment just above it is overwritten.
                    name = fibuRow["Firma"].ToString().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0];
                }
                else
                {
                    titel = fibuRow["Titel"].ToString();
                    name = fibuRow["Nachname"].ToString();
                    vorname = fibuRow["Vorname"].ToString();
                }
                string anrede = fibuRow["anrede"].ToString();
                // First lookup without logging. Key 7 is the fallback, so 7 here means either no
                // match or an explicit definition with key 7.
                int anrsch = getAnredeSchluessel(anrede, name, false);
                // Retries only for a non-empty salutation without "Eheleute" that got key 7. It
                // reduces the text to one known word and then looks it up again with logging.
                // "Herrn Dr." becomes "Herrn".
                if (anrede.Length != 0 && anrede.IndexOf("Eheleute") == -1 && anrsch == 7)
                {
                    // Anrede Herr/Frau/Eheleute erkennen, auch bei Namenszusätzen wie Dr.
                    foreach (var s in anrede.Split(" ".ToCharArray()))
                    {
                        if (s.IndexOf("Frau") > -1)
                        {
                            anrede = "Frau";
                            break;
                        }
                        // "Herrn" and "Herren" both contain "Herr", so they must be tested before
                        // the plain "Herr" check. "Herren" clears the salutation and stops the
                        // scan. "Herr" keeps scanning, so a later "Frau" or "Herrn" can still win.
                        if (s.IndexOf("Herrn") > -1)
                        {
                            anrede = "Herrn";
                            break;
                        }
                        if (s.IndexOf("Herren") > -1)
                        {
                            anrede = "";
                            break;
                        }
                        if (s.IndexOf("Herr") > -1)
                        {
                            anrede = "Herr";
                        }
                    }
                    anrsch = getAnredeSchluessel(anrede, name, true);
                }
                // The key is left-padded with zeros to four digits, so 7 becomes "0007".
                anrede = anrsch.ToString();
                for (int i = anrede.Length; i < 4; i++)
                    anrede = anrede.Insert(0, "0");
                write(-4, anrede.ToString()); // Anredeschlüssel
                write(-30, subString(name, 0, 30));
                if (vorname.Length > 30)
                    writeErrorFile(AKDFErrWriter, Fehlermeldung,
                                   String.Format("Vorname '{0}' ({1} statt maximal 30 Zeichen) ist zu lang!",
                                                 vorname, vorname.Length));
                write(-30, subString(vorname, 0, 30));
                var abteilung = fibuRow["Abteilung"].ToString();
                // Checks the Abteilung alone against 30 characters, but the message reports the
                // combined length of name and Abteilung against 60.
                if (abteilung.Length > 30)
                    writeErrorFile(AKDFErrWriter, Fehlermeldung,
                                   String.Format("Name '{0} {1}' ({2} statt maximal 60 Zeichen) ist zu lang!", 
                                   name, 
                                   abteilung, 
                                   name.Length + abteilung.Length));
                write(-30, abteilung);
                write(-30, titel);
                write(new string(' ', 30)); // coName, c/o Name
                write(new string(' ', 4)); // coAnredeSchlüssel
                write(new string(' ', 9)); // Wirtschafts-ID
                string strasse = fibuRow["strasse"] as string;
                if (strasse != null)
                    strasse = strasse.Trim();
                string plz;
                string ort;
                // A non-blank street is split into Strassen parts whose widths (30+4+2+1+4+2) fill
                // the 43-character street block. Otherwise the block is blank and the postcode and
                // town come from the Postfach columns.
                if (strasse != null && strasse.Length != 0)
                {
                    // Strassen() ermittelt strasse, hausnummer, zusatz.
                    Strassen st = new Strassen(strasse);
                    if (st.Name.Length > 30)
                        writeErrorFile(AKDFErrWriter, Fehlermeldung, String.Format("Strassenname '{0}' ({1} statt maximal 30 Zeichen) ist zu lang!", st.Name, st.Name.Length));
                    write(-30, subString(st.Name, 0)); // Straße
                    write(-4, subString(st.HausnummerVon, 0)); // Hausnummer/Postfach
                    write(-2, subString(st.ZusatzVon, 0)); // Hausnummernzusatz
                    write(st.HausnummerBis.Length != 0 ? new string('-', 1) : new string(' ', 1)); // von/bis
                    write(-4, subString(st.HausnummerBis, 0)); // Hausnummer bis
                    write(-2, subString(st.ZusatzBis, 0)); // Hausnummernzusatz bis
                    // The variable ort receives the plz column and plz receives the ort column.
                    // Below they are written to the PLZ field and the Ort field respectively.
                    ort = fibuRow["plz"] as string;
                    plz = fibuRow["ort"] as string;
                }
                else
                {
                    write(new string(' ', 30));
                    write(new string(' ', 4));
                    write(new string(' ', 2));
                    write(new string(' ', 1));
                    write(new string(' ', 4));
                    write(new string(' ', 2));
                    ort = fibuRow["postfachplz"] as string;
                    plz = fibuRow["postfachort"] as string;
                }
                // A null postcode blanks both the country code and the postcode field, keeping the
                // record width, and logs the problem.
                if (ort != null)
                {
                    write(-3, fibuRow["Nation"]); // Landeskennzahl
                    write(-7, ort); // PLZ
                }
                else
                {
                    writeErrorFile(AKDFErrWriter, Fehlermeldung, "Postleitzahl fehlt!");
                    write(new string(' ', 3));
                    write(new string(' ', 7));
                }
                if (plz != null) write(-30, plz); // Ort
                else
                {
                    writeErrorFile(AKDFErrWriter, Fehlermeldung, "Ort fehlt!");
                    write(new string(' ', 30));
                }
                write(new string(' ', 30)); // Ladezustellung
                write(new string(' ', 30)); // Planungsabschnitt
                // The Postfach field is filled only when strasse is an empty string after
                // trimming. A null strasse writes blanks here as well.
                if (strasse != null && strasse.Length == 0)
                    write(-8, fibuRow["Postfach"]);
                else
                    write(new string(' ', 8));
            }
            write(new string(' ', 20)); // freitextfeld
            write(new string(' ', 20)); // SAP-Debitorennummer
            write(new string(' ', 9)); // SAP-Kreditorennummer
            write(new string(' ', 12)); // Zuordnungsnummer zur Level-3-Umlage
            write(new string(' ', 1)); // Bearbeitungsvermerk
            write(new string(' ', 1)); // Steuermerkmal
            // The remaining fields are mostly fixed values or blanks. The year of the invoice date
            // fills the four-character year field.
            write(new string('I', 1)); // UST-Schlüssel
            write(-4, rgdatum.ToString("yyyy")); // Folgejahr bis Jahr in der Kassenzeichen stehen
            write(new string(' ', 32)); // Reserve
            write(new string('A', 1)); // Satzende

            writeLineFeed();
        }

        // Format 3 -> DS-STGO
        // Rechnungsnummer (11 Ziffern) nicht gültig für 3 DS-STGO. De facto gleich dem Kassenzeichen.
        // stelle 26: Buchung =Summe+; Storno/Gutschrift =Summe-

        private void writePGEOFile(DataRow fibuRow, string Fehlermeldung)
        {
            decimal brutto = (Decimal)fibuRow["betrag"];
            string bz = FormatBuchungsZeichen(fibuRow);
            StreamWrite(PGEOWriter, "{0,-4}", pAkdfData.Gkz); //4
            StreamWrite(PGEOWriter, new string('0', 4)); //4
            StreamWrite(PGEOWriter, "{0,-11}", bz); //11
            StreamWrite(PGEOWriter, "{0,-4}", fibuRow["AAnummer"].ToString()); //4
            StreamWrite(PGEOWriter, new string('1', 1)); //1
            DateTime d = (DateTime)fibuRow["Datum"];
            StreamWrite(PGEOWriter, "{0,-4}", d.ToString("yyyy")); //4
            StreamWrite(PGEOWriter, new string('0', 4)); //4
            StreamWrite(PGEOWriter, "{0,2}", "10"); //2
            StreamWrite(PGEOWriter, new string(' ', 4)); //4
            StreamWrite(PGEOWriter, new string(' ', 1)); //1
            StreamWrite(PGEOWriter, new string(' ', 4)); //4
            StreamWrite(PGEOWriter, new string(' ', 1)); //1
            // The amount is written without a sign; the '+' or '-' after it comes from the storno
            // state, not from the sign of betrag.
            if (brutto < 0)
                brutto *= -1;
            // The amount is written in cents and truncated by the int cast. -12.345 becomes
            // 12.345, then 1234.5, then 1234.
            StreamWrite(PGEOWriter, "{0,-13}", subString(((int)(brutto * 100)).ToString(), 0, 13, true)); //13
            RechnungsStorno rechnungsStorno = CreateRechnungsStorno(fibuRow);
            StreamWrite(PGEOWriter, rechnungsStorno.IsStorniert ? "-" : "+"); // Buchung =Summe+; Storno/Gutschrift =Summe-
            DateTime buchfälligkeit = d; 
            // Falls back to the invoice date when Frist is not a DateTime, for example DBNull.
            if (fibuRow["Frist"] is DateTime) buchfälligkeit = (DateTime)fibuRow["Frist"];
            StreamWrite(PGEOWriter, buchfälligkeit.ToString("dd.MM.yyyy")); //10
            // Composite alignment pads but never cuts, so an AAname longer than 90 characters
            // shifts every later field.
            StreamWrite(PGEOWriter, "{0,-90}", fibuRow["AAname"]); //90
            StreamWrite(PGEOWriter, new string(' ', 121)); // Feldlänge für Format 3 DS-STGO
            StreamWrite(PGEOWriter, new string('9', 1)); //1
            // Both branches fill 163 characters: 102 + 10 + 51 with a service date, or 102+61
            // blanks without one.
            if (hasLeistungsdatum && fibuRow["leistungsdatum"] is DateTime)
            {
                StreamWrite(PGEOWriter, new string(' ', 102)); //102
                var leistungsdatum = (DateTime)fibuRow["leistungsdatum"];
                StreamWrite(PGEOWriter, leistungsdatum.ToString("dd.MM.yyyy")); // Leistungsdatum 10
                StreamWrite(PGEOWriter, new string(' ', 51)); // Reserve
            }
            else
            {
                StreamWrite(PGEOWriter, new string(' ', 102+61));
            }
            StreamWrite(PGEOWriter, new string('P', 1)); //1
            StreamWriteLineFeed(PGEOWriter);
        }

        /// <summary>
        /// Writes the invoice prefix and the message as one log line and counts it, which keeps the
        /// log when CloseBuchFile runs.
        /// </summary>
        private void writeErrorFile(StreamWriter errorWriter, string msg, string error)
        {
            var tmp = msg;
            StreamWrite(errorWriter, msg + error);
            StreamWriteLineFeed(errorWriter);
            msg = tmp;
            msgcount++;
        }

        /// <summary>
        /// Resolves a salutation to its numeric key from the configured definitions. An exact match
        /// ignoring case wins at once. Otherwise the longest definition text that the name starts
        /// with (case-sensitive) is used, and the default is 7. An empty salutation is looked up as
        /// "&lt;leer&gt;". With errout set, a missing exact match is written to the log but not
        /// counted in msgcount.
        /// </summary>
        private int getAnredeSchluessel(string anrede, string name, bool errout)
        {
            bool found = false;
            int retVal = 7;
            int maxAnrScl = 0;
            if (anrede.Length == 0)
                anrede = "<leer>";

            foreach (IAnrede a in pAkdfData.AnredenDef)
            {
                if (a.AnredeText.Length != 0)
                {
                    if (String.Compare(anrede, a.AnredeText, true) == 0)
                    {
                        retVal = a.Schluessel;
                        found = true;
                        break;
                    }
                    if (name.StartsWith(a.AnredeText) && a.AnredeText.Length > maxAnrScl)
                    {
                        maxAnrScl = a.AnredeText.Length;
                        retVal = a.Schluessel;
                    }
                }
            }
            if (errout && !found)
            {
                var tmp = Fehlermeldung;
                StreamWrite(AKDFErrWriter, String.Format("{0}Anrede '{1}' in Name '{2}' nicht gefunden, Anredeschlüssel 7 wird verwendet!", Fehlermeldung, anrede, name));
                StreamWriteLineFeed(AKDFErrWriter);
                Fehlermeldung = tmp;
            }
            return retVal;
        }
        /// <summary>
        /// Adds a Decimal "Summe" column and sets it to zero in every row, so WriteReport can cast
        /// and add to it without meeting DBNull.
        /// </summary>
        private void addSummenSpalte(DataTable t)
        {
            DataColumn dc = t.Columns.Add("Summe", typeof(Decimal));
            foreach (DataRow row in t.Rows)
            {
                row[dc] = 0;
            }
        }
        /// <summary>
        /// Totals the PGEO amounts per Abgabeart and writes an 80-column text summary to the print
        /// folder. PGEO.TXT is read from disk, so its writer must have been closed and flushed
        /// first. Lines whose Abgabeart matches no table row add to no total.
        /// </summary>
        public override void WriteReport()
        {
            DataTable t = akdfData.CreateAbgabeartTable();
            addSummenSpalte(t);
            int zeile = 0;
            using (StreamReader reader = new StreamReader(Path.Combine(fibupfad, "PGEO.TXT"), encoding))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    zeile++;
                    if (zeile > 1)
                    {
                        // Reads 12 characters from index 45, inside the 13-character amount field
                        // that starts at index 44. Dividing by 100 turns cents back into euros,
                        // and a '-' at index 57 negates the value.
                        decimal betrag = Convert.ToDecimal(line.Substring(45, 12))/100;
                        if (line[57] == '-')
                            betrag = -betrag;
                        string abgabeart = line.Substring(19, 4);
                        foreach (DataRow row in t.Rows)
                        {
                            if (abgabeart == row["AbgabeartNummer"].ToString())
                            {
                                row["Summe"] = (Decimal)row["Summe"] + betrag;
                                break;
                            }
                        }
                    }
                }
            }
            t.AcceptChanges();


            doc = parameter.GetDruckAuftrag("Summe Abgabearten AKDF", ".txt");
            var buchzeichensummen = Path.Combine(parameter.DruckPfad, String.Format("{0}.txt", doc));

            kontrollWriter = new StreamWriter(buchzeichensummen, false, Encoding.Default);
            DateTime now = DateTime.Now;
            kontrollWriter.WriteLine(String.Format("Summe Abgabearten AKDF vom {0}", now));
            kontrollWriter.WriteLine();
            kontrollWriter.WriteLine("Abgabeart                                                             Summe in €");
            kontrollWriter.WriteLine("--------------------------------------------------------------------------------");
            Decimal sum = 0;
            foreach (DataRow row in t.Rows)
            {
                decimal betrag = (Decimal)row["Summe"];
                sum += betrag;
                // Each row is 4+1+54+1+20 = 80 characters wide, the width of the dashed rule.
                kontrollWriter.WriteLine("{0,-4} {1,-54} {2,20}", row["AbgabeartNummer"], row["AbgabeartBeschreibung"], betrag.ToString("f"));
            }
            kontrollWriter.WriteLine("--------------------------------------------------------------------------------");
            kontrollWriter.Write("Gesamtsumme:                                                ");
            kontrollWriter.WriteLine("{0,20}", sum.ToString("f"));
            kontrollWriter.WriteLine("                                                            ====================");
            kontrollWriter.Close();
            kontrollWriter = null;

            // The summary file is always written, but it is queued for printing only when a valid
            // job number was returned.
            if (doc > -1)
                parameter.AddDruckAuftrag(doc, buchzeichensummen, null, false);
        }

        #region Strassen Internal Class
        /// <summary>
        /// Splits "Hauptstraße 12a-14b" into Name "Hauptstraße", HausnummerVon "12", ZusatzVon "a",
        /// HausnummerBis "14" and ZusatzBis "b". Each part ends at the first character of the next
        /// kind. Parts missing from the input remain empty strings.
        /// </summary>
        public class Strassen
        {
            #region Properties

            public string Name
            {
                get { return name; }
            }
            public string HausnummerVon
            {
                get { return hausnummerVon; }
            }
            public string HausnummerBis
            {
                get { return hausnummerBis; }
            }
            public string ZusatzVon
            {
                get { return zusatzVon; }
            }
            public string ZusatzBis
            {
                get { return zusatzBis; }
            }

            #endregion

            #region Fields

            private string name = string.Empty;
            private string hausnummerVon = string.Empty;
            private string hausnummerBis = string.Empty;
            private string zusatzVon = string.Empty;
            private string zusatzBis = string.Empty;

            #endregion

            #region Constructor

            public Strassen(string strasse)
            {
                if (strasse == null || strasse.Length == 0)
                    return;

                name = strasse.Trim();
                int i = 0;
                // The street name ends at the first digit. If there is no digit, the whole text is
                // the name and nothing else is parsed.
                for (; i < name.Length; i++)
                    if (char.IsDigit(name[i]))
                        break;
                if (i < name.Length)
                {
                    name = name.Substring(0, i);
                    name = name.TrimEnd();
                }
                if (i <= strasse.Length)
                    strasse = strasse.Remove(0, i);
                strasse = strasse.Trim();

                if (strasse.Length == 0)
                    return;

                hausnummerVon = strasse;
                i = 0;
                // The house number is the run of leading digits, cut to four characters to fit the
                // AGEO field.
                for (; i < hausnummerVon.Length; i++)
                    if (!char.IsDigit(hausnummerVon[i]))
                        break;
                if (i < hausnummerVon.Length)
                    hausnummerVon = hausnummerVon.Substring(0, i);
                if (i <= strasse.Length)
                    strasse = strasse.Remove(0, i);
                strasse = strasse.Trim();
                if (hausnummerVon.Length > 4) // max length von 'hausnummer'
                    hausnummerVon = hausnummerVon.Substring(0, 4);

                if (strasse.Length == 0)
                    return;

                zusatzVon = strasse;
                i = 0;
                // The suffix runs up to a '-', '/' or digit. A '-' is consumed and the "to" number
                // is parsed after it. A '/' or digit clears the rest, so "12a/3" gives ZusatzVon
                // "a" and no HausnummerBis.
                for (; i < zusatzVon.Length; i++)
                    if (zusatzVon[i] == '-' || zusatzVon[i] == '/' || char.IsDigit(zusatzVon[i]))
                        break;
                if (i < zusatzVon.Length)
                {
                    if (zusatzVon[i] == '-')
                        i++;
                    else
                        strasse = strasse.Remove(0, strasse.Length);
                    zusatzVon = zusatzVon.Substring(0, i);
                }
                if (i <= strasse.Length)
                    strasse = strasse.Remove(0, i);
                zusatzVon = zusatzVon.Replace("-", "");
                strasse = strasse.Trim();
                // The suffix is cut to two characters, the width of the suffix field.
                if (zusatzVon.Length > 2)
                    zusatzVon = zusatzVon.Substring(0, 2);

                if (strasse.Length == 0)
                    return;

                hausnummerBis = strasse;
                i = 0;
                for (; i < hausnummerBis.Length; i++)
                    if (!char.IsDigit(hausnummerBis[i]))
                        break;
                if (i < hausnummerBis.Length)
                    hausnummerBis = hausnummerBis.Substring(0, i);
                if (i <= strasse.Length)
                    strasse = strasse.Remove(0, i);
                strasse = strasse.Trim();
                if (hausnummerBis.Length > 4) // max length von 'hausnummer'
                    hausnummerBis = hausnummerBis.Substring(0, 4);

                if (strasse.Length == 0)
                    return;

                // Whatever follows the "to" number becomes its suffix, trimmed and cut to two
                // characters.
                zusatzBis = strasse.Trim();
                if (zusatzBis.Length > 2)
                    zusatzBis = zusatzBis.Substring(0, 2);
            }

            #endregion
        }

        #endregion
    }
}

/*
 * Exports invoices to the HIZ2 interchange as two fixed-width text files in the Fibu folder:
 * AGEO.TXT holds one address record per invoice and PGEO.TXT one payment record, and both files
 * start with the same header line. OpenBuchFile must run first, because it opens both writers and
 * HIZ2_ERR.LOG. FlushRechnung then writes both records for each invoice, while per-posting calls
 * produce no output. Problems in record data do not stop the export; they are logged to the error
 * file under a per-invoice prefix kept in Fehlermeldung. CloseBuchFile closes everything, makes
 * .BAK.TXT copies and drops an empty error log, and WriteReport then re-reads PGEO.TXT to total
 * the amounts per Abgabeart into a printed summary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Diagnostics;

using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class SFibuHiz2 : AutoBuchzeichen
    {
        /// <summary>
        /// Source of the Abgabeart table that WriteReport totals against.
        /// </summary>
        private readonly IHiz2Data hiz2Data = null;

        /// <summary>
        /// Read once in the constructor. When it is false, the PGEO record never carries a
        /// Leistungsdatum, even if the row has one.
        /// </summary>
        private readonly bool hasLeistungsdatum = false;

        private readonly IHiz2Einstellungen phiz2Data = null;
        private StreamWriter PGEOWriter = null;
        private StreamWriter Hiz2ErrWriter = null;
        /// <summary>
        /// Counts lines written through writeErrorFile and is reset in OpenBuchFile. A count of
        /// zero at close makes CloseBuchFile delete the log.
        /// </summary>
        private int msgcount;
        private StreamWriter kontrollWriter = null;

        /// <summary>
        /// When true, which is the constructor default, CloseBuchFile opens a remaining error log
        /// with the shell's default handler.
        /// </summary>
        public bool AllowOpenErrorFile { get; set; }

        #region StreamWriter
        protected virtual void StreamWriteLineFeed(StreamWriter SWriter)
        {
            SWriter.Write(Environment.NewLine);
        }
        /// <summary>
        /// All the formatting overloads below funnel into this method, so overriding it redirects
        /// the header, PGEO and error-log output. The AGEO body fields go through the base write
        /// methods instead.
        /// </summary>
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
        protected void StreamWrite(StreamWriter SWriter, string text, object[] args)
        {
            StreamWrite(SWriter, string.Format(text, args));
        }
        #endregion


        /// <summary>
        /// Fixes the base export options: no appending, the weight table fakTab, and a display
        /// format that matches the configured layout (hyphenated for FFFFVVVP, eleven plain
        /// characters otherwise). abgabeartAuto is the inverse of the setting for choosing the
        /// Abgabeart.
        /// </summary>
        public SFibuHiz2(
            ISFibuParameter parameter,
            IHiz2Einstellungen hiz2,
            ISFibuData fibuData,
            IHiz2Data hiz2Data,
            IAdressDataManager adressDataManager)
            : base(parameter, fibuData, adressDataManager)
        {
            this.hiz2Data = hiz2Data;
            phiz2Data = hiz2;
            append = false;
            fakTab = new int[] { 5, 4, 3, 2, 7, 6, 5, 4, 3, 2, 0 };
            format = (hiz2.Format == Hiz2Formate.FFFFVVVP) ? "xxx-x-xxx-p" : "xxxxxxxxxxp";
            abgabeartAuto = !phiz2Data.AbgabeartWählen;
            hasLeistungsdatum = this.fibuData.HasLeistungsdatum();
            AllowOpenErrorFile = true;
        }

        #region Prüfen Einstellungen
        /// <summary>
        /// Throws ApplicationException, naming the field, when the Gkz is empty or longer than four
        /// characters.
        /// </summary>
        private void checkEinstellungen()
        {
            string fehler = null;
            if ((phiz2Data.Gkz.Length == 0) || (phiz2Data.Gkz.Length > 4))
                fehler = "Gemeindekennziffer";

            if (fehler != null)
                throw new ApplicationException(string.Format("Der Wert für '{0}' ist falsch oder fehlt!", fehler));
        }//checkEinstellungen

        #endregion

        /// <summary>
        /// Ignores fname, because the base always opens AGEO.TXT. The settings check runs after
        /// that open, so a failing check throws with AGEO already created. Both AGEO and PGEO get
        /// the header line before any record, and the error log is always overwritten.
        /// </summary>
        protected override void OpenBuchFile(string fname)
        {
            base.OpenBuchFile("AGEO.TXT");

            checkEinstellungen();

            PrintVerwaltungssatz(streamWriter);

            // Open PGEO-File
            string pgeoFileName = Path.Combine(fibupfad, "PGEO.TXT"); ;
            // Uses the append flag, which the constructor fixes to false, so each run replaces
            // PGEO.TXT.
            PGEOWriter = new StreamWriter(pgeoFileName, append, encoding);
            PrintVerwaltungssatz(PGEOWriter);

            // Open Error-File
            string hiz2ErrFile = Path.Combine(fibupfad, "HIZ2_ERR.LOG");
            Hiz2ErrWriter = new StreamWriter(hiz2ErrFile, false, encoding);
            msgcount = 0;
        }
        /// <summary>
        /// Writes a 65-character header: type G, version 2, sender GBO, 16 blanks, the file date as
        /// dd.MM.yyyy, 30 blanks and ' 040'. It is the first line of both files, which is why
        /// WriteReport skips line one.
        /// </summary>
        protected virtual void PrintVerwaltungssatz(StreamWriter SWriter)
        {
            StreamWrite(SWriter, "{0,1}", "G");//Satztyp
            StreamWrite(SWriter, "{0,1}", "2");//Version
            StreamWrite(SWriter, "{0,3}", "GBO");//Name (3 Stellen)
            StreamWrite(SWriter, new string(' ', 16));//Leerzeichen 16 Stellen
            StreamWrite(SWriter, "{0,10}", DateTime.Now.ToString("dd.MM.yyyy"));//Dateidatum (10 Stellen)
            StreamWrite(SWriter, new string(' ', 30));//Leerzeichen (30 Stellen)
            StreamWrite(SWriter, "{0,4}", " 040");//(4 Stellen)
            StreamWriteLineFeed(SWriter);//Zeilenvorschub
        }

        /// <summary>
        /// Each file is closed before it is copied, deleted or opened. The log is deleted when no
        /// writeErrorFile call happened. Otherwise, if AllowOpenErrorFile is set, Process.Start
        /// opens it.
        /// </summary>
        protected override void CloseBuchFile(bool ok)
        {
            if (PGEOWriter != null)
            {
                PGEOWriter.Close();
                PGEOWriter = null;
                string pgeoName = Path.Combine(fibupfad, "PGEO.TXT");
                if (File.Exists(pgeoName))
                    File.Copy(pgeoName, Path.Combine(fibupfad, "PGEO.BAK.TXT"), true);
            }
            if (Hiz2ErrWriter != null)
            {
                Hiz2ErrWriter.Close();
                Hiz2ErrWriter = null;
                string hiz2ErrName = Path.Combine(fibupfad, "HIZ2_ERR.LOG");
                if (msgcount == 0)
                    File.Delete(hiz2ErrName);
                if (AllowOpenErrorFile && File.Exists(hiz2ErrName))
                    Process.Start(hiz2ErrName);
            }
            base.CloseBuchFile(ok);
            // buchFiles[0] is the AGEO path. Its last four characters are replaced, so once the
            // base has closed it, AGEO.TXT is copied to AGEO.BAK.TXT.
            string agName = (string)buchFiles[0];
            File.Copy(agName, agName.Substring(0, agName.Length - 4) + ".BAK.TXT", true);
        }//CloseBuchFile

        /// <summary>
        /// Liefert den Buchungszeichenstring mit angehängter Prüfziffer
        /// </summary>
        /// <param name="abgabeart">Abgabeartnummer</param>
        /// <param name="buchzeichennr">Buchungsschlüsselnummer</param>
        protected override string getBuchzeichen(int abgabeart, int buchzeichennr)
        {
            // FFFFVVVP layout: abgabeart 12 gives '0012', split into '001' and '2', and
            // buchzeichennr 5 gives '005'. The result is '001-2-005-' followed by the digit
            // makeModulo11Prüfz returns for that text with '0' appended. An abgabeart above 9999
            // yields five digits, and the split then drops the fifth.
            if (phiz2Data.Format == Hiz2Formate.FFFFVVVP)
            {
                string s = abgabeart.ToString("d4");
                string bzStr = string.Format("{0}-{1}-{2:d3}-", s.Substring(0, 3), s[3], buchzeichennr);
                return bzStr + makeModulo11Prüfz(bzStr + "0").ToString();
            }
            else
            {
                // Other layout: abgabeart is padded to six digits and buchzeichennr to four, so 12
                // and 5 give '0000120005'. The check digit then comes from the same '0'-suffixed
                // call.
                string s1 = abgabeart.ToString("d6");
                string s2 = buchzeichennr.ToString("d4");
                string zusString = string.Format("{0}{1}", s1, s2);
                return string.Format("{0}{1}", zusString, makeModulo11Prüfz(zusString + "0"));
            }
        }//getBuchzeichen

        /// <summary>
        /// Called once per invoice. It sets the shared prefix 'Rechnung n, Kassenzeichen x: ' used
        /// by every log line of both records, then writes the AGEO address record before the PGEO
        /// payment record.
        /// </summary>
        protected override void FlushRechnung(DataRow fibuRow)
        {
            long RechnungsNummer = GetRechnungsNummer(fibuRow);

            Fehlermeldung = string.Format("Rechnung {0}, Kassenzeichen {1}: ",
                RechnungsNummer,
                fibuRow["buchungszeichen"]);

            writeAGEOFile(fibuRow, Fehlermeldung);
            writePGEOFile(fibuRow, Fehlermeldung);
        }//FlushRechnung

        /// <summary>
        /// Individual postings write nothing; HIZ2 output exists per invoice only.
        /// </summary>
        protected override void BuchePosten(DataRow fibuRow)
        {
        }//BuchePosten

        /// <summary>
        /// Per-invoice log prefix, set in FlushRechnung and also read by getAnredeSchluessel.
        /// </summary>
        private string Fehlermeldung = string.Empty;
        /// <summary>
        /// Print-job id from GetDruckAuftrag in WriteReport; it is -1 until assigned.
        /// </summary>
        private int doc = -1;
        #region SFibu - Export
        /// <summary>
        /// Normalises the booking mark to exactly 11 characters: it removes '-' and '.', keeps the
        /// first 11 and left-pads with '0'. For example, '001-2-005-7' becomes '00120057' and then
        /// '00000120057'.
        /// </summary>
        private string FormatBuchungsZeichen(DataRow fibuRow)
        {
            string bzStr = fibuRow["buchungszeichen"] as string;
            bzStr = bzStr.Replace("-", "");
            bzStr = bzStr.Replace(".", "");
            if (bzStr.Length > 11)
                bzStr = bzStr.Substring(0, 11);
            for (int i = bzStr.Length; i < 11; ++i)
                bzStr = bzStr.Insert(0, "0");
            return bzStr;
        }
        /// <summary>
        /// Writes one AGEO address line: the fixed fields, then either the address block or 443
        /// blanks for a deleted address, then the trailer. The 443 is the sum of the block widths:
        /// key 4, four names of 40, 20+20+20+4+9, street 73, nation and PLZ 13, Ort 40, 40+30
        /// blanks and Postfach 10. This keeps every line the same length.
        /// </summary>
        private void writeAGEOFile(DataRow fibuRow, string Fehlermeldung)
        {
            string bzStr = FormatBuchungsZeichen(fibuRow);
            DateTime datum = (DateTime)fibuRow["Datum"];
            bool istFirma = (fibuRow["IsFirma"] as bool?).GetValueOrDefault();
            string anrede = fibuRow["anrede"].ToString();

            // PERSONENADRESSE

            // FIXED POSITION FIELDS
            write(-4, "040");		//Bürocode
            write(new string(' ', 4));
            write(-11, bzStr);		//Buchungszeichen 11
            // A missing Abgabeart is only logged; the empty field is still written.
            if (fibuRow["AAnummer"].ToString().Length == 0)
                writeErrorFile(Hiz2ErrWriter, Fehlermeldung, "Abgabeart fehlt!");
            write(-4, fibuRow["AAnummer"].ToString());		//Abgabeart
            write(-2, "P");	//Personenadresse

            // VARIABLE POSITION FIELDS
            if (fibuRow["#adresse"].ToString().Length == 0)
            {
                writeErrorFile(Hiz2ErrWriter, Fehlermeldung, "Adresse ist gelöscht!");
                write(new string(' ', 443));
            }
            else
            {
                string titel = string.Empty;
                string name2 = string.Empty;
                string name3 = string.Empty;
                string name4 = string.Empty;
                string vorname = string.Empty;
                string abtName = string.Empty;

                if (istFirma)
                {
                    string[] fNames;
                    // The company name fills up to four 40-character slots, starting in the
                    // Vorname slot.
                    fNames = GetFirmaStrings(fibuRow);
                    if (fNames.Length > 0)
                        vorname = fNames[0];
                    if (fNames.Length > 1)
                        name2 = fNames[1];
                    if (fNames.Length > 2)
                        name3 = fNames[2];
                    if (fNames.Length > 3)
                        name4 = fNames[3];
                    // More than four chunks means more than 160 characters. Only the first four
                    // chunks are written.
                    if (fNames.Length > 4)
                    {
                        string firma = string.Concat(fNames);
                        writeErrorFile(Hiz2ErrWriter, Fehlermeldung,
                            string.Format("Firma '{0}' ({1} statt maximal 160 Zeichen) ist zu lang!",
                            firma, firma.Length));
                    }
                }
                else
                {
                    titel = fibuRow["Titel"].ToString();
                    string vo = fibuRow["Vorname"].ToString();
                    string na = fibuRow["Nachname"].ToString();
                    string vo2 = fibuRow["Vorname2"].ToString();
                    string na2 = fibuRow["Nachname2"].ToString();

                    // In the couple form, first names are always joined with ' und '. Surnames
                    // collapse to one only when they are equal and both first names are present;
                    // otherwise the result is 'X und Y'.
                    string vorname2x = vo + " und " + vo2;
                    string nname2x = (na == na2) && !string.IsNullOrEmpty(vo) && !string.IsNullOrEmpty(vo2) ?
                        na : na + " und " + na2;

                    // A couple is recognised only by 'Eheleute' in the Anrede text.
                    var ehepaar = (anrede.Length > 0) && (anrede.IndexOf("Eheleute") >= 0);

                    // Joined names longer than 40 are logged and cut here. Single persons are
                    // length-checked further down.
                    if (ehepaar && (vorname2x.Length > 40))
                    {
                        writeErrorFile(Hiz2ErrWriter, Fehlermeldung,
                            "Die Vornamen '" + vo + " und " + vo2 + "' sind gemeinsam zu lang! (>40 Zeichen)");
                        vorname2x = vorname2x.Substring(0, 40);
                    }

                    if (ehepaar && (nname2x.Length > 40))
                    {
                        writeErrorFile(Hiz2ErrWriter, Fehlermeldung,
                            "Die Nachnamen '" + na + " und " + na2 + "' sind gemeinsam zu lang! (>40 Zeichen)");
                        nname2x = nname2x.Substring(0, 40);
                    }

                    name2 = ehepaar ? nname2x : na;
                    vorname = ehepaar ? vorname2x : vo;

                    // wenn keine Eheleute im Spiel sind, kommt der zweite Name in Name 3 und Name 4
                    if (!ehepaar)
                    {
                        name3 = vo2;
                        name4 = na2;
                    }
                }

                // The first lookup logs nothing. If a non-couple Anrede yields key 7 (the default,
                // or a table entry mapped to 7), the Anrede is reduced to one word and looked up
                // again, this time logging a miss.
                int anredeSchluessel = getAnredeSchluessel(anrede, name2, false);
                string anredeSchluesselStr;
                if ((anrede.Length > 0) && (anrede.IndexOf("Eheleute") == -1) &&
                    (anredeSchluessel == 7))
                {
                    // 'Herrn' and 'Herren' are tested before 'Herr', because 'Herr' is contained
                    // in both. A 'Herr' match does not end the loop, so a later 'Frau', 'Herrn' or
                    // 'Herren' overrides it. 'Herren' clears the Anrede, which the lookup then
                    // treats as '<leer>'.
                    string[] anredeTeile = anrede.Split(" ".ToCharArray());
                    foreach (string a in anredeTeile)
                    {
                        if (a.IndexOf("Frau") > -1)
                        {
                            anrede = "Frau";
                            break;
                        }
                        if (a.IndexOf("Herrn") > -1)
                        {
                            anrede = "Herrn";
                            break;
                        }
                        if (a.IndexOf("Herren") > -1)
                        {
                            anrede = "";
                            break;
                        }
                        if (a.IndexOf("Herr") > -1)
                            anrede = "Herr";
                    }

                    anredeSchluessel = getAnredeSchluessel(anrede, name2, true);
                }
                anredeSchluesselStr = anredeSchluessel.ToString();
                // Left-pads the key to four digits, so 7 becomes '0007'.
                for (int i = anredeSchluesselStr.Length; i < 4; ++i)
                    anredeSchluesselStr = anredeSchluesselStr.Insert(0, "0");

                write(-4, anredeSchluesselStr);

                write(-40, subString(name2, 0, 40));
                if (vorname.Length > 40)
                    writeErrorFile(Hiz2ErrWriter, Fehlermeldung,
                        string.Format("Name1 '{0}' ({1} statt maximal 40 Zeichen) ist zu lang!", vorname, vorname.Length));

                write(-40, subString(vorname, 0, 40));

                // Abteilung has a 20-character slot, but the message reports its length combined
                // with name2.
                abtName = fibuRow["Abteilung"].ToString();
                if (abtName.Length > 20)
                    writeErrorFile(Hiz2ErrWriter, Fehlermeldung,
                        string.Format("Name2 '{0} {1}' ({2} statt maximal 60 Zeichen) ist zu lang!", name2, abtName, (name2.Length + abtName.Length)));

                if (name3.Length > 40)
                    writeErrorFile(Hiz2ErrWriter, Fehlermeldung,
                        string.Format("Name3 '{0}' ({1} statt maximal 40 Zeichen) ist zu lang!", name3, name3.Length));

                write(-40, subString(name3, 0, 40));

                if (name4.Length > 40)
                    writeErrorFile(Hiz2ErrWriter, Fehlermeldung,
                        string.Format("Name4 '{0}' ({1} statt maximal 40 Zeichen) ist zu lang!", name4, name4.Length));

                write(-40, subString(name4, 0, 40));

                write(-20, abtName);
                write(-20, titel);
                write(new string(' ', 20));
                write(new string(' ', 4));
                write(new string(' ', 9));

                // A non-empty street selects the street address with PLZ and Ort. Otherwise the
                // street fields are blank and the Postfach PLZ and Ort are used.
                string strasse = fibuRow["strasse"] as string;
                if (strasse != null)
                    strasse = strasse.Trim();
                string ort = "";
                string postLeitZahl = "";

                if ((strasse != null) && (strasse.Length > 0))
                {
                    // The dash between the from and to numbers is written only when a to-number
                    // exists.
                    Strassen str = new Strassen(strasse);
                    if (str.Name.Length > 60)
                        writeErrorFile(Hiz2ErrWriter, Fehlermeldung,
                            string.Format("Strassenname '{0}' ({1} statt maximal 60 Zeichen) ist zu lang!",
                            str.Name, str.Name.Length));

                    write(-60, subString(str.Name, 0));
                    write(-4, subString(str.HausnummerVon, 0));
                    write(-2, subString(str.ZusatzVon, 0));
                    write((str.HausnummerBis.Length != 0) ? new string('-', 1) : new string(' ', 1));
                    write(-4, subString(str.HausnummerBis, 0));
                    write(-2, subString(str.ZusatzBis, 0));

                    postLeitZahl = fibuRow["plz"] as string;
                    ort = fibuRow["ort"] as string;
                }
                else
                {
                    write(new string(' ', 60));
                    write(new string(' ', 4));
                    write(new string(' ', 2));
                    write(new string(' ', 1));
                    write(new string(' ', 4));
                    write(new string(' ', 2));

                    postLeitZahl = fibuRow["postfachplz"] as string;
                    ort = fibuRow["postfachort"] as string;
                }

                // A null PLZ or Ort is logged and replaced by blanks of the same width; a DBNull
                // value also becomes null through 'as string'. The nation code is written only
                // together with the PLZ.
                if (postLeitZahl != null)
                {
                    write(-3, fibuRow["Nation"]);
                    write(-10, postLeitZahl);
                }
                else
                {
                    writeErrorFile(Hiz2ErrWriter, Fehlermeldung, "Postleitzahl fehlt!");
                    write(new string(' ', 3));//Leerzeichen 3 Stellen
                    write(new string(' ', 10));//Leerzeichen 10 Stellen
                }

                if (ort != null)
                {
                    write(-40, ort);
                }
                else
                {
                    writeErrorFile(Hiz2ErrWriter, Fehlermeldung, "Ort fehlt!");
                    write(new string(' ', 40));
                }
                write(new string(' ', 40));
                write(new string(' ', 30));
                // The Postfach number goes out only for an empty, non-null street, which is the
                // Postfach branch. A null street leaves the field blank.
                if ((strasse != null) && (strasse.Length == 0))
                    write(-10, fibuRow["Postfach"]);
                else
                    write(new string(' ', 10));
            }
            write(new string(' ', 20));
            write(new string(' ', 20));
            write(new string(' ', 9));
            write(new string(' ', 12));
            write(new string(' ', 34));
            write(new string(' ', 12));
            write(new string(' ', 1));
            write(new string(' ', 1));
            string pflicht = istFirma ? "J" : "N";

            write(-1, pflicht);
            write(-4, datum.ToString("yyyy"));
            write(new string(' ', 11));
            write(new string(' ', 10));
            write(new string(' ', 10));
            // Every AGEO record ends with 'A', and every PGEO record ends with 'P'.
            write(new string('A', 1));

            writeLineFeed();
        }

        /// <summary>
        /// Removes line breaks, then cuts the company text into 40-character chunks; a 95-character
        /// name gives chunks of 40, 40 and 15. An empty name gives an empty array.
        /// </summary>
        private string[] GetFirmaStrings(DataRow fibuRow)
        {
            var firmaStr = fibuRow["Firma"].ToString().Replace("\n", string.Empty).Replace("\r", string.Empty);
            var fNames = new List<string>();
            while (firmaStr.Length > 0)
            {
                fNames.Add(firmaStr.Length >= 40 ? firmaStr.Substring(0, 40) : firmaStr);
                firmaStr = firmaStr.Remove(0, fNames.Last().Length);
            }
            return fNames.ToArray();
        }

        /// <summary>
        /// Writes one PGEO payment line. The layout fixes the offsets WriteReport reads back: the
        /// Abgabeart at 19 (after 4+4+11), the 13-character amount field at 44 and its sign at 57.
        /// </summary>
        private void writePGEOFile(DataRow fibuRow, string Fehlermeldung)
        {
            decimal betrag = (decimal)fibuRow["betrag"];
            string bzStr = FormatBuchungsZeichen(fibuRow);

            // FIXED POSITION FIELDS
            StreamWrite(PGEOWriter, "{0,-4}", "040");		//Bürocode
            StreamWrite(PGEOWriter, new string(' ', 4));
            StreamWrite(PGEOWriter, "{0,-11}", bzStr);		//Buchungszeichen 11
            StreamWrite(PGEOWriter, "{0,-4}", fibuRow["AAnummer"].ToString());	//Abgabeart
            StreamWrite(PGEOWriter, new string('1', 1));

            DateTime datum = (DateTime)fibuRow["Datum"];
            RechnungsStorno rs = CreateRechnungsStorno(fibuRow);
            StreamWrite(PGEOWriter, "{0,-4}", datum.ToString("yyyy"));
            StreamWrite(PGEOWriter, new string('0', 4));
            // '11' marks a cancelled invoice and '10' a normal one.
            StreamWrite(PGEOWriter, "{0,2}", (rs.IsStorniert) ? "11" : "10");
            StreamWrite(PGEOWriter, new string(' ', 4));
            StreamWrite(PGEOWriter, new string(' ', 1));
            StreamWrite(PGEOWriter, new string(' ', 4));
            StreamWrite(PGEOWriter, new string(' ', 1));
            // The amount is written unsigned in cents, so -89.04 becomes 8904. The sign comes only
            // from the cancellation state, not from the sign of betrag.
            if (betrag < 0M)
                betrag = -betrag;
            StreamWrite(PGEOWriter, "{0,-13}",
                subString(((int)(betrag * 100M)).ToString(),
                0, 13, true));
            StreamWrite(PGEOWriter, (rs.IsStorniert) ? "-" : "+");

            // Falls back to the invoice date when Frist is not a DateTime, for example when it is
            // DBNull.
            DateTime frist = datum;
            if (fibuRow["Frist"] is DateTime)
                frist = (DateTime)fibuRow["Frist"];
            StreamWrite(PGEOWriter, frist.ToString("dd.MM.yyyy"));

            StreamWrite(PGEOWriter, "{0,-90}", fibuRow["AAname"]);
            StreamWrite(PGEOWriter, new string(' ', 13));
            StreamWrite(PGEOWriter, new string(' ', 108));
            StreamWrite(PGEOWriter, new string('9', 1));

            // Both branches add 163 characters (102 + 10 + 51), so the line length does not depend
            // on the Leistungsdatum.
            if (hasLeistungsdatum && (fibuRow["leistungsdatum"] is DateTime))
            {
                StreamWrite(PGEOWriter, new string(' ', 102));

                DateTime lstdatum = (DateTime)fibuRow["leistungsdatum"];
                StreamWrite(PGEOWriter, lstdatum.ToString("dd.MM.yyyy"));

                StreamWrite(PGEOWriter, new string(' ', 51));
            }
            else
                StreamWrite(PGEOWriter, new string(' ', 163));

            StreamWrite(PGEOWriter, new string('P', 1));
            StreamWriteLineFeed(PGEOWriter);
        }
        #endregion

        #region writeErrorFile

        /// <summary>
        /// Writes the prefix and the message as one log line, then increments msgcount, which keeps
        /// CloseBuchFile from deleting the log.
        /// </summary>
        private void writeErrorFile(StreamWriter errorWriter, string msg, string error)
        {
            string oldMsg = msg;
            StreamWrite(errorWriter, msg + error);
            StreamWriteLineFeed(errorWriter);
            msg = oldMsg;
            ++msgcount;
        }//writeErrorFile

        #endregion

        #region getAnredeSchluessel
        /// <summary>
        /// An exact case-insensitive match on the Anrede text wins at once. Otherwise the entry
        /// with the longest text that name starts with (case-sensitive) supplies the key; with
        /// entries 'Dr.' and 'Dr. med.', a name starting 'Dr. med.' picks the latter. With neither,
        /// the key is 7. Entries with empty text are skipped, and an empty Anrede is matched as
        /// '&lt;leer&gt;'.
        /// </summary>
        private int getAnredeSchluessel(string anrede, string name, bool errout)
        {
            bool found = false;//true wenn Schlüssel definiert gefunden
            int schluessel = 7;
            if ((anrede.Length == 0))
                anrede = "<leer>";
            int maxanrede = 0;
            foreach (var a in this.phiz2Data.AnredenDef)
            {
                if (a.AnredeText.Length > 0)
                {
                    if (String.Compare(anrede, a.AnredeText, true) == 0)
                    {
                        schluessel = a.Schluessel;
                        found = true;
                        break;
                    }
                    else
                    {
                        if (name.StartsWith(a.AnredeText))
                        {
                            if (a.AnredeText.Length > maxanrede)
                            {
                                maxanrede = a.AnredeText.Length;
                                schluessel = a.Schluessel;
                            }
                        }
                    }
                }
            }
            // Only an exact match counts as found, so with errout the line is logged even when a
            // name prefix supplied the key.
            if (errout && !found)
            {
                string errmsg = Fehlermeldung;
                StreamWrite(Hiz2ErrWriter, string.Format("{0}Anrede '{1}' in Name '{2}' nicht gefunden, Anredeschlüssel 7 wird verwendet!", Fehlermeldung, anrede, name));
                StreamWriteLineFeed(Hiz2ErrWriter);
                Fehlermeldung = errmsg;
            }
            return schluessel;
        }//getAnredeSchluessel
        #endregion

        #region Auswertung

        /// <summary>
        /// Fügt eine Spalte "Summe" and Datatable hinzu und initiert sie mit 0.
        /// </summary>
        /// <param name="t"></param>
        private void addSummenSpalte(DataTable t)
        {
            DataColumn summencol = t.Columns.Add("Summe", typeof(decimal));
            foreach (DataRow r in t.Rows)
            {
                r[summencol] = 0;
            }
        }

        /// <summary>
        /// Schreibt Auswertung nach .txt
        /// </summary>
        public override void WriteReport()
        {
            // Each Abgabeart row gets a Summe starting at 0. Each PGEO line then adds to the row
            // whose AbgabeartNummer equals the line's four-character Abgabeart field. Lines with
            // unknown numbers add to no row.
            DataTable abgabeart = hiz2Data.CreateAbgabeartTable();
            addSummenSpalte(abgabeart);

            int cnt = 0;
            //Akkumulieren der Buchungen pro Abgabeart
            using (StreamReader streamReader = new StreamReader(
                Path.Combine(
                    fibupfad, "PGEO.TXT"),
                encoding))
            {
                string line;
                while ((line = streamReader.ReadLine()) != null)
                {
                    ++cnt;
                    if (cnt > 1)
                    {
                        // Reads the last 12 characters of the 13-character amount field and
                        // converts cents to euros. A '-' at offset 57 marks a cancellation, so
                        // cancelled invoices reduce the sum.
                        decimal betrag = decimal.Parse(
                            line.Substring(45, 12)) / 100M; // Bsp: 00000000008904
                        if (line[57] == '-')
                            betrag = -betrag;
                        string nummer = line.Substring(19, 4);
                        foreach (DataRow r in abgabeart.Rows)
                        {
                            if (nummer == r["AbgabeartNummer"].ToString())
                            {
                                r["Summe"] = (decimal)r["Summe"] + betrag;
                                break;
                            }
                        }
                    }
                }
            }

            abgabeart.AcceptChanges();

            // Writes the report to '<id>.txt' in the print folder. The print job is added only for
            // a non-negative id.
            doc = parameter.GetDruckAuftrag("Summe Abgabearten HIZ2", ".txt");
            string dname = Path.Combine(parameter.DruckPfad, string.Format("{0}.txt", doc));
            kontrollWriter = new StreamWriter(dname, false, Encoding.Default);
            DateTime erstellungsDatum = DateTime.Now;

            kontrollWriter.WriteLine(string.Format("Summe Abgabearten HIZ2 vom {0}", erstellungsDatum));
            kontrollWriter.WriteLine();
            kontrollWriter.WriteLine("Abgabeart                                                             Summe in €");
            kontrollWriter.WriteLine("--------------------------------------------------------------------------------");

            decimal total = 0M;
            // Each row prints as number, description and amount with two decimals, and all row
            // sums add into the grand total.
            foreach (DataRow r in abgabeart.Rows)
            {
                decimal summe = (decimal)r["Summe"];
                total += summe;
                kontrollWriter.WriteLine(
                    "{0,-4} {1,-54} {2,20}",
                    r["AbgabeartNummer"],
                    r["AbgabeartBeschreibung"],
                    summe.ToString("f"));
            }
            kontrollWriter.WriteLine("--------------------------------------------------------------------------------");
            kontrollWriter.Write("Gesamtsumme:                                                ");
            kontrollWriter.WriteLine("{0,20}", total.ToString("f"));
            kontrollWriter.WriteLine("                                                            ====================");

            kontrollWriter.Close();
            kontrollWriter = null;

            if (doc > -1)
                parameter.AddDruckAuftrag(doc, dname, null, false);
        }

        #endregion

        #region Helper Klassen

        /// <summary>
        /// Splits a street line into name, from-number, from-suffix, to-number and to-suffix; each
        /// part is empty when absent. For example, 'Hauptstr. 12a-14b' gives name 'Hauptstr.', from
        /// '12', suffix 'a', to '14' and suffix 'b'.
        /// </summary>
        public class Strassen
        {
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

            //Strasse				
            //[<current-Position> ].[<Hausnr-von> ].Const[<Hausnr.nZusatz-von> ]-[ <Hausnr-von>].Const[<Hausnr.nZusatz-bis>]

            private string name = string.Empty;
            private string hausnummerVon = string.Empty;
            private string hausnummerBis = string.Empty;
            private string zusatzVon = string.Empty;
            private string zusatzBis = string.Empty;

            /// <summary>
            /// The name is everything before the first digit. Offsets found in the trimmed name are
            /// removed from the given string, so the string must arrive trimmed, as SFibuHiz2
            /// passes it. A text without digits sets only Name.
            /// </summary>
            public Strassen(string strasse)
            {
                if ((strasse == null) || (strasse.Length == 0))
                    return;

                name = strasse.Trim();

                int i;
                for (i = 0; i < name.Length; ++i)
                {
                    if (char.IsDigit(name[i]))
                        break;
                }
                if (i < name.Length)
                {
                    name = name.Substring(0, i);
                    name = name.TrimEnd();
                }

                if (i <= strasse.Length)
                {
                    strasse = strasse.Remove(0, i);
                }

                strasse = strasse.Trim();
                if (strasse.Length == 0)
                    return;

                hausnummerVon = strasse;

                for (i = 0; i < hausnummerVon.Length; ++i)
                {
                    if (!char.IsDigit(hausnummerVon[i]))
                        break;
                }
                if (i < hausnummerVon.Length)
                {
                    hausnummerVon = hausnummerVon.Substring(0, i);
                }

                if (i <= strasse.Length)
                {
                    strasse = strasse.Remove(0, i);
                }

                strasse = strasse.Trim();

                // House numbers keep at most four digits, and suffixes at most two characters.
                if (hausnummerVon.Length > 4)
                    hausnummerVon = hausnummerVon.Substring(0, 4);

                hausnummerVon.Trim();

                if (strasse.Length == 0)
                    return;

                zusatzVon = strasse;

                // The suffix ends at '-', '/' or a digit. A '-' is taken along and later removed,
                // and the rest becomes the to-range. A '/' or a digit discards the rest, so 'Weg
                // 5/1' keeps only '5'.
                for (i = 0; i < zusatzVon.Length; ++i)
                {
                    if ((zusatzVon[i] == '-') || (zusatzVon[i] == '/') || char.IsDigit(zusatzVon[i]))
                        break;
                }
                if (i < zusatzVon.Length)
                {
                    if (zusatzVon[i] == '-')
                        ++i;
                    else
                        strasse = strasse.Remove(0, strasse.Length);
                    zusatzVon = zusatzVon.Substring(0, i);
                }

                if (i <= strasse.Length)
                {
                    strasse = strasse.Remove(0, i);
                }

                zusatzVon = zusatzVon.Replace("-", "");
                strasse = strasse.Trim();

                if (zusatzVon.Length > 2)
                    zusatzVon = zusatzVon.Substring(0, 2);

                zusatzVon.Trim();

                if (strasse.Length == 0)
                    return;

                // The to-part is parsed like the from-part, and whatever follows the to-number
                // becomes zusatzBis.
                hausnummerBis = strasse;

                for (i = 0; i < hausnummerBis.Length; ++i)
                {
                    if (!char.IsDigit(hausnummerBis[i]))
                        break;
                }
                if (i < hausnummerBis.Length)
                {
                    hausnummerBis = hausnummerBis.Substring(0, i);
                }

                if (i <= strasse.Length)
                {
                    strasse = strasse.Remove(0, i);
                }

                strasse = strasse.Trim();

                if (hausnummerBis.Length > 4)
                    hausnummerBis = hausnummerBis.Substring(0, 4);

                hausnummerBis.Trim();

                if (strasse.Length == 0)
                    return;

                zusatzBis = strasse.Trim();
                if (zusatzBis.Length > 2)
                    zusatzBis = zusatzBis.Substring(0, 2);

                zusatzBis.Trim();
            }
        }
        #endregion
    }
}

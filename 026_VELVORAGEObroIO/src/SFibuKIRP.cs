/*
 * Exports address master data and receivable postings as tagged text records, one record per line,
 * with each field written as <KEY*value> by writeNoFill and each record opened by the Vorspann
 * header. OpenBuchFile builds the file name from the configured pattern and a per-day counter read
 * from the parameter store. CloseBuchFile stores that counter back only after a successful close,
 * so within one export OpenBuchFile must run before CloseBuchFile. ExportAdresse writes a person
 * or company record. BuchePosten writes a posting record, converts net to gross and writes the
 * gross amount and tax back into the row. Which fields appear depends on the settings: cameral or
 * double-entry mode, the account assignment mode and extended budget handling.
 */
using System;
using System.Data;
using System.Text;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO
{
    public class SFibuKIRP : AutoBuchzeichen
    {
        private IKIRPEinstellungen kirp;
        private IVariablenErsetzer e;
        /// <summary>
        /// Day counter in the form short date, space, one counter character. OpenBuchFile sets it
        /// and CloseBuchFile persists it, but only on success.
        /// </summary>
        private string kirpcounter;

        public SFibuKIRP(ISFibuParameter parameter,
            IKIRPEinstellungen einstellungen,
            IVariablenErsetzer variablenErsetzer,
            ISFibuData fibuData,
            IAdressDataManager adressDataManager) : base(parameter, fibuData, adressDataManager)
        {
            kirp = einstellungen;
            e = variablenErsetzer;
            // Encoding.Default is the platform's default encoding, so the output bytes depend on
            // the runtime and machine running the export.
            encoding = Encoding.Default;
            this.abgabeartAuto = true;
        }

        /// <summary>
        /// The incoming name is discarded. The name comes from kirp.Dateiname used as a DateTime
        /// custom format for the current time. The literal nnn then becomes the three-digit day of
        /// year (day 5 gives 005), and every $ becomes the counter character.
        /// </summary>
        protected override void OpenBuchFile(string fname)
        {
            fname = DateTime.Now.ToString(kirp.Dateiname);
            fname = fname.Replace("nnn", DateTime.Now.DayOfYear.ToString("000"));

            // A null result from the store falls into the reset branch below.
            kirpcounter = parameter.Read("KIRPCOUNTER", false);

            // The stored value is reused only when it has 12 characters and starts with today's
            // short date, which presumes a ten-character short date. Any other value, including
            // one from a previous day, restarts at 1. So the first file of a day gets 1, the next
            // 2, and after 9 comes A.
            if (kirpcounter == null || kirpcounter.Length != 12 || !kirpcounter.StartsWith(DateTime.Today.ToShortDateString()))
                kirpcounter = DateTime.Today.ToShortDateString() + " 1";
            else
            {
                // Index 11 is the counter character after the date and space. Incrementing the
                // char runs '1', '2' … '9' and then continues with 'A', 'B' and onward.
                char c = kirpcounter[11];
                ++c;
                if (c == ':') c = 'A';
                kirpcounter = DateTime.Today.ToShortDateString() + " " + c;
            }

            // Every $ in the name gets the same character. With no $ in the pattern, the counter
            // still advances but does not appear in the name.
            fname = fname.Replace('$', kirpcounter[11]);

            base.OpenBuchFile(fname);
        }

        protected override void CloseBuchFile(bool ok)
        {
            base.CloseBuchFile(ok);

            // Because the counter is written only when ok, a failed export does not consume it,
            // and the next attempt on the same day gets the same character again.
            if (ok)
                parameter.Write("KIRPCOUNTER", kirpcounter);
        }

        /// <summary>
        /// Emits one tagged field &lt;arg1*value&gt; with the value cut to stellen characters; for
        /// example, (3, "NDMAN", "12345") writes &lt;NDMAN*123&gt;. Nothing is written when either
        /// argument is null, stellen is not positive or the value's text is empty, so missing data
        /// drops the tag instead of writing an empty field.
        /// </summary>
        protected void writeNoFill(int stellen, object arg1, object arg2)
        {
            if (arg1 == null) return;
            if (arg2 == null) return;
            if (stellen <= 0) return;

            string temp = arg2.ToString();
            if (temp.Length > stellen) temp = temp.Substring(0, stellen);

            if (temp.Length != 0)
                write("<" + arg1 + "*" + temp + ">");
        }

        /// <summary>
        /// Header fields that start every record. buchSchl names the record kind: NEUPER or AENPER
        /// for addresses, EINZUG or EINABG for postings.
        /// </summary>
        private void Vorspann(string buchSchl)
        {
            writeNoFill(6, "NDVK", "GEORMK");
            writeNoFill(6, "NDOK", buchSchl);
            writeNoFill(3, "NDMAN", kirp.MandantNummer);
            writeNoFill(3, "NDHHP", "001");
        }

        /// <summary>
        /// Rows without a Buchungszeichen are skipped. For a cancelled invoice the address record
        /// is sent as a change record (AENPER) instead of a new one (NEUPER).
        /// </summary>
        protected override void ExportAdresse(DataRow row)
        {
            if (row["Buchungszeichen"].ToString().Length == 0) return;
            string buchSchl = this.CreateRechnungsStorno(row).IsStorniert ? "AENPER" : "NEUPER";

            string nachname = String.Empty, vorname = String.Empty, ga = String.Empty;
            string partner;

            if (adressDataManager.IsFirmaRow(row))
            {
                partner = "J";
                // Multi-line company names are joined into one line with spaces.
                nachname = row["Firma"].ToString().Replace("\r\n", " ");
            }
            else
            {
                partner = "N";

                nachname = row["Nachname"].ToString();
                vorname = row["Vorname"].ToString();

                String adreBenNachname = row["Nachname2"].ToString();
                string adreBenVorname = row["Vorname2"].ToString();

                // Same surname as the second person merges the first names, so Anna and Ben Muster
                // give first name "Anna und Ben". A different non-empty second surname goes into
                // ga as "First Last", which is written later to PDNAM2 and PDNAM3.
                if (nachname == adreBenNachname)
                    vorname = vorname + " und " + adreBenVorname;
                else if (adreBenNachname.Length > 0)
                {
                    ga = adreBenVorname;
                    if (ga.Length > 0) ga += " ";
                    ga += adreBenNachname;
                }
            }

            // Dots are removed, so 12.345 becomes 12345. BDEA below then gets the text from its
            // second character on, cut to four characters: 2345.
            string BuchungszeichenOK = row["Buchungszeichen"].ToString().Replace(".", "");

            Vorspann(buchSchl);

            writeNoFill(13, "PDOBJN", BuchungszeichenOK);
            writeNoFill(3, "PDBZT", kirp.PersonenstammdatenDef.BeziehungstypNEUPER);
            writeNoFill(4, "BDEA", BuchungszeichenOK.Substring(1));
            writeNoFill(1, "PDPART", partner);
            writeNoFill(30, "PDNAM1", nachname);
            writeNoFill(30, "PDVNAM", vorname);
            writeNoFill(30, "PDSTR", row["strasse"].ToString());
            writeNoFill(13, "PDADR", row["hausnr"].ToString());

            if (!(row["strasse"] is string) || row["straße"].ToString() == "")
                writeNoFill(10, "PDPLZP", row["plz"].ToString());
            else
                writeNoFill(10, "PDPLZS", row["plz"].ToString());

            // With a post box, the place comes from postfachort, and the post box postcode and
            // number are added further down in the record.
            if (row["postfach"].ToString().Length > 0)
                writeNoFill(25, "PDORT", row["postfachort"].ToString());
            else
                writeNoFill(25, "PDORT", row["ort"].ToString());

            writeNoFill(1, "PDKADR", "N");

            if (partner == "N")
            {
                writeNoFill(30, "PDNAM2", ga);
                writeNoFill(30, "PDNAM3", subString(ga, 30));
                writeNoFill(15, "PDAKAD", row["Titel"].ToString());
            }
            else
            {
                // Companies have no ga, so the name fields after PDNAM1 are written only when the
                // company name is longer than 30 or 60 characters.
                if (nachname.Length > 30)
                    writeNoFill(30, "PDNAM2", subString(nachname, 30));

                if (nachname.Length > 60)
                    writeNoFill(30, "PDNAM3", subString(nachname, 60));
            }

            writeNoFill(10, "PDZERG", row["Abteilung"].ToString());
            writeNoFill(3, "PDLKP", row["Land"].ToString());

            if (row["postfach"].ToString().Length > 0)
            {
                writeNoFill(10, "PDPLZP", row["postfachplz"].ToString());
                writeNoFill(10, "PDPOFA", row["postfach"].ToString());
            }

            // The row ID is sent as the person's external key.
            writeNoFill(30, "PDEKN", row["ID"].ToString());

            write("\r\n");
        }

        /// <summary>
        /// Writes one posting record for each row that has a Buchungszeichen. A missing Belegkreis
        /// setting aborts the export with an exception before any field of the record is written.
        /// </summary>
        protected override void BuchePosten(DataRow row)
        {
            if (row["Buchungszeichen"].ToString().Length == 0) return;

            if (kirp.Belegkreis == string.Empty)
                throw new ApplicationException("Die Einstellung 'Belegkreis' fehlt!");

            String BuchungszeichenOK = row["Buchungszeichen"].ToString().Replace(".", "");
            DateTime datum = (DateTime)row["Datum"];
            // A null Frist falls back to the invoice date, which then feeds both the $f
            // placeholder and BDFDAT.
            DateTime frist = row.IsNull("Frist") ? datum : (DateTime)row["Frist"];
            var stornoInfos = CreateRechnungsStorno(row);

            String rechNummer = GetRechnungsNummer(stornoInfos).ToString();
            decimal betrag = (decimal)row["Betrag"];
            float ustSatz = (float)row["ustSatz"];

            String buchSchl = stornoInfos.IsStorniert ? "EINABG" : "EINZUG";
            // The sign becomes the BDABGK flag (J for negative amounts), and the amount is made
            // positive below, so every later amount is non-negative.
            string abgabe = betrag < 0 ? "J" : "N";
            // Double-entry mode with account assignment via the interface always gets SN.
            // Otherwise EG marks a cancellation and EA a regular posting.
            String bewegKennzeichen = !kirp.Kameral && kirp.Kontierung == DoppikKontierung.Schnittstelle ?
                "SN" :
                stornoInfos.IsStorniert ? "EG" : "EA";

            betrag = Math.Abs(betrag);

            String ustSchl;
            decimal ust;
            // Tax is computed on the absolute net amount and added to it. For example, net 100.00
            // at 19 gives ust 19.00, betrag 119.00 and key 19. A rate of 7 gives key 70, and a
            // rate of 0 gives key 02 with no tax. The settings' rate table may then replace the
            // key.
            if (ustSatz == 0)
            {
                ustSchl = "02";
                ust = 0;
            }
            else
            {
                ustSchl = ((int)ustSatz).ToString();
                if (ustSchl == "7") ustSchl = "70";
                ust = Math.Round(betrag * (decimal)(ustSatz / 100), 2, MidpointRounding.AwayFromZero);
                betrag += ust;
            }

            kirp.ErsetzeInUstSatzTabelle((int)ustSatz, ref ustSchl);

            // danach die Kolumnen 'Betrag' und 'Ust' korrigieren
            row["Betrag"] = betrag;
            // Anything reading Betrag from this row afterwards gets the gross value, not the net
            // one.
            row["Ust"] = ust;

            // Placeholders in the description template are $r invoice number, $d date, $f due date
            // and $b Buchungszeichen without dots. The result then goes through the variable
            // replacer with the row's #Auftrag.
            String forderungsbez = kirp.Forderungsbezeichnung;
            forderungsbez = forderungsbez.Replace("$r", rechNummer);
            forderungsbez = forderungsbez.Replace("$d", datum.ToShortDateString());
            forderungsbez = forderungsbez.Replace("$f", frist.ToShortDateString());
            forderungsbez = forderungsbez.Replace("$b", BuchungszeichenOK);

            forderungsbez = e.Konvertiere(forderungsbez, (int)row["#Auftrag"]);

            Vorspann(buchSchl);

            writeNoFill(3, "NDHHB", "001");

            writeNoFill(13, "PDOBJN", BuchungszeichenOK);
            writeNoFill(4, "BDEA", BuchungszeichenOK.Substring(1));

            writeNoFill(1, "BDBART", kirp.Kameral ? "K" : "N");
            writeNoFill(3, "BDBKR", kirp.Belegkreis);
            writeNoFill(2, "BDBNK", bewegKennzeichen);

            writeNoFill(1, "BDABGK", abgabe);

            DateTime vnDatum = row.IsNull("vn_datum") ? datum : (DateTime)row["vn_datum"];
            writeNoFill(4, "BDHHJ", vnDatum.ToString("yyyy"));

            writeNoFill(8, "BDFDAT", frist.ToString("yyyyMMdd"));

            // Amounts are written in cents, rounded half up by adding half a cent before
            // truncating; 119.005 becomes 11901. This works because betrag is already
            // non-negative.
            writeNoFill(14, "BDBBET", ((int)(betrag * 100 + (decimal)0.5)).ToString());

            // Tax fields are skipped only for a zero rate when USTFelderBeiBedarf is set. BDUBET
            // also needs BdubetAusgeben and double-entry mode. The tax date is Leistungsdatum when
            // that column exists and is not null, otherwise the invoice date.
            if (ustSatz != 0 || !kirp.USTFelderBeiBedarf)
            {
                if (kirp.BdubetAusgeben && !kirp.Kameral)
                    writeNoFill(14, "BDUBET", ((int)(ust * 100 + (decimal)0.5)).ToString());

                writeNoFill(2, "BDKUSS", ustSchl);

                DateTime leistungsdatum = datum;
                if (row.Table.Columns.Contains("Leistungsdatum") && !row.IsNull("Leistungsdatum"))
                    leistungsdatum = (DateTime)row["Leistungsdatum"];

                writeNoFill(8, "BDUSTDAT", leistungsdatum.ToString("yyyyMMdd"));
            }

            writeNoFill(2, "BDFA", "00");

            if (!kirp.Kameral)
            {
                // Only Einnahmeart and Schnittstelle write account fields here; any other
                // Kontierung goes straight on to the date fields.
                switch (kirp.Kontierung)
                {
                    case DoppikKontierung.Einnahmeart:
                        writeNoFill(1, "BDKAUS", "E");
                        break;

                    case DoppikKontierung.Schnittstelle:
                        writeNoFill(1, "BDKAUS", "S");
                        if (!kirp.ErweiterteHaushaltsführung)
                        {
                            // Inside these blocks e is a local array that hides the replacer
                            // field. Appending six slashes guarantees that indexes up to 6 exist.
                            // For example, A/1234567/11/22/33 writes BDPS1H 11, BDPS2H 22 and
                            // BDPS3H 33, stops at the first empty segment, then writes BDSKONH
                            // 1234567.
                            String[] e = (row["Finanzposition"] + "//////").Split("/".ToCharArray());

                            for (int i = 2; i < Math.Min(e.Length, 7); i++)
                            {
                                if (String.IsNullOrEmpty(e[i]))
                                    break;
                                writeNoFill(3, "BDPS" + (i - 1).ToString() + "H", e[i]);
                            }

                            writeNoFill(7, "BDSKONH", e[1]);
                        }
                        else
                        {
                            // Extended mode picks a pair of Finanzposition segments. It uses 5 and
                            // 6 when the row's debtor account equals the internal-address account,
                            // otherwise 3 and 4 for a zero tax rate, else 1 and 2.
                            bool debitorenKonto = false;
                            if (!row.IsNull("debitorenkonto") && kirp.KontoInternerAdressenDef != null)
                                debitorenKonto = kirp.KontoInternerAdressenDef.Nummer.Equals(row["debitorenkonto"]);

                            String[] e = (row["Finanzposition"] + "//////").Split("/".ToCharArray());

                            String kapitelUndGruppe = debitorenKonto ? e[6] :
                                                      ustSatz == 0 ? e[4] : e[2];

                            String paragraphen = debitorenKonto ? e[5] :
                                                 ustSatz == 0 ? e[3] : e[1];

                            // The paragraph code is cut into two-character fields and needs at
                            // least six characters. For example, 0102030405 yields 01, 02, 03, 04
                            // and 05, while a shorter code writes none of them.
                            if (paragraphen.Length >= 6)
                            {
                                writeNoFill(2, "BDPS1H", paragraphen.Substring(0, 2));
                                writeNoFill(2, "BDPS2H", paragraphen.Substring(2, 2));
                                writeNoFill(2, "BDPS3H", paragraphen.Substring(4, 2));

                                if (paragraphen.Length > 6)
                                    writeNoFill(2, "BDPS4H", paragraphen.Substring(6));

                                if (paragraphen.Length > 8)
                                    writeNoFill(2, "BDPS5H", paragraphen.Substring(8));
                            }

                            writeNoFill(7, "BDSKONH", kapitelUndGruppe);
                        }

                        writeNoFill(5, "BDBETRH", "10000");

                        writeNoFill(4, "BDVORG", stornoInfos.IsStorniert ? "5912" : "5900");

                        break;
                }

                writeNoFill(8, "BDRDAT", datum.ToString("yyyyMMdd"));

                writeNoFill(1, "BDBRNE", "B"); // Buchungsrangfolge normale Buchung

                writeNoFill(8, "BDBDAT", vnDatum.ToString("yyyyMMdd"));
            }
            else
            {
                // Cameral mode reads Finanzposition as segments 0 to 4. The two appended slashes
                // ensure e[0] to e[2] exist, while e[3] and e[4] are checked by length. BDGLIES,
                // BDGRUPS and the optional sub-fields are written only when segment 2 is
                // non-empty.
                String[] e = (row["Finanzposition"] + "//").Split("/".ToCharArray());

                if (e[0].Length > 0)
                    writeNoFill(1, "BDSBTS", e[0]);

                if (e[2].Length > 0)
                {
                    writeNoFill(4, "BDGLIES", e[1]);
                    writeNoFill(6, "BDGRUPS", e[2]);

                    String uk1s = e.Length > 3 ? e[3] : String.Empty;

                    if (uk1s.Length > 0)
                        writeNoFill(5, "BDUK1S", uk1s);

                    String mnums = e.Length > 4 ? e[4] : String.Empty;

                    if (mnums.Length > 0)
                        writeNoFill(8, "BDMNUMS", mnums);
                }

                writeNoFill(8, "BDRDAT", datum.ToString("yyyyMMdd"));
            }

            // Buchungsbezeichnung ausgeben
            if (!String.IsNullOrEmpty(forderungsbez))
            {
                // Buchungsbezeichnung mehrzeilig ausgeben, getrennt durch '/'

                if (kirp.Forderungsbezeichnung.Contains("/"))
                {
                    // Whether to split is decided by the template, not by the replaced text. Each
                    // slash-separated part becomes its own field BDUTXT01, BDUTXT02 and so on,
                    // each cut to 27 characters; the check after writing stops after the eighth
                    // part.
                    int nr = 1;

                    foreach (String bezTeil in forderungsbez.Split(new char[] { '/' }))
                    {
                        writeNoFill(27, "BDUTXT0" + nr.ToString(), bezTeil);
                        if (nr++ > 7) break;
                    }
                }
                else
                {
                    // default
                    writeNoFill(30, "BDBTXT", forderungsbez);
                }
            }

            // An optional relationship type is the last field of the posting record.
            if (!String.IsNullOrEmpty(kirp.Beziehungstyp))
                writeNoFill(3, "PDBZT", kirp.Beziehungstyp);

            // CRLF ends the posting record, so each record occupies exactly one line.
            write("\r\n");
        } // BuchePosten
    } // SFibuKIRP
} // VELVORA.GEObüro.IO

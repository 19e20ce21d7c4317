/*
 * Writes one fixed-width line per invoice row to SOLLVERM.TXT after the CIP settings pass
 * validation. The same file is then read back by WriteReport, using column positions that match
 * the widths written in BuchePosten, to print a control list with a total. In final mode, a copy
 * of the file is saved first. Address numbers are a configured base plus the address ID and may
 * not exceed ten digits.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO;

public class SFibuCIP : SFibu
{
    /// <summary>
    /// Print job number from GetDruckAuftrag; the job is only added when it is above -1.
    /// </summary>
    private int doc = -1;
    private ICIPEinstellungen pCipData;
    private StreamWriter kontrollWriter = null;

    public SFibuCIP(ISFibuParameter parameter, ISFibuData fibuData, IAdressDataManager adressDataManager, ICIPEinstellungen cip)
        : base(parameter, fibuData, adressDataManager)
    {
        this.pCipData = cip;
        append = true;
    }

    /// <summary>
    /// Throws on the first missing required value (KZ EA, Gemeindekennziffer, AdressNummerBasis),
    /// on a base above ten digits, and on duplicate salutation texts or salutation keys above 9,
    /// which must fit the one-digit field.
    /// </summary>
    private void checkEinstellungen()
    {
        string parameterName = null;

        if (pCipData.KzEa.Length == 0)
        {
            parameterName = "KZ EA";
        }
        else if (pCipData.Gkz.Length == 0)
        {
            parameterName = "Gemeindekennziffer";
        }
        else if (pCipData.AdressNummerBasis == 0)
        {
            parameterName = "AdressNummernBasis";
        }

        if (parameterName != null)
        {
            throw new ApplicationException("Der Wert für '" + parameterName + "' fehlt.");
        }

        // The largest ten-digit number; base plus address ID is checked against the same limit per
        // row.
        if (pCipData.AdressNummerBasis > 9999999999)
        {
            throw new ApplicationException("Der Wert für AdressNummerBasis ist zu groß!");
        }

        // Collects the salutation texts already seen so that a repeated text is rejected.
        ArrayList al = new ArrayList();
        foreach (IAnrede def in pCipData.AnredenDef)
        {
            if (al.Contains(def.AnredeText))
            {
                throw new ApplicationException("Die Anrede '" + def.AnredeText + "' wurde bereits vergeben.");
            }
            if(def.Schluessel > 9)
            {
                throw new ApplicationException("Der Anredeschlüssel für die Anrede '" + def.AnredeText + "' ist zu groß.");
            }
            if (def.AnredeText == null)
            {
                throw new ApplicationException("Bei einer Anrede fehlt der Anredetext!");
            }
            al.Add(def.AnredeText);
        }
    }

    /// <summary>
    /// Validates the settings before opening, and ignores the passed name so the output is always
    /// SOLLVERM.TXT.
    /// </summary>
    protected override void OpenBuchFile(string fname)
    {
        checkEinstellungen();
        base.OpenBuchFile("SOLLVERM.TXT");
    }

    protected override void CheckBuchzeichen(string buchZeichen){}

    /// <summary>
    /// Writes one line per row. Columns: 0 KZ EA, 1–2 Gkz, 3–12 address number, 16–18 account,
    /// 19–26 date, 27–38 amount, 48 salutation key, 49 surname or company, 79 first name, and later
    /// the address, "RE.Nr. " and " vom " fields.
    /// </summary>
    protected override void BuchePosten(DataRow fibuRow)
    {
        // Example: a base of 5000000000 with adressID 123 gives 5000000123.
        long adrNr = pCipData.AdressNummerBasis + (int)fibuRow["adressID"];
        // A number longer than ten digits only shows a message and skips the row, so no line is
        // written for it.
        if (adrNr > 9999999999)
        {
            parameter.ShowErrorMessage(string.Format("Rechnungsnummer'{0}': Steuernummerüberlauf '{1}'!", fibuRow["nummer"], adrNr), "CIPFibu");
            return;
        }
        write(1, pCipData.KzEa);
        write(2, pCipData.Gkz);
        write(10, adrNr);
        printSpaces(3);

        // Only the last three digits of the account number are written, e.g. 12345 → 345.
        int v = (int)fibuRow["kontonummer"] % 1000;
        write(3, v);

        // The due date is used when present, and the invoice date column otherwise.
        DateTime datum =(DateTime)fibuRow[!fibuRow.IsNull("frist") ? "frist" : "rechdatum"];
        write(datum.ToString("yyyyMMdd"));

        decimal betrag = (decimal)fibuRow["betrag"];

        // Both branches fill 12 columns. Negative amounts use 11 digits of cents plus a trailing
        // "-" in column 38, which WriteReport checks. Example: -12.34 gives 1234 followed by "-".
        // Fractions of a cent are cut off by the cast.
        if (betrag < 0)
        {
            write0(11, (long)(-betrag * 100));
            write("-");
        }
        else
        {
            write0(12, (long)(betrag * 100));
        }


        printSpaces(9);    

        int anredeSchluessel = getAnredeSchluessel(fibuRow["anrede"].ToString());
        write(1, anredeSchluessel);

        string name = "";
        string vorname = "";
        string abteilung = fibuRow["Abteilung"].ToString();

        if (adressDataManager.IsFirmaRow(fibuRow))
        {
            name = fibuRow["Firma"].ToString().Replace(Environment.NewLine, ", ");
        } 
        else 
        {
            vorname = fibuRow["Vorname"].ToString().Trim();
            name = fibuRow["Nachname"].ToString().Trim();
        }

        write(-30, name);
        write(-30, vorname);
        write(-30, abteilung);

        string ort;
        string plz;

        if (fibuRow["strasse"] is string s)
        {
            Strasse sr = new Strasse(s);

            write(-30, sr.Name);
            write(-4, sr.Hausnummer);
            write(-4, sr.Zusatz.Trim());

            plz = fibuRow["plz"].ToString();
            ort = fibuRow["ort"].ToString();
        }
        else
        {
            // The post-box branch uses the same total width as the street branch: "Postfach " (9)
            // + 21 = 30, then 4 + 4 for house number and suffix.
            write("Postfach ");
            write(-21, fibuRow["Postfach"]);
            
            printSpaces(4);
            printSpaces(4);
            
            plz = fibuRow["postfachplz"].ToString();
            ort = fibuRow["postfachort"].ToString();
        }

        write(-3, fibuRow["Nation"]);
        write(6, plz);

        write(-30, ort);

        long nr = GetRechnungsNummer(fibuRow);
        // With StornoRechnungsnrPositiv, the sign of a cancellation number is dropped in the
        // output.
        if (pCipData.StornoRechnungsnrPositiv)
            nr = Math.Abs(nr);

        write(-20, "RE.Nr. " + nr);

        DateTime rdat = (DateTime)fibuRow["datum"];
        write(-15, " vom " + rdat.ToShortDateString());

        printSpaces(46);
        printSpaces(30);

        writeLineFeed();
    }

    /// <summary>
    /// Case-insensitive lookup of the salutation key. An empty salutation is looked up as
    /// "&lt;leer&gt;", and no match returns 0.
    /// </summary>
    private int getAnredeSchluessel(string anrede)
    {
        int schluessel = 0;

        if (anrede.Length == 0)
        {
            anrede = "<leer>";
        }

        foreach (IAnrede def in pCipData.AnredenDef)
        {
            if (String.Compare(anrede, def.AnredeText, true) == 0)
            {
                schluessel = def.Schluessel;
                break;
            }            
        }

        return schluessel;
    }

    /// <summary>
    /// Builds the control list from the written file. In final mode, it first copies the file, e.g.
    /// SOLLVERM.TXT to SOLLVERM.BAK.TXT, overwriting an older copy.
    /// </summary>
    public override void WriteReport()
    {
        string fname = (string)buchFiles[0];

        if (endgültig)
        {
            string bakName  = fname.Replace("TXT","BAK.TXT");
            if (File.Exists(fname))
            {
                File.Copy(fname, bakName, true);
            }
        }

        // The title gets " (Voransicht)" when the run is not final.
        doc = parameter.GetDruckAuftrag("Kontroll-Liste CIP" + (endgültig ? "" : " (Voransicht)"), ".txt");
        string dfname = parameter.DruckPfad + doc + ".txt";

        kontrollWriter = new StreamWriter(dfname, false, Encoding.Default);        
        DateTime dat = DateTime.Now; 
        kontrollWriter.WriteLine("Kontroll-Liste CIP vom " + dat);
        kontrollWriter.WriteLine();
        kontrollWriter.WriteLine("Steuernr.  Name, Vorname                                                EA  Datum            Betrag Rechnr.");
        kontrollWriter.WriteLine("-----------------------------------------------------------------------------------------------------------------");

        decimal summe = 0;

        // Each line is parsed at fixed offsets. The invoice number starts at 223 after the 7
        // characters of "RE.Nr. ", and the date at 241 after the 5 characters of " vom ", so this
        // is the invoice date and not the due date.
        using (StreamReader sr = new StreamReader(fname, encoding))
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                string rNr = line.Substring(223, 12).Trim();
                string datumStr = line.Substring(241, 10);
                string name = line.Substring(49, 30).Trim();
                string vorname = line.Substring(79, 30).Trim();
                if (vorname.Length > 0)
                {   
                    name += ", ";
                }           
                decimal betrag;

                // A "-" in column 38 marks an 11-digit negative amount, and otherwise all 12
                // columns are digits.
                if (line.Substring(38, 1) == "-")
                {
                    betrag = Convert.ToDecimal(line.Substring(27, 11));
                    betrag *= -1;
                }
                else
                {
                    betrag = Convert.ToDecimal(line.Substring(27, 12));
                }

                // Converts cents back to currency units; summe is the total of all lines.
                betrag /= 100;

                summe += betrag;

                kontrollWriter.WriteLine("{0,-10} {1,-60} {2,3} {3} {4,12} {5,-12}", 
                    line.Substring(3, 10).Trim(), name + vorname, line.Substring(16, 3).Trim(), datumStr, betrag.ToString("f"), rNr);
            }
        }

        kontrollWriter.WriteLine("-----------------------------------------------------------------------------------------------------------------");
        kontrollWriter.Write("Summe:                                                                                 ");
        kontrollWriter.WriteLine("{0,12}", summe.ToString("f"));

        kontrollWriter.Close();
        kontrollWriter = null;
        
        // The list is queued for printing only when a print job number was obtained.
        if (doc > -1)
        {
            parameter.AddDruckAuftrag(doc,dfname,null,false);
        }
    }
}

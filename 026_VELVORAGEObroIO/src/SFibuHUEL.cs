/*
 * Writes one record per invoice row to a text file named after the current time, optionally with
 * fields separated by "|" instead of fixed widths. Each record contains the gross amount, the
 * budget position split out of the account name, booking mark, customer number, salutation key,
 * address, and up to three cash texts, with VAT in separate fields. Missing customer numbers, bad
 * budget positions, empty cash texts and missing foreign address numbers abort with an exception.
 * Booking marks are built from the configured code, the customer number and the invoice number.
 */
using System;
using System.Data;
using System.Text;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO;

public class SFibuHUEL : AutoBuchzeichen
{
    private IHUELEinstellungen huel;
    private readonly IHuelData huelData;
    private bool firstWrite = true;

    /// <summary>
    /// Separator placed between fields when FeldLängeDynamisch is set.
    /// </summary>
    private string feldTrenner = "|";

    /// <summary>
    /// Konstruktor
    /// </summary>
    public SFibuHUEL(ISFibuParameter parameter, ISFibuData fibuData, IHuelData huelData, IHUELEinstellungen einstellungen, IAdressDataManager adressDataManager)
        : base(parameter, fibuData, adressDataManager)
    {
        this.huelData = huelData;
        huel = einstellungen;
        encoding = Encoding.Default;
        abgabeartAuto = true;
        // write rsp printSpaces only direct, otherwise string lengh with trim doesn't met requieres
        writeDirect = huel.FeldLängeDynamisch;            
    }

    /// <summary>
    /// Gets the booking character
    /// </summary>
    public override string GetBuchzeichen(bool onlyFormat, string abgabeartId, int auftragId, int auftragsArt, int adressId, long rechnungsNummer)
    {
        // Ignores every argument except the invoice number and the address ID.
        return GetBuchzeichen(rechnungsNummer, adressId);
    }

    /// <summary>
    /// Gets the booking character
    /// </summary>
    public string GetBuchzeichen(long rechnungsnummer, int adressID)
    {
        // Throws when the customer number is empty.
        string kundennummer = huelData.GetKundennummer(adressID);
        if(kundennummer.Length == 0)
        {
            throw new ApplicationException("der Kostenträger hat keine gültige Kundennummer");
        }
        // Both parts are padded to six digits with leading zeros and cut to their last six.
        // Example: code "K", customer "123", invoice 4567 give "K000123/004567", and invoice
        // 1234567 contributes "234567".
        kundennummer = kundennummer.PadLeft(6, '0');
        string rnummer = rechnungsnummer.ToString().PadLeft(6, '0');
        return string.Format("{0}{1}/{2}", huel.Kassenzeichencode, kundennummer.Substring(kundennummer.Length - 6), rnummer.Substring(rnummer.Length - 6));
    }

    protected override void CheckBuchzeichen(string buchZeichen){}
     /// <summary>
    /// Opens the match file
    /// </summary>
    /// <param name="fname"></param>
    protected override void OpenBuchFile(string fname)
    {
        // The passed name is replaced by the current time in the pattern yyyy_MM_dd_HH_mm with
        // ".txt".
        fname = DateTime.Now.ToString("yyyy_MM_dd_HH_mm");
        fname += ".txt";
        base.OpenBuchFile(fname);
    }

    /// <summary>
    /// Trims the salutation and compares it case-insensitively with the configured texts; no match
    /// gives key 0.
    /// </summary>
    private int getAnredeSchluessel(string anrede)
    {
        anrede = anrede.Trim();
        int schluessel = 0;
        foreach (Anrede def in huel.AnredenDef)
        {
            if (string.Compare(anrede, def.AnredeText, true) == 0)
            {
                schluessel = def.Schluessel;
                break;
            }
        }

        return schluessel;
    }

    /// <summary>
    /// In dynamic mode each field is trimmed and preceded by the separator, except for the first
    /// field of a line. Text ending in a newline sets firstWrite again, so the next record starts
    /// without a separator.
    /// </summary>
    protected override void write(string text)
    {
        if (huel.FeldLängeDynamisch)
        {
            // The newline must be detected before Trim removes it.
            bool enterAtEnd = text.EndsWith(Environment.NewLine);
            text = text.Trim();
            if (firstWrite)
            {
                firstWrite = false;
            }
            else
            {
                base.write(feldTrenner);
            }

            if (enterAtEnd)
            {
                text += text + Environment.NewLine;
                firstWrite = true;
            }
        }

        base.write(text);
    }

    /// <summary>
    /// Writes one record for the row, with fields in a fixed order, and ends it with a newline.
    /// </summary>
    protected override void BuchePosten(DataRow row)
    {
        string rechnungsnummer = GetRechnungsNummer(row).ToString();
        //Mandantennummer;
        write0(2, huel.Mandantennummer);
        //Jahr der Rechnung
        DateTime datum=(DateTime)row["Datum"];
        write(datum.ToString("yyyy"));

        decimal betrag = (decimal)row["betrag"];
        float ustSatz =(float)row["ustsatz"];

        // The rate goes through float before decimal. Example: 100 at 19 gives ust 19.00 and a
        // gross of 119.00.
        decimal ust = Math.Round(betrag * (decimal)(ustSatz / 100), 2, MidpointRounding.AwayFromZero);
        betrag += ust;

            // Decimal comma and no grouping, so 1234.5 is written as "1234,50"; the VAT field uses
            // the same format.
            System.Globalization.NumberFormatInfo numberInfo = new System.Globalization.NumberFormatInfo();
            numberInfo.NumberDecimalSeparator = ",";
            numberInfo.NumberGroupSeparator = string.Empty;
        write(-14, betrag.ToString("N2", numberInfo));

        //Gliederung 4-stellig + Gruppierung 6-stellig
        string haushaltsstelle =  row["haushaltsstelle"].ToString().Split()[0];
        // The first word of the budget column is split at '-' or '/'. Example: "1234-567890" gives
        // part 1234 and group 567890, and a third part, if present, fills the two-character field.
        // Fewer than two parts throws.
        string[] arr = haushaltsstelle.Split("-/".ToCharArray());
        if (arr.Length < 2)
        {
            throw new ApplicationException(string.Format("Rechnung {0}: ungültige Gliederung in der Haushaltsstelle (Name im Kontenplan) '{1}' (Konto-ID:{2})\r\nDas Format des Kontonamens muss sein <Gliederung 4-stellig><- oder /><Gruppierung 6-stellig>", rechnungsnummer, haushaltsstelle, row["KontoId"]));
        }
            
        //Gliederung 
        write(-4, arr[0]);
        //Gruppierung 6-stellig
        write(-6, arr[1]);
        //Untergliederung 3-stellig, z.Z. auf 000 festgelegt
        write("000");
        //Teilobjekt 2-stellig z.Z. auf 00 festgelegt
        write(2, arr.Length > 2 ? arr[2] : string.Empty);
        write("00");
        //Fälligkeitsdatum der Rechnung
        DateTime frist=(DateTime)row["Frist"];
        // Due date as ddMMyyyy, taken from the Frist column.
        write(frist.ToString("ddMMyyyy"));
        //Buchungs- bzw. Kassenzeichen
            write(-20, row["buchungszeichen"].ToString());
        //Auftraggeber-Nummer
            string adrID = row["AdressIdFremdverfahren"].ToString();
            // Rows whose address has no number in the foreign system abort the export.
            if (adrID.Length == 0)
            {
                throw new ApplicationException("RechnungsNr. " + rechnungsnummer + ": Die Adressnummer (Kundennummer) in der zugeordneten Adresse fehlt!");
            }
        write(-10,adrID);

        string an = row["anrede"].ToString();
        int anredeSchluessel = getAnredeSchluessel(an);
        write(-10, anredeSchluessel);

        //Nachname
        string vorname = string.Empty;
        string titel = string.Empty;
        string name = string.Empty;

        if (!adressDataManager.IsFirmaRow(row))
        {
            titel = row["Titel"].ToString();
            vorname = row["Vorname"].ToString();
            name = row["Nachname"].ToString();                
        }
        else 
        {
            name = row["Firma"].ToString().Replace(Environment.NewLine, ", ");
        }

        write(-15, titel);
        write(-30, vorname);
        write(-30, name);        
        write(-30, string.Empty);
        write(-30, row["Abteilung"]);

        // Postfach
        string strasse = row["strasse"].ToString();
        string pr = string.Empty;
        // Without a street, the post-box columns are used: "Postfach" is prefixed to plz and ort,
        // giving Postfachplz and Postfachort, and the street field gets "Postfach " followed by
        // the number.
        if (strasse.Length == 0) 
        {
            pr = "Postfach";
            strasse = pr + " " + row["Postfach"];
        }
        write(-5, row[pr + "plz"]);
        write(-30, row[pr + "ort"]);
        printSpaces(30);
        write(-35, strasse); 
        write(-10, row["nation"]);
        printSpaces(8);
        printSpaces(10);
        printSpaces(27);

        // Cash text 1 is the subject by default, and otherwise the order type.
        string kasse1 = (huel.Kassentext1 == HUEL_Kassentext1.Standard ? row["betreff"].ToString() : row["Auftragsart"].ToString());
        int pos = kasse1.IndexOf("\r\n");
        // Only text before the first CRLF is kept, and only when it does not start at position 0.
        if (pos > 0)
        {
            kasse1 = kasse1.Substring(0, pos);
        }

        // An empty cash text throws and stops the export.
        if (kasse1.Length == 0)
        {
            throw new ApplicationException("RechnungsNr. " + rechnungsnummer + ": Kassentext fehlt!");
        }
        write(-27, kasse1);

        // Cash texts 2 and 3 are either filled or written as 27 spaces, so the fixed widths stay
        // the same.
        if (huel.Kassentext2 == HUEL_Kassentext2.Lagebezeichnung)
        {   
            write(-27, row["Lage"]);
        }
        else 
        {
            printSpaces(27);
        }

        if (huel.Kassentext3 == HUEL_Kassentext3.Datum_Rechnungsvorgang)
        {
            DateTime rdat = (DateTime)row["Rechnungsdatum"];
            write(-27, rdat.ToShortDateString());    
        }
        else 
        {
            printSpaces(27);
        }

        printSpaces(27);        
        //ergänzung zu K1: rechnungsnr
        write(-25, rechnungsnummer);
        //ergänzung zu K2: laufende Nr / Veranstaltungsnummer
        write(-20, row["auftragsnummer"]);
        
        //SKz USt
        write0(2, (int)ustSatz);
        write(-14, ust.ToString("N2", numberInfo));

        // The paragraph field is written only with this cost type, so records of other cost types
        // end after the VAT amount.
        if (huel.Kostenart == HUEL_Kostenart.Leistungsparagraph)
        {
            write(-20, row["Paragraph"]);
        }

        // In dynamic mode this final write is trimmed to empty, so a separator is written before
        // the newline, and firstWrite is reset for the next record.
        write(Environment.NewLine);
    }
}

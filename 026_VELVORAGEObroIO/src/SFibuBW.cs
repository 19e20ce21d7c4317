/*
 * Converts invoice rows into a fixed-length record file that opens with header records 1 and 2 and
 * closes with trailer records 3 and 4. BuchePosten collects an invoice's rows into one amount per
 * VAT rate in posten, and FlushRechnung turns each non-zero amount into a type 5 record.
 * Everything written goes through the overridden write, which fills buffer and splits it into
 * lines of equal length. lineNr, anzPosten and kontrolliste accumulate across invoices.
 * CloseBuchFile writes the count of type 5 records, and WriteReport hands kontrolliste to the
 * protocol.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO;

/// <summary>
/// Posting writer for the BENDA export, with its settings in pData and the recipient address
/// formatter in adresse.
/// </summary>
public class SFibuBW : AutoBuchzeichen
{
    /// <summary>
    /// Running net total for one VAT rate within the invoice that is currently being collected.
    /// </summary>
    protected class SFPosten
    {
        public decimal betrag;
        public float ustSatz = 0;
    }

    /// <summary>
    /// Posting keys written as the three-digit key field of each type 5 record.
    /// </summary>
    protected enum BuchungsSchlüssel
    {        
        BS_ANLEGEN = 100,
        BS_ERHOEHEN = 400,
        BS_MINDER = 410,
        BS_INTERN = 750
    }

    /// <summary>
    /// Holds SFPosten entries, at most one per distinct ustSatz, and is emptied at the end of every
    /// FlushRechnung.
    /// </summary>
    private ArrayList posten = new();
    /// <summary>
    /// Copies of invoice rows with Betrag and Ust replaced by per-rate gross and VAT, used only by
    /// WriteReport.
    /// </summary>
    private List<DataRow> kontrolliste = [];

    private readonly IAdresse adresse = null;
    private IBWEinstellungen pData = null;

    /// <summary>
    /// Record text that has not yet been emitted as a line; writeLineFeed empties it.
    /// </summary>
    private string buffer = string.Empty;
    /// <summary>
    /// Sequence number of type 5 records; it is pre-incremented per record and is not reset in
    /// OpenBuchFile.
    /// </summary>
    private int lineNr = 0;
    /// <summary>
    /// Number of type 5 records written since OpenBuchFile, used by both trailer records.
    /// </summary>
    private int anzPosten = 0;
    private bool hasLeistungsdatum = false;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public SFibuBW(ISFibuParameter parameter, IBWEinstellungen bwEinstellungen, ISFibuData fibuData, IAdressDataManager adressDataManager, IAdresse adresse)
        : base(parameter, fibuData, adressDataManager)
    {
        this.adresse = adresse;
        pData = bwEinstellungen;
        // Output uses code page 437.
        encoding = Encoding.GetEncoding(437);
        // Abgabeart is chosen automatically unless the settings ask for it to be chosen.
        abgabeartAuto = !pData.AbgabeartWählen;
    }

    /// <summary>
    /// Payload width of every output line; with the "0128" prefix and the "F" suffix, each line is
    /// 4 + 123 + 1 = 128 characters before the newline.
    /// </summary>
    private const int maxlen = 123;

    /// <summary>
    /// Appends to buffer, and once it passes 123 characters emits the first 123 as a line and keeps
    /// the rest. Example: with 120 characters buffered, writing 10 more emits 123 and carries 7
    /// into the next line, so a record may span several lines.
    /// </summary>
    protected override void write(string text)
    {
        buffer += text;
        if (buffer.Length > maxlen)
        {
            text = buffer.Substring(maxlen);
            buffer = buffer.Substring(0, maxlen);
            writeLineFeed();
            buffer = text;
        }
    }

    /// <summary>
    /// Emits buffer as one line, padded with '?' up to 123 characters between the fixed prefix and
    /// suffix. Example: a 40-character buffer gets 83 '?'.
    /// </summary>
    protected override void writeLineFeed()
    {
        base.write("0128");
        base.write(buffer);
        base.write(new string('?',maxlen - buffer.Length));
        base.write("F");
        base.write(Environment.NewLine);
        buffer = string.Empty;
    }

    /// <summary>
    /// Starts a new file by resetting the record count, then writes header records 1 and 2, each
    /// ending its own line.
    /// </summary>
    protected override void OpenBuchFile(string fname)
    {
        anzPosten = 0;
        // Drops the two characters at index 2 and 3 of the given name, so "ABCDEF" is opened as
        // "ABEF".
        base.OpenBuchFile(fname.Remove(2,2));
        write(string.Format("1BENDA{0,-3}8{1,-3}J!{2}{3,-6}?                             D!", subString(pData.Dbs,0,3), subString(pData.DatenArt,0,3), DateTime.Now.ToString("ddMMyyHHmmss"), subString(pData.DatenTrägerNummer,0,6)));
        writeLineFeed();
        write(string.Format("2{0}{1,6}{2,4}       0000F10{3,-6}0001FW500.PC               !", DateTime.Today.ToString("ddMMyy"), subString(pData.Ags,0,6), subString(pData.Ortskennziffer,0,4), subString(pData.ErfassungsArt, 0, 6)));
        writeLineFeed();
    }

    /// <summary>
    /// Adds one invoice row to the per-rate totals. It must be called for all rows of an invoice
    /// before FlushRechnung, which consumes and clears the totals.
    /// </summary>
    protected override void BuchePosten(DataRow fibuRow)
    {
        float ustSatz = (float)fibuRow["ustSatz"];

        string bz = fibuRow["buchungszeichen"] as string;
        // Booking marks starting with "1" or "2" are only accepted with a VAT rate of 0, and
        // otherwise the whole export is aborted by the exception.
        if (bz.StartsWith("2") || bz.StartsWith("1"))
        {
            if (ustSatz != 0)
            {
                throw new Exception(string.Format("Rechnung {0}: bei internen Rechnungen ist keine Umsatzsteuer erlaubt", fibuRow["nummer"]));
            }
        }

        RechnungsStorno storno = CreateRechnungsStorno(fibuRow);
        // Cancelled invoices enter the totals with a negated amount.
        decimal betrag = storno.IsStorniert ? -(decimal)fibuRow["betrag"] : (decimal)fibuRow["betrag"];

        // Searches for an existing entry with the same rate, using exact float equality; i ends at
        // posten.Count when none matches.
        int i = 0;
        for (; i < posten.Count; i++)
        {
            if (((SFPosten)posten[i]).ustSatz == ustSatz)
            {
                break;
            }
        }
        // Example: rows of 100 at 19, 50 at 19 and 20 at 0 leave two entries, 19 → 150 and 0 → 20.
        if (i >= posten.Count)
        {
            SFPosten sfp = new SFPosten
            {
                ustSatz = ustSatz,
                betrag = betrag
            };
            posten.Add(sfp);
        }
        else
        {
            ((SFPosten)posten[i]).betrag += betrag;
        }
    }

    /// <summary>
    /// Writes one type 5 record per non-zero rate total collected by BuchePosten, appends a control
    /// row for each, and empties posten for the next invoice.
    /// </summary>
    protected override void FlushRechnung(DataRow fibuRow)
    {
        string haushaltsstelle = (fibuRow["buchungszeichen"] as string);
            
        // With the SAP setting, a booking mark starting with one of these four prefixes suppresses
        // the VAT fields 04 and 05 further down.
        bool sap = pData.SAP
            && (haushaltsstelle.StartsWith("5.2444.")
                || haushaltsstelle.StartsWith("5.2473.")
                || haushaltsstelle.StartsWith("5.1994.")
                || haushaltsstelle.StartsWith("5.1995."));

        DateTime datum = (DateTime)fibuRow["datum"];
        DateTime frist = datum;

        RechnungsStorno storno = CreateRechnungsStorno(fibuRow);
            
        // The first record of a normal invoice uses key 100 and later ones 400; a cancellation
        // uses 410 for every record.
        BuchungsSchlüssel buchungsSchlüssel =(storno.IsStorniert ? BuchungsSchlüssel.BS_MINDER : BuchungsSchlüssel.BS_ANLEGEN);
            
        // The due date falls back to the invoice date for cancellations and when the row has no
        // frist.
        if (!storno.IsStorniert && fibuRow["frist"] is DateTime) 
            frist = (DateTime)fibuRow["frist"];                        

        // Keeps only the text before the first CR or LF of the subject.
        string betreff = fibuRow["betreff"].ToString().Split("\r\n".ToCharArray())[0];

        string name;
        if (adressDataManager.IsFirmaRow(fibuRow))
        {
            name = fibuRow["Firma"].ToString().Replace(Environment.NewLine, ", ");
        }
        else
        {
                name = adressDataManager.FormatName(fibuRow["Vorname"].ToString(), fibuRow["Nachname"].ToString(), true);
                string s = adressDataManager.FormatName(fibuRow["Vorname2"].ToString(), fibuRow["Nachname2"].ToString(), true);
                if (s.IndexOf(",") > 0 || s.Length > 0)
                {
                    name += " und ";
                } 
                else if (s.Length > 0) {
                    name += " ";
                }
                name += s;
        }
            
        // The record field holds the booking mark without dots, e.g. "5.2444.1" becomes "524441".
        haushaltsstelle = haushaltsstelle.Replace(".", "");

        decimal ust;
        decimal summe;
        float buKennzeichen = 0;

        for (int i = 0; i < posten.Count; ++i)
        {
            SFPosten sfp = (SFPosten)posten[i];

            // Zero totals, including rates whose rows cancel each other out, produce no record and
            // no control row.
            if (sfp.betrag != 0)
            {
                // Rate flag for field 05: 0 → 1, 7 → 70, any other rate → its integer part, so 19
                // → 19.
                switch((int)sfp.ustSatz)
                {
                    case 0:
                        buKennzeichen = 1;
                        break;
                    case 7:
                        buKennzeichen = 70;
                        break;
                    default:
                        buKennzeichen = (int)sfp.ustSatz;
                        break;
                }
                
                // Example: a net total of 150 at 19% gives ust 28.50, rounded to two places with
                // midpoints away from zero.
                ust = Math.Round(sfp.betrag * ((decimal)sfp.ustSatz) / 100, 2, MidpointRounding.AwayFromZero);
                // Gross in cents, truncated to int: 150 + 28.50 gives 17850.
                int brutto = (int)((sfp.betrag + ust)*1000 / 10);
                
                write("5");
                write("00");
                write("500");
                write(DateTime.Now.ToString("ddMMyy"));
                write("E00");
                write(DateTime.Now.ToString("yy"));
                write("00");
                write("000");
                write0(4, pData.Ortskennziffer);
                write("*");
                write("99");
                // lineNr grows by one per record written, across invoices.
                write0(7, ++lineNr);
                write0(3, (int)buchungsSchlüssel);
                write(-12, haushaltsstelle);
                write("000");
                write("*");
                write("02");
                write0(10, brutto);
                
                write("*");
                write("09");

                // With the Haushaltsstelle setting, the column is split at "/" and "1234/5678"
                // yields "5678" for the 0% total and "1234" otherwise. A missing account only
                // shows a message, and the record is still written.
                string s = fibuRow["haushaltsstelle"].ToString();
                if (pData.Haushaltsstelle)
                {
                    string[] s2 = s.Split("/".ToCharArray());
                    if (s2.Length > 1 && sfp.ustSatz == 0)
                    {
                        s = s2[1];
                    } 
                    else
                    {
                        s = s2[0];
                    }
                    if (s.Length == 0)
                    {
                        parameter.ShowErrorMessage("Adresse '" + name + "':\nDebitorenkonto ist nicht angegeben", "Benda-Export");
                    }
                } 
                else
                {
                    s = betreff ;
                }
                write(-28, s);
                write("*");
                        
                write("11");
                write(-28, name);
                write("*");
                // Names longer than 28 characters continue in field 12 with the text from position
                // 28 on.
                if (name.Length > 28)
                {
                    write("12");
                    write(-28, subString(name, 28));
                    write("*");
                }
                
                // Anschrift
                write("13");

                string adr1 = adresse.Format(fibuRow, "$PF%+o");
                string adr2 = adresse.Format(fibuRow, "$PF%-o");
                write0(5, adr1);
                write(-27, adr2);
                write("*");
                
                write("14");
                string ort = adresse.Format(fibuRow, "$PF%s");
                write(-28, ort);
                write("*");
                write("07");
                write(frist.ToString("ddMMyy"));
                write("*");
                write("08");
                write(datum.ToString("ddMMyy"));
                write("*");
                // Fields 04 (VAT in cents) and 05 (rate flag) are left out for the SAP booking
                // marks selected above.
                if (!sap)
                {
                    // Example: ust 28.50 becomes 2850 here.
                    brutto = (int) (ust*1000/10);
                    write("04");
                    write0(11, brutto);
                    write("*");
                    write("05");
                    write0(3, buKennzeichen);
                    write("*");
                }
                if (hasLeistungsdatum && !(fibuRow["leistungsdatum"] is DBNull))
                {
                    DateTime m = (DateTime)fibuRow["leistungsdatum"];
                    write("16");
                    write(m.ToString("MM"));
                    write("*");
                }
                write("!");
                    
                writeLineFeed();
                    
                // The control row is a copy of the invoice row with the per-rate gross and VAT, so
                // an invoice with two rates gives two control rows.
                summe = sfp.betrag + ust;
                DataRow kRow = fibuRow.Table.NewRow();
                kRow.ItemArray = fibuRow.ItemArray;
                kRow["Betrag"]=summe;
                kRow["Ust"]=ust;

                kontrolliste.Add(kRow);

                // Counts the entries that wrote a record. The trailer records use this count.
                anzPosten++;
            }
            // Any record after the first non-zero total of a normal invoice is written as an
            // increase (400).
            if(buchungsSchlüssel==BuchungsSchlüssel.BS_ANLEGEN && sfp.betrag != 0)
            {
                buchungsSchlüssel=BuchungsSchlüssel.BS_ERHOEHEN;
            }
        }
        // Without this clear, the next invoice's totals would add to this invoice's totals.
        posten.Clear();
    }

    /// <summary>
    /// Writes trailer record 3 with the number of type 5 records and trailer record 4 with that
    /// number plus four, then closes the file. Example: 10 records give 10 and 14.
    /// </summary>
    protected override void CloseBuchFile(bool ok)
    {
        write(string.Format("3F10{0,-6}{1}  !", subString(pData.ErfassungsArt,0,6),subString((anzPosten).ToString(), 0, 4, true)));
        writeLineFeed();
        write(string.Format("4{0}{1,-3}{2,-3}     !", subString((anzPosten + 4).ToString(),0,4,true),subString(pData.Dbs, 0, 3), subString(pData.DatenArt,0,3)));

        writeLineFeed();
        base.CloseBuchFile(ok);
    }

    /// <summary>
    /// Prints the control rows collected by FlushRechnung under the title BENDA.
    /// </summary>
    public override void WriteReport()
    {
        Protokoll("BENDA", kontrolliste);
    }
}

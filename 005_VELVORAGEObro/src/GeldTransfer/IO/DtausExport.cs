/*
 * Writes the legacy DTAUS exchange file for the transfer rows whose account number has at most 10
 * characters. Export resets the buffers and check sums, then appends an A header record, one C
 * record per due and unexecuted row, and an E trailer record. C records carry the running BLZ,
 * account and amount sums that the trailer and the cover sheet need. Export then writes the data
 * file, a cover sheet, a printable list and a day log. The list and log are formatted with a disk
 * number kept in a per-day .dat counter file. The A, C, E order matters, because the trailer and
 * cover sheet read sums that only the C records build up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
  class DtausExport
  {
    /// <summary>
    /// Holds the DTAUS records in fixed 128-byte blocks. It is recreated on each Export call.
    /// </summary>
    StringBuilder buffer;
    readonly GeldTransferHelper helper;
    readonly IGeldTransferInfo info;
    /// <summary>
    /// Human-readable list of the exported rows. It is later passed to string.Format, so its {0} is
    /// filled with the disk number.
    /// </summary>
    StringBuilder LogBuffer;
    /// <summary>
    /// Check sums that writeDatensatzC accumulates. writeDatensatzE and writeBegleitzettel then
    /// read them.
    /// </summary>
    long summeKtNr;
    long summeBLZ;
    double summeEuro;

    public DtausExport(IGeldTransferInfo info, GeldTransferHelper helper)
    {
      this.helper = helper;
      this.info = info;
    }

    /// <summary>
    /// Nothing is written to disk unless at least one C record was produced. Rows are marked
    /// executed in the shared table as their records are buffered.
    /// </summary>
    public void Export(string büroAdresse, long büroKtoNr, long büroBLZ)
        {
      DataTable table = info.GetTransferTable();
      GeldTransferArten transferArt = info.TransferArt;

      buffer = new StringBuilder();
      LogBuffer = new StringBuilder();
      summeKtNr = 0;
      summeBLZ = 0;
      summeEuro = 0;

      if (!writeDatensatzA(büroAdresse, büroBLZ, büroKtoNr, transferArt))
      {
        return;
      }
      int anzahlCSätze = 0;
      // Rows with longer account numbers (IBANs) are left to the SEPA export, which selects
      // LEN(Konto)>10.
      foreach (DataRow dr in table.Select("LEN(Konto)<=10"))
      {
        // Only rows not yet executed and with a due date up to the current moment are exported. A
        // DBNull in Fällig would fail the cast.
        if (dr["Ausgeführt"] is DBNull && (DateTime) dr["Fällig"] <= DateTime.Now)
        {
          try
          {
            if (writeDatensatzC(dr, büroAdresse, büroBLZ, büroKtoNr, transferArt))
            {
              anzahlCSätze++;
            }
          }
          catch
          {
            // Any failure while building a record is replaced by a message naming the 1-based row
            // position in the table. The original exception is not kept.
            throw new Exception(
              string.Format(ml.ml_string(2070, "Fehler in Überweisungszeile {0} gefunden"), table.Rows.IndexOf(dr) + 1));
          }
        }
      }
      // If no C records were written, the A header already in the buffer is discarded and no file
      // is created.
      if (anzahlCSätze == 0)
      {
        return;
      }
      if (!writeDatensatzE(anzahlCSätze))
      {
        return;
      }

      string exportPath = info.ExportPath;
      // The date-based base name and the first unused numeric suffix give, for example,
      // DTAUS2403151 and then DTAUS2403152 for a second export on the same day.
      string fileBasename = "DTAUS" + $"{DateTime.Today:yyMMdd}";
      int i = 1;
      while (File.Exists(exportPath + fileBasename + i))
      {
        i++;
      }
      // The DTAUS data file is written as ASCII. Non-ASCII characters such as umlauts in names do
      // not pass through unchanged.
      var sw = new StreamWriter(exportPath + fileBasename + i, false, Encoding.ASCII);
      sw.Write(buffer.ToString());
      sw.Close();

      var sw1 = new StreamWriter(exportPath + fileBasename + i + ".txt", false);
      sw1.Write(writeBegleitzettel(anzahlCSätze, büroAdresse, büroBLZ, büroKtoNr, transferArt));
      sw1.Close();

      // Disk number for the list and log. It defaults to 1 when no counter file exists for today's
      // base name, so numbering restarts each day.
      int j = 1;
      if (File.Exists(exportPath + fileBasename + ".dat"))
      {
        var sr1 = File.OpenText(exportPath + fileBasename + ".dat");
        string dat = sr1.ReadToEnd();
        try
        {
          j = Convert.ToInt32(dat);
        }
        catch
        {
          throw new Exception(
            string.Format(ml.ml_string(2071, "Die Datei {0} kann nicht gelesen werden"), exportPath + fileBasename + ".dat"));
        }
        finally
        {
          sr1.Close();
        }
      }
      var sw2 = new StreamWriter(exportPath + fileBasename + i + ".prn", false);
      // LogBuffer is used as a format string, so braces in a payee name or purpose text are
      // doubled when the row is appended to it.
      sw2.Write(string.Format(LogBuffer.ToString(), j));
      sw2.Close();

      // The .log file is opened in append mode, so it collects the lists of all exports made on
      // the same day.
      var sw4 = new StreamWriter(exportPath + fileBasename + ".log", true);
      sw4.Write(string.Format(LogBuffer.ToString(), j));
      sw4.Close();

      var sw3 = new StreamWriter(exportPath + fileBasename + ".dat", false);
      // Stores the next disk number for the next export with the same base name.
      sw3.Write(j + 1);
      sw3.Close();
    }

    /// <summary>
    /// Builds the A (header) record: record length 0128, GK for transfers or LK for debits, the
    /// office BLZ, the office name in a 27-character field, today's date, and the office account
    /// padded to ten digits. It always returns true.
    /// </summary>
    bool writeDatensatzA(string büroAdresse, long büroBLZ, long büroKtNr,
                         GeldTransferArten transferArt)
      //Diskettenkopf
    {
      // The " Nr. {0} vom " text leaves the placeholder that Export later fills with the disk
      // number.
      LogBuffer.Append(ml.ml_string(4612, "**** DTAUS-Diskette ")
                       + (transferArt == GeldTransferArten.Überweisung
                          ? ml.ml_string(1232, "Überweisungen")
                          : ml.ml_string(4613, "Lastschriften"))
                       + ml.ml_string(4614, " Nr. {0} vom ")
                       + DateTime.Now.ToString() + "\r\n.\r\n");

      buffer.Append("0128A");
      if (transferArt == GeldTransferArten.Überweisung)
      {
        buffer.Append("GK");
      }
      else
      {
        buffer.Append("LK");
      }

      // Unlike the C record, the office BLZ here is written without zero padding.
      buffer.Append($"{büroBLZ}");
      buffer.Append("00000000");
      buffer.Append(getStringField(büroAdresse, 1));
      buffer.Append($"{DateTime.Today:ddMMyy}" + "    ");
      buffer.Append($"{büroKtNr:0000000000}0000000000");
      buffer.Append("                                               1");
      return true;
    }

    /// <summary>
    /// Builds one C (payment) record from a table row. The basic part is 187 bytes. Each extension
    /// part (01 name, 02 purpose, 03 sender) adds 29 bytes: a 2-character code plus a 27-character
    /// text. The record is padded with spaces to a multiple of 128 bytes. The row's Ausgeführt
    /// column is set to today.
    /// </summary>
    bool writeDatensatzC(DataRow dr, string büroAdresse, long büroBLZ, long büroKtNr, GeldTransferArten transferArt)
      //Datensatz

    {
      string name = (string) dr["Empfänger"];
      // 54 characters fill two 27-character fields: field 1 in the basic part, and field 2 as a 01
      // extension.
      if (name.Length > 54)
      {
        name = name.Substring(0, 54);
      }
      string vwzweck = (string) dr["Verwendungszweck"];
      // 378 characters fill 14 purpose fields: one in the basic part and up to 13 as 02
      // extensions.
      if (vwzweck.Length > 378)
      {
        vwzweck = vwzweck.Substring(0, 378);
      }
      LogBuffer.Append($"{name} {dr["Konto"]} {dr["BLZ"]} {dr["Betrag"]:c} {vwzweck}\r\n".Replace("{", "{{").Replace("}", "}}"));

      List<string> identifier = new List<string>();
      List<string> identifierText = new List<string>();
      if (name.Length > 27)
        //Identifier des Kunden
      {
        identifier.Add("01");
        identifierText.Add(getStringField(name, 2));
      }

      if (büroAdresse.Length > 27)
        //Identifier des Auftraggebers
      {
        identifier.Add("03");
        identifierText.Add(getStringField(büroAdresse, 2));
      }

      if (vwzweck.Length > 0)
      {
        // One extension is added per 27-character block after the first. For a 60-character
        // purpose, (60+26)/27 = 3, so i runs 1 and 2 and adds fields 2 and 3. A 27-character
        // purpose gives 1 and adds none.
        for (int i = 1; i < (vwzweck.Length + 26) / 27; i++)
        {
          identifier.Add("02");
          identifierText.Add(getStringField(vwzweck, i + 1));
        }
      }

      //Anzahl der Bytes im Datensatz
      buffer.Append("0" + (187 + 29 * identifier.Count) + "C");

      //BLZ der Zahlstelle  8stellig
      try
      {
        // Conversion errors on BLZ or account are rethrown with a message about faulty account
        // data. Export then replaces that message with the row-number message.
        buffer.Append($"00000000{Convert.ToInt64(dr["BLZ"]):00000000}");
        summeBLZ += Convert.ToInt64(dr["BLZ"]);
        //Kontonummer der Zahlstelle  10stellig rechtsbündig
        buffer.Append($"{Convert.ToInt64((string) dr["Konto"]):0000000000}0000000000000");
        summeKtNr += Convert.ToInt64((string) dr["Konto"]);
      }
      catch (Exception e)
      {
        throw new Exception(
          ml.ml_string(2043, "Die Kontodaten des Kunden sind fehlerhaft.Bitte überprüfen sie diese."), e);
      }
      //Interne Kundennummer des Zahlungsempfängers
      buffer.Append((transferArt == GeldTransferArten.Überweisung ? "51000" : "05000") + " 00000000000");

      //BLZ der Einzugsstelle
      //Kontonummer des Auftraggebers
      buffer.Append($"{büroBLZ:00000000}{büroKtNr:0000000000}");

      //Betrag in Euro
      buffer.Append($"{(double) ((decimal) dr["Betrag"] * 100):00000000000.}");
      // The euro sum is kept as a double in euros. The trailer multiplies it by 100 to get cents.
      summeEuro += (double) (decimal) dr["Betrag"];
      //interne Kundennummer des Auftraggebers
      buffer.Append("   ");

      //Name des Kunden         in Byte 1 - 27
      buffer.Append(getStringField(name, 1) + "        ");

      //Name des Auftraggebers  in Byte 1 - 27
      buffer.Append(getStringField(büroAdresse, 1));

      //Verwendungszweck        in Byte 1 - 27
      buffer.Append(getStringField(vwzweck, 1));
      buffer.Append("1  ");

      // 185 is the number of bytes written so far in the basic part. The first 128-byte line ends
      // after the customer name and its eight spaces. The 2-digit extension count that follows
      // brings the total to 187.
      int length = 185;

      //Da eine Zeile maximal 128 Bytes enthalten kann, wird der Datensatz
      //auf mehrere Zeilen verteilt, die C Besonderheiten müssen beachtet werden

      buffer.Append($"{identifier.Count:00}");
      length += 2;

      for (int i = 0; i < identifier.Count; i++)
      {
        buffer.Append(identifier[i] + identifierText[i]);
        length += 29;

        // After the second extension, 187 + 2·29 = 245 bytes have been written. The 11 spaces fill
        // the record to exactly 256, two full 128-byte lines.
        if (i == 1)
        {
          //Die ersten 184 Bytes müssen wegen der Hostkompatibilität auf einer Zeile sein
          //Wegen des Anhängens der Länge übernimmt das die Bankenrechenzentrale
          //Die Anforderungen ans System werden dadurch gesenkt.
          buffer.Append("           ");
          length += 11;
        }

        switch (i)
        {
          // After extensions 6, 10 and 14, four more 29-byte parts (116 bytes) plus 12 spaces add
          // exactly 128. For example, 256 + 116 + 12 = 384.
          case 5:
          case 9:
          case 13:
            buffer.Append("            ");
            length += 12;
            break;
        }
      }

      // Fills the record to the next multiple of 128. With no extensions, length 187 gives 128 −
      // 59 = 69 spaces, for 256 in total. A length that is already a multiple needs no padding.
      int space = 128 - (length%128);
      if (space == 128)
      {
        space = 0;
      }
      while (space-- > 0)
      {
        buffer.Append(" ");
      }

      // The row is marked executed while its record is only in the buffer, before Export writes
      // any file.
      dr["Ausgeführt"] = DateTime.Today;
      return true;
    }

    /// <summary>
    /// Builds the E (trailer) record from the C-record count and the check sums for accounts, BLZs
    /// and amount in cents. The trailing spaces fill out the fixed-length record. It always returns
    /// true.
    /// </summary>
    bool writeDatensatzE(int anzahlCDatensätze)
      //Abschlußdatensatz
    {
      LogBuffer.Append(".\r\n");
      buffer.Append("0128E     ");
      buffer.Append($"{anzahlCDatensätze:0000000}" + "0000000000000");
      buffer.Append($"{summeKtNr:00000000000000000}");
      buffer.Append($"{summeBLZ:00000000000000000}");
      buffer.Append($"{summeEuro*100:0000000000000.}");
      buffer.Append("                                                   ");

      return true;
    }

    /// <summary>
    /// Cover sheet text. It reads the sums built by the C records, so it is only meaningful after
    /// all of them have been written.
    /// </summary>
    string writeBegleitzettel(int anzahlDat, string gbAdresse, long büroBLZ,
                              long büroKtNr, GeldTransferArten transferArt)
      // Begleitzettel
    {
      return ml.ml_string(12468, "Begleitzettel\r\n")
             + ml.ml_string(12469, "Belegloser Datenträgeraustausch\r\n\r\n")
             + ml.ml_string(12470, "Sammel")
             + (transferArt == GeldTransferArten.Überweisung
                ? ml.ml_string(12471, "überweisungs")
                : ml.ml_string(12472, "lastschrift"))
             + ml.ml_string(12473, "auftrag in Euro\r\n\r\n")
             + ml.ml_string(12474, "Erstellungsdatum:                  ") + $"{DateTime.Today:dd.MM.yy}" + "\r\n"
             + ml.ml_string(12475, "Anzahl der Datensätze:             ") + anzahlDat +
             "\r\n"
             + ml.ml_string(12476, "Summe der Datensätze:              ") + $"{summeEuro}" +
             ml.ml_string(12477, " Euro\r\n")
             + ml.ml_string(12478, "Prüfsumme der Kontonummern:        ") + $"{summeKtNr}" +
             "\r\n"
             + ml.ml_string(12479, "Prüfsumme der Bankleitzahlen:      ") + $"{summeBLZ}" +
             "\r\n\r\n"
             + ml.ml_string(12480, "Absender:\r\n")
             + ml.ml_string(12481, "               Name:               ") + gbAdresse + "\r\n"
             + ml.ml_string(12482, "               Bankleitzahl:       ") + büroBLZ +
             "\r\n"
             + ml.ml_string(12483, "               Kontonummer:        ") + büroKtNr +
             "\r\n\r\n"
             + ml.ml_string(12484, "Ort:           ") + info.GetGBAdressDaten("%-o") + "\r\n"
             + ml.ml_string(12485, "Datum:         ") + $"{DateTime.Today:dd.MM.yy}" + "\r\n"
             + ml.ml_string(12486, "Firma:         ") + info.GetGBAdressDaten("%n") +
             "\r\n\r\n"
             + ml.ml_string(12487, "Unterschrift:\r\n");
    }

    /// <summary>
    /// Returns the 1-based 27-character field of the text, padded with spaces. For a 30-character
    /// text, field 1 is characters 0–26. Field 2 is the last 3 characters plus 24 spaces. Field 3
    /// is all spaces.
    /// </summary>
    string getStringField(string text, int fieldnumber)
      //holt den passenden Teilstring
    {
      if (text.Length >= fieldnumber*27)
      {
        text = text.Substring((fieldnumber - 1)*27, 27);
      }
      else if (text.Length >= (fieldnumber - 1)*27)
      {
        text = text.Substring((fieldnumber - 1)*27);
        while (text.Length < 27)
        {
          text += " ";
        }
      }
      else
      {
        text = "                           ";
      }

      return text;
    }
  }
}

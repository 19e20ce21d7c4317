/*
 * Collects per-person expense totals into an in-memory table shown as a read-only grid, prints it
 * as a report with a totals row, and exports it as a tab-separated accounting file. Callers first
 * pass a person's name and bank data to SetDaten, then call Add once per cost line; each row
 * copies those stored values and takes the next running number. ÜbersichtInDatei walks the same
 * table, splits names and cost-centre codes into fixed fields, and writes the lines through
 * OpenFile, which first backs up any existing export file.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Collections;
using VELVORA.GEObüro.Forms.Main;
using Microsoft.Office.Interop.Word;
using System.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBSummenListe : GBBasisListe
    {
        #region "Variablen deklarieren" ------------------------------------------------------------

        /// <summary>
        /// Current person's data set by SetDaten; every later Add copies these values into its row
        /// until SetDaten is called again.
        /// </summary>
        private string name1;
        private string anrede;
        private string bankleitzahl;
        private string kontoNummer;
        private string bic;

        private KontonummerConverter kontonummerConverter = new KontonummerConverter();
        private DataTable table = new DataTable();

        /// <summary>
        /// Running number for the next row; starts at 1 and is reset only by ClearRows.
        /// </summary>
        private int lfdNr = 1;

        #endregion

        public GBSummenListe()
        {
            ReadOnly = true;
            ((CustomDataGrid)DataGrid).AllowNew = false;
            ((CustomDataGrid)DataGrid).AllowDelete = false;
            // The raw BIC stays in the table for the export but is hidden; the grid shows the
            // combined "BIC / Bankleitzahl" column instead.
            HiddenColumns = new string[] { "BIC" };
            summenNullText = String.Empty;
            table.Columns.Add("lfd.Nr", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("_Anrede", typeof(string));
            table.Columns.Add("Kostenstelle", typeof(string));
            table.Columns.Add("BIC / Bankleitzahl", typeof(string));
            table.Columns.Add("BIC", typeof(string));
            table.Columns.Add("IBAN / Kontonummer", typeof(string));
            table.Columns.Add("gesamt", typeof(decimal));
            table.Columns.Add("Kostenstelle2", typeof(string));
            table.Columns.Add("Sachkonto", typeof(string));
            setDataSource(table);
        }

        public void ClearRows()
        {
            table.Rows.Clear();
            lfdNr = 1;
        }

        #region "Methoden"--------------------------------------------------------------------------

        /// <summary>
        /// Each argument is turned into text with ToString, so a null argument throws, while DBNull
        /// becomes an empty string.
        /// </summary>
        public void SetDaten(Object name1, Object anrede, Object bankleitzahl, Object kontonummer, Object bic)
        {
            this.name1 = name1.ToString();
            this.anrede = anrede.ToString();
            this.bankleitzahl = bankleitzahl.ToString();
            this.bic = bic.ToString();
            kontoNummer = kontonummer.ToString();
        }

        public void Add(String haushaltsstelle, decimal gesamt, Object kostenstelle, Object sachkonto)
        {
            DataRow r = table.NewRow();
            r["Name"] = name1;
            r["_Anrede"] = anrede;
            // A classic account number is paired with the bank code, anything else (such as an
            // IBAN) with the BIC.
            r["BIC / Bankleitzahl"] = kontonummerConverter.IsKontonummer(kontoNummer) ? bankleitzahl : bic;
            r["BIC"] = bic;
            r["IBAN / Kontonummer"] = kontoNummer;
            r["Kostenstelle"] = haushaltsstelle;
            r["gesamt"] = gesamt;
            r["lfd.Nr"] = lfdNr;
            r["Kostenstelle2"] = kostenstelle.ToString();
            r["Sachkonto"] = sachkonto.ToString();
            table.Rows.Add(r);
            lfdNr++;
        }

        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            // Every column style the base creates is forced read-only, matching the grid's
            // ReadOnly setting.
            cs = base.CreateColumnStyle(c, cs);
            if (cs!=null)
            {
                cs.ReadOnly = true;
            }
            return cs;
        }
        

        public override bool WriteReport(VELVORA.GEObüro.Reports.ReportWriter rp)
        {
            rp.Writer.Write("<span style=\"position:relative; top:-1.3cm; left:10cm;\"><h1>Übersicht</h1></span>");
            // The totals row is added before the base writes the table, so it appears in the
            // printed report.
            AddSumme(table, new String[] { "gesamt" });
            base.WriteReport(rp);
            return true;
        }

        public void ÜbersichtInDatei(DateTime datumVon)
        {
            StreamWriter sw = OpenFile();
            if (sw != null)
            {
                foreach (DataRow r in table.Rows)
                {
                    // Rows whose SummenSpaltenName column holds true are skipped, so only detail
                    // rows are exported.
                    if (!r[SummenSpaltenName].Equals(true))
                    {
                        String jahr = datumVon.ToString("yyyy");
                        String ks = r["Kostenstelle"].ToString().Replace(" ", "");
                        // With spaces removed, "1234 5678 9" yields ks1 "1234" and ks2 "5678";
                        // "123" yields "123" and an empty ks2, since ks2 needs at least five
                        // characters.
                        String ks1 = ks.Substring(0, Math.Min(ks.Length, 4));
                        String ks2 = ks.Length < 5 ? String.Empty : ks.Substring(4, Math.Min(ks.Length - 4, 4));
                        String vorname; String zuname;
                        vorZunameAusAdr(r, out vorname, out zuname);
                        // Converts to cents; the Int64 cast below cuts off any fraction, so 12.345
                        // becomes 1234.
                        Decimal gesamt = (Decimal)r["gesamt"] * 100.0m;
                        // The month abbreviation follows the current culture.
                        String nummer = datumVon.ToString("MMM.yyyy");
                        String nr = r["lfd.Nr"].ToString();
                        // Pads the running number to three digits: 7 becomes "007", 42 becomes
                        // "042", 100 or more stays unchanged.
                        if (nr.Length == 1)
                        {
                            nr = "00" + nr;
                        }
                        else if (nr.Length == 2)
                        {
                            nr = "0" + nr;
                        }
                        
                        // Negative alignments left-align to a minimum width; longer values are
                        // written in full, not cut off.
                        sw.WriteLine("{0,-1}\t{1,-1}\t{2,-4}\t{3,-2}\t{4,-4}\t{5,-4}\t{6,-2}\t{7,-13}\t{8,-32}\t{9,-32}\t{10,-10}\t{11,-8}\t{12}\t{13}\t{14}",
                                                    "1", "2", jahr, "00", ks1, ks2, "00", (Int64)gesamt, zuname, vorname, nummer + "/" + nr, r["IBAN / Kontonummer"].ToString(), r["BIC"].ToString(), r["Kostenstelle2"].ToString(), r["Sachkonto"].ToString());
                    }
                
                }
            }
            // OpenFile returns null when no file name is configured, and CloseFile accepts that.
            CloseFile(sw);
        }

        #endregion

        #region "Fibu Datei erstellen" -------------------------------------------------------------

        private StreamWriter OpenFile()
        {
            StreamWriter sw = null;
            // The folder and file name are joined without a separator, so the folder setting must
            // end with one.
            String ordner = GEObüroMain.GBEinstellungen.Fibupfad;
            if (!Directory.Exists(ordner))
            {
                Directory.CreateDirectory(ordner);
            }
            String strFilename = GEObüroMain.GBEinstellungen.dateinameReisekosten;
            if (strFilename != String.Empty)
            {
                String pfad = ordner + strFilename;
                // The whole path is uppercased, so "C:\fibu\reise.txt" backs up to
                // "C:\FIBU\REISE.BAK.TXT"; a name without ".TXT" simply gets ".BAK" appended.
                String path = pfad.ToUpper().Replace(".TXT", ".BAK.TXT");
                if (path.IndexOf(".BAK.TXT") == -1)
                {
                    path += ".BAK";
                }
                if (File.Exists(pfad))
                {
                    // The previous export is copied over any older backup, and the copy's
                    // attributes are reset to normal.
                    File.Copy(pfad, path, true);
                    File.SetAttributes(path, FileAttributes.Normal);
                }
                // The export is overwritten, not appended, using the system's default ANSI code
                // page.
                sw = new StreamWriter(pfad, false, Encoding.Default);
            }
            return sw;
        }

     private void CloseFile(StreamWriter streamWriter)
     {
         if (streamWriter != null)
         {
             streamWriter.Close();
             streamWriter = null;
         }
     }

        #endregion

        /// <summary>
        /// Splits the row's Name into first and last name: "Muster, Max" gives last name "Muster"
        /// and first name "Max". With an empty, null or "Firma" salutation, the whole name is the
        /// last name. Otherwise the last blank divides them, so "Max Peter Muster" gives "Max
        /// Peter" and "Muster".
        /// </summary>
        private void vorZunameAusAdr(DataRow row, out String vorname, out String zuname)
     {
      vorname = String.Empty;
      zuname = String.Empty;
      if (row["Name"].ToString().IndexOf(',') > -1)
      {
       String fullName = row["Name"].ToString();
       int commaPos = fullName.IndexOf(',');
       zuname = fullName.Substring(0, commaPos).Trim();
       vorname = fullName.Substring(commaPos + 1).Trim();
       return;
      }
      
      if (row.IsNull("_Anrede") || row["_Anrede"].Equals("") || row["_Anrede"].Equals("Firma"))
      {
       zuname = row["Name"].ToString().Trim();
       return;
      }

      String nameString = row["Name"].ToString();
      int lastBlank = 0;
      int blankPos = 0;

      // Moves lastBlank forward to each following space: for "Anna Muster", blankPos goes 0, 4,
      // -1, leaving lastBlank 4. The length guard keeps IndexOf's start index within range.
      while (blankPos >= 0)
      {
       lastBlank = blankPos;
       blankPos = lastBlank + 1 <= nameString.Length ? nameString.IndexOf(' ', lastBlank + 1) : -1;
      }

      // A lastBlank of 0 means there is no space after the first character, so the whole name
      // becomes the last name.
      if (lastBlank > 0)
      {
       blankPos = lastBlank;
       vorname = nameString.Substring(0, blankPos).Trim();
       zuname = nameString.Substring(blankPos + 1).Trim();
       return;
      }
      zuname = row["Name"].ToString().Trim();
     } 
    }
}

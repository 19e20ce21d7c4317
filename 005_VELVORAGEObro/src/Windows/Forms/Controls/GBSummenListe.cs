/*
 * Keeps a read-only table of per-person amounts with bank details, shows it through the base list
 * grid, and can export it as a tab-separated text file. A caller sets the person with SetDaten and
 * then calls Add once per cost centre; each row copies the last SetDaten values and takes the next
 * running number. ClearRows empties the table and restarts the numbering. WriteReport adds a sum
 * row before the base report, and the export skips rows flagged in SummenSpaltenName.
 */
using System;
using System.Data;
using System.IO;
using System.Text;

using System.Windows.Forms;

using VELVORA.Core.Forms.Components;

using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBSummenListe : GBBasisListe
	{
		private string name1;
		private string anrede;
		private string bankleitzahl;
		private string kontoNummer;
		private string bic;

		private VELVORA.GEObüro.Data.KontonummerConverter kontonummerConverter = new VELVORA.GEObüro.Data.KontonummerConverter();
		System.Data.DataTable table = new System.Data.DataTable();
		/// <summary>
		/// Running number for the next added row; reset only by ClearRows.
		/// </summary>
		int lfdNr = 1;

		public GBSummenListe() : base()
		{
			this.ReadOnly = true;
			this.DataGrid.AllowNew = false;
			this.DataGrid.AllowDelete = false;

			// BIC stays in the table for the export but is hidden in the grid.
			this.HiddenColumns = new string[] { "BIC" };
			summenNullText = string.Empty;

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
			this.setDataSource(table);
		}

		public void ClearRows()
		{
			table.Rows.Clear();
			lfdNr = 1;
		}


		/// <summary>
		/// Every argument has ToString called on it, so null throws, while DBNull gives an empty
		/// string.
		/// </summary>
		public void SetDaten(object name1, object anrede, object bankleitzahl, object kontonummer, object bic)
		{
			this.name1 = name1.ToString();
			this.anrede = anrede.ToString();
			this.bankleitzahl = bankleitzahl.ToString();
			this.bic = bic.ToString();
			this.kontoNummer = kontonummer.ToString();
		}

		public void Add(string haushaltsstelle, decimal gesamt, object kostenstelle, object sachkonto)
		{
			DataRow row = table.NewRow();
			row["Name"] = this.name1;
			row["_Anrede"] = this.anrede;
			// Shows the bank code for an old-style account number and the BIC otherwise; both are
			// still stored separately.
			row["BIC / Bankleitzahl"] = kontonummerConverter.IsKontonummer(kontoNummer) ? bankleitzahl : bic;
			row["BIC"] = this.bic;
			row["IBAN / Kontonummer"] = this.kontoNummer;
			row["Kostenstelle"] = haushaltsstelle;
			row["gesamt"] = gesamt;
			row["lfd.Nr"] = lfdNr;
			row["Kostenstelle2"] = kostenstelle.ToString();
			row["Sachkonto"] = sachkonto.ToString();

			table.Rows.Add(row);
			lfdNr++;
		}

		protected override CustomDataGridColumnStyle CreateColumnStyle(System.Data.DataColumn c, CustomDataGridColumnStyle cs)
		{
			cs = base.CreateColumnStyle(c, cs);
			if (cs != null)
			{
				cs.ReadOnly = true;
			}
			return cs;
		}

		public override bool WriteReport(ReportWriter rp)
		{
			rp.Writer.Write("<h2>Übersicht</h2>");
			// The sum row is added to the table itself, which is why the export has to skip
			// flagged rows.
			this.AddSumme(table, "gesamt");

			base.WriteReport(rp);
			return true;
		}

		public void ÜbersichtInDatei(DateTime datumVon)
		{
			StreamWriter streamWriter = OpenFile();
			if (streamWriter != null)
			{
				foreach (DataRow row in table.Rows)
				{
					if (!row[SummenSpaltenName].Equals(true))
					{
						string jahr = datumVon.ToString("yyyy");
						string haushaltsstelle = row["Kostenstelle"].ToString().Replace(" ", "");
						// Spaces are removed, then the first four characters become bereich and
						// the next up to four unterabschnitt: "1100 5200" gives "1100" and "5200",
						// "110" gives "110" and "".
						string bereich = haushaltsstelle.Substring(0, Math.Min(haushaltsstelle.Length, 4));
						string unterabschnitt = haushaltsstelle.Length < 5 ? string.Empty : haushaltsstelle.Substring(4, Math.Min(haushaltsstelle.Length - 4, 4));
						string vorname, zuname;
						vorZunameAusAdr(row, out vorname, out zuname);
						// The cast needs a non-null decimal; Add always stores one.
						decimal gesamt = (decimal)row["gesamt"];

						string monatJahr = datumVon.ToString("MMM.yyyy");
						string lfdZahl = row["lfd.Nr"].ToString();
						// Pads the number to three digits: 7 becomes "007" and 42 "042", while 123
						// or more stays as is.
						if (lfdZahl.Length == 1)
						{
							lfdZahl = "00" + lfdZahl;
						}
						else if (lfdZahl.Length == 2)
						{
							lfdZahl = "0" + lfdZahl;
						}
						string referenzNummer1 = monatJahr + "/" + lfdZahl;

						// Left-aligned fixed widths, with the amount in cents truncated toward
						// zero: 12.345 becomes 1234.
						streamWriter.WriteLine("{0,-1}\t{1,-1}\t{2,-4}\t{3,-2}\t{4,-4}\t{5,-4}\t{6,-2}\t{7,-13}\t{8,-32}\t{9,-32}\t{10,-10}\t{11,-8}\t{12}\t{13}\t{14}",
							"1",
							"2",
							jahr,
							"00",
							bereich,
							unterabschnitt,
							"00",
							(long)(gesamt * 100),
							zuname,
							vorname,
							referenzNummer1,
							row["IBAN / Kontonummer"].ToString(),
							row["BIC"].ToString(),
							row["Kostenstelle2"].ToString(),
							row["Sachkonto"].ToString()
							);
					}
				}
			}
			// Also reached when no file name is configured and OpenFile returned null.
			CloseFile(streamWriter);
		}

		/// <summary>
		/// Fibupfad is joined directly with the file name, so it must end with a path separator. An
		/// existing file is first copied to a backup: "reise.txt" gives "REISE.BAK.TXT", and a name
		/// without ".txt" just gets ".BAK" appended. The file is then overwritten in the system
		/// default encoding.
		/// </summary>
		private StreamWriter OpenFile()
		{
			StreamWriter sw = null;
			string path = GEObüroMain.GBEinstellungen.Fibupfad;
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			string datei = GEObüroMain.GBEinstellungen.dateinameReisekosten;
			if (datei != string.Empty)
			{
				string filename = path + datei;
				string filenameBackup = filename.ToUpper().Replace(".TXT", ".BAK.TXT");
				if (filenameBackup.IndexOf(".BAK.TXT") == -1)
				{
					filenameBackup = filenameBackup + ".BAK";
				}
				if (File.Exists(filename))
				{
					File.Copy(filename, filenameBackup, true);
					File.SetAttributes(filenameBackup, FileAttributes.Normal);
				}
				sw = new StreamWriter(filename, false, Encoding.Default);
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

		/// <summary>
		/// A comma splits surname before first name: "Müller, Hans" gives zuname "Müller" and
		/// vorname "Hans". An empty anrede or "Firma" puts the whole name in zuname. Otherwise the
		/// last space splits it, so "Hans Peter Müller" gives "Hans Peter" and "Müller".
		/// </summary>
		private void vorZunameAusAdr(System.Data.DataRow row, out string vorname, out string zuname)
		{
			vorname = string.Empty;
			zuname = string.Empty;

			if (row["Name"].ToString().IndexOf(',') > -1)
			{
				string name = row["Name"].ToString();
				int index = name.IndexOf(',');
				zuname = name.Substring(0, index).Trim();
				vorname = name.Substring(index + 1).Trim();
				return;
			}

			if (row.IsNull("_Anrede") || row["_Anrede"].Equals("") || row["_Anrede"].Equals("Firma"))
			{
				zuname = row["Name"].ToString().Trim();
				return;
			}

			string adr = row["Name"].ToString();
			int spaceTest, spaceIndex;
			spaceTest = spaceIndex = 0;
			// Each pass looks for the next space after the last one found, so spaceIndex ends at
			// the last space, or 0 if none is found from index 1 on.
			while (spaceTest >= 0)
			{
				spaceIndex = spaceTest;
				spaceTest = spaceIndex + 1 <= adr.Length ? adr.IndexOf(' ', spaceIndex + 1) : -1;
			}
			if (spaceIndex > 0)
			{
				int index = spaceIndex;
				vorname = adr.Substring(0, index).Trim();
				zuname = adr.Substring(index + 1).Trim();
			}
			else
			{
				zuname = row["Name"].ToString().Trim();
			}
		}
	}
}

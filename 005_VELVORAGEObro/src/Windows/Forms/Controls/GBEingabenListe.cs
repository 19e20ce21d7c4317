/*
 * Shows read-only grid rows in which values repeated from the row above are blanked, so each group
 * shows its key once. It prints each kept row, followed by its note and a nested grid of that
 * record's detail columns. AfterSelect does the blanking after the base load. CreateColumnStyle
 * makes every style read-only. WriteReport hooks rp_WriteGridRow only while the base report runs.
 * That handler uses SelectColumns to swap which columns print before writing the nested grid, then
 * swaps them back.
 */
using VELVORA.Core.Forms.Components;
using System.Windows.Forms;
using System.Data;
using VELVORA.GEObüro.Reports;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBEingabenListe : GBBasisListe
	{
		public GBEingabenListe()
		{
			base.MappingHeaderTextHash.Add("PRIVKM", "priv. km");
			base.MappingHeaderTextHash.Add("AUSLAGEN", "   ");
			base.MappingHeaderTextHash.Add("#BEGINNENDEORT#BEGINNORT", " ");
			base.MappingHeaderTextHash.Add("#BEGINNENDEORT#ENDEORT", "  ");
			base.MappingHeaderTextHash.Add("#AUSLAGENART", "sonstige Kosten");
			base.MappingHeaderTextHash.Add("#REISEART", "Anlass der Dienstreise");

			this.DataGrid.AllowNew = false;
			this.DataGrid.AllowDelete = false;
			this.ReadOnly = true;
		}

		protected override void AfterSelect()
		{
			base.AfterSelect ();
			object _lastWert = null;
			object _lastReisedatum = null;
			object _lastMitarbeiterID = null;

			// Only adjacent rows are compared, so the blanking depends on the data arriving
			// sorted. Example: rows (K1, d1, ID 5), (K1, d1, ID 5), (K2, d1, ID 6) lose vehicle,
			// date and the ID fields in the second row only. The third row keeps d1 because a new
			// vehicle resets _lastReisedatum.
			foreach (DataRow row in base.ds.Tables[0].Rows)
			{
				if (row["#Kraftfahrzeug"].Equals(_lastMitarbeiterID))
				{
					row["#Kraftfahrzeug"] = System.DBNull.Value;
				}
				else
				{
					_lastMitarbeiterID = row["#Kraftfahrzeug"];
					_lastReisedatum = null;
				}

				if (row["Dienstreise#Datum"].Equals(_lastReisedatum))
				{
					row["Dienstreise#Datum"] = System.DBNull.Value;
				}
				else
				{
					_lastReisedatum = row["Dienstreise#Datum"];
				}

				// Rows repeating an ID get a null Beginn, and rp_WriteGridRow skips such rows;
				// their details appear in the nested grid of the first row with that ID.
				if (row["ID"].Equals(_lastWert))
				{
					row["Beginn"] = System.DBNull.Value;
					row["#Gemarkung"] = System.DBNull.Value;
					row["Ende"] = System.DBNull.Value;
					row["privkm"] = System.DBNull.Value;
					row["#Reiseart"] = System.DBNull.Value;
				}
				else
				{
					_lastWert = row["ID"];
				}
			}
		}


		protected override CustomDataGridColumnStyle CreateColumnStyle (DataColumn c, CustomDataGridColumnStyle cs)
		{
			cs = base.CreateColumnStyle(c, cs);

			switch (c.ColumnName)
			{
				case "Beginn":
				case "Ende":
					// The replacement style does not keep any settings the base call put on the
					// old style.
					cs = new DataGridTimeFromFloatROColumn();

					break;
				case "#BeginnEndeOrt#BeginnOrt":
					cs.Width = 20;

					break;
				case "#BeginnEndeOrt#EndeOrt":
					cs.Width = 20;

					break;
				case "#Auslagenart":
					cs.Width = 20;

					break;
				case "#Kraftfahrzeug":
					cs.PrintColumn = false;

					break;
				case "#Mitarbeiter":
					((DataGridComboBoxColumn)cs).HinterenTeilDrucken = DataGridComboBoxColumn.Druckausgabe.kompletterWert;

					break;
			}

			// Styles created in the switch pass through here too, so they also end up read-only.
			if (cs != null)
			{
				cs.ReadOnly = true;
			}

			return cs;
		}
		
		public override bool WriteReport(VELVORA.GEObüro.Reports.ReportWriter rp)
		{
			// Attached only around the base report and detached afterwards, so other reports are
			// unaffected.
			rp.WriteGridRow += new ReportWriter.WriteGridRowEventHandler(rp_WriteGridRow);

			this.SelectColumns(true);
			base.WriteReport (rp);

			rp.WriteGridRow -= new ReportWriter.WriteGridRowEventHandler(rp_WriteGridRow);

			return true;
		}

		private void SelectColumns (bool first)
		{
			// Column 0 is never touched. With first true, columns 1 to 6 print and 7 onward do
			// not; with first false it is reversed. For example, i = 8 gives true ^ true = false.
			for (int i = 1; i < ((DataGrid)this.Grid).TableStyles[0].GridColumnStyles.Count; i++)
			{
				((CustomDataGridColumnStyle)((DataGrid)this.Grid).TableStyles[0].GridColumnStyles[i]).PrintColumn = (((i > 6) ^ first));
			}
		}

		private void rp_WriteGridRow(ReportWriter rp, WriteGridRowEventArgs e)
		{
			// Cancelling suppresses the default row output; this handler writes the row itself or
			// drops it.
			e.Cancel = true;
			DataRowView r = (DataRowView)this.Grid.CurrencyManager.List[e.Row];

			if (r["Beginn"].Equals(System.DBNull.Value))
			{
				return;
			}

			rp.Write(e.Grid, e.Row, false);

			if (r["_Bemerkung"].ToString().Length > 0)
			{
				rp.Writer.Write("<tr><td></td><td colspan=5>");
				rp.Write(r["_Bemerkung"]);
				rp.Writer.Write("</td></tr>\n");
			}

			rp.Writer.Write("<tr><td></td><td colspan=5>");

			// Filtering the view to the same ID makes the nested grid list every detail row of
			// this record. Unsubscribing first stops the nested rows from re-entering this
			// handler.
			r.DataView.RowFilter= "ID=" + r["ID"]?.ToString();
			rp.WriteGridRow -= new ReportWriter.WriteGridRowEventHandler(rp_WriteGridRow);
			this.SelectColumns(false);
			rp.Write(this.Grid);
			this.SelectColumns(true);
			rp.WriteGridRow += new ReportWriter.WriteGridRowEventHandler(rp_WriteGridRow);
			
			// The filter is cleared so the outer grid sees all rows again for the following rows.
			r.DataView.RowFilter= string.Empty;

			rp.Writer.Write("</td></tr>\n");
		}
	}
}

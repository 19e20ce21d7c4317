/*
 * Shows travel cost rows as a read-only grid and prints them as a travel expense claim. After each
 * select, ReisekostenCalculator fills the table and a sum row is added over the kilometre and
 * money columns. WriteReport runs three steps in order: an employee header, the grid rows through
 * the rp_WriteGridRow handler, and a signature block with totals per Reiseart. Across these steps,
 * gedruckteZeilen counts printed lines for the manual page breaks, and dienstreiseBemerkungen
 * collects remarks until the last entry of a trip is printed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Dienstreisen.Data;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro
{
    public class GBReisekostenListe : GBBasisListe
    {
        /// <summary>
        /// Must be set before WriteReport: its Barauszahlung decides whether the bank block is
        /// printed, and its SummenListe receives the person data and the sums per Reiseart.
        /// </summary>
        public GBReisekosten Reisekosten;

        /// <summary>
        /// Lines printed since the last page break: the header adds 6 (plus 4 for the bank block),
        /// each printed row adds 1 (plus 1 with a justification), and each remark block adds 1. It
        /// is reset on a page break and at the signature block.
        /// </summary>
        private int gedruckteZeilen;

        /// <summary>
        /// Employee remarks gathered from the printed rows of the current trip; WriteBemerkung
        /// writes and empties the list at that trip's last entry.
        /// </summary>
        private readonly List<string> dienstreiseBemerkungen;

        public GBReisekostenListe()
        {
            // The keys are the upper-case forms of column names that CreateColumnStyle also
            // relabels, with the same header texts; the three blank headers differ only in their
            // number of spaces.
            MappingHeaderTextHash.Add( "UNTERBRECHUNG", "Unterbrechung");
            MappingHeaderTextHash.Add( "#BEGINNENDEORT#BEGINNORT", " ");
            MappingHeaderTextHash.Add( "#BEGINNENDEORT#ENDEORT", "  ");
            MappingHeaderTextHash.Add( "#REISEART", "Anlass");
            MappingHeaderTextHash.Add( "KM_PRIVAT", "km mit priv.PKW");
            MappingHeaderTextHash.Add( "AUSLAGEN", "   ");

            ReadOnly = true;
            DataGrid.AllowNew = false;
            DataGrid.AllowDelete = false;

            HiddenColumns = new string[] { "Abfahrt", "Rückkehr", "TGsteuerfrei", "TGsteuerpflichtig" };

            summenNullText = string.Empty;

            dienstreiseBemerkungen = new List<string>();
        }

        public override void SetSelect(SelectEventArgs e)
        {
            // ds is null before the first select. Clearing the sort keeps the view in table order,
            // which GetDienstreiseId, IsLetzterDienstreiseEintrag and GetSumme() depend on.
            if (this.ds != null)
            {
                this.ds.Tables[0].DefaultView.Sort = string.Empty;
            }

            base.SetSelect(e);
        }

        protected override void AfterSelect()
        {
            base.AfterSelect();

            DataTable dt = DataSet.Tables[0];
            ReisekostenCalculator c = new ReisekostenCalculator();
            // Runs on the table before AddSumme, so the summed columns already hold the calculated
            // values.
            c.Calculate(dt);
            // A sum row is added only when rows exist; GetSumme() later takes the last row as that
            // sum row.
            if (DataSet.Tables[0].Rows.Count > 0)
            {
                string[] strings = new string[] {"km_privat", "Fahrtkosten",
                    "Tagegeld", "Auslagen"};
                this.AddSumme(strings);
            }
        }


        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            cs = base.CreateColumnStyle(c, cs);
            // When the base class yields no style, null is returned at once, so the switch never
            // sees a null cs.
            if (cs != null) 
            {
                cs.ReadOnly = true;
            }
            else 
            {
                return null; 
            }
            switch (c.ColumnName)
            {
                case "Beginn":
                case "Ende":
                    {
                        // A new style object replaces the base one, so the ReadOnly flag set above
                        // does not carry over to Beginn and Ende.
                        cs = new DataGridTimeFromFloatROColumn();
                    }
                    break;

                case "Unterbrechung":
                    {
                        cs.HeaderText = "Unterbrechung";
                        cs.Width = 40;
                    }
                    break;
                case "#BeginnEndeOrt#BeginnOrt":
                    {
                        cs.HeaderText = " ";
                    }
                    break;
                case "#BeginnEndeOrt#EndeOrt":
                    {
                        cs.HeaderText = "  ";
                    }
                    break;
                case "#Auslagenart":
                    {
                        cs.HeaderText = "Sonstige Kosten ";
                        cs.Width = 100;
                    } break;
                case "#Reiseart":
                    {
                        cs.HeaderText = "Anlass";
                    }
                    break;
                case "#Begründung":
                    {
                        // Stays in the grid but is left out of the printed report.
                        cs.PrintColumn = false;
                    }
                    break;
                case "km_privat":
                    {
                        cs.HeaderText = "km mit priv.PKW";
                    }
                    break;
                case "Auslagen":
                    {
                        cs.HeaderText = "   ";
                    }
                    break;
                case "#Mitarbeiter":
                    {
                        cs.PrintColumn = false;
                    }
                    break;

                case "Version":
                    {
                        // Replaced by an enum column over DienstreiseVersion; ReadOnly is set
                        // again because this is a new object.
                        cs = new DataGridEnumColumn(typeof(DienstreiseVersion), true);
                        cs.ReadOnly = true;
                    }
                    break;
            }
            return cs;
        }

        public override bool WriteReport(ReportWriter rp)
        {
            // The header must come first because it adds to gedruckteZeilen and fills SummenListe.
            // The row handler is attached only around base.WriteReport, so it intercepts just this
            // grid's rows.
            WriteReportHeader(rp);
            rp.WriteGridRow += new ReportWriter.WriteGridRowEventHandler(rp_WriteGridRow);
            base.WriteReport(rp);
            rp.WriteGridRow -= new ReportWriter.WriteGridRowEventHandler(rp_WriteGridRow);

            this.doUnterschriftenForm(rp);
            return true;
        }

        /// <summary>
        /// Takes the last table row, which is the sum row added in AfterSelect. Example: Tagegeld
        /// 24, Auslagen 5.50 and Fahrtkosten 12.30 give 41.80.
        /// </summary>
        public decimal GetSumme()
        {
            DataRow summenzeile = ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1];
            return this.GetSumme(summenzeile);
        }

        private decimal GetValue(DataRow dr, string name)
        {
            // DBNull counts as 0; any other value must be a boxed decimal for the cast to succeed.
            if (dr[name].Equals(DBNull.Value)) return 0M;

            return (decimal)dr[name];
        }

        private decimal GetSumme(DataRow dr)
        {
            return GetValue(dr, "Tagegeld") + GetValue(dr, "Auslagen") + GetValue(dr, "Fahrtkosten");
        }

        /// <summary>
        /// Adds up the row totals per #Reiseart text, skipping sum rows. Example: Reiseart 3 rows
        /// of 40 and 10 and a Reiseart 5 row of 20 give {"3": 50, "5": 20}. doUnterschriftenForm
        /// uses the keys as GBReiseart IDs.
        /// </summary>
        private Dictionary<string, decimal> SummenNachReiseart()
        {
            Dictionary<string, decimal> m = new Dictionary<string, decimal>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (dr[SummenSpaltenName].Equals(true))
                {
                    continue;
                }

                decimal summe = this.GetSumme(dr);
                string reiseart = dr["#Reiseart"].ToString();
                if (!m.ContainsKey(reiseart))
                {
                    m.Add(reiseart, summe);
                }
                else
                {
                    summe += m[reiseart];
                    m[reiseart] = summe;
                }
            }
            return m;
        }

        private void rp_WriteGridRow(ReportWriter rp, WriteGridRowEventArgs e)
        {
            // The row is written here through rp.Write, so the writer's own output for it is
            // cancelled.
            e.Cancel = true;

            // e.Row indexes the CurrencyManager list, which is the view order and not necessarily
            // the table order.
            DataRowView drv = (DataRowView)Grid.CurrencyManager.List[e.Row];
            decimal summe = this.GetSumme(drv.Row);

            // Checked before the row is printed so that the trip remarks can follow that trip's
            // last non-empty row.
            bool istLetzterEintrag = IsLetzterDienstreiseEintrag(e.Row);
            // Rows whose total is 0 are not printed and their remarks are not collected, but the
            // page-break check below still runs.
            if(summe != 0)
            {
                // A setting chooses between the short and the full justification column.
                string begruendung = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBBegründung") ? "_begründungKurz" : "_begründung";

                var v = drv[begruendung].ToString();
                var fzg = drv["Fahrzeug"].ToString();
                if (v.Length > 0)
                {
                    // The justification is appended to the Fahrzeug cell only for printing, e.g.
                    // "PKW" becomes "PKW\n(text)", and is counted as an extra line. The original
                    // value is restored right after rp.Write, so the data is unchanged.
                    drv["Fahrzeug"] = drv["Fahrzeug"]?.ToString() + string.Format("\n({0})", v);
                    this.gedruckteZeilen++;
                }
                rp.Write(e.Grid, e.Row, e.Summe);
                drv["Fahrzeug"] = fzg;
                this.gedruckteZeilen++;

                // Remarks are taken only from detail rows, never from the sum row.
                if (!e.Summe)
                {
                    StoreMitarbeiterBemerkung(drv);
                    if (istLetzterEintrag)
                    {
                        WriteBemerkung(rp, drv);
                    }
                }
                rp.Writer.Write("<tr></tr>\n");
            }
            // Once the count exceeds the configured limit, the table is closed, a page break is
            // written, and the table is reopened with a repeated grid header. The header itself is
            // not counted after the counter is reset.
            if (this.gedruckteZeilen > GEObüroMain.GBEinstellungen.anzahlZeilenReisekosten)
            {
                rp.Writer.Write("</table>");
                rp.WritePageBreak();
                rp.Writer.Write("<table>");
                rp.WriteGridHeader(this.Grid);
                this.gedruckteZeilen = 0;
            }
        }


        private void StoreMitarbeiterBemerkung(DataRowView dv)
        {
            // The as-cast turns non-string values such as DBNull into null, so those rows add
            // nothing.
            var bemerkungMitarbeiter = dv["_BemerkungMitarbeiter"] as string;

            if (!string.IsNullOrEmpty(bemerkungMitarbeiter))
            {
                dienstreiseBemerkungen.Add(bemerkungMitarbeiter);
            }
        }

        private void WriteBemerkung(ReportWriter rp, DataRowView dv)
        {
            // The trip remark is trimmed and inserted at the front. Example: collected ["A", "B"]
            // and trip remark " X " print as "X\nA\nB".
            var bemerkung = dv["_Bemerkung"] is string bemerkungS ? bemerkungS.Trim() : null;

            if (!string.IsNullOrEmpty(bemerkung))
            {
                dienstreiseBemerkungen.Insert(0, bemerkung);
            }

            if (dienstreiseBemerkungen.Count > 0)
            {
                // An empty first cell, then one left-aligned cell spanning 17 columns for all
                // remarks.
                rp.Writer.Write("<tr><td></td><td colspan=17 align=\"left\">");

                string bemerkungen = string.Join("\n", dienstreiseBemerkungen);
                rp.Write(bemerkungen);

                rp.Writer.Write("</td></tr>\n");
                this.gedruckteZeilen++;
                // Cleared so the next trip starts without the previous trip's remarks.
                dienstreiseBemerkungen.Clear();
            }
        }

        /// <summary>
        /// A row is the last entry of its trip when no later row of the same trip is a non-sum row
        /// with a positive total. Trailing zero rows of the trip therefore do not delay the
        /// remarks.
        /// </summary>
        private bool IsLetzterDienstreiseEintrag(int rowIndex)
        {
            List<DataRowView> list = Grid.CurrencyManager.List.Cast<DataRowView>().ToList();
            int dienstreiseId = GetDienstreiseId(rowIndex);

            var nonEmptyLaterRows = list.Cast<DataRowView>().Where(row =>
                GetDienstreiseId(list.IndexOf(row)) == dienstreiseId &&
                rowIndex < list.IndexOf(row) &&
                !isSummenZeile(row.Row) &&
                GetSumme(row.Row) > 0);

            return nonEmptyLaterRows.Count() == 0;
        }

        /// <summary>
        /// Finds the nearest row at or before rowIndex whose "_Dienstreise#Datum" holds an int.
        /// Example: ints at rows 0 (7) and 3 (9) give 7 for rows 0 to 2 and 9 for row 3. Last
        /// throws if no such row exists.
        /// </summary>
        private int GetDienstreiseId(int rowIndex)
        {
            List<DataRowView> list = Grid.CurrencyManager.List.Cast<DataRowView>().ToList();

            // Ermittelt die ID der letzten Dienstreisegruppe am Anfang oder zuvor
            return (int)list
                .Where(o => list.IndexOf(o) <= rowIndex && o["_Dienstreise#Datum"] is int)
                .Last()["_Dienstreise#Datum"];
        }

        private void WriteReportHeader(ReportWriter rp)
        {
            // Employee and Reiseart come from the first data row, so at least one row with int
            // values is required.
            int iId_Mitarbeiter = (int)ds.Tables[0].Rows[0]["#Mitarbeiter"];
            int iId_Reiseart = (int)ds.Tables[0].Rows[0]["#Reiseart"];

            AdressDataManager sadm = new AdressDataManager();
            // Placeholders: {0} is the address name expression with a space joiner, {1} the person
            // expression, {2} the employee ID and {3} the Reiseart ID.
            string sql = string.Format(@"
select {0} as Adresse,{1} as Person,
	GBAdresse.*, 
	GBBlz.Name Bank, 
	GBBlz.BIC BIC, 
	Personalnr pnr, 
	GBMitarbeiter.#Adresse#Niederlassung dienstadr
from GBAdresse 
join GBMitarbeiter on GBAdresse.ID=GBMitarbeiter.#Adresse 
left join GBBlz on GBBlz.ID=#BLZ 
left join GBReiseart on GBReiseart.ID={3}
where GBMitarbeiter.ID={2}", string.Format(sadm.AdressName, "' ' +"), sadm.Person, iId_Mitarbeiter, iId_Reiseart);

            GBBasisListe kontoListe = new GBBasisListe();
            kontoListe.SetSelect(new SelectEventArgs(sql));

            // The query is run through a temporary list, and its first row is taken as the
            // employee's address record.
            DataRow drow = kontoListe.DataSet.Tables[0].Rows[0];

            string abteilung = drow["Abteilung"].ToString();
            // A comma prefix is added only when a department exists, so "für: …" has no dangling
            // comma.
            if (abteilung.Length > 0) { abteilung = ", " + abteilung; }

            // Without an office address in the settings the place stays empty (no address has ID -1).
            int niederlassung = GEObüroMain.GBEinstellungen.Büroadresse as int? ?? -1;
            // The employee's branch address, when set, takes precedence over the office address
            // from the settings.
            if (drow["dienstadr"] is int id)
            {
                niederlassung = id;
            }
            var ort = DienstreiseRepository.GetOrt(niederlassung);
            var mittelbindungsnummer = DienstreiseRepository.GetMittelbindungsnummer(iId_Mitarbeiter);
            bool hasMittelbindungsnummer = !string.IsNullOrEmpty(mittelbindungsnummer);

            rp.Writer.Write("<span style=\"position:relative; top:-0.75cm; left:0.5cm;\">(angeordnet durch den Leiter)</span>");
            rp.OpenTag("table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" style=\"border: none;\"");
            rp.OpenTag("tr");
            rp.OpenTag("td align=\"left\" valign=\"top\" style=\"border: none;\"");
            rp.OpenTag("h2");
            rp.Write(string.Format("für: {0} (Pers.-Nr. {1}){2}, wohnhaft in {3} {4} {5} {6}",
                drow["Person"], drow["pnr"], abteilung, drow["PLZ"], drow["Ort"], drow["Strasse"], drow["Hausnr"]));
            rp.CloseTag();
            rp.CloseTag();
            rp.OpenTag("td align=\"right\" valign=\"top\" style=\"border: none;\"");
            rp.OpenTag("h2");
            rp.Write($"Dienstort: {ort}");
            if(hasMittelbindungsnummer)
            {
                rp.OpenTag("br");
                rp.Write($"Mittelbindungsnummer: {mittelbindungsnummer}");
            }
            rp.CloseTag();
            rp.CloseTag();
            rp.CloseTag();
            rp.CloseTag();
            // The name and Dienstort block counts as six report lines.
            gedruckteZeilen += 6;

            // The bank block is printed only for claims that are not paid in cash, and it adds
            // four lines.
            if (!Reisekosten.Barauszahlung)
            {
                KontonummerConverter kc = new KontonummerConverter();
                rp.Write("\n");
                rp.OpenTag("p");
                rp.OpenTag("b");
                rp.Write("Bankverbindung: Kontonr.: ");
                rp.Write(drow["Kontonr"]);
                rp.Writer.Write("&nbsp;&nbsp;&nbsp;&nbsp;");
                rp.Write("bei der: ");
                // A classic account number is shown with its bank code (#Blz); otherwise the BIC
                // is shown.
                rp.Write(kc.IsKontonummer(drow["Kontonr"].ToString()) ?drow["#Blz"] : drow["BIC"]);
                rp.Writer.Write("&nbsp;&nbsp;&nbsp;&nbsp;");
                rp.Write(drow["Bank"]);
                rp.CloseTag();
                rp.Write("\n");
                rp.OpenTag("input type=\"checkbox\"");
                rp.Write("Die Bankverbindung hat sich geändert");
                rp.CloseTag();
                rp.OpenTag("input type=\"checkbox\" checked");
                rp.Write("Die Bankverbindung hat sich nicht geändert");
                rp.CloseTag();
                rp.CloseTag();
                rp.Write("\n\n");
                gedruckteZeilen += 4;
            }

            DataAccessWrapper daw = new DataAccessWrapper(drow);
            string sPerson = string.Format("{0}, {1}", daw["Nachname"], daw["Vorname"]);
            // Hands the person's name and bank data to SummenListe; the sums per Reiseart are
            // added later in doUnterschriftenForm.
            Reisekosten.SummenListe.SetDaten(sPerson, drow["Anrede"], drow["#BLZ"], drow["Kontonr"], drow["BIC"]);
        }


        private void doUnterschriftenForm(ReportWriter rp)
        {
            Dictionary<string, decimal> summen = this.SummenNachReiseart();
            // Space check: printed lines, plus 6, plus one line per Reiseart. Example: limit 40,
            // 30 printed, 3 kinds gives 39, which is not above 40, so only a newline is written;
            // otherwise a horizontal rule is drawn.
            if (gedruckteZeilen + 6 + summen.Keys.Count > GEObüroMain.GBEinstellungen.anzahlZeilenReisekosten)
            {
                rp.Tag("hr");
            }
            else
            {
                rp.Write("\n");
            }
            gedruckteZeilen = 0;
            rp.OpenTag("table");
            rp.OpenTag("td");
            rp.OpenTag("table");
            rp.WriteColGroup(new string[] { "align=left", "align=left" });
            rp.WriteRow("td", "sachlich u. rechnerisch \nrichtig", "zur Auszahlung angeordnet");
            rp.WriteRow("td", " ", "den:\n\n");
            rp.Tag("td", string.Empty);
            rp.OpenTag("td");
            rp.OpenTag("table");
            rp.WriteColGroup(new string[] { "align=left", "align=right" });
            rp.OpenTag("tr");
            rp.Tag("td", "Kostenstelle:");
            rp.Tag("td", "Betrag:");
            rp.CloseTag();
            // Each non-zero Reiseart sum is looked up in GBReiseart by its ID. It is printed under
            // its Haushaltsstelle and also added to SummenListe with its Kostenstelle and
            // Sachkonto.
            string[] keys = new string[summen.Keys.Count];
            summen.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                if (summen[keys[i]] != 0)
                {
                    using (DataTable dt = DbConnector.CreateTableAndFill("select * from GBReiseart where ID=" + keys[i]))
                    {
                        Reisekosten.SummenListe.Add(dt.Rows[0]["Haushaltsstelle"] as string, summen[keys[i]],
                            dt.Rows[0]["Kostenstelle"], dt.Rows[0]["Sachkonto"]);
                        rp.OpenTag("tr");
                        rp.Tag("td", dt.Rows[0]["Haushaltsstelle"] as string);
                        rp.OpenTag("td");
                        rp.Write(summen[keys[i]]);
                        rp.CloseTag();
                        rp.CloseTag();
                    }
                }
            }
            rp.CloseTag();
            rp.CloseTag();
            rp.WriteRow("td", " ", "erfasst am:\n\n");
            rp.CloseTag();
            rp.CloseTag();
            rp.Tag("td", string.Empty);
            rp.OpenTag("td");
            rp.OpenTag("table");
            rp.WriteColGroup(new string[] { "align=left", "align=left" });

            rp.Writer.Write("<tr><td><b>Gesamtbetrag:</b></td><td><b>");
            // The total comes from the sum row, so it covers all rows, including those skipped in
            // the table.
            rp.Write(this.GetSumme());
            rp.Writer.Write("</b></td></tr>");

            rp.WriteRow("td", "\nEinen Vorschuss von ", "\n ________________ € habe ich erhalten\n");
            rp.WriteRow("td", "\nIch versichere die Richtigkeit meiner Angaben", "\n_________________________________________\nDatum, Unterschrift (Antragsteller/ -in)");
            rp.WriteRow("td", "\n(Rest- )Betrag erhalten", "\n_________________________________________\nDatum, Unterschrift");
            rp.CloseTag();
            rp.CloseTag();
            rp.CloseTag();
        }
    }
}

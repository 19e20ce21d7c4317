/*
 * Turns the selected rows of an ancillary-costs table into child calculations for one VAT rate and
 * booking type. beginBerechnung does this only on a top-level instance that has a table, and only
 * when the cost-crediting option is on. It filters the selected rows and sorts them by the
 * configured column. It then makes one child per row or, when the combine setting is on, one child
 * per Gruppe plus one per ungrouped row. Each child is a memberwise clone of this object, filled
 * from its row, linked back through Parent, and holding the table IDs it covers. Static helpers
 * inspect the global ancillary-costs table to work out which GUIDs are needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using VELVORA.Core.Data;
using System.Linq;
using System.Xml.Serialization;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    public class NebenkostenBerechnung : StandardAbrechnungsartBerechnung, INebenkostenBerechnung, IIgnoreAnzahlForERechnung, IStaticBerechnung, IControlBerechnung
    {
        /// <summary>
        /// Quantity taken from the row's count column when that value is a double, otherwise 0; set
        /// only on children.
        /// </summary>
        [XmlIgnore]
        public double AnzahlStücke { get; private set; } = 0;
        /// <summary>
        /// Table IDs this child stands for: one ID for a single-row child, every matching row's ID
        /// for a group child.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public int[] NebenkostenIDs { get; private set; }

        [XmlIgnore]
        public DataTable NebenkostenTable { get; set; }

        /// <summary>
        /// Selects every cost type above DIVERSE, prefixed by this calculation's VAT rate and
        /// booking type. Subclasses may override it to narrow the selection.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual string Filter
        {
            get
            {
                return GetFilter($"[#Nebenkostenart] > {(int)Nebenkostenart.DIVERSE}");
            }
        }

        /// <summary>
        /// Prefixes a filter with the VAT rate as an int and 1 or 0 for whether the booking type is
        /// Erlös. For example, a rate value of 1 with Erlös gives "_UstSatz = 1 AND _Erlöse=1 AND "
        /// followed by the filter.
        /// </summary>
        private string GetFilter(string filter)
        {
            return $"_UstSatz = {(int)UstSatz} AND _Erlöse={(Buchungsart == Buchungsart.Erlös ? "1" : "0")} AND {filter}";
        }

        protected string GetFilterEqualsNebenkostenArtId(int nebenkostenArtId)
        {
            return GetFilter($"[#Nebenkostenart] = {nebenkostenArtId}");
        }

        [Browsable(false)]
        public virtual bool IsNeeded
        {
            get
            {
                // True when at least one table row matches Filter, whether or not it is selected.
                // It reads NebenkostenTable, so a table must be set.
                return NebenkostenTable.Select(Filter).Length > 0;
            }
        }

        protected override void beginBerechnung()
        {
            base.beginBerechnung();

            // Children are built only on the top-level instance. The clones made below get a
            // Parent and a null table, so they never build children of their own.
            if (NebenkostenTable != null && Parent == null && GBAbrechnungsmodule.Instance.AnsatzKonfigurationen.NebenkostenAnrechnen)
            {
                var list = new List<AbrechnungsartBerechnung>();
                string rowFilter = "Auswahl = 1 AND " + Filter;
                var sortcol = "Datum";
                string sortorder = "asc";
                // With no configured sort column, rows go by Datum ascending. Otherwise the
                // configured column gets "Asc" when its order reads "Ascending" in any letter
                // case, and "desc" for anything else.
                if (!string.IsNullOrEmpty(GBAbrechnungsmodule.Instance.AnsatzKonfigurationen.NebenkostenSortierspalte))
                {
                    sortcol = GBAbrechnungsmodule.Instance.AnsatzKonfigurationen.NebenkostenSortierspalte;
                    sortorder = string.Compare(GBAbrechnungsmodule.Instance.AnsatzKonfigurationen.NebenkostenSortOrder, "Ascending", ignoreCase: true) == 0 ? "Asc" : "desc";
                    sortcol = $"{sortcol} {sortorder}";
                }

                // Without combining, every selected row becomes its own child in sort order,
                // whatever its Gruppe.
                if (!GEObüroMain.GBEinstellungen.NebenkostenZusammenfassen)
                {
                    DataRow[] rows = NebenkostenTable.Select(rowFilter, sortcol);
                    FillNekoList(rows, list, AnzeigeSpaltenName, false, rowFilter);
                }
                else if (string.Compare(sortcol, "Gruppe desc", ignoreCase: true) == 0)
                {
                    // Only a configured sort of Gruppe with a non-ascending order puts group
                    // children before ungrouped rows. Every other sort puts ungrouped rows first.
                    FillNekoListWithNebenkostenMitGruppe(list, rowFilter, sortorder);
                    FillNekoListWithNebenkostenOhneGruppe(list, rowFilter, sortcol);
                }
                else //"Gruppe Asc" "Datum"
                {
                    FillNekoListWithNebenkostenOhneGruppe(list, rowFilter, sortcol);
                    FillNekoListWithNebenkostenMitGruppe(list, rowFilter, sortorder);
                }
                // Anzahl counts the children, and Last is true only when none were made.
                Anzahl = list.Count;
                VirtualChildren = list.ToArray();
                Last = VirtualChildren.Length == 0;
                setFirstLast(list, false, !Last);
            }
            else
            {
                // With no table, on a child, or with crediting off, no children are set.
                VirtualChildren = null;
            }
        }

        /// <summary>
        /// Asks DataSetHelper to group the selected rows that have a Gruppe by that column, using a
        /// field list that sums Anzahl and Betrag. Rows whose _Berechnung is IIgnoreNebenkosten are
        /// removed first. The groups are then ordered by name in the chosen direction.
        /// </summary>
        private void FillNekoListWithNebenkostenMitGruppe(List<AbrechnungsartBerechnung> list, string rowFilter, string sortorder)
        {
            var groupResult = new DataSetHelper().SelectGroupByInto(
                "neko",
                FilterFremdBerechnungen(NebenkostenTable),
                "Gruppe,Positionsnr_Rechnung, sum(Anzahl) Anzahl, sum(Betrag) Betrag, Einzelpreis",
                $"{rowFilter} AND Gruppe is not null",
                "Gruppe").Select("", $"Gruppe {sortorder}");

            // Group children take their display name from the Gruppe column.
            FillNekoList(groupResult, list, "Gruppe", true, rowFilter);
        }

        private void FillNekoListWithNebenkostenOhneGruppe(List<AbrechnungsartBerechnung> list, string rowFilter, string sortierung)
        {
            DataRow[] rows = NebenkostenTable.Select($"{rowFilter} AND Gruppe is null", sortierung);
            FillNekoList(rows, list, AnzeigeSpaltenName, false, rowFilter);
        }

        /// <summary>
        /// Each row becomes one clone. A group child's IDs are those of every table row matching
        /// the same filter and Gruppe, with quotes doubled so names containing apostrophes still
        /// match. Its quantity and unit price are set to 0 because the group has no single value
        /// for them. A single-row child covers only its own ID.
        /// </summary>
        private void FillNekoList(DataRow[] rows, List<AbrechnungsartBerechnung> list, string colName, bool isGruppe, string filter)
        {
            rows = RemoveFremdBerechnungen(rows);
            foreach (DataRow row in rows)
            {
                NebenkostenBerechnung neko = CreateNebenkostenBerechnung(row, colName);
                if (isGruppe)
                {
                    var neks = NebenkostenTable.Select($"{filter} AND Gruppe='{neko.Name?.Replace("'", "''")}'");
                    neko.NebenkostenIDs = new int[neks.Length];
                    neko.AnzahlStücke = 0;
                    neko.Einzelpreis = 0;
                    for (int i = 0; i < neko.NebenkostenIDs.Length; i++)
                    {
                        var dataRow = neks[i];
                        neko.NebenkostenIDs[i] = (int)dataRow["ID"];
                    }
                }
                else
                {
                    neko.NebenkostenIDs = new int[] { (int)row["ID"] };
                }
                list.Add(neko);
            }
        }

        /// <summary>
        /// Drops rows whose _Berechnung column holds an IIgnoreNebenkosten object; rows of tables
        /// without that column are all kept.
        /// </summary>
        private DataRow[] RemoveFremdBerechnungen(DataRow[] rows)
        {
            return rows.Where(row => !(row.Table.Columns.Contains("_Berechnung") && row["_Berechnung"] is IIgnoreNebenkosten)).ToArray();
        }

        /// <summary>
        /// Returns a table of the kept rows, or an empty table with the same columns when none
        /// remain, because CopyToDataTable throws on an empty sequence.
        /// </summary>
        private DataTable FilterFremdBerechnungen(DataTable table)
        {
            var rows = RemoveFremdBerechnungen(table.Select());
            if (rows != null && rows.Length > 0)
            {
                return rows.CopyToDataTable();
            }
            return table.Clone();
        }

        /// <summary>
        /// For the ÜbernahmeGebühren and UnterlagenGebühren types, the child also copies the row's
        /// text into Text.
        /// </summary>
        private bool ShouldShowNebenkostenText(DataRow row)
        {
            return row.Table.Columns.Contains("#Nebenkostenart")
                && ((int)row["#Nebenkostenart"] == (int)Nebenkostenart.ÜbernahmeGebühren
                    || (int)row["#Nebenkostenart"] == (int)Nebenkostenart.UnterlagenGebühren);
        }
        /// <summary>
        /// Freitext rows take their display name from the text column instead of the requested one.
        /// </summary>
        private bool IsFreiTextNekoRow(DataRow row)
        {
            return row.Table.Columns.Contains("#Nebenkostenart")
                && (int)row["#Nebenkostenart"] == (int)Nebenkostenart.Freitext;
        }

        /// <summary>
        /// Starts from a memberwise clone, so the child keeps this object's settings, then sets
        /// amounts, names and links from the row. The table is cleared and the child list replaced
        /// so the clone does not share them with this object. The clone is booked but not
        /// recalculated.
        /// </summary>
        protected virtual NebenkostenBerechnung CreateNebenkostenBerechnung(DataRow row, string colName)
        {
            if (IsFreiTextNekoRow(row))
                colName = TextSpaltenName;

            var result = (NebenkostenBerechnung)MemberwiseClone();
            // Any count that is not a double, such as DBNull, gives 0.
            result.AnzahlStücke = row[AnzahlSpaltenName] is double ? (double)row[AnzahlSpaltenName] : 0;
            if (ShouldShowNebenkostenText(row))
            {
                result.Text = row[TextSpaltenName].ToString();
            }
            result.AnzeigeName = row[colName].ToString();
            // The amount column must hold a decimal, and the computed amount starts out equal to
            // it.
            result.Betrag = (decimal)row[BetragSpaltenName];
            result.BerechneterBetrag = result.Betrag;
            result.Parent = this;
            result.Paragraph = row["Positionsnr_Rechnung"] as string;
            result.NebenkostenTable = null;
            result.abrechnungsartenListe = new List<AbrechnungsartBerechnung>(); // Reset
            result.BuchungAktiv = true;
            result.BerechnungAktiv = false;
            if (row.Table.Columns.Contains(EinzelpreisSpaltenName))
            {
                // The unit price is kept only when it times the quantity equals the amount
                // exactly. For example, 2.50 × 4 against an amount of 10.00 keeps it, while
                // against 9.00 it becomes 0.
                result.Einzelpreis = (decimal)row[EinzelpreisSpaltenName];
                // Old NK berechnungen hatten keinen Einzelpreis gesetzt beim Speichern
                if (result.Einzelpreis * (decimal)result.AnzahlStücke != result.Betrag)
                    result.Einzelpreis = 0;
            }
            return result;
        }

        private bool IsÜbernahmeGebühren(DataRow row)
        {
            return row.Table.Columns.Contains("#Nebenkostenart")
                && ((int)row["#Nebenkostenart"] == (int)Nebenkostenart.ÜbernahmeGebühren
                    || (int)row["#Nebenkostenart"] == (int)Nebenkostenart.UnterlagenGebühren);
        }

        public void Add(AbrechnungsartBerechnung berechnung)
        {
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Only a top-level instance with no children counts as empty; a child never does.
        /// </summary>
        protected override bool isEmpty()
        {
            return (VirtualChildren == null || VirtualChildren.Length == 0) && Parent == null;
        }

        /// <summary>
        /// Sets four flags from the rows of the global table that match the filter. nekoEU is for
        /// _Erlöse true with _UstSatz 1, nekoEF for _Erlöse true otherwise, nekoAU for other rows
        /// with _UstSatz 1, and nekoAF for the rest. Rows whose Auswahl is not a bool, such as
        /// DBNull, are skipped. A _UstSatz that is not an int counts as not 1.
        /// </summary>
        protected static void FilterNebenkosten(string filter, out bool nekoEU, out bool nekoEF, out bool nekoAU, out bool nekoAF)
        {
            nekoEU = nekoEF = nekoAU = nekoAF = false;
            DataView view = new DataView(GBAbrechnungsmodule.Instance.NebenkostenTable);
            view.RowFilter = filter;
            foreach (DataRowView nekoRow in view)
            {
                if (nekoRow["Auswahl"] is bool)
                {
                    bool erlöse = true.Equals(nekoRow["_Erlöse"]);
                    bool ust = nekoRow["_UstSatz"] is int ? ((int)nekoRow["_UstSatz"] == 1) : false;
                    if (erlöse)
                    {
                        if (ust)
                            nekoEU = true;
                        else
                            nekoEF = true;
                    }
                    else if (ust)
                        nekoAU = true;
                    else
                        nekoAF = true;
                }
            }
        }

        public static string[] GetNeededNebenkostenGuids()
        {
            bool erf;
            bool eff;
            bool awf;
            bool auf;
            // The out flags arrive by position: erf receives nekoEU, eff nekoEF, awf nekoAU and
            // auf nekoAF. At most four GUIDs are returned, in this fixed order, and none when no
            // matching row has a bool Auswahl.
            FilterNebenkosten($"[#Nebenkostenart] > {(int)Nebenkostenart.DIVERSE}", out erf, out eff, out awf, out auf);
            List<string> guids = new List<string>();
            if (auf)
            {
                guids.Add("038e4163-e038-4f17-85fb-72c148c0e61b");
            }
            if (awf)
            {
                guids.Add("6577caa2-e1fe-4f58-8644-a74c7c6f2141");
            }
            if (eff)
            {
                guids.Add("2c192939-07d1-497b-9396-a38ed9db53de");
            }
            if (erf)
            {
                guids.Add("58fa3cc6-bb94-4359-985b-76bad71b9b94");
            }
            return guids.ToArray();
        }

        /// <summary>
        /// Each call returns a new NebenkostenControl.
        /// </summary>
        public VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartControl CreateControl()
        {
            return new NebenkostenControl();
        }

        [Browsable(false)]
        public bool AutoRemove
        {
            get { return true; }
        }
    }
}

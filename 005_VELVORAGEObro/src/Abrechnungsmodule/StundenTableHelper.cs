/*
 * Loads the day-line rows of a billing record, prices them by employee group and hourly rate, and
 * marks rows whose group cannot be billed on their inside or outside side. It also groups matching
 * rows into troops: each member gets a master row ID in `_Master`, and the master gets a member
 * list and a member count. All methods work on the inherited `DataTable` and read the same
 * columns, such as `#Mitarbeitergruppe`, `aussen` and `_Ist#Dauer`. `ConvertToTrupp` must set
 * `_Master` before the member info reads it.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule
{
    public class StundenTableHelper : RechnungsdatenTableHelper
    {
        
        private readonly MitarbeitergruppeStundensatzRepository mitarbeitergruppeRepository;
        private readonly StundensatzManager stundensatzManager;

        public StundenTableHelper(IDbConnector connector)
        {
            mitarbeitergruppeRepository = new MitarbeitergruppeStundensatzRepository(connector);
            stundensatzManager = new StundensatzManager(connector);
        }

        protected override void LoadTable(DataTable table, int rechnungsdatenID, int auftragsID)
        {
            const string joinQuery = @"
LEFT OUTER JOIN GBmitarbeiter ON GBmitarbeiter.ID=#mitarbeiter
JOIN GBTätigkeitsart ON GBTätigkeitsart.ID=#Tätigkeitsart AND GBTätigkeitsart.Info = 0
";
            // The activity type uses an inner join with `Info = 0`, so rows without such a type
            // are dropped. The employee uses a left outer join, so rows without an employee stay.
            ReloadTable(table, rechnungsdatenID, "GBTagezeile", "#Mitarbeitergruppe,aussen,besonders,_AbrechnungsartGUID", joinQuery, auftragsID);
            if (table.Columns.Contains("Privat")) table.Columns.Remove("Privat");
        }

        public override decimal GetBetragFrom(IEnumerable<DataRow> rows)
        {
            // `Load` runs on every call, so the rates come from a fresh load each time.
            mitarbeitergruppeRepository.Load();
            var stundensätze = mitarbeitergruppeRepository.ToBindingList();

            // Each row is paired with every rate entry and kept where the group and the order's
            // rate ID match. Each kept pair adds duration times the outside or inside rate; for
            // example, 2.5 h outside at 60 gives 150. A row with no match adds nothing, and no
            // rows give 0. The plain `#Mitarbeitergruppe` is used here, not `abrechnen_als`.
            return rows
                .SelectMany(row => stundensätze, (row, stundensatz) => new { row, stundensatz })
                .Where(a => (int)a.row["#Mitarbeitergruppe"] == a.stundensatz.MitarbeitergruppeId)
                .Where(a => stundensatzManager.GetStundensatzIdFromAuftrag((int)a.row["#Auftrag"]) == a.stundensatz.StundensatzId)
                .Select(a => new
                {
                    Betrag = (bool)a.row["aussen"]
                        ? Convert.ToDecimal(a.row["_Ist#Dauer"]) * a.stundensatz.StundensatzAussen
                        : Convert.ToDecimal(a.row["_Ist#Dauer"]) * a.stundensatz.StundensatzInnen
                })
                .Sum(o => o.Betrag);
        }

        /// <summary>
        /// Konvertiert die Daten der Tagezeilen Tabelle in die der Trupppstunden Tabelle
        /// </summary>
        public void ConvertToTrupp(AbrechnungsartBerechnung berechnung)
        {
            // Grouping runs first because `AddMitgliederInfo` builds the member lists from the
            // `_Master` values it writes.
            GroupTruppstunden(DataTable, berechnung);
            AddMitgliederInfo(DataTable);
        }

        /// <summary>
        /// gibt die id der zu prüfenden Gruppe zurück. Achtung: abrechnen als wird bevorzugt.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private int GetMitarbeiterGruppenId(DataRow row)
        {
            // An int in `#Mitarbeitergruppe#abrechnen_als` wins. A `DBNull` there falls back to
            // `#Mitarbeitergruppe`.
            return row["#Mitarbeitergruppe#abrechnen_als"] is int
                ? ((int)row["#Mitarbeitergruppe#abrechnen_als"])
                : ((int)row["#Mitarbeitergruppe"]);
        }

        public void SetErrorInfo(MitarbeitergruppeCollection currentGruppen)
        {
            // A configured group can land in both lists. Groups whose ID array is null add
            // nothing.
            List<int> außenabrechenbareGruppen = new List<int>();
            List<int> innenAbrechenbareGruppen = new List<int>();
            foreach (AbrechnungsmodulKonfiguration.Mitarbeitergruppe g in currentGruppen)
            {
                if (g.MitarbeitergruppenIDs != null)
                {
                    if (g.AußenAbgerechnet)
                        außenabrechenbareGruppen.AddRange(g.MitarbeitergruppenIDs);
                    if (g.InnenAbgerechnet)
                        innenAbrechenbareGruppen.AddRange(g.MitarbeitergruppenIDs);
                }
            }
         
            foreach (DataRow row in DataTable.Rows)
            {
                // abrechnen als berücksichtigt
                int gruppenID = GetMitarbeiterGruppenId(row);
                // A row that passes keeps whatever `RowError` it already had, because errors are
                // only ever set here.
                var abrechenbareGruppe = IsAußen(row) ? außenabrechenbareGruppen : innenAbrechenbareGruppen;

                if (!abrechenbareGruppe.Contains(gruppenID))
                {
                    row.RowError = "Mitarbeitergruppe kann nicht zugeordnet werden.";
                }
            }
        }

        private bool IsAußen(DataRow row)
        {
            // Comparing the boxed value with true makes `DBNull` and false both count as inside.
            return true.Equals(row["aussen"]);
        }

        private void GroupTruppstunden(DataTable t, AbrechnungsartBerechnung berechnung)
        {
            MitarbeitergruppeCollection abrechenbareGruppen = berechnung.Abrechnungsmodul.Konfiguration.Mitarbeitergruppen;

            // remove existing group assignments
            foreach (DataRow row in t.Rows)
            {
                // Clearing first stops a previous grouping from leaving rows marked as taken.
                row["_Master"] = DBNull.Value;
            }

            // group master
            foreach (AbrechnungsmodulKonfiguration.Mitarbeitergruppe g in abrechenbareGruppen)
            {
                // Only troop-type groups form groups, and they are tried in configuration order,
                // so an earlier group can claim rows first.
                if (g.Typ == AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Trupp)
                {
                    foreach (DataRow row in t.Rows)
                    {
                        // Each row that is not yet grouped serves as a candidate master.
                        if (row["_Master"] == DBNull.Value)
                        {

                            // Start time is matched only when the row has one; otherwise rows with
                            // any start time can join.
                            string truppStartzeitConstarint = row["Start_Uhrzeit"] is DateTime
                                ? string.Format(" AND Start_Uhrzeit = '{0}'", row["Start_Uhrzeit"])
                                : "";

                            string dateString = ((DateTime)row["Datum"]).ToShortDateString();

                            string[] ids = GetMitarbeiterGruppenIDs(g.MitarbeitergruppenIDs);
                            // abrechnen als berücksichtigen
                            string mitarbeitergruppe = String.Join(",", ids);
                            string mitarbeitergruppenConstraint = string.Format("isnull([#Mitarbeitergruppe#abrechnen_als],[#Mitarbeitergruppe]) in ({0})", mitarbeitergruppe);

                            // The candidate matches itself, so it becomes one of its own members.
                            // Commas in the duration become dots because `DataTable` filter
                            // expressions need a dot, so 7,5 becomes 7.5.
                            string filter = string.Format("[#Tätigkeitsart] = {0} AND _Master is null AND Auswahl = {1} AND Datum = '{2}' AND [_Ist#Dauer] = {3} AND {4} {5}",
                                row["#Tätigkeitsart"],
                                row["Auswahl"],
                                dateString,
                                row["_Ist#Dauer"].ToString().Replace(",", "."),
                                mitarbeitergruppenConstraint,
                                truppStartzeitConstarint);

                            DataRow[] truppmitglieder = t.Select(filter);

                            // The match count must equal the group size exactly. With a size of 2
                            // and three matching rows, none of them is grouped, and the rows stay
                            // open for later groups.
                            if (truppmitglieder.Length == g.Anzahl)
                            {
                                foreach (DataRow truppmitglied in truppmitglieder)
                                {
                                    truppmitglied["_Master"] = row["ID"];
                                }
                            }
                        }
                    }
                }
            }
        }

        private string[] GetMitarbeiterGruppenIDs(int[] ids)
        {
            // A null ID array yields `in (-1)`, which keeps the filter valid and matches only a
            // group with ID -1.
            if (ids == null) return new string[] { "-1" };
            return new List<int>(ids).ConvertAll<string>(id => id.ToString()).ToArray();
        }

        private void AddMitgliederInfo(DataTable t)
        {
            
            // The columns are added only once, so repeated calls reuse them. The count column is
            // moved to position 2.
            if (! t.Columns.Contains("Mitglieder"))
            {
                DataColumn c = t.Columns.Add("Mitglieder", typeof(string));
                c.MaxLength = 255;
            }
            if (!t.Columns.Contains("Anzahl Mitarbeiter"))
            {
                DataColumn c = t.Columns.Add("Anzahl Mitarbeiter", typeof(int));
                c.SetOrdinal(2);
            }
            GBComboBoxMitarbeiter mitarbeiterCombo = new GBComboBoxMitarbeiter();

            // kopf
            foreach (DataRow row in t.Rows)
            {
                // `Mitglieder` is reset for every row, but the count is written only for rows that
                // have members.
                row["Mitglieder"] = "";
                // mitglieder
                DataRow[] r = t.Select("_Master = " + row["ID"]);
                if (r.Length > 0)
                {
                    string mitglieder = "";
                    for (int i = 0; i < r.Length; i++)
                    {
                        DataRow mi = r[i];
                        // The combo is reloaded for each member's employee, and its first item's
                        // text is used as that member's name. Names are joined with line breaks.
                        mitarbeiterCombo.LoadComboList(mi["#Mitarbeiter"]);
                        if (i == 0)
                        {
                            mitglieder = mitarbeiterCombo.GetItemText(mitarbeiterCombo.Items[0]);
                        }
                        else
                        {
                            mitglieder += "\n"+mitarbeiterCombo.GetItemText(mitarbeiterCombo.Items[0]);
                        }
                    }
                    row["Mitglieder"] = mitglieder;
                    row["Anzahl Mitarbeiter"] = r.Length; 
                }
            }
        }
    }
}

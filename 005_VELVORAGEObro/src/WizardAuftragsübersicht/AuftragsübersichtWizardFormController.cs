/*
 * Backs the Auftragsübersicht wizard by supplying the Vorgangsart table and a Rechtegruppe table.
 * The Rechtegruppe table gets boolean Aufrufen and Speichern columns that mirror the
 * Auftragsübersicht access right stored in each row's serialized Konfig string. GetRechtegruppe
 * loads the groups, deserializes each Konfig through the factory and copies the flags of the first
 * matching right into the new columns. SaveAuftragsübersicht goes the other way: it writes the
 * edited columns into a freshly deserialized configuration, reserializes it into Konfig, then
 * saves both repositories. Both directions work on the repository's own DataTable, so the grid
 * edits the same rows that are later saved.
 */
using System;
using System.Data;
using System.Linq;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.Rechtegruppe.Models;

namespace VELVORA.GEObüro.WizardAuftragsübersicht
{
    public class AuftragsübersichtWizardFormController
    {
        private readonly VorgangsartItemRepository vorgangsartItemRepository;
        private readonly RechtegruppeRepository rechtegruppeRepository;
        private readonly RechtekonfigurationsFactory rechtekonfigurations;
        private readonly string classNameOfAuftragsboard = "auftragsboard";
        /// <summary>
        /// Loads the Vorgangsart repository on first access only; later calls return the cached
        /// DataTable, so grid edits stay in it until SaveAuftragsübersicht saves the repository.
        /// </summary>
        private readonly Lazy<DataTable> vorgangsartDataTable;

        public AuftragsübersichtWizardFormController(
             VorgangsartItemRepository vorgangsartItemRepository,
             RechtegruppeRepository rechtegruppeRepository,
             RechtekonfigurationsFactory rechtekonfigurations)
        {
            this.vorgangsartItemRepository = vorgangsartItemRepository;
            this.rechtegruppeRepository = rechtegruppeRepository;
            this.rechtekonfigurations = rechtekonfigurations;
            this.vorgangsartDataTable = new Lazy<DataTable>(() =>
            {
                this.vorgangsartItemRepository.Load();
                return this.vorgangsartItemRepository.DataTable;
            });
        }

        public DataTable GetVorgangsartenDataTable()
        {
            return vorgangsartDataTable.Value;
        }

        public DataTable GetRechtegruppe()
        {

            // Load runs on every call; the column creation below copes with an already extended
            // table because each column is added only when missing.
            this.rechtegruppeRepository.Load();

            var dataTable = GetRechtegruppeDataTableFromRepository();
            CreateColumns(dataTable);

            SetRechteFromKonfigToColumns(dataTable);

            return dataTable;
        }

        private void SetRechteFromKonfigToColumns(DataTable dataTable)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                var konfig = GetStringKonfigFromRow(row);

                // HasStringKonfig is true for a null or empty string, so the negation skips rows
                // without a stored configuration; those rows keep DBNull in Aufrufen and Speichern
                // once the columns exist.
                if (!HasStringKonfig(konfig))
                {
                    var rechte = GetAuftragsübersichtZugriffsrechteFromStringKonfig(konfig);

                    // Only groups whose configuration holds a right captioned exactly
                    // "Auftragsübersicht" get flags; for example, a right with Aufrufen allowed
                    // and Speichern denied sets Aufrufen true and Speichern false in the row.
                    if (HasRechte(rechte))
                    {
                        SetDataToGridControl(row, rechte);
                    }
                }
            }
        }

        public void SaveAuftragsübersicht()
        {
            // Must run before the Rechtegruppe save so that the rewritten Konfig strings are what
            // gets persisted.
            UpdateRechtegruppeKonfiguration();
            this.vorgangsartItemRepository.Save();
            this.rechtegruppeRepository.Save();
        }

        private void UpdateRechtegruppeKonfiguration()
        {
            // Iterates the repository table, the same one GetRechtegruppe handed to the grid, so
            // the Aufrufen and Speichern values here are the user's edits.
            foreach (DataRow row in this.rechtegruppeRepository.DataTable.Rows)
            {
                var stringKonfig = GetStringKonfigFromRow(row);

                // The same rule as on loading selects the rows (non-empty Konfig containing an
                // Auftragsübersicht right), so a row skipped while loading is skipped here too and
                // its unset flags are never read.
                if (!HasStringKonfig(stringKonfig))
                {
                    var rechtekonfiguration = GetRechtekonfigurationFromString(stringKonfig);
                    var rechte = GetAuftragsübersichtZugriffsrechteFromRechteKonfig(rechtekonfiguration);

                    if (HasRechte(rechte))
                    {
                        UpdateRechtegruppeKonfiguration(row, rechtekonfiguration, rechte);
                    }
                }
            }
        }

        private static bool HasStringKonfig(string konfig)
        {
            return String.IsNullOrEmpty(konfig);
        }

        private bool HasRechte(GBZugriffsrecht[] rechte)
        {
            return rechte.Length > 0;
        }

        /// <summary>
        /// The casts in the row getters require both columns to hold bool values for every row that
        /// reaches this point.
        /// </summary>
        private void UpdateRechtegruppeKonfiguration(DataRow row, Rechtekonfiguration rechtekonfiguration, GBZugriffsrecht[] rechte)
        {
            var canAufrufen = GetAufrufenRechteFromRow(row);
            var canSpeichern = GetSpeichernRechteFromRow(row);

            // Only the first matching right is updated, just as only the first is read on loading;
            // further rights with the same caption keep their serialized values.
            SetAufrufenErlaubt(rechte[0], canAufrufen);
            SetSpeichernErlaubt(rechte[0], canSpeichern);

            var newKonfig = GetRechtekonfigString(rechtekonfiguration);
            SetNewKonfig(row, newKonfig);
        }


        private static void SetNewKonfig(DataRow row, string newKonfig)
        {
            row["Konfig"] = newKonfig;
        }

        private void SetSpeichernErlaubt(GBZugriffsrecht rechte, bool speichernErlaubt)
        {
            rechte.Speichern.Erlaubt = speichernErlaubt;
        }

        private void SetAufrufenErlaubt(GBZugriffsrecht rechte, bool aufrufenErlaubt)
        {
            rechte.Aufrufen.Erlaubt = aufrufenErlaubt;
        }

        private bool IsSpeichernErlaubt(GBZugriffsrecht rechte)
        {
            return rechte.Speichern.Erlaubt;
        }

        private bool IsAufrufenErlaubt(GBZugriffsrecht rechte)
        {
            return rechte.Aufrufen.Erlaubt;
        }

        private void SetDataToGridControl(DataRow row, GBZugriffsrecht[] rechte)
        {
            var aufrufen = IsAufrufenErlaubt(rechte[0]);
            var speichern = IsSpeichernErlaubt(rechte[0]);

            SetAufrufenRechte(row, aufrufen);
            SetSpeichernRechte(row, speichern);
        }

        private void SetAufrufenRechte(DataRow row, bool canAufrufen)
        {
            row["Aufrufen"] = canAufrufen;
        }

        private void SetSpeichernRechte(DataRow row, bool canSpeichern)
        {
            row["Speichern"] = canSpeichern;
        }

        private DataTable GetRechtegruppeDataTableFromRepository()
        {
            return this.rechtegruppeRepository.DataTable;
        }

        /// <summary>
        /// Adding a column name twice would throw a DuplicateNameException, so each column is added
        /// only if absent, keeping repeated GetRechtegruppe calls on the same table working.
        /// </summary>
        private void CreateColumns(DataTable dataTable)
        {
            CreateAufrufenColumn(dataTable);
            CreateSpeichernColumn(dataTable);
        }

        private void CreateAufrufenColumn(DataTable dataTable)
        {
            if (!dataTable.Columns.Contains("Aufrufen"))
            {
                dataTable.Columns.Add("Aufrufen", typeof(bool));
            }
        }

        private void CreateSpeichernColumn(DataTable dataTable)
        {
            if (!dataTable.Columns.Contains("Speichern"))
            {
                dataTable.Columns.Add("Speichern", typeof(bool));
            }
        }

        private string GetRechtekonfigString(Rechtekonfiguration rechtekonfiguration)
        {
            return rechtekonfigurations.CreateRechtekonfigString(rechtekonfiguration);
        }

        private string GetStringKonfigFromRow(DataRow row)
        {
            // ToString turns DBNull into an empty string, which the callers treat like a missing
            // configuration.
            return row["Konfig"].ToString();
        }

        private bool GetAufrufenRechteFromRow(DataRow row)
        {
            return (bool)row["Aufrufen"];
        }

        private bool GetSpeichernRechteFromRow(DataRow row)
        {
            return (bool)row["Speichern"];
        }

        private GBZugriffsrecht[] GetAuftragsübersichtZugriffsrechteFromRechteKonfig(Rechtekonfiguration rechtekonfiguration)
        {
            // The caption comparison is exact and case-sensitive; the result can hold zero, one or
            // several rights.
            return rechtekonfiguration.Zugriffsrechte.Where(r => r.Caption == "Auftragsübersicht").ToArray();
        }

        private GBZugriffsrecht[] GetAuftragsübersichtZugriffsrechteFromStringKonfig(string konfig)
        {
            var rechtekonfiguration = GetRechtekonfigurationFromString(konfig);
            return GetAuftragsübersichtZugriffsrechteFromRechteKonfig(rechtekonfiguration);
        }

        private Rechtekonfiguration GetRechtekonfigurationFromString(string konfig)
        {
            return rechtekonfigurations.CreateDeserializedRechtekonfiguration(konfig);
        }
    }
}

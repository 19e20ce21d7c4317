/*
 * Holds the GBArtikelstamm rows matching one condition in a DataTable and serves as the repository
 * behind article binding lists. New articles are created detached, with defaults taken from the
 * condition, and are later attached, marked for deletion or exported. On load, rows whose GUID a
 * non-standard billing module reports as unlicensed are removed, and Einzelpreis gets a default of
 * 0; on initialization a unique constraint over Kurzname and #Rechnungsmodul is added. Before
 * saving, modified rows are flagged as user changes and get a change timestamp, as do added rows.
 * Some helpers skip the table and run SQL through the connector.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Conditions;
using VELVORA.GEObüro.Artikelstamm.Data;


namespace VELVORA.GEObüro.Artikelstamm.Models
{
    public class ArtikelstammRepository : DataTableRepository, IRepositoryManager<IArtikel>
    {
        #region Felder

        /// <summary>
        /// Supplies the module id and names for new articles; a null RechnungsmodulId disables
        /// creation.
        /// </summary>
        private readonly ArtikelstammCondition condition;

        #endregion

        #region Konstruktoren

        public ArtikelstammRepository(IDbConnector connector, ArtikelstammCondition condition)
            : base(connector, new ArtikelstammQuery(condition))
        {
            this.condition = condition;
            // Each Initialized event adds the unique constraint over Kurzname and #Rechnungsmodul
            // to the table.
            Initialized += (sender, e) => SetKurznameConstraint(true);
            Load();
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Adds a detached row to its table; rows already in a table are left alone, and index is
        /// not used. A Kurzname already present in the same module breaks the constraint, and the
        /// error is rethrown as ArtikelstammConstraintException with the row.
        /// </summary>
        public void Attach(IArtikel item, int index = -1)
        {
            var row = ((IDataRow) item).Row;
            try
            {
                if (row.RowState == DataRowState.Detached)
                {
                    row.Table.Rows.Add(row);
                }
            }
            catch (ConstraintException)
            {
                throw new ArtikelstammConstraintException(row);
            }
        }

        public bool CanCreate()
        {
            return condition.RechnungsmodulId != null;
        }

        /// <summary>
        /// Overwrites every column except ID of the stored row with the given id, using the
        /// article's values. The row is saved at once through its own adapter, apart from this
        /// repository's table. An id with no row makes Rows[0] throw.
        /// </summary>
        public void CopyArtikelToId(IArtikel artikel, int id)
        {
            var destinationArtikels = new DataTable();

            var sql = "SELECT * FROM GBArtikelstamm WHERE ID=" + id;

            using (var adapter = connector.CreateDataAdapter(sql, x => new CommandBuilder(x)))
            {
                // AddWithKey loads the primary key, which the command builder needs to generate
                // the UPDATE for the filled row.
                adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                adapter.Fill(destinationArtikels);
                var destinationItem = destinationArtikels.Rows[0];

                foreach (DataColumn column in destinationArtikels.Columns)
                {
                    if (column.ColumnName != "ID")
                    {
                        destinationItem[column.ColumnName] = artikel[column.ColumnName];
                    }
                }
                adapter.Update(destinationArtikels);
            }
        }

        /// <summary>
        /// Returns null rather than throwing when no module is set; the new article stays detached
        /// until Attach adds it.
        /// </summary>
        public IArtikel CreateNew()
        {
            if (!CanCreate())
            {
                return null;
            }

            return CreateArtikel();
        }

        /// <summary>
        /// Added rows were never saved, so they are just removed from the table; stored rows are
        /// marked Deleted so the next save deletes them; detached rows need nothing.
        /// </summary>
        public void MarkForDelete(IArtikel item)
        {
            var row = ((IDataRow) item).Row;
            if (row.RowState == DataRowState.Added)
            {
                DataTable.Rows.Remove(row);
            }
            else if (row.RowState != DataRowState.Detached)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Deletes in the database right away, skipping the table; a loaded row with this id stays
        /// in memory unchanged.
        /// </summary>
        public void Delete(int id)
        {
            const string sql = @"DELETE GBArtikelstamm WHERE ID=";
            connector.CreateCommand(sql + id).ExecuteNonQuery();
        }

        /// <summary>
        /// Wraps every row, including rows marked Deleted, whose values throw when read.
        /// </summary>
        public IEnumerable<IArtikel> GetArtikels()
        {
            foreach (DataRow row in dataTable.Rows)
            {
                yield return new Artikel(row);
            }
        }

        public int GetIdBy(string kurzName, int modulId)
        {
            var sql = $@"
				SELECT id 
				FROM GBArtikelstamm
				WHERE Kurzname='{kurzName?.Replace("'", "''")}' AND #Rechnungsmodul={modulId}";

            // Convert.ToInt32 turns the null that ExecuteScalar returns for no match into 0, so an
            // unknown Kurzname yields 0.
            return Convert.ToInt32(connector.CreateCommand(sql).ExecuteScalar());
        }

        /// <summary>
        /// Returns kurzName unchanged if the database has no such Kurzname in the module; otherwise
        /// it tries numbered variants. Example: "Vermessung" is taken, so the body resets to the
        /// base, keeps its 10 characters (the limit is 20 - 3 = 17) and the increment makes
        /// "Vermessung(2)", which is checked next. A 20-character base is cut to 17 characters
        /// before "(2)" and to 16 from "(10)" on, so results stay at 20 characters. The loop stops
        /// at i = 1000, so the last candidate is the "(999)" one.
        /// </summary>
        public string GetNewKurzname(string kurzName, int rechnungsmodulId)
        {
            var baseKurzname = kurzName;
            for (var i = 2; (i < 1000) && ExistsKurzname(kurzName, rechnungsmodulId); kurzName = $"{ kurzName }({i})", i++)
            {
                kurzName = baseKurzname;
                var spaceForIndex = i.ToString().Length + 2;
                if (kurzName.Length > 20 - spaceForIndex)
                {
                    kurzName = kurzName.Substring(0, 20 - spaceForIndex);
                }
            }
            return kurzName;
        }

        public void SetKurznameConstraint(bool enabled)
        {
            if (enabled)
            {
                var cols = new[] {DataTable.Columns["Kurzname"], DataTable.Columns["#Rechnungsmodul"]};
                // false makes this a unique constraint, not the primary key; disabling removes the
                // constraint at index 0, not this one by name.
                DataTable.Constraints.Add("uk_modul_kurzname", cols, false);
            }
            else if (DataTable.Constraints.Count > 0)
            {
                DataTable.Constraints.RemoveAt(0);
            }
        }

        public RepositoryBindingList<IArtikel> ToBindingList()
        {
            // Wraps the rows present now, deleted ones included, and passes this repository to the
            // list along with them.
            return new RepositoryBindingList<IArtikel>(dataTable.AsEnumerable().Select(row => new Artikel(row)).ToList<IArtikel>(), this);
        }

        public DataTable ToExportingTable()
        {
            // Works on a copy so the live table keeps its columns and constraint.
            var resultTable = DataTable.Copy();
            // The constraint covers #Rechnungsmodul, and a column cannot be removed while a
            // constraint uses it, so the constraint goes first.
            resultTable.Constraints.RemoveAt(0);
            resultTable.Columns.Remove("ID");
            resultTable.Columns.Remove("#Rechnungsmodul");
            resultTable.Columns.Remove("#Erlöskonto");
            resultTable.Columns.Remove("_Klassenname");
            resultTable.Columns.Remove("ModulName");

            resultTable.TableName = "GBArtikelstamm";
            return resultTable;
        }

        public void UpdateArtikelstammForeignKeys(int oldId, int newId)
        {
            connector.ReplaceForeignKeyValue("GBArtikelstamm", oldId, newId);
        }

        /// <summary>
        /// Must run while row states still read Added or Modified. Writing these columns keeps a
        /// Modified row Modified and an Added row Added. Only modified rows get _Benutzeränderung;
        /// new rows only get the timestamp.
        /// </summary>
        private void ÄnderungenKennzeichnen()
        {
            foreach (DataRow row in dataTable.Rows)
            {
                if (row.RowState == DataRowState.Modified)
                {
                    row["_Benutzeränderung"] = true;
                }

                if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                {
                    row["_Änderungsdatum"] = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// .Value throws if RechnungsmodulId is null, which is why CreateNew checks CanCreate
        /// first. The row comes from NewRow and stays detached.
        /// </summary>
        private IArtikel CreateArtikel()
        {
            return new Artikel(dataTable.NewRow())
            {
                Kurzname = string.Empty,
                Name = string.Empty,
                Aktualisieren = true,
                ERechnungEinheitId = null,
                Guid = Guid.NewGuid(),
                Konfig = string.Empty,
                Paragraph = string.Empty,
                Einheit = string.Empty,
                RechnungsmodulId = condition.RechnungsmodulId.Value,
                ModulName = condition.ModulName,
                ModulKlassenname = condition.ModulKlassenname

            };
        }

        private bool ExistsKurzname(string kurzname, int currentRechnungsmodulId)
        {
            // Looks in the database, not the in-memory table, so rows added but not yet saved are
            // not found.
            var sql = string.Format("Select ID from GBArtikelstamm where Kurzname = '{0}' and [#Rechnungsmodul]={1}", kurzname?.Replace("'", "''"), currentRechnungsmodulId);

            return connector.CreateCommand(sql).ExecuteScalar() != null;
        }

        /// <summary>
        /// Collects unlicensed GUIDs from the billing modules found in the assemblies, apart from
        /// the standard module, and removes the matching rows. Both sides are upper-cased, so GUID
        /// letter case does not matter. Rows.Remove takes the row out of the table instead of
        /// marking it Deleted, so a later save does not delete it in the database.
        /// </summary>
        private void FilterUnlizensierteArtikel(DataTable dataTable)
        {
            var module = Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies(StandardAbrechnungsmodul.Instance != null)
                .Where(modul => !(modul is StandardAbrechnungsmodul));

            var unlicensedGuids = GetUnlicensedGuidsFrom(module);

            if (unlicensedGuids.Length > 0)
            {
                dataTable.Select()
                    .Where(row => unlicensedGuids.Contains(row["Guid"].ToString().ToUpper()))
                    .ToList()
                    .ForEach(row => dataTable.Rows.Remove(row)); 
            }
        }

        private string[] GetUnlicensedGuidsFrom(IEnumerable<IAbrechnungsmodul> module)
        {
            var unlicensedGuids = new List<string>();

            foreach (var modul in module)
            {
                foreach (var unlicensedGuid in modul.UnlicensedGuids)
                {
                    unlicensedGuids.Add(unlicensedGuid.ToUpper());
                }
            }

            return unlicensedGuids.ToArray();
        }

        protected override CommandBuilder CreateCommandBuilder(OleDbDataAdapter adapter)
        {
            var commandBuilder = base.CreateCommandBuilder(adapter);
            commandBuilder.ColumnExceptions.Add("_Änderungsdatum");
            return commandBuilder;
        }

        protected IEnumerable<DataRow> GetArtikelFor(string kurzname, int rechnungsmodulId)
        {
            // Searches the in-memory table, including added rows; with only a filter, Select
            // returns current rows, so deleted rows are skipped.
            return DataTable.Select(string.Format("Kurzname = '{0}' and [#Rechnungsmodul]={1}", kurzname?.Replace("'", "''"), rechnungsmodulId));
        }

        protected override void InitEvents()
        {
        }

        protected override void OnLoaded()
        {
            // Unlicensed rows are removed and the default set before base.OnLoaded, so whatever
            // the base does on load already sees the filtered table.
            FilterUnlizensierteArtikel(DataTable);
            SetDefaultValues();
            base.OnLoaded();
        }

        private void SetDefaultValues()
        {
            // Only rows created after loading get 0; loaded rows keep their stored price.
            DataTable.Columns["Einzelpreis"].DefaultValue = 0;
        }

        protected override void OnSaving(OleDbDataAdapter adapter)
        {
            base.OnSaving(adapter);
            ÄnderungenKennzeichnen();
        }

        #endregion

        internal IEnumerable<DataRow> GetDeletedRows()
        {
            // Only Deleted rows come back; their values can be read only with
            // DataRowVersion.Original.
            return dataTable.Select(string.Empty, string.Empty, DataViewRowState.Deleted);
        }
    }
}

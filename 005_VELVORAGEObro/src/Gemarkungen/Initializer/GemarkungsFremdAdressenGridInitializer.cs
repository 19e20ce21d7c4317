/*
 * Fills a read-only grid with the address rows linked to the entries that the selected location
 * row refers to, and narrows the address lookup to those entries. Each change of the current
 * location rebuilds the private table through RefillFremdAdressen. That method reads the selected
 * row from DataTableGemarkung, turns its first four ColumnNames values into a Typ/ID filter via
 * AddWhere, and copies the matching rows of DataTableGemarkungsAdressen into the table. Before the
 * column initializer loads, the address and address-type editors are taken from gridView1. When
 * loader filtering is on, the address IDs now in the table become an ID filter for the address
 * loader.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Gemarkungen.Forms;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    internal class GemarkungsFremdAdressenGridInitializer
    {
        private readonly VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
        private readonly IGemarkungController gemarkungController;
        private readonly GridControl gridControl2;
        private readonly GridView gridView1;
        private readonly GridView gridView2;
        /// <summary>
        /// Bound as gridControl2's data source. RefillFremdAdressen rewrites its rows in place and
        /// GetAdressIdsFromFremdTable reads them, so the grid and the ID filter work from the same
        /// rows.
        /// </summary>
        private readonly DataTable fremdAdressenDataTable = new DataTable();

        public GemarkungsFremdAdressenGridInitializer(GridControl gridControl2, GridView gridView1, GridView gridView2, XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1, IGemarkungController gemarkungController, GemarkungAdressenLocationControl gemarkungsAdressenLocation)
        {
            this.autoGridColumnInitializer1 = autoGridColumnInitializer1;
            this.gridView1 = gridView1;
            this.gridView2 = gridView2;
            this.gemarkungController = gemarkungController;
            this.gridControl2 = gridControl2;
            // Runs before the handlers below are attached, so the table has its five columns and
            // the grid is bound before any refill or BeforeLoad call.
            InitFremdAdressenGrid();
            gemarkungsAdressenLocation.CurrentLocationChanged += (sender, e) => RefreshData();
            this.autoGridColumnInitializer1.BeforeLoad += autoGridColumnInitializer1_BeforeLoad;
        }

        private void autoGridColumnInitializer1_BeforeLoad(object sender, System.EventArgs e)
        {
            // The editors of gridView1 are copied only while gridView2 has none for "#Adresse", so
            // later loads keep the first assignment.
            if(gridView2.Columns["#Adresse"].ColumnEdit == null)
            {
                gridView2.Columns["#Adresse"].ColumnEdit = gridView1.Columns["#Adresse"].ColumnEdit;
                gridView2.Columns["#Adresstyp"].ColumnEdit = gridView1.Columns["#Adresstyp"].ColumnEdit;
            }

            // With loader filtering off, neither loader is touched here.
            if(autoGridColumnInitializer1.ActiveLoaderFilter)
            {
                var manager = autoGridColumnInitializer1.AutoGridColumnManager.RepositoryItemAdapter;
                var adresstypLoader = manager.GetLoader("GBAdresstyp");
                var adresstypModel = (Core.Data.FilterModel)adresstypLoader.Model;
                // The address-type loader is reloaded, with false passed to Load, only when its
                // model has an active filter.
                if(adresstypModel.ActiveFilter)
                {
                    adresstypModel.Load(false);
                }
                var adresseLoader = manager.GetLoader("GBAdresse");
                var adresseModel = (Core.Data.FilterModel)adresseLoader.Model;

                // The address-type model's ActiveFilter flag decides between adding IDs and
                // switching filtering off. Switching it off means later BeforeLoad calls skip this
                // whole block.
                if(adresstypModel.ActiveFilter)
                {
                    // Limits the address lookup to the address IDs currently in the
                    // inherited-address table.
                    adresseModel.QueryBuilder.IDFilter.Add(GetAdressIdsFromFremdTable());
                }
                else
                {
                    autoGridColumnInitializer1.ActiveLoaderFilter = false;
                }
            }
        }

        private void RefreshData()
        {
            // BeginUpdate and EndUpdate bracket the refill, so the grid redraws once after all
            // rows are cleared and added rather than once per row.
            gridControl2.BeginUpdate();
            RefillFremdAdressen();
            gridControl2.EndUpdate();
        }

        private void InitFremdAdressenGrid()
        {
            CreateFremdAdressenColumns();
            gridControl2.DataSource = fremdAdressenDataTable;
            var columnManager = new DefaultGridColumnManager();
            foreach(GridColumn gridColumn in gridView2.Columns)
            {
                columnManager.SetColumnReadOnly(gridColumn, true);
            }
        }

        void CreateFremdAdressenColumns()
        {
            fremdAdressenDataTable.Columns.Add("Typ", typeof(int));
            fremdAdressenDataTable.Columns.Add("Name", typeof(string));
            fremdAdressenDataTable.Columns.Add("#Adresse", typeof(int));
            fremdAdressenDataTable.Columns.Add("#Adresstyp", typeof(int));
            fremdAdressenDataTable.Columns.Add("Info", typeof(string));
        }

        private void RefillFremdAdressen()
        {
            var filter = gemarkungController.GetCurrentLocationFilter();
            // Clearing comes first so the grid ends up empty when there is no location filter, no
            // matching location row, or no usable reference value.
            fremdAdressenDataTable.Rows.Clear();
            if(filter != null)
            {
                var rows = gemarkungController.DataTableGemarkung.Select(filter);
                if(rows.Length > 0)
                {
                    // Only the first row matching the location filter is used.
                    var row = rows[0];
                    var filterBuilder = new StringBuilder();
                    // Index i serves both as the position in ColumnNames and as the Typ value that
                    // AddWhere writes. The first four column names must therefore line up with Typ
                    // numbers 0 to 3.
                    for(int i = 0; i < 4; i++)
                    {
                        AddWhere(filterBuilder, row, gemarkungController.ColumnNames[i], i);
                    }

                    // An empty builder means none of the four columns held an int. Without this
                    // check, Select would get an empty expression and return every address row.
                    if(filterBuilder.Length > 0)
                    {
                        filter = filterBuilder.ToString();
                        rows = gemarkungController.DataTableGemarkungsAdressen.Select(filter);
                        AddAdressRowsToFremdTable(rows);
                    }
                }
            }
        }

        private void AddAdressRowsToFremdTable(IEnumerable<DataRow> rows)
        {
            foreach(var row in rows)
            {
                // Looks up the location row whose ID and typ match the address row, to take its
                // Typ and Name. For example, an address row with ID 12 and Typ 2 gives the filter
                // "ID=12 AND typ=2".
                var gemarkungsRows = gemarkungController.DataTableGemarkung.Select(string.Format("ID={0} AND typ={1}", row["ID"], row["Typ"]));
                var fremdAdressenDataRow = fremdAdressenDataTable.NewRow();
                fremdAdressenDataRow["Typ"] = gemarkungsRows[0]["Typ"];
                fremdAdressenDataRow["Name"] = gemarkungsRows[0]["Name"];
                fremdAdressenDataRow["#Adresse"] = row["#Adresse"];
                fremdAdressenDataRow["#Adresstyp"] = row["#Adresstyp"];
                fremdAdressenDataRow["Info"] = row["Info"];
                fremdAdressenDataTable.Rows.Add(fremdAdressenDataRow);
            }
        }

        private string GetAdressIdsFromFremdTable()
        {
            // The cast requires every "#Adresse" value to be a non-null int.
            var ids = fremdAdressenDataTable.Rows.Cast<DataRow>().Select(row => (int)row["#Adresse"]).ToList();
            // -1 is appended so the list is never empty. IDs 3 and 5 give "3,5,-1", and an empty
            // table gives "-1".
            ids.Add(-1);
            return string.Join(",", ids);
        }

        private void AddWhere(StringBuilder builder, DataRow row, string columnName, int typ)
        {
            object value = row[columnName];
            // Only int values produce a clause; DBNull and values of any other type are skipped
            // without notice.
            if(value is int)
            {
                // For example, typ 2 and value 12 give "Typ=2 AND ID=12".
                string where = "Typ={0} AND ID={1}";

                where = string.Format(where,typ,row[columnName]);

                // Clauses are joined with OR, as in "Typ=0 AND ID=1 OR Typ=2 AND ID=12", where AND
                // binds tighter than OR in DataColumn expressions.
                if(builder.Length > 0)
                {
                    builder.Append(" OR ");
                }

                builder.Append(where);
            }
        }

    }
}

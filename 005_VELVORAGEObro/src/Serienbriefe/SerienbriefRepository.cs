/*
 * Loads serial-letter address rows through an ID list control and exposes its data. It turns the
 * SQL from ISerienbriefQuery into either the selected addresses or one order's addresses. It can
 * rename grid column headers and export the grid as CSV. It also runs the distinct-order query
 * straight through GBDB.
 */
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Suche.IO;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.GEObüro.Serienbriefe
{
    public class SerienbriefRepository : ISerienbriefRepository
    {
        #region Properties

        public object SerienListe => liste;
        /// <summary>
        /// Returns null until the list has a DataSet. Otherwise it returns that DataSet's first
        /// table.
        /// </summary>
        public DataTable Table => liste?.DataSet?.Tables[0];

        #endregion Properties

        #region Fields

        private ISerienbriefQuery query;
        private GBIDBasisListe liste = new GBIDBasisListe();
        #endregion Fields

        #region Methods

        public SerienbriefRepository(ISerienbriefQuery query)
        {
            this.query = query;
        }

        public bool ExistData()
        {
            // If Table is null, the lifted comparison is false, so there is no data.
            return Table?.Rows.Count > 0;
        }

        /// <summary>
        /// -1 is the marker for loading from the delegate-supplied address ids. Any other value
        /// loads the addresses linked to that order.
        /// </summary>
        public void Load(int auftragsId = -1)
        {
            if(auftragsId == -1)
            {
                LoadAdressen();
                return;
            }

            LoadAuftrag(auftragsId);
        }

        private void LoadAdressen()
        {
            Load(query.GetAdressSelect());
        }

        private void LoadAuftrag(int auftragsId)
        {
            Load(query.GetAdressSelectFor(auftragsId));
        }

        private void Load(string select)
        {
            // The select text goes to the list control through SelectEventArgs. Table and
            // ExistData then show whatever that load produced.
            this.liste.SetSelect(new Core.Forms.Controls.SelectEventArgs(select));
        }

        public void SetHeaderText(string spalte, string caption)
        {
            // Assumes the grid has at least one table style and a column named spalte.
            this.liste.DataGrid.TableStyles[0].GridColumnStyles[spalte].HeaderText = caption;
        }

        public void ExportCsvTo(string path)
        {
            new CsvExporter()
                .ExportCsv(path, this.liste.DataGrid);
        }

        #region Abruf-Methoden für Aufträge

        public int[] GetAuftragsIds()
        {
            using(DataTable dt = CreateAuftragsDataTable())
            {
                // Column 0 holds the distinct #auftrag values from GetAuftragsSelect, each cast
                // straight to int.
                return dt.AsEnumerable().Select(row => (int)row[0]).ToArray();
            }
        }

        private DataTable CreateAuftragsDataTable()
        {
            DataTable dt = new DataTable();
            string sqlSelect = query.GetAuftragsSelect();
            // The adapter is disposed after Fill. The filled table is returned to the caller,
            // which owns it.
            using(OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sqlSelect))
            {
                adapter.Fill(dt);
            }

            return dt;
        }

        #endregion Abruf-Methoden für Aufträge

        #endregion Methods
    }
}

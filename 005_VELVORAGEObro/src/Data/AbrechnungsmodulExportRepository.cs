/*
 * Loads the articles of one billing module into a single DataTable that is reused across loads,
 * and reads a module's name, both through the injected connector.
 */
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    internal class AbrechnungsmodulExportRepository
    {
        /// <summary>
        /// The {0} placeholder takes the module id; each ISNULL drops a null Paragraph or Kurzname
        /// together with its tab, so Paragraph A, Kurzname null and Name X give A, tab, X.
        /// </summary>
        private const string select =
            "SELECT " +
            "ID," +
            "ISNULL(Paragraph + CHAR(9),'') + ISNULL(Kurzname + CHAR(9),'') + Name AS Name " +
            "FROM GBArtikelstamm " +
            "WHERE #Rechnungsmodul={0} " +
            "ORDER BY Paragraph, Name";

        public DataTable DataTable => table;
        private readonly DataTable table = new DataTable();
        private readonly IDbConnector connector;

        public AbrechnungsmodulExportRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        public void LoadArtikelDataByModulID(int id)
        {
            // Clearing first makes each load replace the previous rows rather than append to them.
            table.Rows.Clear();
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter(string.Format(select, id)))
                adapter.Fill(table);
        }

        public string GetModulName(int id)
        {
            string query = "SELECT Name FROM GBRechnungsmodul WHERE ID=" + id;
            return connector.CreateCommand(query).ExecuteScalar().ToString();
        }
    }
}

using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Suche.Data
{
    /// <summary>
    /// Holds the rows of the last search. The table object stays the same across loads, so views
    /// that keep a reference to it see every new result.
    /// </summary>
    public class SucheErgebnisRepository
    {
        private readonly IDbConnector dbConnector;
        private readonly SucheErgebnisQuery query;

        public DataTable DataTable { get; } = new DataTable();

        public SucheErgebnisRepository(IDbConnector dbConnector, SucheErgebnisQuery query)
        {
            this.dbConnector = dbConnector;
            this.query = query;
        }

        /// <summary>
        /// Runs the statement and replaces rows and columns of the table, because each search can
        /// select other columns than the one before.
        /// </summary>
        public void LoadSql(string sql)
        {
            query.Select = sql;

            using (var adapter = dbConnector.CreateDataAdapter(query.Select, null, null, query.Parameters))
            {
                DataTable.BeginLoadData();
                try
                {
                    DataTable.Reset();
                    adapter.Fill(DataTable);
                }
                finally
                {
                    DataTable.EndLoadData();
                }
            }
        }
    }
}

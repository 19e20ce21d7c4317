/*
 * Runs cockpit queries after passing each select through the ISelectConverter, so every query is
 * rewritten the same way before it reaches the database connector.
 */
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class FirmaContext : IDataContext
    {
        readonly IDbConnector connector;
        readonly ISelectConverter selectConverter;

        public FirmaContext(ISelectConverter selectConverter, IDbConnector connector)
        {
            this.selectConverter = selectConverter;
            this.connector = connector;
        }

        public void Fill(DataTable table, string select)
        {
            // Clearing first makes Fill replace the table's rows instead of appending to them; the
            // adapter is disposed once it has filled the table.
            table.Clear();
            string firmaQuery = GetSelect(select);
            using (var dataAdapter = connector.CreateDataAdapter(firmaQuery))
            {
                dataAdapter.Fill(table);
            }
        }

        public string GetSelect(string select)
        {
            return selectConverter.GetSelect(select);
        }

        public object GetValue(string select)
        {
            var firmaQuery = GetSelect(select);
            return connector.ExecuteScalar<object>(firmaQuery);
        }
    }
}

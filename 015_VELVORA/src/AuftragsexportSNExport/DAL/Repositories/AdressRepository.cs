using System.Data;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.DAL.Models;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Repositories
{
	/// <summary>
	/// The addresses of one order; single addresses are read by id outside the loaded table.
	/// </summary>
	public class AdressRepository : DataRowItemRepository<Adresse, IAdresse>
	{
		private readonly AdressQuery adressQuery;

		public AdressRepository(IDbConnector connector, AdressQuery query)
			: base(connector, query)
		{
			adressQuery = query;
		}

		/// <summary>
		/// Null when no address has this id.
		/// </summary>
		public IAdresse SelectAdresseByID(int id)
		{
			var table = new DataTable();
			using (var adapter = connector.CreateDataAdapter(adressQuery.GetSelectAdresseById(id)))
				adapter.Fill(table);

			return table.Rows.Count > 0 ? new Adresse(table.Rows[0]) : null;
		}
	}
}

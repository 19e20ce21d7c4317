using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Models;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	/// <summary>
	/// The overwritable invoices of a job, and the number of a given invoice.
	/// </summary>
	public class ÜberschreibbareRechnungenRepository : DataRowItemRepository<ÜberschreibbareRechnung, IÜberschreibbareRechnung>
	{
		public ÜberschreibbareRechnungenRepository(IDbConnector connector, ISelectQuery query)
			: base(connector, query)
		{
		}

		/// <summary>
		/// The number of the invoice as text; null without an invoice or when it does not exist.
		/// </summary>
		public string GetRechnNrFor(int? rechnungsId)
		{
			if (!rechnungsId.HasValue)
				return null;
			object nummer = connector.ExecuteScalar<object>("select Nummer from GBRechnung where ID = ?", rechnungsId.Value);
			return nummer?.ToString();
		}
	}
}

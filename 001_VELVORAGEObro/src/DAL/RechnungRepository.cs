using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DAL
{
	public class RechnungRepository
	{
		private readonly IDbConnector connector;

		public RechnungRepository(IDbConnector connector)
		{
			this.connector = connector;
		}

		/// <summary>
		/// Returns the Id of Rechnung with the given number or null
		/// </summary>
		public int? GetRechnungsIdBy(long korrespondenzNr)
		{
			var exeString = string.Format(@"
SELECT ID
FROM GBRechnung
WHERE Nummer={0};", korrespondenzNr);
			// When no Rechnung has this Nummer, the result is null, as the summary states. Callers
			// must handle that.
			return connector.ExecuteScalar<int?>(exeString);
		}
	}
}

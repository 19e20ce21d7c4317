/*
 * Reads tariff formula strings for the per-diem calculation: the one linked to an employee through
 * GBMitarbeiter.#Tagegeldtarif, and the tariff row with ID 1, which TagegeldCalculator uses as the
 * tax-free formula.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DAL.Tagegeldtarif
{
	public class TagegeldtarifRepository
	{
		private readonly IDbConnector connector;

		public TagegeldtarifRepository(IDbConnector connector)
		{
			this.connector = connector;
		}

		public string GetTagegeldTarifFormel(int mitarbeiterId)
		{
			string cmd = $@"
select formel
from GBTagegeldtarif
inner join GBMitarbeiter on GBTagegeldtarif.ID=GBMitarbeiter.#Tagegeldtarif
where GBMitarbeiter.id={mitarbeiterId};";
			return connector.ExecuteScalar<string>(cmd);
		}

		public string GetTagegeldFreiFormel()
		{
			string cmd = "select formel from GBTagegeldtarif where ID=1";
			return connector.ExecuteScalar<string>(cmd);
		}
	}
}

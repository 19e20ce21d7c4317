/*
 * Selects each Vorgang's Frist and its Vorgangsart Kurzname for one Auftrag. AuftragId is put into
 * the SQL text whenever Select is read, so set it first.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.DAL.Queries
{
	public class VorgangsartQuery : ISelectQuery
	{
		public int AuftragId { get; set; }

		public IEnumerable<object> Parameters => null;

		public string Select
			=> $@"
SELECT
		GBVorgangsart.Kurzname,
		GBVorgang.Frist
FROM GBVorgang
INNER JOIN GBVorgangsart ON GBVorgangsart.ID = GBVorgang.#Vorgangsart
WHERE GBVorgang.#Auftrag = {AuftragId}
";

		public string TableSelect => null;
	}
}

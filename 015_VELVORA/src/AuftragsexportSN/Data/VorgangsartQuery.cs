/*
 * Builds the SQL that lists the Vorgangsart short name and Frist of every Vorgang of one order,
 * with AuftragId written in as an integer. Parameters and TableSelect are null.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;
using System.Security;
using System.Security.Policy;

namespace VELVORA.AuftragsexportSN.Data
{
	public class VorgangsartQuery : ISelectQuery
	{
		public int AuftragId { get; set; }

		public IEnumerable<object> Parameters
		{
			get { return null; }
		}

		public string Select
		{
			get
			{
				return $@"
SELECT
		GBVorgangsart.Kurzname,
		GBVorgang.Frist
FROM GBVorgang
INNER JOIN GBVorgangsart ON GBVorgangsart.ID = GBVorgang.#Vorgangsart
WHERE GBVorgang.#Auftrag = {AuftragId}
";
			}
		}

		public string TableSelect
		{
			get { return null; }
		}
	}
}

/*
 * Selects every column of the GBAuftragUserdaten rows whose _#Auftrag equals auftragID, which is
 * embedded in the SQL text each time Select is read.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.DAL.Queries
{
	public class ZusätzlicheDatenQuery : ISelectQuery
	{
		public int auftragID { get; set; }

		public IEnumerable<object> Parameters => null;

		public string Select
			=> $@"
SELECT *
FROM GBAuftragUserdaten
WHERE _#Auftrag = {auftragID}";

		public string TableSelect => null;
	}
}

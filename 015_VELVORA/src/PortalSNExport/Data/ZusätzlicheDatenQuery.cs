/*
 * Select for the additional-data rows of one order, matching column _#Auftrag against auftragID;
 * it passes no command parameters.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.PortalSnExport.Data
{
	public class ZusätzlicheDatenQuery : ISelectQuery
	{
		public int auftragID { get; set; }

		public IEnumerable<object> Parameters => null;

		public string Select => $@"
SELECT *
FROM GBAuftragUserdaten
WHERE _#Auftrag = {auftragID}";

		public string TableSelect => null;
	}
}

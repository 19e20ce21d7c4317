/*
 * Builds the SQL that loads the child GBVorgang rows of a set of parent Vorgang ids, adding a
 * computed Status column and ordering by Datum. The ids are written straight into the SQL text, so
 * Parameters returns null. VorgangsIds has to be set before Select is read.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.VorOrtTermin.DAL
{
    public class GrenztermineDetailsQuery : ISelectQuery
    {
        public int[] VorgangsIds { get; set; }

        public IEnumerable<object> Parameters
        {
            get
            {
                return null;
            }
        }

        public string Select
        {
            get
            {
                // The ids are inlined as a comma list, e.g. {5, 9} becomes "in (5,9)".
                string VorgangsIdsString = GetVorgangsIds();

                return
@"
select
	GBVorgang.*,
	case
		when datediff(day, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'), Frist) > -1 and Ende is null then 0
		when Ende is not null then 1
		when Frist is not null and Ende is null then 2
		when Frist is null and Ende is null then 3
		else null
	end Status
from GBVorgang  WITH (NOLOCK)
where GBVorgang.Datum IS NOT NULL AND #Vorgang#übergeordnet in (" + VorgangsIdsString + ")\r\nORDER BY Datum";
            }
        }

        private string GetVorgangsIds()
        {
            string VorgangsIdsString = string.Join(",", VorgangsIds);
            // An empty array joins to an empty string, which would leave "in ()" and invalid SQL,
            // so "-1" keeps the list non-empty.
            if(string.IsNullOrEmpty(VorgangsIdsString))
            {
                VorgangsIdsString = "-1";
            }
            return VorgangsIdsString;
        }

        public string TableSelect
        {
            get
            {
                return "Select ID, Frist, Ende, Bemerkung from GBVorgang";
            }
        }
    }
}

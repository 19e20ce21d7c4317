/*
 * Supplies parameterless SQL that loads the wage entries still flagged Buchen=1, together with
 * their personnel number and wage type name. The left join keeps entries that have no employee,
 * and #Lohnart is also selected under the alias _LohnartID.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Lohndaten.DAL
{
	public class LohndatenQuery : ISelectQuery
	{
		public IEnumerable<object> Parameters { get { return null; } }

		public string Select
		{
			get
			{
				return
$@"
select #Mitarbeiter, PersonalNr, GBLohnart.Name Lohnart, #Lohnart _LohnartID, Menge, Datum, Buchen
from GBLohnexport
left join GBMitarbeiter on GBMitarbeiter.ID=GBLohnExport.#Mitarbeiter
join GBLohnart on GBLohnexport.#Lohnart=GBLohnart.ID
where Buchen=1
";
			}
		}

		public string TableSelect { get { return null; } }
	}
}

/*
 * Supplies a cockpit table with one row per Vorgang whose planned time lies before now in Central
 * European time, with its type and date.
 */
using VELVORA.GEObüro.ML;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
	/// <summary>
	/// Ein überfälliger Vorgang
	/// </summary>
	internal class ÜberschritteneVorgänge : TableManagementDescription
	{
		/// <summary>
		/// Anzahl is always 1, so summing it counts overdue Vorgänge.
		/// </summary>
		private string select = @"select 1 Anzahl, cast(firma_gbvorgang.Geplant as date) Datum, GBVorgangsart.Name Vorgangsart
from gbvorgang firma_gbvorgang
JOIN GBVorgangsart ON firma_gbvorgang.#Vorgangsart=GBVorgangsart.ID
where firma_gbvorgang.Geplant < CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')";
		public ÜberschritteneVorgänge(IDataContext dataContext)
			: base(dataContext)
		{
			SqlSource = select;
			Execute = "Aufgabenliste";
		}
	}
}

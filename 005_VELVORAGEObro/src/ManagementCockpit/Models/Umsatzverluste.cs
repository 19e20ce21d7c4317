/*
 * Supplies a cockpit table of last month's diary lines that are still unbilled although their
 * order is locked. It is loaded through the inherited Load.
 */
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
	/// <summary>
	/// Eine unvollständige Leistungserfassung
	/// </summary>
	public class Umsatzverluste : TableManagementDescription
	{


		/// <summary>
		/// Only activity types with Info = 0 count. The window runs from one month before now to
		/// now in Central European time, and BETWEEN includes both ends.
		/// </summary>
		private const string select = @"
select GBTagezeile.Datum, GBTagezeile.Soll#Dauer Dauer, GBTagezeile._Kosten Kosten, firma_GBAuftrag.Nummer
from GBTagezeile

/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
JOIN GBTätigkeitsart infoFilter ON infoFilter.ID=GBTagezeile.#Tätigkeitsart AND infoFilter.Info = 0

join GBAuftrag firma_GBAuftrag on GBTagezeile.#Auftrag=firma_GBAuftrag.ID
where firma_GBAuftrag.gesperrt_seit IS NOT NULL AND GBTagezeile.abgerechnet = 0 AND GBTagezeile.Datum between dateadd( MONTH, -1, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')";
		public Umsatzverluste(IDataContext dataContext)
			: base(dataContext)
		{
			SqlSource = select;
			Execute = "Nachbearbeitungen";
		}
	}
}

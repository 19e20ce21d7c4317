/*
 * Counts non-private trips per vehicle and month, with Datum moved back to day 1 (for example, day
 * 17 minus 16 days). A null or negative firmaId adds no firm filter.
 */
using System.Linq;

namespace VELVORA.GEObüro.Data.Queries
{
	public class GBKfzEinsatz
	{
		public static string SelectGBKfzEinsatz(int? firmaId = null)
		{
			string qfirma = firmaId >= 0
				? $" and #Firma = {firmaId}"
				: "";

			return $@"
select Kfz, Datum, count(Kfz) Tage
	FROM (
		select 
		GBKraftfahrzeug.Name Kfz, 
		DATEADD(DAY, -Day(datum) + 1,Datum) Datum
	from GBDienstreise
	left join GBKraftfahrzeug on GBDienstreise.#Kraftfahrzeug = GBKraftfahrzeug.ID
	where privat = 0{qfirma}
) a
group by a.Kfz,a.Datum
";
		}
	}
}

/*
 * Counts non-private trips per vehicle and month; a trip dated day 17 is moved back 16 days to day
 * 1 of its month.
 */
namespace VELVORA.GEObüro.Data.Queries
{
    public class GBKfzEinsatz
    {
        public static string SelectGBKfzEinsatz(int? firmaId = null)
        {
            // When firmaId is null or negative, no company filter is added.
            var whereClause = firmaId is null or < 0 ? "" : $" and #Firma = {firmaId}";
            return @"
select Kfz, Datum, count(Kfz) Tage
	FROM (
		select 
		GBKraftfahrzeug.Name Kfz, 
		DATEADD(DAY, -Day(datum) + 1,Datum) Datum
	from GBDienstreise
	left join GBKraftfahrzeug on GBDienstreise.#Kraftfahrzeug = GBKraftfahrzeug.ID
	where privat = 0" + whereClause + @"
) a
group by a.Kfz,a.Datum
";
        }
    }
}

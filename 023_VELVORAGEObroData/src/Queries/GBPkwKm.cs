/*
 * Builds a per-driver, per-year report with kilometres and travel days for each month, plus yearly
 * sums. Subquery c sums kilometres per month and pivots them into columns 1 to 12. Subquery b
 * first reduces trips to one row per driver and calendar day, then pivots the count of those days.
 * Both subqueries apply the same filters, so each driver and year in c also appears in b.
 */
namespace VELVORA.GEObüro.Data.Queries
{
    /// <summary>
    /// Anzahl Kilometer (km Fernung) und Anzahl Tage pro Monat selektieren.
    /// Dienstfahrt muss mit eigenem PKW fahren und PKW privat&lt;>0.
    /// </summary>
    public class GBPkwKm
    {
        /// <summary>
        /// Example: in March a driver makes two trips on day 3 (10 and 20 km) and one on day 5 (15
        /// km), which gives Mrz_km 45 and Mrz_Tage 2.
        /// </summary>
        public static string SelectGBPkwKm(int? firmaId = null)
        {
            // firmaId null or negative adds no company filter. The fragment has no leading space
            // and is placed after whitespace in both subqueries.
            var whereClause = firmaId is null or < 0 ? "" : $"and #Firma = {firmaId}";
            // Each trip's kilometres come from the per-employee km_privat, falling back to the
            // trip's own value. Only drivers (fahrer=1) with a positive value count. Months
            // without trips show 0 km through isnull and 0 days through the COUNT pivot.
            return @"
SELECT	c.#Mitarbeiter,
				c.Jahr,

				isnull(c.[1],0) [Jan_km],
				b.[1] [Jan_Tage],

				isnull(c.[2],0) [Feb_km],
				b.[2] [Feb_Tage],

				isnull(c.[3],0) [Mrz_km],
				b.[3] [Mrz_Tage],

				isnull(c.[4],0) [Apr_km],
				b.[4] [Apr_Tage],

				isnull(c.[5],0) [Mai_km],
				b.[5] [Mai_Tage],

				isnull(c.[6],0) [Jun_km],
				b.[6] [Jun_Tage],

				isnull(c.[7],0) [Jul_km],
				b.[7] [Jul_Tage],

				isnull(c.[8],0) [Aug_km],
				b.[8] [Aug_Tage],

				isnull(c.[9],0) [Sep_km],
				b.[9] [Sep_Tage],

				isnull(c.[10],0) [Okt_km],
				b.[10] [Okt_Tage],

				isnull(c.[11],0) [Nov_km],
				b.[11] [Nov_Tage],

				isnull(c.[12],0) [Dez_km],
				b.[12] [Dez_Tage],

        /* Summe Jan bis Dezember (km + Tage) */
				(isnull(c.[1],0)+isnull(c.[2],0)+isnull(c.[3],0)+isnull(c.[4],0)+isnull(c.[5],0)+isnull(c.[6],0)+isnull(c.[7],0)+isnull(c.[8],0)+isnull(c.[9],0)+isnull(c.[10],0)+isnull(c.[11],0)+isnull(c.[12],0)) [Sum_km],
				(b.[1]+b.[2]+b.[3]+b.[4]+b.[5]+b.[6]+b.[7]+b.[8]+b.[9]+b.[10]+b.[11]+b.[12]) [Sum_Tage]

FROM(
  /* Gesamtkilometer pro Monat für ein Jahr */
	select #Mitarbeiter,Jahr, [1],[2],[3],[4],[5],[6],[7],[8],[9],[10],[11],[12]
	FROM
	(
		select #Mitarbeiter, year(datum) Jahr, month(datum) MonatNr, Sum(km) km
		FROM (
			select 
				#Mitarbeiter, 
				DATEADD(DAY, -Day(datum) + 1,Datum) Datum,
				isnull(GBDienstreiseMitarbeiter.km_privat, GBDienstreise.km_privat) km 
			from GBDienstreiseMitarbeiter
			join GBDienstreise on GBDienstreise.ID=#Dienstreise 
			join GBMitarbeiter on GBMitarbeiter.ID=#Mitarbeiter 
			where isnull(GBDienstreiseMitarbeiter.km_privat, GBDienstreise.km_privat) > 0
						and fahrer = 1
						" + whereClause + @"
		) d
		group by d.#Mitarbeiter,d.Datum
	) a
	PIVOT(
		sum(km)
		FOR MonatNr
		IN ([1],[2],[3],[4],[5],[6],[7],[8],[9],[10],[11],[12])
 	) pvt
) c
join
(
  /* Gesamttage der Farten pro Monat für ein Jahr */
	select #Mitarbeiter,Jahr, [1],[2],[3],[4],[5],[6],[7],[8],[9],[10],[11],[12]
	FROM
	(
		select #Mitarbeiter, year(datum) Jahr, month(datum) MonatNr, Count(km) Tage
		FROM (
			select 
				#Mitarbeiter, 
				cast(Datum as date) Datum,
				isnull(GBDienstreiseMitarbeiter.km_privat, GBDienstreise.km_privat) km 
			from GBDienstreiseMitarbeiter
			join GBDienstreise on GBDienstreise.ID=#Dienstreise 
			join GBMitarbeiter on GBMitarbeiter.ID=#Mitarbeiter 
			where isnull(GBDienstreiseMitarbeiter.km_privat, GBDienstreise.km_privat) > 0
						and fahrer = 1
						" + whereClause + @"
		) d
		group by d.#Mitarbeiter,d.Datum
	) a
	PIVOT(
		Count(Tage)
		FOR MonatNr
		IN ([1],[2],[3],[4],[5],[6],[7],[8],[9],[10],[11],[12])
 	) pvt
) b
on c.#Mitarbeiter= b.#Mitarbeiter and c.Jahr=b.Jahr
";
        }
    }
}

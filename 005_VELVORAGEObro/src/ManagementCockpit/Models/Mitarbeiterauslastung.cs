/*
 * Counts time entries per category for the current and previous Central European month, yielding
 * rows of category, month label and count.
 */
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class Mitarbeiterauslastung : TableManagementDescription
    {
        /// <summary>
        /// Counts time entries for the current and the previous month, split into order and
        /// non-order work. Both months apply the Info = 0 activity filter.
        /// </summary>
        private const string select = @"
select Art,Name, SUM(Anzahl) Anzahl
FROM
(
select CASE WHEN #Auftrag IS NULL THEN '{0}' ELSE '{1}' END AS Art, 1 Anzahl, '{2}' Name
from GBTagezeile firma_GBTagezeile

/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
JOIN GBTätigkeitsart infoFilter ON infoFilter.ID=firma_GBTagezeile.#Tätigkeitsart AND infoFilter.Info = 0

where month(Datum) = month(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND year(Datum) = year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))

union ALL

select CASE WHEN #Auftrag IS NULL THEN '{0}' ELSE '{1}' END AS Art, 1 Anzahl, '{3}' Name
from GBTagezeile firma_GBTagezeile

/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
JOIN GBTätigkeitsart infoFilter ON infoFilter.ID=firma_GBTagezeile.#Tätigkeitsart AND infoFilter.Info = 0
where month(Datum) = month(dateadd( MONTH, -1, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))) AND year(Datum) = year(dateadd( MONTH, -1, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')))
) stunden
group by stunden.Art,stunden.Name";

        public Mitarbeiterauslastung(IDataContext dataContext) : base(dataContext)
        {
            // {0} labels entries without an order and {1} labels entries with one, while {2} and
            // {3} label the current and previous month. UNION ALL keeps every entry as a 1, so
            // Anzahl is the number of entries, not hours; three order entries this month give one
            // row with Anzahl 3. Subtracting one month from January lands in December of the
            // previous year, so the year test still holds.
            SqlSource = string.Format(select, ml.ml_string(1930, "Sonstiges"), ml.ml_string(1659, "Auftragsbezogen"), ml.ml_string(12269, "Aktueller Monat"), ml.ml_string(4582, "Vormonat"));
        }
    }
}

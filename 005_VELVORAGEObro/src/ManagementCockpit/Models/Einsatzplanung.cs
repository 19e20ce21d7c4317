/*
 * Returns one row with the smallest and largest free-resource count among order appointments that
 * run now, or that start or end within the next seven days in Central European time. Within an
 * order appointment, each assigned resource counts 1, or 0 if the same resource has an overlapping
 * appointment without an order. MIN and MAX then span these per-appointment sums.
 */
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class Einsatzplanung : TableManagementDescription
    {
        /// <summary>
        /// Example: an order appointment with three resources, one of which also has an overlapping
        /// appointment without an order, sums 1+1+(1-1) = 2. AND binds before OR, so the first
        /// window test means now lies strictly inside the appointment. With no matching
        /// appointments, both columns come back NULL.
        /// </summary>
        const string select = @"SELECT MIN(Anzahl) MinAnzahl, Max(Anzahl) MaxAnzahl
FROM (
SELECT SUM (ISNULL(auftrag.Anzahl,0) - ISNULL(mitarbeiter.Anzahl,0)) Anzahl
FROM (

select GBTermin.ID,Datum_von,datum_bis,GBTerminRessource.#Ressource,1 as Anzahl
from GBTermin
join GBAuftrag firma_GBAuftrag on GBTermin.#Auftrag = firma_GBAuftrag.ID
join GBTerminRessource on GBTerminRessource.#Termin = GBTermin.ID
where CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') < Datum_bis AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') > Datum_von
OR (Datum_bis BETWEEN CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND dateadd(DAY,7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) )
OR (Datum_von BETWEEN CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND dateadd(DAY,7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) )

) auftrag 
left join(

select GBTermin.ID, Datum_von ,datum_bis, GBTerminRessource.#Ressource, 1 as Anzahl
from GBTermin
join GBTerminRessource on GBTerminRessource.#Termin = GBTermin.ID
where #Auftrag is null
AND (CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') < Datum_bis AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') > Datum_von
OR (Datum_bis BETWEEN CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND dateadd(DAY,7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) )
OR (Datum_von BETWEEN CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND dateadd(DAY,7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) ))

) mitarbeiter on mitarbeiter.#Ressource=auftrag.#Ressource AND (auftrag.Datum_von < mitarbeiter.Datum_von AND auftrag.Datum_bis > mitarbeiter.Datum_bis
OR auftrag.Datum_von BETWEEN mitarbeiter.Datum_von AND mitarbeiter.Datum_bis
OR auftrag.Datum_bis BETWEEN mitarbeiter.Datum_von AND mitarbeiter.Datum_bis)
group by auftrag.ID
) b";

        public Einsatzplanung(IDataContext dataContext) : base(dataContext)
        {
            SqlSource = select;
            Execute = "Einsatzplanung";
        }
    }
}

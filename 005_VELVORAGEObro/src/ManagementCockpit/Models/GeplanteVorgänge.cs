/*
 * Counts operations planned from now to five days ahead in Central European time, giving one row
 * per planned day, operation kind and assigned user.
 */
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class GeplanteVorgänge : TableManagementDescription
    {
        /// <summary>
        /// Name joins the user and kind short names with a pipe. For example, two operations of
        /// kind X planned tomorrow for user AB give one row with Name AB|X and Anzahl 2.
        /// </summary>
        const string select = @"
SELECT cast(Geplant as DATE) Datum,
	firma_GBBenutzer.Kurzname + '|' + GBVorgangsart.Kurzname as Name,
	GBVorgangsart.Kurzname VorgangsartKurzname, 
	GBVorgangsart.Name as Vorgangsart,
	firma_GBBenutzer.Kurzname BenutzerKurzname, 
	firma_GBBenutzer.Name Benutzer, 
	COUNT(GBVorgang.ID) Anzahl
FROM GBVorgang
join GBVorgangsart on GBVorgangsart.ID=GBVorgang.#Vorgangsart
join GBBenutzer firma_GBBenutzer on firma_GBBenutzer.ID=gbvorgang.#Benutzer#Bearbeiter
WHERE Geplant BETWEEN CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND dateadd(DAY,5, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
group by cast(Geplant as DATE), GBVorgangsart.Kurzname, GBVorgangsart.Name,firma_GBBenutzer.Kurzname, firma_GBBenutzer.Name
";

        public GeplanteVorgänge(IDataContext dataContext) : base(dataContext)
        {
            SqlSource = string.Format(select, new AdressDataManager().FirmaOderPersonOhneLF);
            Execute = "Tagebuch";
        }
    }
}

/*
 * Lists operations of kind 1 from the previous and current calendar year with their order type
 * name and date, and flags each row 0/1 in Vorjahr and Aktuell. The year comes from the server
 * clock converted to Central European time, so a record from last year gets Vorjahr 1 and Aktuell
 * 0.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class Auftragseingang : TableManagementDescription
    {
        private const string selectAuftragseingang = @"
select GBAuftragsart.Name, 
CASE WHEN year(GBVorgang.Datum) = year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))-1 THEN 1 ELSE 0 END Vorjahr,
CASE WHEN year(GBVorgang.Datum) = year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) THEN 1 ELSE 0 END Aktuell,
GBVorgang.Datum,
#auftragsart 
from GBVorgang
join GBAuftrag firma_GBAuftrag ON firma_GBAuftrag.ID=GBVorgang.#Auftrag
join GBAuftragsart ON firma_GBAuftrag.#Auftragsart = GBAuftragsart.ID
WHERE #Vorgangsart=1 AND year(GBVorgang.Datum) between YEAR(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))-1 AND year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
";

        public Auftragseingang(IDataContext dataContext) : base(dataContext) 
        {
            // The firma_GBAuftrag alias in the query is the hook FirmaSelectConverter uses to
            // splice in its company filter join.
            SqlSource = selectAuftragseingang;
            Execute = "Auftragseingangskontrolle";
        }
    }
}

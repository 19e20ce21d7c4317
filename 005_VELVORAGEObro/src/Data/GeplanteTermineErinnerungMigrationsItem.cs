/*
 * Adds a saved search named "Geplante Termine" to the search query container read from the
 * database, using the reminder migration base.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;

namespace VELVORA.GEObüro.Data
{
    public class GeplanteTermineErinnerungMigrationsItem : ErinnerungsMigrationsItem
    {
        public GeplanteTermineErinnerungMigrationsItem(Guid guid)
            : base(guid, "Anlegen der Erinnerungen für geplante Termine.")
        {
        }

        protected override void ProcessMigration()
        {
            SuchabfragenContainer container = SuchabfragenContainer.GetSuchAbfragenContainerFromDatabase();
            // The query lists unconfirmed appointments for the resource $MID$ whose resource is
            // not locked (a null gesperrt counts as unlocked). An appointment qualifies if it
            // starts in the future or belongs to a series whose end, read from the End attribute
            // of its RecurrenceInfo XML, lies in the future. "Now" is the server time converted to
            // Central European Standard Time.
            AddToContainer(container, "Geplante Termine",
@"
SELECT GBTermin.ID, #Termin,#Terminart,#Mitarbeiter#erzeugt_von,erzeugt, 
	Convert(varchar,Datum_von,104) + ' - ' + Convert(varchar,Datum_von,108) Datum_von , 
	Convert(varchar,Datum_bis,104) + ' - ' + Convert(varchar,Datum_bis,108) Datum_bis, 
	#Auftrag
FROM GBTermin
left join (
	SELECT ID, Convert( datetime, CAST(RecurrenceInfo AS xml).value('(/RecurrenceInfo/@Start)[1]', 'nvarchar(30)'),101) AS RecurrenceStart, 
	Convert( datetime, CAST(RecurrenceInfo AS xml).value('(/RecurrenceInfo/@End)[1]', 'nvarchar(30)'),101) AS RecurrenceEnd
	FROM GBTermin
	WHERE RecurrenceInfo IS NOT NULL
) serientermine ON serientermine.ID = GBTermin.ID
join GBTerminRessource ON GBTerminRessource.#Termin=GBTermin.ID
join gbressource ON gbressource.ID=GBTerminRessource.#Ressource
WHERE bestätigt=0 AND #Ressource=$MID$ AND ISNULL(GBRessource.gesperrt,0) = 0 AND (
	GBTermin.Datum_von > CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')  	
	OR serientermine.RecurrenceEnd > CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')  	
)");
        }
    }
}

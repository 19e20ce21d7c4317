/*
 * Builds the script that anonymizes addresses in a named database. It overwrites the personal
 * columns of the GBAdresse rows it selects, with NULL, ANONYMISIERT or 00000, and stamps the
 * change and anonymization times. It then deletes the communication rows and user-data rows of the
 * same addresses.
 */
namespace VELVORA.GEObüro.Data.Queries
{
    public class GBAdresse
    {
        public const string BsPortalBw_RecipientId = "RecipientId";
        public static string AnonymisiereGBAdresse(string whereIn, string dbName)
        {
            // Doubles ']' so the name stays inside its brackets; 'A]B' becomes [A]]B].
            dbName = dbName?.Replace("]", "]]");
            // whereIn is pasted verbatim after ID, #Adresse and _#Adresse, so it must be a
            // complete predicate tail such as 'IN (1,2)'. The doubled braces come out as a literal
            // {0}, which has to be replaced before the script can run.
            return $@"
UPDATE [{dbName}].dbo.GBAdresse
SET
Kurzname = null,
Anrede = null,
Name1 = null,
Name2 = null,
Name3 = null,
Name4 = null,
Name5 = null,
Strasse = null,
Kundennummer = null,
Briefanrede = null,
GebDatum = null,
GebName = null,
GebOrt = null,
Postfach = null,
PostfachPLZ = null,
PostfachOrt = null,
#Funktion = null,
Datum_geändert = CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),
#PAnrede = null,
#Titel = null,
Vorname = null,
Nachname = null,
#PAnrede#PAnrede2 = null,
#Titel#Titel2 = null,
Vorname2 = null,
Nachname2 = null,
Firma = 'ANONYMISIERT',
Abteilung = null,
Hausnr = null,
#Land = null,
#Bundesland = null,
AnredeAlt = null,
SEPASignature = null,
B2B = null,
PLZ = '00000',
Ort = 'ANONYMISIERT',
Datum_anonymisiert = CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),
#Benutzer_#anonymisiert={{0}}
WHERE ID {whereIn};

delete from [{dbName}].dbo.GBAdresseKommunikation
WHERE #Adresse {whereIn};

delete from [{dbName}].dbo.GBAdresseUserDaten
WHERE _#Adresse {whereIn};
			";
        }

    }
}

using System.Collections.Generic;

namespace VELVORA.GEObüro.Data.Queries
{
    public class GBBenutzereinstellungen
    {
        /// <summary>
        /// Löschen der Spalte für Benutzereinstellungen mit einem bestimmtne Namen
        /// </summary>
        /// <param name="name">z.B. "GBAuftrag"</param>
        /// <returns></returns>
        public static string Delete(string name)
        {
            // Only the Data value is cleared; the row itself stays.
            var escapedName = name?.Replace("'", "''");
            //Data Spalte wird geleert
            return $@"
UPDATE GBBenutzereinstellungen
SET Data=NULL
WHERE Name='{escapedName}';";
        }

        /// <summary>
        /// Spalte Data auslesen für einen bestimmten Namen und dabei den Namen aus GBBenutzer holen
        /// Die Verknüpfung geschieht über die ID aus GBBenutzereinstellungen → #Benutzer und GBBenutzer → ID
        /// Mit INNER JOIN, da wir nur die Zeilen mit Benutzereinstellungen haben wollen, die auch GBBenutzereinstellungen haben.
        /// benötigt zum Importieren von alten Benutzereinstellungen in die GBBenutzereinstellungenDetails
        /// </summary>
        /// <param name="tabellenName">z.B. GBSDokument</param>
        /// <returns>Name, Data einer Tabelle</returns>
        public static string SelectNameData(string tabellenName)
        {
            // NOLOCK reads may see uncommitted data. This is accepted here because the query only
            // reads old settings for import. Settings with no matching user are dropped by the
            // inner join.
            var escapedTabellenName = tabellenName?.Replace("'", "''");
            return $@"
Select GBBenutzer.Name, GBBenutzereinstellungen.Data
From GBBenutzereinstellungen WITH (NOLOCK)
INNER JOIN GBBenutzer WITH (NOLOCK) ON GBBenutzereinstellungen.#Benutzer = GBBenutzer.ID
where GBBenutzereinstellungen.name = '{escapedTabellenName}'
";
        }

        /// <summary>
        /// benötigt zur Konvertierung um Roaming-Settings einzulesen (Version 4.1.3.21)
        /// moegliches Problem: zu lange Strings => Data ist ein Ntext Datentyp und wird mit einem OleDataReader ausgelesen,
        /// </summary>
        /// <param name="tabellenName"></param>
        /// <returns></returns>
        public static string SelectData(string tabellenName)
        {
            // Returns the row ID so that detail rows can refer to it as #Benutzereinstellungen.
            var escapedTabellenName = tabellenName?.Replace("'", "''");
            return $@"
Select ID, Data
From GBBenutzereinstellungen WITH (NOLOCK)
where GBBenutzereinstellungen.name = '{escapedTabellenName}'
";
        }
        /// <summary>
        /// type in GBBenutzereinstellungenDetails: "String", "Int", "DateTime", 
        /// <br/>
        /// </summary>
        /// <param name="identifier">namespace + tabellenname + / spaltenname (z.B. GridSettings/GBSDokument/Betreff)</param>
        /// <param name="benutzerEinstellungenId"></param>
        /// <param name="name">NAME aus GBBenutzereinstellungen</param>
        /// <param name="control">SpaltenName</param>
        /// <param name="type"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static (string,object[]) InsertIntoGBBenutzereinstellungenDetails(string identifier, int benutzerEinstellungenId, string name, string control, string type, string data)
        {
            // The order must match the ? placeholders: Identifier, #Benutzereinstellungen, Name,
            // Control, DataType, Data. OLE DB binds parameters by position only.
            var objects = new List<object>();
            objects.Add(identifier);
            objects.Add(benutzerEinstellungenId);
            objects.Add(name);
            objects.Add(control);
            objects.Add(type);
            objects.Add(data);

            return ($@"
INSERT INTO [dbo].[GBBenutzereinstellungenDetails]
           ([Identifier]
           ,[#Benutzereinstellungen]
           ,[Name]
           ,[Control]
           ,[DataType]
           ,[Data])
     VALUES (?,?,?,?,?,?);
", objects.ToArray());
        }
    }
}

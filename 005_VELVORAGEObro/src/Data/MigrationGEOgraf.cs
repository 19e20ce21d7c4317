/*
 * Registers three GEOgraf migrations under fixed GUID keys. One creates the project and history
 * tables and links GBVorgang to the history, one inserts four Vorgangsarten with the fixed IDs
 * 10000 to 10003, and one adds saved search queries over open Vorgänge of types 10000 and 10001.
 * That last query migration depends on the IDs written by the second one.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Linq;


namespace VELVORA.GEObüro.Data
{
    // Migrationen

    public class MigrationGEOgraf : IMigration
    {
        /// <summary>
        /// Entries are added in the sequence shown, so the reminder item comes after the
        /// Vorgangsarten whose IDs its queries use.
        /// </summary>
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("FA7F4B3D-C0EE-4889-A5C5-BDD700D16805", GEOgrafTabellenAnlegen);
            dictionary.Add("AE200E9A-C7C4-4B70-B9CA-1941689F67CD", GEOgrafVorgangsartenAnlegen);
            dictionary.Add("555AAFBB-C644-41BB-A52D-4B8CC122EF7C", CreateGeografVorgangsErinnerungen); 
        }

        private MigrationItem CreateGeografVorgangsErinnerungen(Guid guid)
        {  return new GEOgrafErinnerungsMigrationsItem(guid);    }

        private MigrationItem GEOgrafTabellenAnlegen(Guid guid)
        {
            // The statements must run in this order: GBGEOgrafHistorie references
            // GBGEOgrafProjekt, and the new GBVorgang column references GBGEOgrafHistorie. Datum
            // defaults to the current time converted to Central European time, cut to whole
            // seconds by datetime2(0) and stored as SMALLDATETIME with minute precision.
            string sqlScript1 = @"
CREATE TABLE dbo.GBGEOgrafProjekt(
	ID int not null IDENTITY PRIMARY KEY,
	Name nvarchar(100),
	Pfad nvarchar(500)
);

CREATE TABLE dbo.GBGEOgrafHistorie(
	ID INT NOT NULL IDENTITY PRIMARY KEY,
	Name nvarchar(20),
	#GEOgrafProjekt INT FOREIGN KEY REFERENCES GBGEOgrafProjekt (ID) NOT NULL,
	Datum SMALLDATETIME NOT NULL DEFAULT CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),
	Benutzer NVARCHAR(100) NOT NULL
);

ALTER TABLE GBVorgang
ADD #GEOgrafHistorie INT FOREIGN KEY REFERENCES GBGEOgrafHistorie (ID);
";

            return new SQLMigrationItem(guid,
                "Anlegen der GEOgraftabellen.",
                new[] { sqlScript1 }, null, null);
        }

        private MigrationItem GEOgrafVorgangsartenAnlegen(Guid guid)
        {
            // string.Format fills {0}–{3} with the explicit IDs 10000–10003 and {4}–{7} with the
            // same IDs, so each new Name is listed in GBSchreibschutz. The old maximum ID is read
            // before the explicit inserts, and reseeding to it keeps later rows numbered from that
            // maximum plus one.
            string sqlScript1 = string.Format( @"
DECLARE @idmax INT;
SELECT @idmax=MAX (ID) FROM GBVorgangsart;

SET IDENTITY_INSERT GBVorgangsart ON;

INSERT INTO GBVorgangsart(ID, Kurzname,Name,Dokumentablage,gesperrt)
VALUES({0},'XNAS','NAS-Daten',1,0);

INSERT INTO GBVorgangsart(ID, Kurzname,Name,Dokumentablage,gesperrt)
VALUES({1},'XRED','Rechnungsdaten',1,0);

INSERT INTO GBVorgangsart(ID, Kurzname,Name,Dokumentablage,gesperrt)
VALUES({2},'XXML','XML-Schriftverkehr',1,0);

INSERT INTO GBVorgangsart(ID, Kurzname,Name,Dokumentablage,gesperrt)
VALUES({3},'XEXP','GEOgraf-Export',1,0);

SET IDENTITY_INSERT GBVorgangsart OFF;

DBCC CHECKIDENT (""dbo.GBVorgangsart"", RESEED, @idmax);

INSERT INTO GBSchreibschutz (Tabelle,Spalte,Zeile)
VALUES ('GBVorgangsart','Name',{4});
INSERT INTO GBSchreibschutz(Tabelle,Spalte,Zeile)
VALUES ('GBVorgangsart','Name',{5});
INSERT INTO GBSchreibschutz(Tabelle,Spalte,Zeile)
VALUES ('GBVorgangsart','Name',{6});
INSERT INTO GBSchreibschutz(Tabelle,Spalte,Zeile)
VALUES ('GBVorgangsart','Name',{7});
			",10000,10001,10002,10003, 10000,10001,10002,10003);

            return new SQLMigrationItem(guid,
                "Anlegen der GEOgraf-Vorgangsarten.",
                new[] { sqlScript1}, null, null );
        }

        
        public class GEOgrafErinnerungsMigrationsItem : ErinnerungsMigrationsItem
        {
            public GEOgrafErinnerungsMigrationsItem(Guid guid) : base(guid, "Anlegen der Erinnerungen für GEOgrafImport.")
            {
            }

            /// <summary>
            /// The queries select open Vorgänge (ENDE IS NULL) of types 10000 (NAS-Daten) and 10001
            /// (Rechnungsdaten), which are the IDs inserted by GEOgrafVorgangsartenAnlegen.
            /// </summary>
            protected override void ProcessMigration()
            {
                var suchabfragenContainer = SuchabfragenContainer.GetSuchAbfragenContainerFromDatabase();

                AddToContainer(suchabfragenContainer, "NAS-Daten importieren",@"select #Auftrag,Datum,Frist,Bemerkung  from gbvorgang  where ENDE IS NULL and #vorgangsart=10000" );
                AddToContainer(suchabfragenContainer, "Rechnungen schreiben", @"select #Auftrag,Datum,Frist,Bemerkung  from gbvorgang  where ENDE IS NULL and #vorgangsart=10001");
            }
        }

    }
}

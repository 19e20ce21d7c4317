/*
 * Registers two 4.2.1 steps. The first is a file step that copies four bundled SQL statistics
 * files into the configured statistics directory. The second is an SQL step that grants SELECT to
 * public on user tables and views. The copy step reads the statistics path from
 * GEObüroMain.GBEinstellungen before it clears those settings, so the loop still uses the path
 * that was read beforehand.
 */
using System;
using System.IO;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_4_2_1 : IMigration
    {

        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("B7E6BB26-A530-4C34-BCEF-66A98B444699", CopyMMCStatistiken);
            dictionary.Add("8E3E1C8D-FDC3-4FE8-BF6F-77BE2B583126", GrantSelectionRightsToPublicOnGBMigration);
        }

        private MigrationItem CopyMMCStatistiken(Guid guid)
        {
            return new CopyMmcStatistikItem(guid);
        }

        /// <summary>
        /// A MigrationItem that runs no SQL; all of its work is in ProcessMigration.
        /// </summary>
        public class CopyMmcStatistikItem : MigrationItem
        {
            public CopyMmcStatistikItem(Guid guid) : base(guid, "Kopieren der MMC-Statistiken ins Statistikverzeichnis.")
            {}

            /// <summary>
            /// The source folder is Demo\Statistik below the application's base directory. Files
            /// that already exist in the target are left untouched, so a user's edited copies
            /// survive.
            /// </summary>
            protected override void ProcessMigration()
            {
                // Pfad für die mitgelieferten, SQL-basierten MMC-Statistiken
                var demoStatistikPfad = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Demo\Statistik");

                // Pfad für das Statistikverzeichnis
                var statistikPfad = GEObüroMain.GBEinstellungen.Statistikpfad;

                // Einstellungen löschen, damit nach diesem Update ein Neuladen der 
                // Einstellungen aus der Datenbank erzwungen wird. Das muss jetzt erfolgen,
                // da hier z. B. der Statistikpfad vorbelegt wird (falls dieser noch nicht gesetzt war).
                GEObüroMain.GBEinstellungen = null;

                // Die vier MMC-Statistiken
                var datenDateien = new [] { "nicht abgerechnete Stunden älter als n Monate", "Umsatz Auftraggeber- Hauptadressen","Umsatz Kostenträger- Hauptadressen", "Forderungsverluste" };

                // Each name gets ".sql" appended and is used unchanged in both folders, for
                // example "Forderungsverluste" becomes Forderungsverluste.sql.
                foreach (var datenDatei in datenDateien)
                {
                    // Dateinamen kompilieren
                    var dateiName = $"{datenDatei}.sql";

                    // Komplette Pfade ermitteln
                    var quellDatei = Path.Combine(demoStatistikPfad, dateiName);
                    var zielDatei = Path.Combine(statistikPfad, dateiName);

                    // Datei nur kopieren, falls diese noch nicht existiert (z.B. beim Neuinstallieren)
                    if (!File.Exists(zielDatei))
                    {
                        // Passing false means File.Copy throws instead of overwriting if the
                        // target has appeared in the meantime. A missing source file also throws,
                        // which ends the step.
                        File.Copy(quellDatei, zielDatei, false);
                    }
                }
            }
        }

        private MigrationItem GrantSelectionRightsToPublicOnGBMigration(Guid guid)
        {
            // COALESCE turns the NULL start value into an empty string, so the GRANT texts are
            // concatenated into one batch. For example, the unfinished tables dbo.A and dbo.B give
            // "GRANT SELECT ON OBJECT::[dbo].[A] TO public; GRANT SELECT ON OBJECT::[dbo].[B] TO
            // public; ". Objects are skipped only if their name is already among the objects on
            // which public holds SELECT, and the schema is not compared.
            return new SQLMigrationItem(guid, "Erteilt das SELECT recht für den public-Benutzer auf allen Views und Tabellen von GEObüro.",
@"
			declare @rechteInsertStatement nvarchar(max);
			select @rechteInsertStatement = COALESCE(@rechteInsertStatement,'') + CONVERT(nvarchar(max),TabellenMitRechten.sqlString) from (select 'GRANT SELECT ON OBJECT::[' + s.name + '].[' + o.name + '] TO public; ' as sqlString 
			from sys.all_objects o 
			inner join sys.schemas s
				on	o.schema_id = s.schema_id 
			where is_ms_shipped = 0 
			and type in ('U','V') 
			and o.name not in 
				(select o.NAME
				from    sys.database_permissions p
				left    OUTER JOIN sys.all_objects o
					on     p.major_id = o.OBJECT_ID
				inner   JOIN sys.database_principals dp
					on     p.grantee_principal_id = dp.principal_id
				where dp.name = 'public' 
					and o.is_ms_shipped = 0 
					and o.type in ('U','V') 
					and p.permission_name = 'SELECT')) TabellenMitRechten;
			exec(@rechteInsertStatement);
			");
        }
    }
}

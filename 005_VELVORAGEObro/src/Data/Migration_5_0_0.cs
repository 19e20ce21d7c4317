/*
 * Builds the schema steps for this release and decides at registration time which ones to include.
 * Three SQL steps are always added. The postal-code import is added only on servers that pass the
 * SQL 2014 check. When the connected login is sysadmin, it is a file copy followed by a bulk load.
 * Otherwise an info step is added that cancels itself. A restricted database user for the mobile
 * web app is added only when that license module is active and the connection string is not an
 * Azure one.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Data.OleDb;
using System.Collections.Generic;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Data
{
    public class Migration_5_0_0 : IMigration
    {
        /// <summary>
        /// Login and user name shared by every statement in CreateGEObüroWebUser, so the drop,
        /// create, role and permission calls all target the same principal.
        /// </summary>
        private const string STR_GEObüroWebApp = "GEObüroMobile";

        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("02939E54-2230-4434-A759-14A361158BAA", BenutzerOnlineFlagHinzufügen);
            dictionary.Add("49421EC4-6169-404D-9B64-3378D9A8A8B7", MakeBookmarkNameAndTableIdNotNullable);
            dictionary.Add("18AAA9C2-ADD1-48B8-86F8-1870FE57A7A0", AddPlzDatenTable);

            // The connection's server version gates the whole import branch. On older servers
            // neither the copy, the load nor the info item is registered.
            if (ConnectionVerifier.IsMinSQL2014(GBDB.Connection))
            {
                // The copy step is registered before ReadPlzDaten, which reads the two files the
                // copy step writes into the server file directory.
                if (GBDB.Instance.IsSysAdmin)
                {
                    dictionary.Add("412F3F35-A330-4B4F-B560-87FA7E27B058", guid => new PlzImportMigration(guid));
                    dictionary.Add("D9583754-27D8-471C-9793-C98F13A8A1D4", ReadPlzDaten);
                }
                else
                {
                    // The step's action shows the requirement to the user and then throws
                    // CancelMigrationItemException with the item itself, so this item ends as
                    // cancelled rather than completed.
                    dictionary.Add("49BA8C4F-B5D5-437D-A013-9BDD1D31A9E2", guid => new DefaultMigrationItem(
                        guid,
                        "Plz Import Info",
                        item =>
                        {
                            CoreFactory
                                .CreateUserCommunicator()
                                .Info(
                                    "Importieren der PLZ-Daten",
@"Für das Importieren der Plz-Daten muss der am Server angemeldete Benutzer 
zwingend die 'sysadmin' Berechtigung haben.

Bitte führen Sie GEObüro als Administrator auf dem SQL-Server-Rechner aus oder 
hinterlegen Sie in der Udl-Datei einen Benutzer, der im SQL-Server das
Recht 'sysadmin' besitzt.");
                            throw new CancelMigrationItemException(item);
                        }));
                }
            }

            // Both conditions are evaluated once while the dictionary is filled, so the user step
            // exists only for BSMOBILE licenses on connections that IsAzureConnection rejects.
            if (GEObüroMain.LizenzManager.Module.BSMOBILE && !GbConnectionStringBuilder.IsAzureConnection(GBDB.Connection.ConnectionString))
            {
                dictionary.Add("D4DD3826-2BC2-4602-A328-4D4887E0691B", CreateGEObüroWebUser);
            }
        }

        /// <summary>
        /// NOT NULL with DEFAULT 0 lets SQL Server fill every existing GBBenutzer row with 0, so no
        /// user has WebApp enabled right after the change.
        /// </summary>
        private MigrationItem BenutzerOnlineFlagHinzufügen(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Flag zum freischalten der WebApp für Benutzer hinzugefügt.",
                new[]
                {
@"
ALTER TABLE dbo.GBBenutzer
ADD WebApp BIT NOT NULL DEFAULT 0;
"
                },
                null,
                null);
        }

        /// <summary>
        /// The statements start by dropping and re-creating the user, so the result does not depend
        /// on an earlier state. The user is then taken out of db_owner and given db_datareader for
        /// read access. Update is granted on three tables. DENY on the billing tables takes
        /// precedence over role-granted permissions, so db_datareader cannot expose them.
        /// </summary>
        private MigrationItem CreateGEObüroWebUser(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "GEObüro Mobile Benutzer auf dem SQL-Server anlegen.",
                new[]
                {
                    User.Drop(STR_GEObüroWebApp),
                    User.Create(STR_GEObüroWebApp, "YOUR_MOBILE_USER_PASSWORD"),
                    User.DropFromRoleMember(STR_GEObüroWebApp, "db_owner"),
                    User.AddToRoleMember(STR_GEObüroWebApp, "db_datareader"),
                    Grant.Update(STR_GEObüroWebApp, "dbo.GBBookmark"),
                    Grant.Update(STR_GEObüroWebApp, "dbo.GBAuftrag"),
                    Grant.Update(STR_GEObüroWebApp, "dbo.GBAdresse"),
                    Deny.All(STR_GEObüroWebApp, "dbo.GBBuchung"),
                    Deny.All(STR_GEObüroWebApp, "dbo.GBRechnung"),
                    Deny.All(STR_GEObüroWebApp, "dbo.GBEingangsrechnung"),
                    Deny.All(STR_GEObüroWebApp, "dbo.GBRechnungsdaten"),
                    Deny.All(STR_GEObüroWebApp, "dbo.GBRechnungsdatenArtikelstamm"),
                    Deny.All(STR_GEObüroWebApp, "dbo.GBRechnungsmodul"),
                    Deny.All(STR_GEObüroWebApp, "dbo.GBÜberweisung"),
                    Deny.All(STR_GEObüroWebApp, "dbo.GBArtikelstamm"),
                    Deny.All(STR_GEObüroWebApp, "dbo.GBAngebot")
                },
                null,
                null);
        }

        /// <summary>
        /// Altering a column to NOT NULL fails in SQL Server if any existing row holds NULL in it.
        /// The two columns are changed in separate statements.
        /// </summary>
        private MigrationItem MakeBookmarkNameAndTableIdNotNullable(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "GBBookmark Name und TabletName dürfen nicht leer sein",
                new[]
                {
                    @"
ALTER TABLE dbo.GBBookmark
ALTER COLUMN [Name] varchar(400) NOT NULL;
",
@"
ALTER TABLE dbo.GBBookmark
ALTER COLUMN [TableName] varchar(400) NOT NULL;
"
                },
                null,
                null);
        }

        /// <summary>
        /// The table is dropped first if a table of that name exists, so running the step again
        /// yields a fresh, empty GBPlzDaten with the column layout below.
        /// </summary>
        private MigrationItem AddPlzDatenTable(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Anlegen der PLZ-Daten-Tabelle.",
                new[]
                {
                    @"
IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES
           WHERE TABLE_NAME = N'GBPlzDaten')
BEGIN
	DROP TABLE dbo.GBPlzDaten;
END
",
@"
CREATE TABLE dbo.[GBPlzDaten](
	[ORT_NAME] [varchar](37) NOT NULL,
	[ORTSTEIL_NAME] [varchar](44) NULL,
	[POSTLEITZAHL] [char](5) NOT NULL,
	[STRASSE_NAME] [varchar](47) NULL,
	[LAT] [decimal](8, 5) NOT NULL,
	[LON] [decimal](8, 5) NOT NULL
);
"
                },
                null,
                null);
        }

        /// <summary>
        /// Single quotes are doubled so the path can sit inside the quoted T-SQL literals. For
        /// example, C:\O'Data becomes C:\O''Data. A null directory becomes an empty string, which
        /// gives the file path \PlzDaten.dat.
        /// </summary>
        private MigrationItem ReadPlzDaten(Guid guid)
        {
            var serverFileDirectory = (GBDB.ServerFileDirectory ?? string.Empty).Replace("'", "''");

            // The first statement loads PlzDaten.dat into GBPlzDaten, using PlzDaten.fmt as the
            // format file. Both paths are resolved on the SQL Server machine. The second statement
            // runs RMDIR /S /Q through xp_cmdshell, removing the directory and everything in it
            // without prompting.
            return new OleDb.SQLMigrationItem(
                guid,
                "Aktualisieren der PLZ-Daten.",
                new[]
                {
@"
BULK INSERT [GBPlzDaten]  
   FROM '" + serverFileDirectory + "\\" + PlzImportMigration.STR_Dat + @"'   
   WITH (FORMATFILE = '" + serverFileDirectory + "\\" + PlzImportMigration.STR_Fmt + @"'); 
",
@"EXEC master..xp_cmdshell 'RMDIR """ + serverFileDirectory + "\" /S /Q'"
                },
                null,
                null);
        }

        /// <summary>
        /// A nested transfer step that supplies the two import files to the base class. Their names
        /// come from the constants that ReadPlzDaten also uses, so the copied and the loaded file
        /// names match.
        /// </summary>
        private class PlzImportMigration : TransferFileToDbMigration
        {
            public const string STR_Dat = "PlzDaten.dat";
            public const string STR_Fmt = "PlzDaten.fmt";

            public PlzImportMigration(Guid guid) : base(guid, "PLZ-Daten auf den Server kopieren.")
            {
            }

            /// <summary>
            /// Yields one name/bytes pair per file, data file first. Each file's content is read
            /// through GetFileData from the resource name "VELVORA.Migration.Plz." followed by the
            /// file name.
            /// </summary>
            protected override IEnumerable<Tuple<string, byte[]>> GetFiles()
            {
                foreach (var item in new[] { STR_Dat, STR_Fmt })
                {
                    yield return new Tuple<string, byte[]>(item, GetFileData("VELVORA.Migration.Plz." + item));
                }
            }
        }
    }
}

/*
 * Runs the application's startup sequence in a fixed order: it checks group membership and the SQL
 * Server version, migrates the database, trims old log entries, runs an Ngen step, sets up
 * logging, logs the start, creates working folders and finally runs data maintenance. Failed
 * access or server checks throw ApplicationException. A failed conversion or migration throws
 * SilentException. Startup parameters are created lazily and are read only on the migration path.
 * The static DisableMigration flag skips that whole path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Extensions;
using VELVORA.Core.IO;
using VELVORA.Core.Types;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using NLog;
using NLog.Config;

namespace VELVORA.GEObüro
{
    public class StartManager : IStartManager
    {
        private readonly Lazy<IGEObüroParameter> _parameter;

        public StartManager(IServiceCreator<IGEObüroParameter> parameter)
        {
            // The creator is not called here but on the first read of Value, so with
            // DisableMigration set it may never be called at all.
            _parameter = new(() => parameter.Create());
        }

        public void Startup()
        {
            // Both checks run before Migrate, so a user outside the group or an unsupported server
            // stops startup before the database is changed.
            CheckBoxAdGroup();
            CheckSqlServerVersion();

            Migrate();
            // This must run before LogConfiguration: DeleteNLogEntries returns early once
            // LogManager.Configuration is set, and LogConfiguration sets it.
            DeleteNLogEntries();

            Ngen();

            LogConfiguration();
            LogApplicationStart();

            // Create Directories
            CreateDirectory(GEObüroMain.TempVerzeichnis);
            CreateDirectory(GEObüroMain.GBEinstellungen.Lohnpfad);

            GBDatenpflege.DoIt(true);
        }

        private void Ngen()
        {
            var ngen = new Ngen();
            ngen.GenerateWithHashLog("GEObüro.exe", new[] { "GEObüro.exe", "Terminkalender.exe", "Printmanager.exe",
                                "Tagelog.exe" }, "A", debug: true);
        }

        private static void CheckSqlServerVersion()
        {
            // The message text comes from ml_string by number, with the German text as the
            // fallback.
            if (!ConnectionVerifier.IsMinSQL2016(GBDB.Connection))
            {
                throw new ApplicationException(ml.ml_string(4903, "Ihr SQL Server wird nicht mehr unterstützt!\n" +
                    "Aktualisieren Sie bitte Ihren Datenbank-Server."));
            }
        }

        private void CheckBoxAdGroup()
        {
            var check = new AdGroupChecker(GBDB.Instance);
            if (!check.IsUserMemberOfGroup())
            {
                throw new ApplicationException("Sie sind nicht berechtigt GEObüro zu starten, da Sie nicht in " +
                    "der definierten System-Gruppe enthalten sind.\r\n" +
                    "Bitte wenden Sie sich an Ihre System-Administrator.");
            }
        }

        /// <summary>
        /// Löscht überflüssige Einträge aus der Tabelle NLogdb
        /// </summary>
		private void DeleteNLogEntries()
        {
            // Old rows are deleted only while no NLog configuration exists; if one is already
            // loaded, the table is left untouched.
            if (LogManager.Configuration != null)
            {
                return;
            }

            IDbConnector connector =
                GBDB.Instance;
            IGEObüroParameter param = GBForm.GEObüroParameter;

            var logController =
                new LogController(new LogRepository(connector, param));
            logController.DeleteNlogEntries();
        }

        private void LogConfiguration()
        {
            // Logging configurieren
            try
            {
                // The ??= keeps an existing configuration and creates an empty one only when none
                // exists, so the targets below are added to whatever is there.
                LogManager.Configuration ??= new LoggingConfiguration();

                NLogDatabaseConfigurator.AddDatabaseTarget(GBDB.Instance, !GEObüroMain.GBEinstellungen.LogTrimbleAnalyticsInDatabase);
                nlog.TrimbleAnalyticsConfigurator.AddTrimbleAnalyticsLogger();

                // Loggers created earlier pick up the added targets only after this call.
                LogManager.ReconfigExistingLoggers();
            }
            catch (Exception)
            {
            }
        }

        private void LogApplicationStart()
        {
            var logger = LogManager.GetCurrentClassLogger();
            logger.LogApplicationStart();
        }

        private void Migrate()
        {
            if (DisableMigration)
                return;

            // This is the first read of _parameter, so the parameter object is created here.
            bool admin = _parameter.Value.Admin;

            // If either step returns false, startup ends with SilentException instead of a message
            // box.
            if (!GBConvert.CheckConvert(admin))
                throw new SilentException();

            if (!GEObüroMain.Migrate(admin))
                throw new SilentException();

            ImportExternesProgrammFromRegistry();

            // Abrechnungsmodul-XML-Dateien anhand DB-Version und Programmversion in gestd-Ordner kopieren:
            CopyAbrechnungsmodulXmlFilesToInstall();

            UpdateDatabaseVersion();
        }

        private void CopyAbrechnungsmodulXmlFilesToInstall()
        {
            string basepath = GEObüroMain.GBEinstellungen.Basispfad;
            // The database version is read before UpdateDatabaseVersion runs, so the copy sees the
            // version stored before this start.
            string dbVersion = MigrationItemRepository.GetDbVersion(GBDB.Instance);
            string programmVersion = GetProgrammVersionForGBParameter();
            AbrechnungsmoduleUpdater.CopyXmlToInstall(basepath, dbVersion, programmVersion, GEObüroMain.GBEinstellungen);
        }

        private string GetProgrammVersionForGBParameter()
        {
            // The same string is passed to the XML copy and then written to the database as the
            // new version number.
            return _parameter.Value.ProductVersion.ToString();
        }

        private void UpdateDatabaseVersion()
        {
            MigrationItemRepository.AktualisiereVersionsnummer(GBDB.Instance, GetProgrammVersionForGBParameter());
        }

        private void ImportExternesProgrammFromRegistry()
        {
            var manager = new GEObüroExterneProgrammeManager(
                    new(() => GBDB.Instance));
            manager.TryImportExternesProgrammFromRegistry();
        }

        private void CreateDirectory(string path)
        {
            try
            {
                // No error is raised if the folder already exists. Other failures are shown as a
                // warning and startup continues.
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format(ml.ml_string(3196, "Beim Zuweisen des Pfades '{1}' ist ein Fehler aufgetreten:\n'{0}'\n" +
                        "Kontrollieren Sie Ihre Einstellungen!"),
                        ex.Message, path),
                    ml.ml_string(2210, "Fehler"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }

        /// <summary>
        /// Set this before Startup to skip conversion, migration, the registry import, the XML copy
        /// and the version update together.
        /// </summary>
        public static bool DisableMigration = false;
    }
}

/*
 * Runs the application startup sequence as a fixed chain of steps. The steps check access rights
 * and database version, migrate the database, prepare logging, generate native images, show the
 * license terms, log the start, create working directories and run data maintenance. The access
 * and version checks and a failed migration throw and stop startup. Startup continues past errors
 * in the license, logging and directory steps. The program parameters are created lazily, so the
 * service creator runs only when Migrate first reads them.
 */
using System;
using System.Windows.Forms;
using System.IO;

using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Exceptions;
using VELVORA.Core.NLog;
using VELVORA.Core.Extensions;
using VELVORA.Core.Data;

using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Windows.Forms;

using Autofac;
using NLog;
using VELVORA.GEObüro.nlog;

using Autofac.Features.OwnedInstances;
using VELVORA.GEObüro.IO;
using VELVORA.Core.IO;

namespace VELVORA.GEObüro {
	public class StartManager : IStartManager {
		/// <summary>
		/// Set to true to skip database migrations during startup.
		/// </summary>
		public static bool DisableMigration = false;

		private readonly Lazy<IGEObüroParameter> parameter;
		private readonly Lazy<Lizenzbestimmungen> lizenzbestimmungen;

		public StartManager(IServiceCreator<IGEObüroParameter> parameter, Lazy<Lizenzbestimmungen> lizenzbestimmungen) {
			this.lizenzbestimmungen = lizenzbestimmungen;

			// The wrapped Create call runs at most once, on first access to parameter.Value.
			this.parameter = new Lazy<IGEObüroParameter>(() => parameter.Create());
		}

		public void Startup() {
			// Group membership is checked before the database version. A user outside the group
			// therefore gets the permission error before any other check runs.
			CheckBoxAdGroup();
			CheckDbVersion();

			Migrate();

			// This must run before LogConfiguration, because it acts only while
			// LogManager.Configuration is still null, and LogConfiguration always assigns one.
			DeleteNLogEntries();

			Ngen();

			OpenLizenzbestimmungen();

			LogConfiguration();

			LogApplicationStart();

			CreateDirectory(GEObüroMain.TempVerzeichnis);
			CreateDirectory(GEObüroMain.GBEinstellungen.Lohnpfad);

			GBDatenpflege.DoIt(true);
		}

		private void Ngen() {
			var builder = new Ngen();
			builder.GenerateWithHashLog("GEObüro.exe", new[] { "GEObüro.exe", "Terminkalender.exe", "Printmanager.exe", "Tagelog.exe" }, "A", true);
		}

		private static void CheckDbVersion() {
			if(!ConnectionVerifier.IsMinSQL2016(GBDB.Connection)) {
				throw new ApplicationException(VELVORA.GEObüro.ML.ml.ml_string(4903, "Ihr SQL Server wird nicht mehr unterstützt!\nAktualisieren Sie bitte Ihren Datenbank-Server."));
			}
		}

		private void CheckBoxAdGroup() {
			var checker = new AdGroupChecker(GBDB.Instance);
			if(!checker.IsUserMemberOfGroup()) {
				throw new ApplicationException("Sie sind nicht berechtigt GEObüro zu starten, da Sie nicht in der definierten System-Gruppe enthalten sind.\r\nBitte wenden Sie sich an Ihre System-Administrator.");
			}
		}

		/// <summary>
		/// Opens the license terms only if they exist and the user has not seen them yet. Any error
		/// is swallowed so that startup goes on.
		/// </summary>
		private void OpenLizenzbestimmungen() {
			try {
				if(!lizenzbestimmungen.Value.Exist())
					return;

				if(lizenzbestimmungen.Value.HasUserSeen())
					return;

				lizenzbestimmungen.Value.Open();
			} catch(Exception) {
				// Ignore
			}
		}

		private void DeleteNLogEntries() {
			if(LogManager.Configuration != null)
				return;

			var controller = new LogController(new LogRepository(GBDB.Instance, GBForm.GEObüroParameter));

			controller.DeleteNlogEntries();
		}

		private void LogConfiguration() {
			try {

				if(LogManager.Configuration == null)
					LogManager.Configuration = new NLog.Config.LoggingConfiguration();

				// The Boolean passed here is the negation of the LogTrimbleAnalyticsInDatabase
				// setting.
				NLogDatabaseConfigurator.AddDatabaseTarget(GBDB.Instance, !GEObüroMain.GBEinstellungen.LogTrimbleAnalyticsInDatabase);
				TrimbleAnalyticsConfigurator.AddTrimbleAnalyticsLogger();

				// Already-created loggers pick up the new targets only after this reconfiguration.
				LogManager.ReconfigExistingLoggers();



			} catch(Exception) {
				// Ignore
			}
		}

		private void LogApplicationStart() {
			LogManager.GetCurrentClassLogger().LogApplicationStart(null);
		}

		private void Migrate() {
			if(DisableMigration)
				return;

			// This is the first access to the lazy parameter, so the parameter service is created
			// here.
			var isAdmin = parameter.Value.Admin;

			if(!GBConvert.CheckConvert(isAdmin)) {
				// SilentException ends startup without a further message when the conversion check
				// or the migration reports false.
				throw new SilentException();
			}

			if(!GEObüroMain.Migrate(isAdmin)) {
				throw new SilentException();
			}

			ImportExternesProgrammFromRegistry();
		}

		private void ImportExternesProgrammFromRegistry() {
			var manager = new GEObüroExterneProgrammeManager(new Lazy<IDbConnector>(() => GBDB.Instance));
			manager.TryImportExternesProgrammFromRegistry();
		}

		private void CreateDirectory(string path) {
			try {
				Directory.CreateDirectory(path);
			} catch(Exception exception) {
				// The format string puts the path in {1} and the exception message in {0}. The
				// error is only shown, so startup continues without the directory.
				MessageBox.Show(
				  string.Format(VELVORA.GEObüro.ML.ml.ml_string(3196, "Beim Zuweisen des Pfades '{1}' ist ein Fehler aufgetreten:\n'{0}'\nKontrollieren Sie Ihre Einstellungen!"), exception.Message, path),
					VELVORA.GEObüro.ML.ml.ml_string(2210, "Fehler"),
				  MessageBoxButtons.OK,
				  MessageBoxIcon.Exclamation
				);
			}
		}
	}
}

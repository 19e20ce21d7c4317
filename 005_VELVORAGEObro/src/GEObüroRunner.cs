/*
 * Drives the application's start and end around the main loop. Initialize opens the database or
 * stops with an exception. When the process was started for a taskbar entry, it passes that
 * request on through a process message manager and ends itself silently. IsLoop decides whether
 * the main loop runs. Finish closes the database, releases the licence and removes the temp
 * directory if it is empty, and ProzessAfterFinish then starts a new instance with a forced login.
 */
using VELVORA.Core.Exceptions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Diagnostics;
using Autofac;
using System.IO;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro
{
    public class GEObüroRunner : ApplicationRunner
    {
        #region constructor
        public GEObüroRunner(ILifetimeScope context) : base(context)
        {
        }
        #endregion

        #region protected
        protected override void Initialize()
        {
            base.Initialize();
            var opend = GEObüroMain.OpenDB();
            if (!opend)
            {
                // Start-up cannot continue without a database; this ends Initialize before any
                // taskbar handling.
                throw new ApplicationException("Datenbankverbindung konnte nicht erstellt werden.");
            }

            ConfigureGridControlDragDropReorderingOptions.SetDenyReorderingForDataTableWithAutoIncrementColumns(false);

            var parameter = context.Resolve<IGEObüroParameter>();
            // A non-empty TaskbarTabelle marks a taskbar call; RecallByTaskbar always throws, so
            // nothing after it runs.
            if (IsCalledByTaskBarItem(parameter))
            {
                RecallByTaskbar(parameter);
            }
        }

        protected override bool IsLoop()
        {
            var parameter = context.Resolve<IGEObüroParameter>();
            // Taskbar calls never loop; otherwise the loop runs only when InitCleanup returns
            // true.
            return !IsCalledByTaskBarItem(parameter) && GEObüroMain.InitCleanup();
        }

        protected override void ProzessAfterFinish()
        {
            base.ProzessAfterFinish();
            StartNewProcessWithForceLogin();
        }

        public void StartNewProcessWithForceLogin()
        {
            // Element 0 of the command-line arguments is the running program's path, so the same
            // executable is started again.
            var path = Environment.GetCommandLineArgs()[0];
            // Double quotes in the user name are escaped so the name stays inside one quoted
            // argument: a"b becomes "-benutzer:a\"b".
            var benutzer = (GEObüroMain.UserName ?? string.Empty).Replace("\"", "\\\"");
            var startInfo = new ProcessStartInfo
            {
                FileName = path,
                Arguments = $"-Login \"-benutzer:{benutzer}\"",
                UseShellExecute = false,
                WorkingDirectory = Environment.CurrentDirectory
            };
            Process.Start(startInfo);
        }

        private void RecallByTaskbar(IGEObüroParameter parameter)
        {
            PushOpenAsTaskbar(parameter, GBDB.Instance, CoreFactory.CreateUserCommunicator());
            // Ends this process's start without a message once the request has been passed on.
            throw new SilentException();
        }

        private void PushOpenAsTaskbar(IGEObüroParameter parameter, IDbConnector dbconnector, IUserCommunicator userCommunicator)
        {
            var manager = CreateProcessMessageManager(parameter, dbconnector, userCommunicator);
            // TaskbarId -1 means the request names only a table; any other id also passes the
            // record id and the taskbar user.
            if (parameter.TaskbarId == -1)
            {
                PushOpenAsTaskbarForTable(parameter, manager);
            }
            else
            {
                PushOpenAsTaskbarForTableWithId(parameter, manager);
            }
        }

        private void PushOpenAsTaskbarForTableWithId(IGEObüroParameter parameter, IProcessMessageManager manager)
        {
            manager.PushOpenAsTaskbar(
                              parameter.TaskbarTabelle,
                              parameter.TaskbarId,
                              parameter.TaskbarUserId);
        }

        private void PushOpenAsTaskbarForTable(IGEObüroParameter parameter, IProcessMessageManager manager)
        {
            manager.PushOpenAsTaskbar(parameter.TaskbarTabelle);
        }


        /// <summary>
        /// Also used by the program's container (GEObüroBLModule) for IProcessMessageManager.
        /// </summary>
        internal static IProcessMessageManager CreateProcessMessageManager(IGEObüroParameter parameter, IDbConnector dbconnector, IUserCommunicator userCommunicator)
        {
            // The taskbar user id is shared by the validator's analyser, the repository and the
            // manager built from them.
            var process = new ProcessManager(parameter.ExecutablePath);
            var dbConnector = new DbConnectorAdapter(dbconnector);
            var validator = new ProcessMessageValidator(new ProcessMessageAnalyser(parameter.TaskbarUserId));
            var repository = new ProcessMessageRepository(dbConnector,
                                                           parameter.TaskbarUserId,
                                                           validator);
            return CreateProcessMessageManager(parameter, userCommunicator, process, repository);
        }

        private static ProcessMessageManager CreateProcessMessageManager(IGEObüroParameter parameter, IUserCommunicator userCommunicator, IProcess process, IProcessMessageRepository repository)
        {
            // The factory ignores the executable name it receives and always returns the one
            // ProcessManager built by the caller.
            return new ProcessMessageManager(
                                      parameter.TaskbarUserId,
                                      userCommunicator,
                                      repository,
                                      (exeName) => process);
        }


        private bool IsCalledByTaskBarItem(IGEObüroParameter parameter)
        {
            return !string.IsNullOrEmpty(parameter.TaskbarTabelle);
        }

        protected override void Finish()
        {
            base.Finish();
            // The temp path is read before the database is closed and the licence released, and
            // the directory is removed only after both.
            var tempDir = GEObüroMain.TempVerzeichnis;

            GBDB.Close();
            GEObüroMain.LizenzExit();

            DeleteEmptyTempDir(tempDir);
        }
        #endregion

        private void DeleteEmptyTempDir(string tempDir)
        {
            // A missing directory is skipped, and one holding any file or subfolder is left in
            // place; only an empty one is deleted.
            if (!Directory.Exists(tempDir))
            {
                return;
            }
            var entries = Directory.GetFileSystemEntries(tempDir);
            if (entries.Length == 0)
            {
                Directory.Delete(tempDir);
            }
        }
    }
}

/*
 * Logs the user on before the main view opens, then prepares per-user logging and database access.
 * Initialize runs Logon. On the first start, unless a forced login was requested, Logon tries an
 * automatic login; if the logon controller still reports no verified user, it shows the logon
 * view. The static firstStart flag is cleared after the first Initialize, so later runs in the
 * same process skip the automatic attempt. Explicit disposal marks the start parameter's user id
 * as -2.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using NLog;
using System;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Data.Models;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Data;

namespace VELVORA.GEObüro
{
    public class GEObüroMainViewRunner : MainViewRunner, IDisposable
    {
        #region constant
        #endregion

        #region field
        private readonly IDbConnector connector;
        /// <summary>
        /// Made on first use (at logon): the licence manager reads and checks the licence file
        /// when it is made, which the start has done before (Requirements), so the runner itself
        /// can be resolved without a licence.
        /// </summary>
        private readonly Lazy<LizenzManager> lizenzManager;
        private readonly Lazy<ILogonController> logonController;
        private readonly IGEObüroParameter startParameter;
        private readonly IServiceCreator<ISplashScreen> splashScreen;

        private static bool firstStart = true;
        #endregion

        #region constructor
        public GEObüroMainViewRunner(
            IGEObüroParameter startParameter,
            IServiceCreator<ISplashScreen> splashScreen,
            IServiceCreator<IView> view,
            Lazy<ILogonController> logonController,
            IDbConnector connector,
            Lazy<LizenzManager> lizenzManager)
            : base(view)
        {
            this.lizenzManager = lizenzManager;
            this.connector = connector;
            this.logonController = logonController;
            this.startParameter = startParameter;
            this.splashScreen = splashScreen;
        }
        #endregion

        #region initialize
        protected override void Initialize()
        {
            base.Initialize();
            Logon();
            // Set after Logon so the logging configuration receives the id of the user who just
            // logged on.
            NLogDatabaseConfigurator.UserId = startParameter.UserID;

            firstStart = false;

            // For a per-user licence the connection is reset and the database reopened once the
            // user is known.
            if (lizenzManager.Value.IsBenutzerLizenz)
            {
                GBDB.ResetConnection();
                GEObüroMain.OpenDB();
            }
        }
        #endregion

        #region Logon
        private void Logon()
        {
            if (firstStart && !startParameter.ForceLogin)
            {
                AutoLogin();
            }

            if (!logonController.Value.IsUserVerified())
            {
                ISplashScreen splash = splashScreen.Create();
                splash.Hide();

                // Closing the logon view without confirming (null or false) aborts start-up
                // through a SilentException; the splash screen is shown again only after a
                // confirmed logon.
                var viewResult = view.CreateByKey(ViewTypes.Logon).Show();
                if (viewResult == null || viewResult == false)
                {
                    throw new SilentException("Programmabbruch");
                }
                splash.Show();
            }
        }

        public void AutoLogin()
        {
            // A negative UserID tries the database-password path first; the system-user login
            // always follows, and both passwords are cleared afterwards.
            if (startParameter.UserID < 0)
            {
                AutoLoginWithDbPw();
            }

            ILogonController controller = logonController.Value;
            LoginBySystemUserName(controller);

            startParameter.Password = null;
            controller.Password = null;

            // Reset even if AutoLoginWithDbPw set it; Logon decides by the controller's
            // IsUserVerified, not by this flag.
            startParameter.UserVerified = false;
        }

        private void AutoLoginWithDbPw()
        {
            var küz = new BüroKurzname(lizenzManager.Value);
            var appName = new DbApplicationName(lizenzManager.Value, new SystemInfo(),startParameter);
            var dbpw = new BüroKurznamePasswort(küz);
            var builder = new GbConnectionStringBuilder(lizenzManager.Value, dbpw, appName, null);
            // Only a given user name together with a start password equal to the one the builder
            // derives leads to a lookup; a result of -1, meaning no such user, changes nothing.
            if (startParameter.UserName != null && startParameter.Password == builder.PW)
            {
                //try to get usr id
                new BenutzerRepository(connector).GetBenutzerDaten(startParameter.UserName, out int userid, out string id, out string p);
                if (userid != -1)
                {
                    startParameter.UserIdLogin = userid;
                    startParameter.UserName = id;
                    startParameter.UserVerified = true;
                }
            }
        }

        private void LoginBySystemUserName(ILogonController controller)
        {
            // Recorded before the controller is filled: true when the start parameter carried no
            // name, in which case the environment user name is tried.
            var autoSetNameInStartparameter = string.IsNullOrEmpty(startParameter.UserName);
            controller.UserName = startParameter.UserName ?? System.Environment.UserName;
            controller.Password = startParameter.Password;
            try
            {
                // Verify signals failure by throwing. Any exception sets UserIdLogin to -2, and
                // for a per-user licence an empty start name becomes null.
                controller.Verify();
            }
            catch
            {
                startParameter.UserIdLogin = -2;

                if (autoSetNameInStartparameter && lizenzManager.Value.IsBenutzerLizenz)
                {
                    startParameter.UserName = null;
                }
            }
        }
        #endregion

        #region Values and interfaces (intern)
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Only explicit Dispose touches the start parameter; the finalizer path leaves
                    // other managed objects alone, since they may already have been finalized.
                    startParameter.UserID = -2;
                }
                // Note disposing has been done.
                disposed = true;
            }
        }
        ~GEObüroMainViewRunner()
        {
            Dispose(false);
        }
        #endregion
    }
}

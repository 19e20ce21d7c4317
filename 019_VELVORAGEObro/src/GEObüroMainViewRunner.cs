/*
 * Runs the main view's startup with a logon step. Initialize calls the base setup, then Logon,
 * then hands the start parameter's user ID to NLogDatabaseConfigurator. Only on the first start in
 * the process does AutoLogin try to sign in without a dialog. If the user ID is negative, it first
 * checks the database password. It then verifies through the logon controller. If the controller
 * still reports the user unverified, the logon view is shown.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Data;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Lizenzen;
using System;

namespace VELVORA.GEObüro
{
    public class GEObüroMainViewRunner : MainViewRunner, IDisposable
    {
        /// <summary>
        /// Static, so only the first Initialize of any runner in the process tries AutoLogin.
        /// </summary>
        private static bool firstStart = true;
        private readonly IDbConnector connector;
        private readonly LizenzManager lizenzManager;
        private readonly Lazy<ILogonController> logonController;

        private readonly IGEObüroParameter startParameter;

        private readonly IServiceCreator<ISplashScreen> splashScreen;
        private bool disposed = false;

        public GEObüroMainViewRunner(
            IGEObüroParameter startParameter,
            IServiceCreator<ISplashScreen> splashScreen,
            IServiceCreator<IView> view,
            Lazy<ILogonController> logonController,
            IDbConnector connector,
            LizenzManager lizenzManager) : base(view)
        {
            this.lizenzManager = lizenzManager;
            this.connector = connector;

            this.logonController = logonController;

            this.startParameter = startParameter;

            this.splashScreen = splashScreen;
        }

        protected override void Initialize()
        {
            base.Initialize();
            Logon();
            NLogDatabaseConfigurator.UserId = startParameter.UserID;

            // Cleared after the logon step, so later runners go straight to the verification
            // check.
            firstStart = false;
        }

        private void Logon()
        {
            if (firstStart)
            {
                AutoLogin();
            }

            // The lazy controller is created here at the latest. The splash is hidden while the
            // logon view is shown, then shown again.
            if (!logonController.Value.IsUserVerified())
            {
                var splash = splashScreen.Create();
                splash.Hide();
                view.CreateByKey(ViewTypes.Anmeldung).Show();
                splash.Show();
            }
        }

        public void AutoLogin()
        {
            // Only a negative user ID, such as the -1 set when Verify throws, leads to the
            // database-password check.
            if (startParameter.UserID < 0)
            {
                AutoLoginWithDbPw();
            }
            var logon = logonController.Value;
            LoginBySystemUserName(logon);

            // Neither object keeps the password after this. UserVerified is reset even after a
            // match, and Logon relies on the controller's IsUserVerified instead.
            startParameter.Password = null;
            logon.Password = null;

            startParameter.UserVerified = false;
        }

        private void AutoLoginWithDbPw()
        {
            var dbPw = new BüroKurznamePasswort(new BüroKurzname(lizenzManager));
            var connectionString = new GbConnectionStringBuilder(lizenzManager, dbPw, new SystemInfo(), null);
            if (startParameter.UserName != null)
            {
                // Only a supplied password equal to the connection-string PW leads to the user
                // lookup. A returned ID of -1 leaves the parameter unchanged.
                if (startParameter.Password == connectionString.PW)
                {
                    int benutzerId;
                    string benutzerName;
                    string privilegien;
                    var benutzerRepository = new BenutzerRepository(connector);
                    benutzerRepository.GetBenutzerDaten(startParameter.UserName, out benutzerId, out benutzerName, out privilegien);
                    if (benutzerId != -1)
                    {
                        startParameter.UserID = benutzerId;
                        startParameter.UserName = benutzerName;
                        startParameter.UserVerified = true;
                    }
                }
            }
        }

        private void LoginBySystemUserName(ILogonController controller)
        {
            // Without a supplied name, the operating-system user name is tried.
            controller.UserName = startParameter.UserName ?? Environment.UserName;
            controller.Password = startParameter.Password;

            try
            {
                controller.Verify();
            }
            catch
            {
                // Any exception from Verify marks the user as unknown with -1.
                startParameter.UserID = -1;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Only an explicit Dispose writes -2 to the start parameter. The finalizer path
                // just sets the flag.
                if (disposing)
                    startParameter.UserID = -2;
            }

            disposed = true;
        }

        ~GEObüroMainViewRunner()
        {
            Dispose(false);
        }
    }
}

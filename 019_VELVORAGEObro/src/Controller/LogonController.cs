/*
 * Runs the logon screen: password logon through UserLogin, and fingerprint identification when a
 * reader unit is attached. The constructor fills UserName, Password and Version from the start
 * parameters. Init must then be called to arm the reader and hook its scan event. Both paths raise
 * Verified on success. A failed password logon throws, and a wrong password also sets Error. A
 * failed scan puts its message into Error and re-arms the reader. A successful password logon
 * writes the user name back to the start parameters and clears their password. Dispose unhooks the
 * scan handler and releases the fingerprint controller.
 */
using System;
using System.ComponentModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Text;
using VELVORA.Core.Extensions;
using VELVORA.Core.NLog;
using VELVORA.Biometrics.Fingerprint;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.Controller
{
    /// <summary>
    /// The logon controller
    /// </summary>
    public class LogonController : IDisposable, ILogonController, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised after a successful password or fingerprint logon, and never on failure.
        /// </summary>
        public event Action Verified;

        public event PropertyChangedEventHandler PropertyChanged;

        private const string UserNotFound = "Benutzer konnte nicht authentifiziert werden.";

        private static readonly global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();

        private readonly UserLogin login;
        private readonly IGEObüroParameter startParameter;

        private FingerprintController fingerprintController;

        private string version;

        public string Version
        {
            get => version;
            private set
            {
                // Ordinal comparison is case-sensitive, so changing "Admin" to "admin" counts as a
                // change and raises the event.
                if (string.Equals(version, value, StringComparison.Ordinal))
                    return;
                version = value;
                OnPropertyChanged(nameof(Version));
            }
        }

        private string userName;

        public string UserName
        {
            get => userName;
            set
            {
                if (string.Equals(userName, value, StringComparison.Ordinal))
                    return;
                userName = value;
                OnPropertyChanged(nameof(UserName));
            }
        }

        private string password;

        public string Password
        {
            get => password;
            set
            {
                if (string.Equals(password, value, StringComparison.Ordinal))
                    return;
                password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        private string error;
        public string Error
        {
            get => error;
            set
            {
                if (string.Equals(error, value, StringComparison.Ordinal))
                    return;
                error = value;
                OnPropertyChanged(nameof(Error));
            }
        }

        private bool isFingerprintVorhanden;

        public bool IsFingerprintVorhanden
        {
            get => isFingerprintVorhanden;
            set
            {
                if (isFingerprintVorhanden == value)
                    return;
                isFingerprintVorhanden = value;
                OnPropertyChanged(nameof(IsFingerprintVorhanden));
            }
        }

        // Konstruktor
        public LogonController(IGEObüroParameter startParameter, FingerprintController fingerprintController, IBenutzerRepository benutzerRepository)
        {
            this.fingerprintController = fingerprintController;
            this.startParameter = startParameter;

            login = new UserLogin(startParameter, benutzerRepository);

            UserName = startParameter.UserName;
            Password = startParameter.Password;
            Version = startParameter.Version;
        }

        public void Init()
        {
            // With no unit attached, the reader is never armed and IsFingerprintVorhanden stays
            // false.
            if (Fingerprint.GetUnitCount() > 0)
            {
                // Identification is armed before the handler is attached, and FingerScanned then
                // delivers the scanned template's Guid to FingerVerify.
                fingerprintController.ActivateIdentify();
                fingerprintController.FingerScanned += FingerVerify;

                IsFingerprintVorhanden = fingerprintController.FingerprintExists();
            }
        }

        #region IDisposable Support

        private bool disposed;

        public void Dispose()
        {
            Dispose(disposing: true);
            // After an explicit Dispose, the finalizer is no longer needed.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag is set on both paths, so later calls do nothing.
            if (!disposed)
            {
                // On the finalizer path disposing is false, so the fingerprint controller is left
                // alone.
                if (disposing)
                {
                    fingerprintController.FingerScanned -= FingerVerify;
                    fingerprintController?.Dispose();
                    fingerprintController = null;
                }
            }
            this.disposed = true;
        }

        ~LogonController()
        {
            Dispose(false);
        }


        #endregion


        private void FingerVerify(Guid templateGuid)
        {
            try
            {
                // The analytics event is logged before verification, so it records every scan
                // attempt, whether or not it succeeds.
                Logger.LogBrimetoAnalyticsInfo(BrimetoAnalyticsGroups.Logon, BrimetoAnalyticsEvent.Auth,
                    properties => { properties.Method = "Fingerprint"; });

                VerifyFingerprint(templateGuid);
                Verified?.Invoke();
            }
            catch (Exception ex)
            {
                // Exceptions stop at this handler, so a failed scan only shows its message and
                // never reaches the caller.
                Error = ex.Message;
            }
        }

        // Anmelden
        public void Verify()
        {
            // A locked user throws without setting Error, so the caller must show the exception's
            // message itself.
            if (login.IsGesperrt(UserName))
                throw new Exception("Der Benutzer ist gesperrt.");

            if (!login.Verify(UserName, Password))
            {
                Error = UserNotFound;
                throw new Exception(UserNotFound);
            }

            // This copies whatever UserID the shared start parameters hold at this point.
            NLogDatabaseConfigurator.UserId = startParameter.UserID;

            startParameter.UserName = UserName;
            // The password is cleared from the start parameters once the logon succeeds.
            startParameter.Password = null;
            Verified?.Invoke();
        }

        private void VerifyFingerprint(Guid obj)
        {
            if (!login.Verify(obj))
            {
                // Identification is armed again before throwing, so the reader accepts the next
                // finger after a failed match.
                fingerprintController.ActivateIdentify();
                throw new Exception(UserNotFound);
            }
        }

        // Abbrechen
        public void Cancel()
        {
            // This ends the process at once with exit code 0, so no Dispose or further event runs.
            Environment.Exit(0);
        }

        public void Exit()
        {
            // This only disposes the controller and leaves the process running.
            Dispose();
        }

        public bool IsUserVerified()
        {
            // Any UserID of zero or more counts as verified; a negative ID means no user.
            return startParameter.UserID >= 0;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

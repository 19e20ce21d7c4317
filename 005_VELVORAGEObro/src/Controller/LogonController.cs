/*
 * Drives user logon for a view that binds to this controller's properties, checking either the
 * typed name and password or a scanned fingerprint against the user store and the licence rules.
 * Construction copies the start values into the bound properties, and Init hooks the fingerprint
 * reader if one is attached. Verify runs the checks and writes the result back into the shared
 * start parameter: on success the login id becomes UserID and Verified fires, and on failure
 * UserID is set to -2. A scan runs the same Verify through FingerVerify and then re-arms the
 * reader. Dispose unhooks and releases the fingerprint controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.Biometrics.Fingerprint;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.Core.NLog;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.Text;
using NLog;

namespace VELVORA.GEObüro.Controller
{
    /// <summary>
    /// Class to manage Logon of the User
    /// </summary>
    public class LogonController : IDisposable, ILogonController, INotifyPropertyChanged
    {
        private const string UserNotFound = "Benutzer konnte nicht authentifiziert werden.";
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Login Validation by UserName and Password
        /// </summary>
        private readonly UserLogin login;

        /// <summary>
        /// Shared with the rest of the program: Verify writes the logged-in name and id here and
        /// clears the password, so IsUserVerified and other readers see the outcome.
        /// </summary>
        private readonly IGEObüroParameter startParameter;
        private FingerprintController fingerprintController;
        private string version;
        private string userName;
        private string password;

        /// <summary>
        /// Raw message as assigned; the Error getter pads an empty value and wraps a long one on
        /// read.
        /// </summary>
        private string error;

        private bool isFingerprintVorhanden;
        private readonly Lazy<IUserCommunicator> userCommunicator;

        private readonly ILizenzManager lizenzManager;
        private readonly BenutzerLizenzManager benutzerLizenzManager;

        private bool disposed;

        /// <summary>
        /// Raised only after every check in Verify has passed and the start parameter has been
        /// updated.
        /// </summary>
        public event Action Verified;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Version
        {
            get => version;
            private set
            {
                if (string.Equals(version, value, StringComparison.Ordinal))
                    return;
                version = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Version)));
            }
        }

        public string UserName
        {
            get => userName;
            set
            {
                if (string.Equals(userName, value, StringComparison.Ordinal))
                    return;
                userName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UserName)));
            }
        }

        public string Password
        {
            get => password;
            set
            {
                if (string.Equals(password, value, StringComparison.Ordinal))
                    return;
                password = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Password)));
            }
        }

        /// <summary>
        /// Each property setter raises PropertyChanged only when the new value differs by ordinal
        /// comparison, so assigning the same value does not notify the view.
        /// </summary>
        public string Error
        {
            get
            {
                // An empty message comes back as a single space rather than an empty string.
                if (string.IsNullOrEmpty(error))
                {
                    return " ";
                }

                // A message of 50 or more characters is wrapped into lines of at most 50
                // characters; shorter messages are returned unchanged.
                return error.Length < 50 ? error : Shorten(error, 50);
            }
            set
            {
                if (string.Equals(error, value, StringComparison.Ordinal))
                    return;
                error = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Error)));
            }
        }

        /// <summary>
        /// Greedy word wrap: a word joins the current line while line length + word length + 1
        /// stays within maxLength. Otherwise the line is flushed and the word starts a new one. For
        /// example, with maxLength 10, "aaaa bbbb cc" gives "aaaa bbbb" (4+4+1=9) and then "cc",
        /// because 9+2+1=12 exceeds 10. A single word longer than maxLength is not split and stays
        /// on its own line.
        /// </summary>
        private string Shorten(string text, int maxLength)
        {
            var lines = new List<string>();
            var line = "";

            foreach (var word in text.Split(' '))
            {
                if (line.Length + word.Length + 1 > maxLength)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        lines.Add(line);
                    }

                    line = word;
                }
                else
                {
                    line = string.IsNullOrEmpty(line) ? word : line + " " + word;
                }
            }

            if (!string.IsNullOrEmpty(line))
            {
                lines.Add(line);
            }

            text = string.Join(Environment.NewLine, lines);
            return text;
        }

        public bool IsFingerprintVorhanden
        {
            get => isFingerprintVorhanden;
            set
            {
                if (isFingerprintVorhanden == value)
                {
                    return;
                }

                isFingerprintVorhanden = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsFingerprintVorhanden)));
            }
        }

        /// <summary>
        /// Seeds UserName, Password and Version from the start parameter so a pre-filled login
        /// shows in the view. Under per-user licensing it verifies the licence data right away.
        /// </summary>
        public LogonController(IGEObüroParameter startParameter, FingerprintController fingerprintController, IBenutzerRepository benutzerRepository, ILizenzManager lizenzManager, BenutzerLizenzManager benutzerLizenzManager, Lazy<IUserCommunicator> userCommunicator)
        {
            this.userCommunicator = userCommunicator;
            this.lizenzManager = lizenzManager;
            this.benutzerLizenzManager = benutzerLizenzManager;
            this.fingerprintController = fingerprintController;
            this.startParameter = startParameter;
            login = new UserLogin(startParameter, benutzerRepository);
            UserName = startParameter.UserName;
            Password = startParameter.Password;
            Version = startParameter.Version;
            VerifyBenutzerLizenz();
        }

        private void VerifyBenutzerLizenz()
        {
            if (!lizenzManager.IsBenutzerLizenz)
                return;

            benutzerLizenzManager.Verify();
        }

        /// <summary>
        /// Only when at least one fingerprint unit is attached does this start identification and
        /// subscribe FingerVerify. IsFingerprintVorhanden then reflects whether any stored
        /// fingerprint exists.
        /// </summary>
        public void Init()
        {
            if (Fingerprint.GetUnitCount() > 0)
            {
                fingerprintController.ActivateIdentify();
                fingerprintController.FingerScanned += FingerVerify;
                IsFingerprintVorhanden = fingerprintController.FingerprintExists();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls harmless. The finalizer path passes false and
        /// releases nothing managed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    fingerprintController.FingerScanned -= FingerVerify;
                    fingerprintController?.Dispose();
                    fingerprintController = null;
                }
            }

            disposed = true;
        }

        ~LogonController()
        {
            Dispose(false);
        }

        /// <summary>
        /// Handles a scan: the scan is matched to a user and then the normal Verify runs. On any
        /// failure it shows the message, marks the user as unverified (-2) and restores the start
        /// name and password. In both cases identification is re-armed so the next scan is handled.
        /// </summary>
        private void FingerVerify(Guid guid)
        {
            try
            {
                Logger.LogBrimetoAnalyticsInfo(BrimetoAnalyticsGroups.Logon, BrimetoAnalyticsEvent.Auth, (properties) => { properties.Method = "Fingerprint"; });
                TryToAssignUserByFingerprint(guid);

                Verify();
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                startParameter.UserID = -2;
                UserName = startParameter.UserName;
                Password = startParameter.Password;
            }

            fingerprintController.ActivateIdentify();
        }

        /// <summary>
        /// The super-user name only needs matching credentials, while every other name goes through
        /// the full ValidateUser chain. Every failure clears both passwords and sets UserID to -2
        /// so IsUserVerified returns false. The exception is then rethrown so callers such as
        /// FingerVerify can react.
        /// </summary>
        public void Verify()
        {
            try
            {
                if (IsSuperUser())
                {
                    ValidateCredentials();
                }
                else
                {
                    ValidateUser();
                }

                startParameter.UserName = UserName;
                NLogDatabaseConfigurator.UserId = startParameter.UserIdLogin;
                startParameter.UserID = startParameter.UserIdLogin;
                startParameter.Password = null;
                Verified?.Invoke();
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                startParameter.UserID = -2;
                startParameter.UserVerified = false;
                startParameter.Password = null;
                Password = null;
                throw;
            }
        }

        private bool IsSuperUser()
        {
            return UserName == " velvora";
        }

        /// <summary>
        /// Order matters: existence, lock state and credentials are checked before any licence
        /// work. The licence checks, which may reset assignments or ask the user, run only under
        /// per-user licensing.
        /// </summary>
        private void ValidateUser()
        {
            ValidateUserExists();
            ValidateUserIsNotLocked();
            ValidateCredentials();
            ValidateAbmeldenPermissionByAutoLogin();
            if (!IsFloatingLizenz())
            {
                ValidateManipulation();
                ValidateExistsAssignedLicence();
                ValidateUserLizenz();
                ValidateUserAlreadyLoggedIn();
            }
        }

        /// <summary>
        /// Passes if UserName is the system user, if IsGesperrt(null) returns true, or if logging
        /// on as another user is allowed. Otherwise it throws.
        /// </summary>
        private void ValidateAbmeldenPermissionByAutoLogin()
        {
            if (login.IsSystemUser(UserName))
                return;

            if (login.IsGesperrt(null))
                return;

            if (login.IsAnmeldenAlsFremdUserErlaubt())
                return;

            throw new Exception("Da Sie keine Berechtigung zum Abmelden besitzen dürfen Sie sich nur mit Ihrem Systembenutzernamen anmelden.");
        }

        private void ValidateUserAlreadyLoggedIn()
        {
            if (IsFloatingLizenz())
                return;

            if (benutzerLizenzManager.IsBenutzerAlreadyLoggedIn(startParameter.UserIdLogin))
                throw new Exception("Der Benutzer ist bereits auf einem anderen Rechner angemeldet.");
        }

        /// <summary>
        /// Repeats the licence verification, but any exception from it is caught and ignored, so
        /// logon continues regardless of the result.
        /// </summary>
        private void ValidateManipulation()
        {
            try
            {
                benutzerLizenzManager.Verify();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// When no user is left who may log on, all licence assignments are cleared and saved
        /// before the per-user licence check.
        /// </summary>
        private void ValidateExistsAssignedLicence()
        {
            if (!benutzerLizenzManager.ExistsBenutzerDieSichAnmeldenDürfen())
            {
                ResetLizenzzuweisungen();
            }
        }

        private void ResetLizenzzuweisungen()
        {
            benutzerLizenzManager.ResetAllUserLicences();
            benutzerLizenzManager.Save();
        }

        /// <summary>
        /// Super users skip the check. Otherwise a licence already held, or one that can be
        /// assigned now, passes. Failing that, the reset prompt appears only when no assignment is
        /// possible, no licensed user can edit users, and this user can.
        /// </summary>
        private void ValidateUserLizenz()
        {
            if (startParameter.IsSuperuser)
                return;

            if (benutzerLizenzManager.HasBenutzerLizenzOrTryToAssign(startParameter.UserIdLogin))
                return;

            if (!benutzerLizenzManager.IsLizenzAssignmentPossible() && !benutzerLizenzManager.ExistsBenutzerMitEditRecht() && benutzerLizenzManager.HasBenutzerEditRecht(startParameter.UserIdLogin) && TryToResetLizenzzuweisungen())
            {
                return;
            }

            throw new Exception("Der Benutzer hat keine gültige Lizenz.");
        }

        /// <summary>
        /// Returns true only if the user answers yes and the assignments were reset and saved.
        /// </summary>
        private bool TryToResetLizenzzuweisungen()
        {
            string messageBoxText = "Derzeit besitzt kein Benutzer mit einer zugewiesenen Lizenz die Berechtigung Benutzer zu bearbeiten." + "\r\nMöchten Sie die Lizenzzuweisungen zurücksetzen?";

            if (userCommunicator.Value.Question("Anmeldung", messageBoxText, true, null))
            {
                ResetLizenzzuweisungen();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Floating licensing is treated as the opposite of per-user licensing.
        /// </summary>
        private bool IsFloatingLizenz()
        {
            return !lizenzManager.IsBenutzerLizenz;
        }

        private void ValidateCredentials()
        {
            if (login.VerifyAccess(UserName, Password))
                return;

            throw new Exception(UserNotFound);
        }

        private void ValidateUserIsNotLocked()
        {
            if (login.IsGesperrt(UserName))
                throw new Exception("Der Benutzer ist gesperrt.");
        }

        private void ValidateUserExists()
        {
            if (!login.ExistsUser(UserName))
                throw new Exception("Der Benutzer konnte nicht gefunden werden.");
        }

        /// <summary>
        /// On no match identification is re-armed before throwing. On a match the user name is read
        /// back from the start parameter.
        /// </summary>
        private void TryToAssignUserByFingerprint(Guid fingerprintGuid)
        {
            if (!login.AssignUserByFingerprint(fingerprintGuid))
            {
                fingerprintController.ActivateIdentify();
                throw new Exception(UserNotFound);
            }

            UserName = startParameter.UserName;
        }

        public void Exit()
        {
            Dispose();
        }

        /// <summary>
        /// -2 is the value written on every failed verification, so any negative id counts as not
        /// verified.
        /// </summary>
        public bool IsUserVerified() => startParameter.UserID >= 0;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}

/*
 * Backs a license information view and two commands that replace the license on disk. Module and
 * Nutzer turn the module entries of the Win32API license object into display items: entries under
 * the keys BSGRUND and BSLIZENZ become per-user access rows, and every other visible module
 * becomes one row. FileImportCommand copies a user-chosen file to the license manager's package
 * path. LizenzDownloadCommand fetches the file over HTTP from a URL template, using a proxy when
 * one is configured. Both commands delete the existing license files first and finish in
 * Abschluss, which raises LizenAktualisiert, informs the user and calls OnApplicationExit, so the
 * new license takes effect only after a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.IO {
    public class LizenzInfoController : ILizenzInfoController {
        readonly VELVORA.Win32API.Lizenz lizenz;
        readonly VELVORA.GEObüro.Contracts.IO.ILizenzManager lizenzManager;
        readonly IUserCommunicator user;
        readonly Lazy<WebProxy> webProxy;
        readonly ILizenzValidator lizenzValidator;
        /// <summary>
        /// Decides whether the download command is enabled; it is evaluated through CanUpdate,
        /// never directly.
        /// </summary>
        readonly Func<bool> canUpdateLicense;

        public event Action LizenAktualisiert;

        /// <summary>
        /// Abschluss invokes this without a null check, so it must be assigned before either
        /// command can complete.
        /// </summary>
        public Action OnApplicationExit { get; set; }
        public DefaultCommand FileImportCommand { get; private set; }
        public DefaultCommand LizenzDownloadCommand { get; private set; }

        /// <summary>
        /// Built fresh on every read, so callers get a new list that reflects the license object's
        /// current state.
        /// </summary>
        public IList<ILizenzInfoItem> Module {
            get { return GetModule(); }
        }

        public IList<ILizenzInfoItem> Nutzer {
            get { return GetNutzer(); }
        }

        public string RechnerId {
            get { return lizenz.ComputerId; }
        }

        public LizenzInfoController(ILizenzManager lizenzManager, VELVORA.Win32API.Lizenz lizenz, IUserCommunicator user, Lazy<WebProxy> webProxy, ILizenzValidator lizenzValidator, Func<bool> canUpdateLicense) {
            this.lizenzValidator = lizenzValidator;
            this.canUpdateLicense = canUpdateLicense;
            this.webProxy = webProxy;
            this.lizenzManager = lizenzManager;
            this.user = user;
            this.lizenz = lizenz;

            FileImportCommand = new DefaultCommand(FileImport);
            // Only the download command has a can-execute predicate; file import is always
            // available.
            LizenzDownloadCommand = new DefaultCommand(DownloadLizenz, CanUpdate);

            this.lizenz.Invalidate();
        }

        /// <summary>
        /// Any exception thrown by the injected predicate is swallowed and disables the download
        /// command rather than reaching the UI.
        /// </summary>
        private bool CanUpdate(object o) {
            try {
                return canUpdateLicense();
            }
            catch(Exception) {
            }

            return false;
        }

        #region Nutzer
        /// <summary>
        /// Pairs access-license rows with the manager's client list by position, so row 0 gets
        /// client 0. With 3 rows and 2 clients, the third row keeps InBenutzung unset.
        /// </summary>
        private IList<ILizenzInfoItem> GetNutzer() {
            var benutzung = GetZugriffslizenzItems();

            if(benutzung.Count > 0) {
                var clients = lizenzManager.GetClientsWithZugriffslizenz();

                int clientsCount = clients.Count;

                for(int i = 0; i < benutzung.Count; i++) {
                    if(clientsCount <= i) {
                        break; // Sollte nie passieren!!
                    }

                    benutzung[i].InBenutzung = clients[i];
                }
            }

            return benutzung;
        }

        /// <summary>
        /// Ordering by key puts every BSGRUND entry before any BSLIZENZ entry. SelectMany yields
        /// one row per Modul in each key's list, so a key holding three entries produces three
        /// rows.
        /// </summary>
        private List<ILizenzInfoItem> GetZugriffslizenzItems() {
            return lizenz.Module
                .Where(modul => modul.Key == "BSGRUND" || modul.Key == "BSLIZENZ")
                .OrderBy(modul => modul.Key)
                .SelectMany(modul => modul.Value, (modul, modulV) => new LizenzInfoItem(modulV))
                .Cast<ILizenzInfoItem>()
                .ToList();
        }
        #endregion

        #region Module
        /// <summary>
        /// Unlike the access rows, only the first Modul of each key is shown, and its IsHidden flag
        /// decides whether the key is skipped.
        /// </summary>
        private IList<ILizenzInfoItem> GetModule() {
            return lizenz.Module
                .Where(modul => modul.Key != "BSGRUND" && modul.Key != "BSLIZENZ" && !modul.Value[0].IsHidden)
                .Select(modul => new LizenzInfoItem(modul.Value[0]))
                .Cast<ILizenzInfoItem>()
                .ToList();
        }

        private void FileImport(object o) {
            // A string command parameter is used as the path directly; any other parameter,
            // including null, opens the file dialog, and a cancelled dialog ends the import
            // silently.
            var filepath = o as string ?? user.AskForOpenFile(null, "Lizenzdatei (*.istx,*.ist,*.zip)|*.istx;*.ist;*.zip", "Lizenzdatei auswählen");

            if(!string.IsNullOrEmpty(filepath)) {
                try {
                    // Existing license files are removed before the copy, and the copy overwrites
                    // any file still at the package path.
                    lizenzManager.DeleteLicenseFiles();
                    File.Copy(filepath, lizenzManager.LizenzPackageDateiPfad, true);

                    Abschluss();
                }
                catch(Exception err) {
                    user.Error("Lizenz", string.Format("Fehler beim Einlesen der Lizenzdatei. \n{0}", err.Message));
                }
            }
        }
        #endregion

        #region Download

        /// <summary>
        /// Installs a process-wide callback that accepts a server certificate only when
        /// SslPolicyErrors reports no error.
        /// </summary>
        private void InitiateSSLTrust() {
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors) => errors == SslPolicyErrors.None);
        }

        private void DownloadLizenz(object o) {

            string message = "Bitte speichern Sie Ihre Arbeit. Nachdem die Lizenz aktualisiert wurde muss GEObüro neu gestartet werden." +
                             "\r\n\r\nWollen Sie Ihre Lizenz jetzt über das Internet aktualisieren?";

            if(user.Question("Lizenz aktualisieren", message, true)) {

                // The callback on ServicePointManager is global, so the previous one is saved here
                // and restored in the finally block even when the download throws.
                RemoteCertificateValidationCallback cert = ServicePointManager.ServerCertificateValidationCallback;

                try {
                    InitiateSSLTrust();
                    byte[] response = GetLizenzData();

                    if(response != null && response.Length > 0) {
                        ReplaceLicenseFile(response);
                        Abschluss();
                    }
                    else {
                        // Empty or null data is turned into an exception so it reaches the same
                        // error dialog as network failures.
                        throw new System.Exception("Es konnten keine Daten abgerufen werden.");
                    }
                }
                catch(Exception err) {
                    user.Error("Lizenz", string.Format("Fehler beim Abrufen der Lizenzdatei. \n{0}", err.Message));
                }
                finally {
                    ServicePointManager.ServerCertificateValidationCallback = cert;
                }
            }
        }

        /// <summary>
        /// The data is always written to the package path first; only when IsIstFile recognises it
        /// is it moved to LizenzDateiPfad, otherwise it stays at the package path.
        /// </summary>
        private void ReplaceLicenseFile(byte[] response) {
            lizenzManager.DeleteLicenseFiles();
            File.WriteAllBytes(lizenzManager.LizenzPackageDateiPfad, response);
            // Hier ist es egal ob es sich um ein ist oder zip Archiv handelt.
            // Zuweisung der aktuellen Lizenzdatei
            if(lizenzManager.IsIstFile(lizenzManager.LizenzPackageDateiPfad)) {
                File.Move(lizenzManager.LizenzPackageDateiPfad, lizenzManager.LizenzDateiPfad);
            }
        }

        private byte[] GetLizenzData() {
            // The LicenseURL template is filled with the download base URL, the fixed token "bs",
            // the BueroKurzname without its first character, and the license password, as
            // arguments 0 to 3.
            string url = string.Format(new UpdateCheckIni(lizenzManager).LicenseURL, lizenz.DownloadUrl, "bs", this.lizenz.BueroKurzname.Substring(1), lizenz.Password);

            WebClient wc = new WebClient();
            // Reading Value creates the lazy proxy on the first download; when it yields null, the
            // WebClient keeps its default proxy setting.
            if(webProxy.Value != null) {
                wc.Proxy = webProxy.Value;
            }

            return wc.DownloadData(url);
        }
        #endregion

        /// <summary>
        /// Runs only after a successful import or download: subscribers are notified before the
        /// exit message, and the application exit is requested last.
        /// </summary>
        private void Abschluss() {
            if(LizenAktualisiert != null) {
                LizenAktualisiert();
            }

            user.Info("Lizenz", "Um die Lizenzaktualisierung abzuschließen wird GEObüro nun beendet. Bitte starten Sie GEObüro danach neu.");
            OnApplicationExit();
        }
    }
}

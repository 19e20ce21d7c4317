/*
 * Exposes license information and license-update actions to the user interface. Module entries
 * come from the Win32API license object and are wrapped in LizenzInfoItem. Entries under the keys
 * BSGRUND and BSLIZENZ form the user (access license) list, and every other visible module forms
 * the module list. Both update paths, importing a file and downloading through the license
 * service, end in Abschluss, which raises LizenAktualisiert, informs the user and then calls
 * OnApplicationExit, so that delegate must be set before an update can succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace VELVORA.GEObüro.IO
{
    public class LizenzInfoController : ILizenzInfoController
    {
        private readonly Win32API.Lizenz lizenz;
        private readonly ILizenzManager lizenzManager;
        private readonly IUserCommunicator user;
        private readonly Lazy<WebProxy> webProxy;
        private readonly ILizenzValidator lizenzValidator;
        private readonly Func<bool> canUpdateLicense;
        private ILizenzService lizenzService;
        public event Action LizenAktualisiert;
        public Action OnApplicationExit { get; set; }
        public DefaultCommand ShowLizenzInfo { get; }
        public DefaultCommand FileImportCommand { get; private set; }
        public DefaultCommand LizenzDownloadCommand { get; private set; }
        /// <summary>
        /// Module and Nutzer rebuild their lists with new item objects on every read, so a value
        /// set on an item does not carry over to the next read.
        /// </summary>
        public IList<ILizenzInfoItem> Module => GetModule();
        public IList<ILizenzInfoItem> Nutzer => GetNutzer();
        public string RechnerId => this.lizenz.ComputerId;

        public LizenzInfoController(ILizenzManager lizenzManager, Win32API.Lizenz lizenz, IUserCommunicator user, 
            Lazy<WebProxy> webProxy, ILizenzValidator lizenzValidator, Func<bool> canUpdateLicense, 
            ILizenzService lizenzService)
        {
            this.lizenzValidator = lizenzValidator;
            this.lizenzService = lizenzService;
            this.canUpdateLicense = canUpdateLicense;
            this.webProxy = webProxy;
            this.lizenzManager = lizenzManager;
            this.user = user;
            this.lizenz = lizenz;

            this.FileImportCommand = new DefaultCommand(this.FileImport);
            // The download command is enabled only while CanUpdate returns true.
            this.LizenzDownloadCommand = new DefaultCommand(this.DownloadLizenz, this.CanUpdate);
            this.ShowLizenzInfo = new DefaultCommand(_ =>
            {
                this.lizenzService.ShowLizenzInfo();
            });

            this.lizenz.Invalidate();
        }

        /// <summary>
        /// Any exception from the delegate is swallowed and reported as false, so a failing check
        /// disables the command instead of throwing while its state is evaluated.
        /// </summary>
        private bool CanUpdate(object o)
        {
            try
            {
                return this.canUpdateLicense();
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Pairs access-license entries with client names by position. With 3 entries and 2
        /// clients, entries 0 and 1 get names and entry 2 keeps InBenutzung null. With 1 entry and
        /// 3 clients, only the first client is shown.
        /// </summary>
        private IList<ILizenzInfoItem> GetNutzer()
        {
            var list = this.GetZugriffslizenzItems();
            if (list.Count > 0)
            {
                // Clients are queried only when at least one access-license entry exists.
                var nutzer = this.lizenzManager.GetClientsWithZugriffslizenz();
                int nutzerLength = nutzer.Count;
                for (int i = 0; i < list.Count; i++)
                {
                    if (nutzerLength <= i)
                        break;
                    list[i].InBenutzung = nutzer[i];
                }
            }

            return list;
        }

        /// <summary>
        /// Flattens the two access-license modules so that each entry becomes its own item, with
        /// BSGRUND entries ahead of BSLIZENZ entries because of the ordering by key.
        /// </summary>
        private List<ILizenzInfoItem> GetZugriffslizenzItems()
        {
            return this.lizenz.Module
            .Where(modul => modul.Key == "BSGRUND" || modul.Key == "BSLIZENZ")
            .OrderBy(modul => modul.Key)
            .SelectMany(modul => modul.Value, (modul, modulV) => new LizenzInfoItem(modulV))
            .Cast<ILizenzInfoItem>()
            .ToList();
        }

        /// <summary>
        /// Each remaining module is shown through its first entry only, so every module value needs
        /// at least one entry. Modules whose first entry is hidden are left out.
        /// </summary>
        private IList<ILizenzInfoItem> GetModule()
        {
            return this.lizenz.Module
            .Where(modul => modul.Key != "BSGRUND" && modul.Key != "BSLIZENZ" && !modul.Value[0].IsHidden)
            .Select(modul => new LizenzInfoItem(modul.Value[0]))
            .Cast<ILizenzInfoItem>()
            .ToList();
        }

        private void FileImport(object o)
        {
            // A string passed as the command parameter is used as the path directly. Otherwise the
            // user picks a file, and an empty or null result means nothing happens.
            string selectedPath = o as string ?? this.user.AskForOpenFile(null, "Lizenzdatei (*.istx,*.ist,*.zip)|*.istx;*.ist;*.zip",
                "Lizenzdatei auswählen");

            if (!string.IsNullOrEmpty(selectedPath))
            {
                try
                {
                    this.lizenzManager.DeleteLicenseFiles();
                    // The selected file overwrites any existing package file at the manager's
                    // target path.
                    System.IO.File.Copy(selectedPath, this.lizenzManager.LizenzPackageDateiPfad, true);
                    this.Abschluss();
                }
                catch (Exception ex)
                {
                    this.user.Error("Lizenz", string.Format("Fehler beim Einlesen der Lizenzdatei. \n{0}", ex.Message));
                }
            }
        }


        private void DownloadLizenz(object o)
        {
            try
            {
                // Abschluss runs only when the service reports an update, and a false result ends
                // without a message.
                if (this.lizenzService.AktualisiereLizenz())
                    this.Abschluss();
            }
            catch (Exception ex)
            {
                this.user.Error("Lizenz", string.Format("Fehler beim Abrufen der Lizenzdatei. \n{0}", ex.Message));
            }
        }

        private void Abschluss()
        {
            // Handlers of LizenAktualisiert run before the user is told that the application will
            // close.
            LizenAktualisiert?.Invoke();

            this.user.Info("Lizenz",
                "Um die Lizenzaktualisierung abzuschließen wird GEObüro nun beendet. Bitte starten Sie GEObüro danach neu.");
            this.OnApplicationExit();
        }
    }

    /// <summary>
    /// Read-only view of one license module for display, where InBenutzung is the only settable
    /// value.
    /// </summary>
    public class LizenzInfoItem : ILizenzInfoItem
    {
        /// <summary>
        /// Unlimited takes priority and counts as bought. A module whose LizenzBis is today or
        /// later counts as Demo, and one whose date has passed as DemoAbgelaufen.
        /// </summary>
        public LizenzStatus Status
        {
            get
            {
                if (this.IsUnbegrenzt)
                    return LizenzStatus.Gekauft;
                if (this.IsDemo)
                    return LizenzStatus.Demo;
                return LizenzStatus.DemoAbgelaufen;
            }
        }

        public Win32API.Modul Modul { get; private set; }
        public string Name => this.Modul.Name;
        public string Bezeichnung => this.Modul.Bezeichnung;

        public string LizenzBis
        {
            get
            {
                if (this.IsUnbegrenzt)
                    return "unbegrenzt";
                // An unlimited module shows "unbegrenzt" instead of a date. Otherwise the short
                // date of the current culture is used.
                return this.Modul.LizenzBis.ToShortDateString();
            }
        }

        public DateTime WartungBis => this.Modul.WartungBis;
        public string InBenutzung { get; set; }

        public LizenzInfoItem(Win32API.Modul modul)
        {
            this.Modul = modul;
        }

        private bool IsUnbegrenzt => this.Modul.IsUnbegrenztZugelassen;
        /// <summary>
        /// Only the date part is compared. A module whose LizenzBis is today counts as Demo for the
        /// whole day, and one dated yesterday counts as DemoAbgelaufen.
        /// </summary>
        private bool IsDemo => !this.IsUnbegrenzt && this.Modul.LizenzBis.Date >= DateTime.Today;
    }
}

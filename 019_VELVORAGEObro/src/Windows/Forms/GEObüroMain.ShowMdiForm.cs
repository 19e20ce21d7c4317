/*
 * Serves as the main window's glue between toolbar items, the Windows taskbar, messages from other
 * processes and startup. Form icons are taken from a bar item's image, and bar items are found by
 * table name or id. When the login name matches the Windows account, the address and order
 * histories are cached and turned into taskbar jump-list entries, and they are rebuilt when the
 * history changes. Incoming process messages either open an MDI form or raise an alert, and the
 * alert's buttons can save the message as a bookmark or a task. OnLoad performs the one-time
 * module and toolbar setup, and OnShown wires commands, bookmarks, licensing and background work
 * once the window is visible.
 */
using Autofac;
using DevExpress.Utils.Taskbar;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Customization;
using DevExpress.XtraBars.Localization;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls.BaseComboBox;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen.Dal;
using VELVORA.GEObüro.PlugIns;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.Ressource;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
    {
        /// <summary>
        /// Uses the first image source the item has: its Glyph, then its ImageIndex into the 16x16
        /// collection, then its ImageKey. If form or item is null, or the item has none of these,
        /// the form's icon is left unchanged.
        /// </summary>
        private void SetFormIcon(Form form, BarItem item)
        {
            if (form != null && item != null)
            {
                if (item.Glyph != null) { SetFormIcon(form, item.Glyph); return; }
                if (item.ImageIndex > -1) { SetFormIcon(form, item.ImageIndex); return; }

                string imageKey = item.ImageOptions.ImageKey;
                if (!string.IsNullOrEmpty(imageKey)) { SetFormIcon(form, imageKey); }
            }
        }
        /// <summary>
        /// Looks up the image at this index in the 16x16 collection and passes it to the Image
        /// overload.
        /// </summary>
        private void SetFormIcon(Form form, int index) { SetFormIcon(form, imageCollection16_16.Images[index]); }
        /// <summary>
        /// Looks up the image by this key in the 16x16 collection and passes it to the Image
        /// overload.
        /// </summary>
        private void SetFormIcon(Form form, string imageKey) { SetFormIcon(form, imageCollection16_16.Images[imageKey]); }
        private void SetFormIcon(Form form, Image icon)
        {
            // Copies the image into a bitmap so GetHicon can build an icon handle from it. The
            // form gets a clone that owns its own handle; user32 exists only on Windows.
            using (Bitmap bitmap = new Bitmap(icon))
            {
                IntPtr hIcon = bitmap.GetHicon();
                form.Icon = (Icon)Icon.FromHandle(hIcon).Clone();
                // Frees the unmanaged handle made by GetHicon. This is safe to do here because the
                // form now holds the clone, not this handle.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) { DestroyIcon(hIcon); }
            }
        }
        /// <summary>
        /// Windows API import used only to release icon handles from Bitmap.GetHicon. Its result is
        /// ignored.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);
        /// <summary>
        /// Public entry point for finding a toolbar item by table name, for example by the bookmark
        /// toolbar.
        /// </summary>
        public BarItem FindItemByTableName(string name) { return this.FindItem(name); }
        /// <summary>
        /// Scans the bar items in order and reduces each item's access-right name through
        /// FormDetail.GetClassName. It returns the first item whose result equals name exactly
        /// (case-sensitive), or null. Items without an access-right name are skipped.
        /// </summary>
        private BarItem FindItem(string name)
        {
            BarItem result = null;
            foreach (BarItem item in this.barManager1.Items)
            {
                string itemName = this.modulExtender.GetZugriffsrechtName(item);
                if (itemName != null)
                {
                    itemName = FormDetail.GetClassName(itemName);
                    if (itemName == name) { result = item; break; }
                }
            }
            return result;
        }
        /// <summary>
        /// Linear search over the bar items that returns the first item whose Id matches, or null.
        /// </summary>
        private BarItem FindItemByBarItemId(int id)
        {
            BarItem result = null;
            foreach (BarItem item in this.barManager1.Items)
            {
                if (item.Id == id) { result = item; break; }
            }
            return result;
        }
        /// <summary>
        /// Rebuilds the taskbar jump list from the cached histories. If neither history is cached,
        /// the tasks category is cleared instead.
        /// </summary>
        private void SetTaskbarItems()
        {
            // Must run first, because the check below reads the history fields it fills. When the
            // login does not match the Windows account, earlier cached values stay in place.
            CacheHistorie();

            bool isValidUser = this.adressHistorieWindowsUser != null || this.auftragHistorieWindowsUser != null;
            if (isValidUser)
            {
                SetJumpListItemForNew(this.jumpListItemTaskNeuerAuftrag, "Auftrag");
                SetJumpListItemForNew(this.jumpListItemTaskNeueAdresse, "Adresse");
                if (this.auftragHistorieWindowsUser != null)
                { AddItemsToJumpList(this.jumpListCategoryAufträge, "Auftrag", this.auftragHistorieWindowsUser); }
                if (this.adressHistorieWindowsUser != null)
                { AddItemsToJumpList(this.jumpListCategoryAdressen, "Adresse", this.adressHistorieWindowsUser); }
            }
            else { this.taskbarAssistant1.JumpListTasksCategory.Clear(); }
        }
        /// <summary>
        /// Only runs when the application login matches the Windows account. Removing the handler
        /// before adding it keeps exactly one subscription, even though this runs on every rebuild.
        /// It also stores UserID in windowsUserId, which the jump-list arguments use.
        /// </summary>
        private void CacheHistorie()
        {
            if (IsLoginWindowsUser())
            {
                History.HistorieChanged -= History_HistorieChanged;
                History.HistorieChanged += History_HistorieChanged;
                windowsUserId = GEObüroParameter.UserID;
                this.adressHistorieWindowsUser = History.GetAll("Adresse");
                this.auftragHistorieWindowsUser = History.GetAll("Auftrag");
            }
        }
        /// <summary>
        /// Unsubscribes first. For "Adresse" or "Auftrag", the rebuild goes through CacheHistorie,
        /// which subscribes again. For other keys, it stays unsubscribed until CacheHistorie runs
        /// again.
        /// </summary>
        private void History_HistorieChanged(string obj)
        {
            History.HistorieChanged -= History_HistorieChanged;
            if (obj == "Adresse" || obj == "Auftrag") { SetTaskbarItems(); }
        }
        /// <summary>
        /// Case-insensitive comparison of the application login name with the Windows account name,
        /// done by lower-casing both.
        /// </summary>
        private static bool IsLoginWindowsUser() { return GEObüroParameter.UserName.ToLower() == Environment.UserName.ToLower(); }
        /// <summary>
        /// Returns the current UserID while the login matches the Windows account. Otherwise it
        /// returns the id cached by CacheHistorie, which is null if caching never ran.
        /// </summary>
        private int? GetWindowsUserId()
        {
            if (IsLoginWindowsUser()) { return GEObüroParameter.UserID; }
            else { return this.windowsUserId; }
        }

        /// <summary>
        /// Points the task at the program with the arguments "&lt;name&gt; -1 &lt;id&gt;", for
        /// example "Auftrag -1 42". A null windowsUserId formats as empty, giving "Auftrag -1 ".
        /// </summary>
        private void SetJumpListItemForNew(JumpListItemTask task, string name)
        {
            task.Path = GEObüroParameter.ExecutablePath;
            task.Arguments = string.Format("{0} -1 {1}", name, this.windowsUserId);
        }
        /// <summary>
        /// Reverses the history so the last entries come first. It keeps only ComboItems other than
        /// the "Neuer Eintrag" entry and adds at most two tasks. Example: [A, B, "Neuer Eintrag",
        /// C] becomes [C, "Neuer Eintrag", B, A], then [C, B, A], and the tasks are C and B, each
        /// with the arguments "&lt;art&gt; &lt;Wert&gt; &lt;windowsUserId&gt;".
        /// </summary>
        private void AddItemsToJumpList(JumpListCategory listCategory, string art, object[] historie)
        {
            listCategory.JumpItems.Clear();
            historie = historie.Reverse().ToArray();
            ComboItem[] list = historie.Where(o => o is ComboItem item && item.Name != "Neuer Eintrag").Cast<ComboItem>().ToArray();
            // Equals min(length, 2): an empty history adds no tasks, and one entry adds one task.
            int maxIndex = list.Length > 2 ? 2 : list.Length;
            for (int i = 0; i < maxIndex; i++)
            {
                ComboItem item = list[i];
                JumpListItemTask task = new JumpListItemTask(item.Name);
                task.Path = GEObüroParameter.ExecutablePath;
                task.Arguments = string.Format("{0} {1} {2}", art, item.Wert, this.windowsUserId);
                listCategory.JumpItems.Add(task);
            }
            // Applies the changed categories to the taskbar.
            this.taskbarAssistant1.Refresh();
        }

        /// <summary>
        /// Takes the manager from its lazy factory and gives the monitor a callback that reports
        /// whether this window is active. It records the process started for the "termin" table,
        /// and routes New, Open and Edit requests through BeginInvoke, so they run queued on the
        /// form's UI thread.
        /// </summary>
        private void InitInterProcessCommunication()
        {
            this.ProcessMessageManager = processMessageManagerFactory.Value;
            this.processMessageMonitor = new ProcessMessageMonitor(ProcessMessageManager, () => IsActive);
            ((VELVORA.Core.Forms.ProcessManager)this.ProcessMessageManager.ProcessByTable("termin")).ProcessStarted +=
                (_, e) => this.terminkalenderAutostartProcess = e.Value;
            this.ProcessMessageManager.ExecuteNew = (tablename, daten) =>
                this.BeginInvoke(new Action(() => New(tablename, daten)));
            this.ProcessMessageManager.ExecuteOpen = (VELVORA.Core.Contracts.Data.IProcessMessage message) =>
                this.BeginInvoke(new Action(() => Open(message)));
            this.ProcessMessageManager.ExecuteEdit = (tableName, id) =>
                this.BeginInvoke(new Action(() => Edit(tableName, id)));

            // Removing each handler before adding it keeps a single subscription if this method
            // runs more than once. Together the two handlers run the monitor only while the window
            // is active.
            Activated -= GEObüroMain_Activated; Activated += GEObüroMain_Activated;
            Deactivate -= GEObüroMain_Deactivate; Deactivate += GEObüroMain_Deactivate;
        }
        private void GEObüroMain_Deactivate(object sender, System.EventArgs e) { this.processMessageMonitor.Stop(); }
        /// <summary>
        /// A message from another user raises an alert. Its caption is "'&lt;sender name&gt;' -
        /// &lt;date&gt;", its text is the message text, and the message itself is stored as the Tag
        /// for the click and button handlers. A message with no sender, or sent by the current
        /// user, opens its form directly.
        /// </summary>
        private void Open(VELVORA.Core.Contracts.Data.IProcessMessage message)
        {
            if (message.SenderUserId.HasValue && message.SenderUserId != GBForm.UserID)
            {
                string benutzerName = this.benutzerRepository.Value.GetName(message.SenderUserId.Value);
                DateTime datum = message.Datum.ToSmallDateTime();
                string info = string.Format("'{0}' - {1}", benutzerName, datum);
                this.alertControlForMessage.Show(this, info, message.Text, message.Text, Icons16.Notes_16x16, message);
            }
            else { ShowMdiForm(message); }
        }
        /// <summary>
        /// Pins the alert down and hides the pin button, so the user cannot unpin it. Task
        /// notifications are then reformatted.
        /// </summary>
        private void AlertControlForMessage_FormLoad(object sender, AlertFormLoadEventArgs e)
        {
            e.Buttons.PinButton.SetDown(true);
            e.Buttons.PinButton.Visible = false;

            AufgabenInfoAusgeben(e);
        }
        /// <summary>
        /// Only alerts whose text starts with "Neue Aufgabe erstellt!" are changed: their task
        /// button is hidden and the prefix moves into the caption.
        /// </summary>
        private void AufgabenInfoAusgeben(AlertFormLoadEventArgs e)
        {
            bool isAufgabenInfo = IsAufgabenInfo(e);
            if (isAufgabenInfo)
            {
                AufgabenButtonAusblenden(e, isAufgabenInfo);
                SetAufgabenInfoTexte(e);
            }
        }
        private bool IsAufgabenInfo(AlertFormLoadEventArgs e) { return e.AlertForm.Info.Text.StartsWith("Neue Aufgabe erstellt!"); }
        /// <summary>
        /// Visible is set to the negation of the flag, so a task notification never offers to
        /// create another task.
        /// </summary>
        private void AufgabenButtonAusblenden(AlertFormLoadEventArgs e, bool isAufgabenInfo) { e.Buttons[STR_ButtonTask].Visible = !isAufgabenInfo; }
        /// <summary>
        /// Moves the prefix to the first caption line and strips it from the text. Example: the
        /// text "Neue Aufgabe erstellt! Angebot prüfen" becomes "Angebot prüfen", and the caption
        /// becomes "Neue Aufgabe erstellt!\r\n" followed by the old caption.
        /// </summary>
        private void SetAufgabenInfoTexte(AlertFormLoadEventArgs e)
        {
            string caption = "Neue Aufgabe erstellt!\r\n" + e.AlertForm.Info.Caption;
            string text = e.AlertForm.Info.Text.Substring("Neue Aufgabe erstellt!".Length).Trim();
            e.AlertForm.Info.Caption = caption;
            e.AlertForm.Info.Text = text;
        }
        /// <summary>
        /// The Tag is the process message stored when the alert was raised in Open, so clicking the
        /// alert opens that message's form.
        /// </summary>
        private void AlertControlForMessage_AlertClick(object sender, AlertClickEventArgs e)
        {
            VELVORA.Core.Contracts.Data.IProcessMessage message = (VELVORA.Core.Contracts.Data.IProcessMessage)e.Info.Tag;
            ShowMdiForm(message);
        }
        /// <summary>
        /// Runs the action for the bookmark or task button, then hides the clicked button so the
        /// same action cannot be triggered twice from this alert. Buttons with other names are only
        /// hidden.
        /// </summary>
        private void alertControlForMessage_ButtonClick(object sender, AlertButtonClickEventArgs e)
        {
            switch (e.Button.Name)
            {
                case STR_ButtonBookmark: AddToBookmark(e); break;
                case STR_ButtonTask: AddAsTask(e); break;
            }
            AlertButtonAusblenden(e);
        }

        private void AlertButtonAusblenden(AlertButtonClickEventArgs e)
        {
            e.Button.Visible = false;
        }

        /// <summary>
        /// Builds the same text as a bookmark and splits it on Environment.NewLine. The last line
        /// becomes the subject and the earlier lines form the body. Example: caption C and text
        /// "T1\r\nT2" give the subject "T2" and the body "Erhalten von/am: C\r\nT1". A message
        /// without an id passes -1.
        /// </summary>
        private void AddAsTask(AlertButtonClickEventArgs e)
        {
            var message = (VELVORA.Core.Contracts.Data.IProcessMessage)e.Info.Tag;
            var text = GetTextForBookmark(e);
            var clipboard = new ClipboardAccess();
            var table = message.Table;
            var controller = new TeilenController(table, null, gbform.ProcessMessageManager, null, clipboard, GBDB.Instance, GBForm.GEObüroParameter);

            var lines = text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            var betreffValue = lines.Last();
            // Split always returns at least one element, so with a single line the body is empty
            // and that line becomes the subject.
            var maxLength = Math.Max(0, lines.Length - 1);
            var textLines = lines.Take(maxLength);
            var textValue = string.Join(Environment.NewLine, textLines);

            controller.AddAufgabe(1, textValue, GBForm.UserID, message.Id ?? -1, betreffValue);
        }

        /// <summary>
        /// Stores the alert's caption and text under the message's table and id, using -1 when the
        /// message has no id.
        /// </summary>
        private void AddToBookmark(AlertButtonClickEventArgs e)
        {
            VELVORA.Core.Contracts.Data.IProcessMessage message = (VELVORA.Core.Contracts.Data.IProcessMessage)e.Info.Tag;
            string text = GetTextForBookmark(e);
            BookmarkRepository.Add(text, message.Table, message.Id ?? -1);
        }

        /// <summary>
        /// Joins the fixed label, the caption and the text with "\r\n". AddAsTask relies on this
        /// layout when it splits the text into subject and body.
        /// </summary>
        private string GetTextForBookmark(AlertButtonClickEventArgs e)
        {
            return "Erhalten von/am: " + e.Info.Caption + "\r\n" + e.Info.Text;
        }

        /// <summary>
        /// Queued with BeginInvoke so it runs on the UI thread. A non-int id becomes null, and the
        /// table name has its "GB" prefix removed before the form is opened.
        /// </summary>
        private void ShowMdiForm(VELVORA.Core.Contracts.Data.IProcessMessage message)
        {
            this.BeginInvoke(new Action(() =>
            {
                string id = message.Id is int i ? i.ToString() : (string)null;
                string tableName = GetTableName(message);
                this.ShowMdiForm(tableName, id);
            }));
        }

        /// <summary>
        /// Removes a leading "GB" in any letter case, so "GBAdresse" and "gbAdresse" both give
        /// "Adresse". Other names are returned unchanged.
        /// </summary>
        private static string GetTableName(VELVORA.Core.Contracts.Data.IProcessMessage message)
        {
            var tableName = message.Table;
            if (tableName.StartsWith("GB", StringComparison.OrdinalIgnoreCase)) { tableName = tableName.Substring(2); }
            return tableName;
        }

        /// <summary>
        /// Resolved lazily on first access, through the lazy field's Value.
        /// </summary>
        public BookmarkRepository BookmarkRepository { get { return this.bookmarkRepository.Value; } }

        /// <summary>
        /// Module loading and the splash screen run only on the first load, before base.OnLoad.
        /// Everything after the loaded guard also runs once. In OnlyKonvert mode the window closes
        /// right after toolbar setup. Customization depends on the start mode and the access right,
        /// and non-standard start modes hide most editing and printing items.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            ISplashScreen splashScreen = null;
            // On later loads splashScreen stays null, so the final SetText is skipped through the
            // null-conditional call.
            if (!this.loaded)
            {
                splashScreen = IoC.Resolve<ISplashScreen>();
                splashScreen.SetText("Letzte Konfiguration laden");

                LoadAssembliesFromModuleDirectory();
            }

            base.OnLoad(e);

            if (loaded) { return; }
            loaded = true;

            // Must follow LoadAssembliesFromModuleDirectory, which fills the configuration modules
            // that this iterates.
            this.InitModuleKonfig();

            BarItemStyleChanger barItemStyleChanger = SetBarLocale();

            this.dockingController.PaintStyles.Add(new Controls.DockPanelFullTabPaintStyle(this.dockingController.PaintStyles));
            this.dockingController.PaintStyleName = "DockPanelFullTabPaintStyle";

            if (GEObüroParameter.OnlyKonvert)
            {
                this.Close(false);
                return;
            }

            CheckEinstellungenDirectories();
            CheckDBSize();
            // Failures while showing the update information are ignored so they cannot stop
            // startup.
            try { ShowUpdateInfo(false); } catch { }

            // The Aufrufen right on the customize button controls both kinds of customization, but
            // only in the Starten mode. Every other mode disables them.
            var r = getZugriffsRecht(this.modulExtender.GetZugriffsrechtName(this.barButtonItemAnpassen), true);
            this.barManager1.AllowCustomization = this.StartModus == StartModi.Starten ? r.Aufrufen.Erlaubt : false;
            this.barManager1.AllowQuickCustomization = this.StartModus == StartModi.Starten ? r.Aufrufen.Erlaubt : false;
            this.barManager1.AllowShowToolbarsPopup = this.StartModus == StartModi.Starten;

            if (this.StartModus != StartModi.Starten)
            {
                this.bar2.Visible = false;
                this.barButtonItemSuche.Visibility = BarItemVisibility.Never;
                this.barButtonItemAuftragBearbeiten.Visibility = BarItemVisibility.Never;
                this.barButtonItemAdresseBearbeiten.Visibility = BarItemVisibility.Never;
                this.barButtonItemDokumentErzeugen.Visibility = BarItemVisibility.Never;
                this.barButtonItemDokumentDrucken.Visibility = BarItemVisibility.Never;
                this.barButtonItemVorherigesFenster.Visibility = BarItemVisibility.Never;
                this.barButtonItemNächstesFenster.Visibility = BarItemVisibility.Never;
                this.barButtonItemDruckauftragEdieren.Visibility = BarItemVisibility.Never;
                this.barButtonItemDruckenNächstesDokument.Visibility = BarItemVisibility.Never;
                this.barButtonItemSofortDruckenModus.Visibility = BarItemVisibility.Never;
                this.barButtonItemDruckenAlleDokumente.Visibility = BarItemVisibility.Never;
                this.barEditItemAuftragsfilter.Visibility = BarItemVisibility.Never;
                this.barEditItemFirma.Visibility = BarItemVisibility.Never;
                this.barEditItemDruckjobs.Visibility = BarItemVisibility.Never;

                // Calendar start mode opens the diary by clicking its button programmatically.
                if (this.StartModus == StartModi.KalenderStarten) { this.barButtonItemTagebuchBearbeiten.PerformClick(); }
            }

            this.setIngMenuVisibility();

            this.BringToFront();
            this.Activate();

            this.EnableRegisterkarten();

            if (this.IsTerminkalenderAutostartNeeded()) { this.OpenTerminkalender(); }

            // The icons are enlarged before captions are hidden, because the style changer hides
            // captions only on large buttons with the standard style.
            this.barItemlargeIconsChanger.SetLargeIcons(this.largeBarIcons);
            barItemStyleChanger.HideCaptionForLargeButtonItemsWithStandardStyle();

            OpenStartPage();

            splashScreen?.SetText("Start");
        }

        /// <summary>
        /// Activates the German bar localizer only when the culture name is "de-DE" in any letter
        /// case. It replaces the customization dialog with one built on a control that shares the
        /// returned style changer and the large-icons changer.
        /// </summary>
        private BarItemStyleChanger SetBarLocale()
        {
            if (Thread.CurrentThread.CurrentCulture.Name.ToLower() == "de-de")
                BarLocalizer.Active = new VELVORA.GEObüro.Windows.Forms.Controls.GermanBarLocalizer();
            BarItemStyleChanger barItemStyleChanger = new BarItemStyleChanger(this.barManager1);
            this.barManager1.CreateCustomizationForm += (sender, e2) =>
            {
                VELVORA.GEObüro.Windows.Forms.Controls.GermanCustomizationControl controll = new VELVORA.GEObüro.Windows.Forms.Controls.GermanCustomizationControl
                    (barItemStyleChanger, barItemlargeIconsChanger);
                e2.CustomizationForm = new CustomizationForm(controll, base.LookAndFeel);
            };
            return barItemStyleChanger;
        }

        /// <summary>
        /// Guarded by a flag so each configuration module's Init(this) runs once, even if this is
        /// called again.
        /// </summary>
        private void InitModuleKonfig()
        {
            if (loadedKonfiguration) { return; }
            loadedKonfiguration = true;

            foreach (var konfiguration in this.konfigurationsModule) { konfiguration.Init(this); }
        }

        /// <summary>
        /// Loads plug-ins from the "Module" folder under the application base directory only once.
        /// From the loaded modules it keeps those that are configuration modules, for
        /// InitModuleKonfig.
        /// </summary>
        private void LoadAssembliesFromModuleDirectory()
        {
            if (this.moduleLoaded) { return; }
            this.moduleLoaded = true;

            var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Module");

            this.moduleList = PlugInLoader.LoadPlugIns(directory);

            ILoadable[] module = (ILoadable[])this.moduleList.ToArray(typeof(ILoadable));
            this.konfigurationsModule = (ILoadableKonfiguration[])this.getModule(module, typeof(ILoadableKonfiguration));
        }

        /// <summary>
        /// Reports success as a bool: any exception from ForceInitialize is caught and returns
        /// false.
        /// </summary>
        private bool InitBarManager()
        {
            try
            {
                this.barManager1.ForceInitialize();
                return true;
            }
            catch (Exception)
            { return false; }
        }

        /// <summary>
        /// Does nothing without the "Neuigkeiten" right. The controller receives a callback that
        /// clicks the start-page button, queued on the UI thread.
        /// </summary>
        private void OpenStartPage()
        {
            if (!getZugriffsRecht("Neuigkeiten", true).Aufrufen.Erlaubt) { return; }

            var updateCheckIni = new UpdateCheckIni(this.lizenzManager);
            var lizenzModulRepository = new LizenzModulRepository(this.lizenzManager);
            var startPageRepository = new StartPageRepository(GBDB.Instance, updateCheckIni, GBForm.GEObüroParameter);
            var startPageController = new StartpageController(lizenzModulRepository, startPageRepository, () => this.BeginInvoke(new Action(() => barButtonItemStartseite.PerformClick())));
            startPageController.OpenStartPage();
        }

        /// <summary>
        /// Shows an information message when at least one configured settings path leads into the
        /// demo template folder.
        /// </summary>
        private void CheckEinstellungenDirectories()
        {
            if (ExistsEinstellungenPathLeadingToDemoLänderspezifisches())
            {
                string text = "In den GEObüro-Einstellungen sind Pfade hinterlegt, welche in das Demo-Verzeichnis verweisen.\r\n" +
                    "Das Demo-Verzeichnis wird von VELVORA regelmäßig erneuert.\r\n" +
                    "Bitte kopieren Sie die verwendeten Dateien in Ihr Produktiv-Verzeichnis und passen die entsprechend Pfade an,\r\n" +
                    "damit diese Dateien bei einem kommenden Update nicht gelöscht oder Überschrieben werden.";
                this.userCommunicator.Value.Info("GEObüro-Einstellungen", text);
            }
        }
        private bool ExistsEinstellungenPathLeadingToDemoLänderspezifisches()
        {
            return GBEinstellungen.GetAllePfade().Count(pfad => this.IsPathLeadingToDemoLänderspezifisches(pfad)) > 0;
        }
        /// <summary>
        /// A path matches if, in lower case, it starts with the relative demo template folder or
        /// contains that folder's absolute path under the executable's directory. Example: with the
        /// executable in "C:\App", "c:\app\demo\vorlagen\länderspezifisches" would match. Null
        /// paths never match.
        /// </summary>
        private bool IsPathLeadingToDemoLänderspezifisches(string path)
        {
            string pathStart = @"Demo\Vorlagen\Länderspezifisches".ToLower();
            string executableDir = new FileInfo(Application.ExecutablePath).Directory.FullName;
            string pathComplete = Path.Combine(executableDir, pathStart).ToLower();
            return path != null && (path.ToLower().StartsWith(pathStart) || path.ToLower().Contains(pathComplete));
        }

        /// <summary>
        /// Paired with the Deactivate handler, so messages are monitored only while this window is
        /// active.
        /// </summary>
        private void GEObüroMain_Activated(object sender, System.EventArgs e) { this.processMessageMonitor.Start(); }

        /// <summary>
        /// Runs once the window is visible. It hides the splash screen, binds the print commands in
        /// Starten mode only, builds the bookmark toolbar, applies the license state, and then
        /// opens reminders and starts background work. IsStarted is set last, after all of these
        /// steps have run.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            WaitView.ParentForm = this;

            this.splashForm?.Hide();

            if (this.StartModus == StartModi.Starten)
            {
                new BarItemCommandInitializer(this.barButtonItemDruckauftragEdieren, this.DruckController.EditCommand);
                new BarItemCommandInitializer(this.barButtonItemDruckenNächstesDokument, this.DruckController.DruckCommand);
                new BarItemCommandInitializer(this.barButtonItemDruckenAlleDokumente, this.DruckController.DruckAllCommand);
            }

            this.skinMenuManager = new SkinMenuInitializer(this.barSubItemSkin);

            this.MdiChildActivate += this.InformMdi_MdiChildActivate;
            this.SetReadyForLoading();

            this.barButtonItemUpdateSuche.Visibility = UpdateChecker.IsActive ? BarItemVisibility.Always : BarItemVisibility.Never;

            // Lets a bookmark open its record: it finds the detail form for the table and sets its
            // ID. If no such form is found, it does nothing.
            Action<string, string> openChild = (tabelle, id) =>
            {
                FormDetail detail = this.FindFormDetail(tabelle, false);
                if (detail != null) { detail.ID = id; }
            };

            Func<string, BarItem> findItemByTablename = (name) => this.FindItemByTableName(name);
            Func<int, BarItem> findItemByBarItemId = (id) => this.FindItemByBarItemId(id);
            this.bookmarkToolBarInitializer = new BookmarkToolBarInitializer(this, this.memoEdit1, this.spinEditBookmarkPriorität, this.BookmarkRepository, this.bookmarkQuery,
                this.popupControlContainer1, this.simpleButtonBookmarkDelete, this.barBookmarks, findItemByTablename, findItemByBarItemId, openChild,
                this, this.meineRechte.OwnedBookmarksOnly, this.benutzerRepository.Value, this.userCommunicator, this.imageCollection16_16, this.imageCollection32_32,
                new AdressenRepository(GBDB.Instance))
            { ShowText = this.ShowTextInBookmarks };

            // While the order filter is disabled, its context menu is emptied each time it pops
            // up.
            this.barEditItemAuftragsfilter.Edit.ContextMenu.Popup += (sender, args) =>
            {
                if (!barEditItemAuftragsfilter.Enabled) { this.barEditItemAuftragsfilter.Edit.ContextMenu.MenuItems.Clear(); }
            };

            this.OnLizenzChanged(this, EventArgs.Empty);
            // A license problem recorded earlier is handled only now, once the window is shown.
            if (this.noValidLizenz.HasValue) { this.ProcessNoLizenzFound(this.noValidLizenz.Value); }

            new ExecuteByDoubleClickOnRepositoryItemInitializer(this.firmaFilterCombobox.EditRepos, this.gbform, "GBFirma");
            new OnlyPopUpByButtonClickInitializer(this.firmaFilterCombobox.EditRepos);

            this.SetMindestbreiteForSchnellstartEdit();

            this.OpenCloseSchnellzugriffForm(this.startSchnellzugriffAsForm);

            this.InitDokumentenMonitor();
            this.OpenErinnerungen();
            this.StartBackgroundProcesses();

            this.SetRechteForActiveGBControl();

            this.OpenFeedbackDialog();

            this.IsStarted = true;
        }

        /// <summary>
        /// Removing the handler before adding it keeps a single subscription, although the
        /// generator may be requested repeatedly.
        /// </summary>
        protected override ISettingItemGenerator GetGenerator()
        {
            var generator = (ControlSettingItemGenerator)base.GetGenerator();
            generator.QueringSettingsItems -= this.Generator_QueringSettingsItems;
            generator.QueringSettingsItems += this.Generator_QueringSettingsItems;

            return generator;
        }

        /// <summary>
        /// Adds a setting under a fixed GUID key that saves and restores whether all orders are
        /// shown. The restore sets true only for a boxed bool true; any other value gives false.
        /// Dictionary.Add throws if that key is already present.
        /// </summary>
        private void Generator_QueringSettingsItems(Dictionary<string, ISettingsItem> obj)
        {
            var barItemType = barCheckItemArchivAktiv.GetType();
            ISettingsItem relay = new RelaySettingsItem("Archivauswahl", barItemType.Name, restore =>
                {
                    this.AuftragFilterCombobox.ShowAlleAufträge = (restore as bool?) == true;
                }, () =>
                {
                    return this.AuftragFilterCombobox.ShowAlleAufträge;
                });
            obj.Add("2995EF07-3F37-47E3-A114-ECB3EE3172F6", relay);
        }

        /// <summary>
        /// Widens each link of the quick-start edit to at least 150 pixels. Wider links are left
        /// unchanged.
        /// </summary>
        private void SetMindestbreiteForSchnellstartEdit()
        {
            int minWidth = 150;
            foreach (BarEditItemLink link in this.barEditItemSchnellStart.Links)
            {
                if (link.Width < minWidth) { link.Width = minWidth; }
            }
        }
    }
}

/*
 * Opens dialogs inside the main window by dialog name and record id, and feeds it from links,
 * jump-list tasks and messages from other processes. Every request passes through the six-argument
 * ShowMdiForm, which normalizes the name with KorrigiereTypName, hands calendar, scheduling and
 * sync requests to ProcessMessageManager, and otherwise reuses or creates a FormDetail, sets its
 * icon from the matching bar item and loads the record. The taskbar jump list is rebuilt from the
 * address and order history of the logged-in Windows user. InitInterProcessCommunication wires the
 * message manager so that incoming new, open and edit requests run on the UI thread through
 * BeginInvoke. Messages from other users first appear as alerts, whose buttons add bookmarks or
 * tasks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Taskbar;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DX = DevExpress.XtraBars;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.NLog;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Ressource;
using NLog;



namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
    {
        /// <summary>
        /// Liefert die Rechtekonfiguration für den aktuellen Benutzer.
        /// </summary>
        private static Rechtekonfiguration getRechteKonfig()
        {
            // The factory is created on the first call and kept in a static field; later calls
            // reuse it, but each call still builds a fresh configuration with Create.
            if (rechtekonfigurationsFactory == null)
            {
                rechtekonfigurationsFactory = new RechtekonfigurationsFactory(() => GBForm.GEObüroParameter, GBDB.Instance, CoreFactory.CreateUserCommunicatorLazy(null));
            }
            return rechtekonfigurationsFactory.Create();
        }

        public GBVisualisieren GetVisualisierungControl()
        {
            // Without the BSMAP module licence no visualisation form is opened at all and callers
            // get null.
            if (!lizenzManager.Module.BSMAP)
            {
                return null;
            }
            // The false argument is passed through to FindOrOpenFormDetail; a null result or an
            // ObjektControl of another type both yield null.
            FormDetail form = this.FindOrOpenFormDetail("Visualisieren", false);
            if (form == null)
            {
                return null;
            }
            return form.ObjektControl as GBVisualisieren;
        }

        public void Navigate(string link)
        {
            string[] strArray = link.ToLower().Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // Anything other than exactly scheme, dialog and id is ignored silently.
            if ((strArray.Length != 3) || (strArray[0] != "geobuero:"))
            {
                return;
            }
            StringBuilder builder = new StringBuilder(strArray[1]);
            // Names shorter than two characters are ignored; otherwise only the first letter is
            // raised, so "auftrag" opens the "Auftrag" dialog with id "42".
            if (builder.Length >= 2)
            {
                builder[0] = char.ToUpper(builder[0]);
                this.ShowMdiForm(builder.ToString(), strArray[2]);
                base.Activate();
            }
        }

        private bool CheckAbrechnungsmodule(SelectEventArgs args)
        {
            LogWriter.Info(Logger, this, (string)null, null, "CheckAbrechnungsmodule");
            string elementTyp = args.ElementTyp.ToLower();
            // Only these three dialogs depend on the billing modules; every other element type
            // passes the check unchanged.
            if ((elementTyp == "abrechnungsmodule") || (elementTyp == "artikelstamm") || (elementTyp == "einstellungen"))
            {
                IAbrechnungsmodul[] module = Abrechnungsmodul.CreateDBAbrechnungsmodule();
                // A null module list and a failed automatic update are treated alike, and the
                // error is both logged and shown to the user.
                if ((module == null) || Abrechnungsmodul.ErrorDuringUpdate)
                {
                    string text = ml.ml_string(0x85e, "Der Dialog kann nicht geöffnet werden, da der automatische Import der Abrechnungsmodule fehlgeschlagen ist.");
                    LogWriter.Info(Logger, this, text, null, "CheckAbrechnungsmodule");
                    GBControl.ShowErrorMessage(this, text, Application.ProductName);
                    // Returning false makes ShowMdiForm skip finding, creating and loading the
                    // form, so it returns null.
                    return false;
                }
            }
            return true;
        }

        public FormDetail ShowMdiForm(string name)
        {
            return this.ShowMdiForm(name, null);
        }

        public FormDetail ShowMdiForm(string name, int id)
        {
            // The integer id is turned into its string form, because all overloads end in the
            // string-based overload.
            return this.ShowMdiForm(name, id.ToString(), null, null, null, false);
        }

        public FormDetail ShowMdiForm(string name, string id)
        {
            return this.ShowMdiForm(name, id, null, null, null, false);
        }

        public static void OpenNebenkostenWith(DateTime datum, int auftrag)
        {
            NebenkostenEventArgs args = new NebenkostenEventArgs(datum, auftrag);
            // The id "-1" goes with ready-made event args, so CreateSelectEventArgs is bypassed
            // and the date and order from the args drive the selection.
            FormDetail form = gbform.ShowMdiForm("Nebenkosten", "-1", null, null, args, false);
            if (form != null)
            {
                // The cast throws if the Nebenkosten form holds a control of another type.
                GBNebenkosten objektControl = (GBNebenkosten)form.ObjektControl;
                // The args are selected again only when the controller does not already hold them
                // as its current element; default values for the new row are filled in either way.
                if (objektControl.CurrentElem != args)
                {
                    objektControl.SetSelect(args);
                }
                objektControl.ShowDefaultValuesInNewRow();
            }
        }

        public void New(string tableName, string daten)
        {
            if (tableName == "Termin")
            {
                // Appointments are handed to the calendar process instead of opening a form in
                // this window.
                ProcessMessageManager.PushNewTermin(daten);
            }
            else
            {
                FormDetail formdetail = FormDetail.CreateFormDetail(tableName, null);
                // When a form is created, its controller starts a new record; the null check
                // afterwards turns an unknown table name into NotImplementedException.
                if (formdetail?.ObjektController != null)
                {
                   formdetail.ObjektController.OnNeu();
                }
                if (formdetail == null)
                {
                    throw new NotImplementedException(tableName);
                }
            }
        }

        public void Edit(string tableName, int id)
        {
            if (tableName == "Termin")
            {
                ProcessMessageManager.PushEditTermin(id);
            }
            else
            {
                // Only appointments can be edited by message; every other table name throws.
                throw new NotImplementedException();
            }
        }

        private string KorrigiereTypName(string typ)
        {
            // Aliases are resolved first; when a UI type is found, its first two characters are
            // dropped, so a type named GBAdresse yields "Adresse".
            string typeNameOrAlias = UiFinder.GetTypeName(typ);
            System.Type type = UiFinder.FindUiType(typeNameOrAlias, true);
            string dialogName = null;
            if (type != null)
            {
                dialogName = type.Name.Substring(2);
            }
            else if (char.IsLower(typeNameOrAlias[0]))
            {
                dialogName = typeNameOrAlias.ToUpper()[0].ToString() + typeNameOrAlias.Substring(1);
            }
            else
            {
                dialogName = typeNameOrAlias;
            }
            // These two overrides are applied last and win over the type lookup, sending
            // "Terminkalender" to the calendar path and "rechnungsdaten" to the billing module
            // dialog.
            if (typeNameOrAlias.Equals("Terminkalender", StringComparison.OrdinalIgnoreCase))
            {
                dialogName = "Termin";
            }
            else if (typeNameOrAlias.Equals("rechnungsdaten", StringComparison.OrdinalIgnoreCase))
            {
                dialogName = "Abrechnungsmodule";
            }
            return dialogName;
        }

        private bool NeedsDialogFirmenAuswahl(string dialogName)
        {
            // Comparison ignores case; these four billing dialogs are refused in ShowMdiForm when
            // IsBSMULTINOhneFirmenauswahl(true) reports true.
            return (dialogName.Equals("Abrechnungsmodule", StringComparison.OrdinalIgnoreCase)
                    || dialogName.Equals("RechnungEinfach", StringComparison.OrdinalIgnoreCase)
                    || dialogName.Equals("Vorschuss", StringComparison.OrdinalIgnoreCase)
                    || dialogName.Equals("Stornierung", StringComparison.OrdinalIgnoreCase));
        }

        public FormDetail ShowMdiForm(string dialogName, string id, DX.BarItem item, Func<FormDetail> createForm = null, SelectEventArgs selectEventArgs = null, bool onlyOpen = false)
        {
            string name = this.KorrigiereTypName(dialogName);
            if (this.NeedsDialogFirmenAuswahl(name) && IsBSMULTINOhneFirmenauswahl(true))
            {
                return null;
            }
            FormDetail form = null;
            try
            {
                // An empty id is replaced by "-2", while a null id stays null and becomes -1 in
                // the calendar and scheduling branches below.
                if (id == string.Empty)
                {
                    id = "-2";
                }
                // The calendar, scheduling and sync dialogs run in another process, so they are
                // logged and pushed as messages, and this method returns null for them.
                if (name == "Termin")
                {
                    LogToTrimbleEventOpen(name);
                    int terminId = Convert.ToInt32(id ?? "-1");
                    ProcessMessageManager.PushOpenTerminkalender(terminId);
                }
                else if (name.Equals("Einsatzplanung", StringComparison.OrdinalIgnoreCase))
                {
                    LogToTrimbleEventOpen(name);
                    int laufNrGlobal = Convert.ToInt32(id ?? "-1");
                    ProcessMessageManager.PushOpenEinsatzplanung(laufNrGlobal);
                }
                else if (name == "OutlookTerminSync")
                {
                    LogToTrimbleEventOpen(name);
                    ProcessMessageManager.PushOpenOutlookSync();
                }
                else if (this.InvokeRequired)
                {
                    // From another thread, the two-argument overload is marshalled onto the UI
                    // thread; the form opened there is not passed back, so this call returns null.
                    ShowMdiFormCallback method = new ShowMdiFormCallback(this.ShowMdiForm);
                    base.Invoke(method, new object[] { name, id });
                }
                else
                {
                    // Caller-supplied args win; CreateSelectEventArgs returns null for the booking
                    // and billing-type names, which ends processing with a null result.
                    SelectEventArgs args = selectEventArgs ?? this.CreateSelectEventArgs(name, id);
                    if ((args != null) && this.CheckAbrechnungsmodule(args))
                    {
                        form = this.FindFormDetail(name, false);
                        form?.BringToFront();
                        // A new form is created when none is open, when the
                        // createNextFormInsteadOfOpen field is set, or when Shift is held and the
                        // dialog permits several instances; otherwise the found form is reused.
                        if (((form == null) || createNextFormInsteadOfOpen) || ((Control.ModifierKeys == Keys.Shift) && this.CanOpenMultiFormsBy(name)))
                        {
                            if (item == null)
                            {
                                // The bar item is looked up by element type only when the caller
                                // gave none, and it supplies the form icon.
                                item = this.FindItemByTableName(args.ElementTyp);
                            }
                            form = createForm == null ? this.CreateFormDetail(args) : createForm();
                            if (form != null)
                            {
                                this.SetFormIcon(form, item);
                                this.RefreshTabbedIcon(form);
                            }
                            form?.LogTimeForShow();
                        }
                        else if ((form.ID != args.ElementId) && !form.SaveChanges(true))
                        {
                            form = null;
                        }
                        if (form != null)
                        {
                            this.LogToTrimbleEventOpen(form);
                            if (!onlyOpen)
                            {
                                try
                                {
                                    // Loading happens between BeginUpdate and EndUpdate; the
                                    // finally block ends the update even when loading throws.
                                    form.BeginUpdate();
                                    this.LoadData(form, args);
                                }
                                finally
                                {
                                    form.EndUpdate();
                                }
                            }
                            // Every form that gets this far is marked ready, including forms
                            // opened with onlyOpen, which skips loading.
                            form.SetFormIsReadyForUse();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are reported under the dialog name instead of being rethrown, and
                // whatever form was assigned so far is returned.
                this.userCommunicator.Value.Error(name, exception);
            }
            return form;
        }

        private void LoadData(FormDetail form, SelectEventArgs args)
        {
            IGBObjekt objektController = form.ObjektController;
            // List forms always reload; detail forms reload only when no element is current or
            // when its type or id differs from the request.
            if ((form.ObjektControl is GBBasisListe) || ((args.ElementId != null) && (
                    (objektController.CurrentElem == null)
                    || (objektController.CurrentElem.ElementTyp != args.ElementTyp)
                    || (objektController.CurrentElem.ElementId != args.ElementId)
                )))
            {
                Action action = () => LoadDataWhileFormReadyForLoading(objektController, args, form);
                if (form.IsShown)
                {
                    // A form already on screen loads at once; otherwise loading waits for the
                    // controller's ReadyForLoadingChanged event and then runs in update mode.
                    action();
                }
                else
                {
                    objektController.ReadyForLoadingChanged += (_, __) => ExecuteInUpdateMode(form, action);
                }
            }
        }

        private void LoadDataWhileFormReadyForLoading(IGBObjekt objektController, SelectEventArgs args, FormDetail form)
        {
            // An auto-loading form that is not yet shown is left alone, and a form that already
            // carries the requested id is not loaded twice.
            if (form.AutoLoad && ! form.IsShown)
            {
                return;
            }
            if (form.ID==args.ElementId)
            {
                return;
            }
            // Tagebuch forms keep their current ID; every other type takes the requested element
            // id before the object is shown and selected.
            if (args.ElementTyp != "Tagebuch")
            {
                form.ID = args.ElementId;
            }
            form.ShowObjekt();
            objektController.SetSelect(args);
        }

        public static void LogToTrimbleEventOpen(BarItem item)
        {
            LogToTrimbleEventOpen(item.Caption);
        }

        private void LogToTrimbleEventOpen(Form form)
        {
            FormDetail formDetail = form as FormDetail;
            // FormDetail forms report their analytics group name, and any other form reports its
            // window text.
            string groupName = formDetail != null ? formDetail.TrimbleAnalyticsGroupName : form.Text;
            LogToTrimbleEventOpen(groupName);
        }

        private static void LogToTrimbleEventOpen(string groupName)
        {
            Logger.LogOpen(groupName);
        }

        private SelectEventArgs CreateSelectEventArgs(string name, string id)
        {
            // Matching ignores case, but the names that are not mapped pass through with their
            // original casing. Example: "lagerort" becomes an Aktenfinder selection and
            // "adresse#lieferant" an Adresse selection.
            switch (name.ToLower())
            {
                case "buchungsart":
                case "abrechnungsart":
                    return null;

                case "lagerort":
                    name = "Aktenfinder";
                    break;

                case "termin":
                    name = "Terminkalender";
                    break;

                case "adresselieferant":
                case "adresse#lieferant":
                    name = "Adresse";
                    break;
            }
            return new SelectEventArgs(name, id);
        }

        private FormDetail CreateFormDetail(SelectEventArgs args)
        {
            FormDetail form = null;
            try
            {
                form = FormDetail.CreateFormDetail(args);
            }
            catch (Exception ex)
            {
                // Only the innermost exception's message is shown, since reflection-based creation
                // typically wraps the real cause; the method then returns null.
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                string message = ex.Message;
                GBControl.ShowErrorMessage(this, message, "Fehler");
            }
            return form;
        }

        public Image GetImage(string name)
        {
            BarItem item = this.FindItemByTableName(name);
            if (item != null)
            {
                // The item's own glyph takes priority over an entry in the 16x16 image collection;
                // items without either yield null.
                if (item.Glyph != null)
                {
                    return item.Glyph;
                }

                if (item.ImageIndex > -1)
                {
                    return imageCollection16_16.Images[item.ImageIndex];
                }
            }
            return null;
        }

        private void SetFormIcon(Form form, BarItem item)
        {
            if (form == null)
            {
                return;
            }
            if (item == null)
            {
                return;
            }
            // Icon sources are tried in order glyph, image index, image key; an item with none of
            // them leaves the form icon unchanged.
            if (item.Glyph != null)
            {
                this.SetFormIcon(form, item.Glyph);
            }
            else if (item.ImageIndex > -1)
            {
                this.SetFormIcon(form, item.ImageIndex);
            }
            else if (!string.IsNullOrEmpty(item.ImageOptions.ImageKey))
            {
                this.SetFormIcon(form, item.ImageOptions.ImageKey);
            }
        }

        private void SetFormIcon(Form form, int index)
        {
            this.SetFormIcon(form, imageCollection16_16.Images[index]);
        }

        private void SetFormIcon(Form form, string imageKey)
        {
            this.SetFormIcon(form, imageCollection16_16.Images[imageKey]);
        }

        private void SetFormIcon(Form form, Image icon)
        {
            // The form gets a clone that owns its own handle; user32 exists only on Windows.
            using (Bitmap bitmap = new Bitmap(icon))
            {
                // GetHicon allocates an unmanaged icon handle that the Icon created from it does
                // not own; the clone gets its own copy, so the handle can be released right away.
                IntPtr hIcon = bitmap.GetHicon();
                form.Icon = (Icon)Icon.FromHandle(hIcon).Clone();
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) { DestroyIcon(hIcon); }
            }
        }

        /// <summary>
        /// Releases the unmanaged icon handle made by Bitmap.GetHicon in SetFormIcon.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

        public BarItem FindItemByTableName(string name)
        {
            return this.FindItem(name);
        }

        private BarItem FindItem(string name)
        {
            // A caption match counts only if its access-right name also resolves to the requested
            // name; otherwise all items are scanned by access-right name alone.
            BarItem item = barManager1.Items.Where(barItem => barItem.Caption == name).FirstOrDefault();
            if (item != null)
            {
                item = FindItem(name, item);
            }
            if (item != null)
            {
                return item;
            }
            foreach (BarItem candidate in barManager1.Items)
            {
                item = FindItem(name, candidate);
                if (item != null)
                {
                    break;
                }
            }
            return item;
        }

        private BarItem FindItem(string name, BarItem item)
        {
            BarItem foundItem = null;
            // Items without an access-right name never match; the name is reduced with
            // FormDetail.GetClassName before the exact, case-sensitive comparison.
            string zugriffsrechtName = this.modulExtender.GetZugriffsrechtName(item);
            if (zugriffsrechtName != null)
            {
                zugriffsrechtName = FormDetail.GetClassName(zugriffsrechtName);
                if (zugriffsrechtName == name)
                {
                    foundItem = item;
                }
            }
            return foundItem;
        }

        private BarItem FindItemByBarItemId(int id)
        {
            BarItem item = null;
            // Linear scan that returns the first item with the given Id, or null.
            foreach (BarItem barItem in barManager1.Items)
            {
                if (barItem.Id == id)
                {
                    item = barItem;
                    break;
                }
            }
            return item;
        }

        private void SetTaskbarItems()
        {
            // The histories are refreshed only for a user logged in under the Windows account
            // name; otherwise the earlier cached values stay in use.
            this.CacheHistorie();
            if ((adressHistorieWindowsUser != null) || (auftragHistorieWindowsUser != null))
            {
                this.SetJumpListItemForNew(this.jumpListItemTaskNeuerAuftrag, "Auftrag");
                this.SetJumpListItemForNew(this.jumpListItemTaskNeueAdresse, "Adresse");
                if (auftragHistorieWindowsUser != null)
                {
                    this.AddItemsToJumpList(this.jumpListCategoryAufträge, "Auftrag", auftragHistorieWindowsUser);
                }
                if (adressHistorieWindowsUser != null)
                {
                    this.AddItemsToJumpList(this.jumpListCategoryAdressen, "Adresse", adressHistorieWindowsUser);
                }
            }
            else
            {
                // Without any history, the tasks category is cleared and the history categories
                // are left untouched.
                this.taskbarAssistant1.JumpListTasksCategory.Clear();
            }
        }

        private void CacheHistorie()
        {
            if (IsLoginWindowsUser())
            {
                // Removing before adding keeps a single subscription when CacheHistorie runs
                // repeatedly.
                History.HistorieChanged -= new Action<string>(this.History_HistorieChanged);
                History.HistorieChanged += new Action<string>(this.History_HistorieChanged);
                windowsUserId = GBForm.GEObüroParameter.UserID;
                adressHistorieWindowsUser = History.GetAll("Adresse");
                auftragHistorieWindowsUser = History.GetAll("Auftrag");
            }
        }

        private void History_HistorieChanged(string art)
        {
            // The handler unsubscribes itself; SetTaskbarItems calls CacheHistorie, which
            // subscribes again only while the login user matches the Windows user.
            History.HistorieChanged -= new Action<string>(this.History_HistorieChanged);
            if ((art == "Adresse") || (art == "Auftrag"))
            {
                this.SetTaskbarItems();
            }
        }

        private static bool IsLoginWindowsUser()
        {
            // Comparison lowercases both names, so "Admin" and "admin" count as the same user.
            return (GBForm.GEObüroParameter.UserName.ToLower() == Environment.UserName.ToLower());
        }

        private int? GetWindowsUserId()
        {
            if (IsLoginWindowsUser())
            {
                return GBForm.GEObüroParameter.UserID;
            }
            // For another user, the id cached during CacheHistorie is returned, which is null if
            // it never ran.
            return windowsUserId;
        }

        private void SetJumpListItemForNew(JumpListItemTask task, string name)
        {
            task.Path = GBForm.GEObüroParameter.ExecutablePath;
            // Id "-1" asks for a new record. Example: user 7 gives "Auftrag -1 7"; a null
            // windowsUserId leaves the last part empty.
            task.Arguments = string.Format("{0} -1 {1}", name, windowsUserId);
        }

        private void AddItemsToJumpList(JumpListCategory listCategory, string art, object[] historie)
        {
            listCategory.JumpItems.Clear();
            // The history is reversed before filtering, then the "Neuer Eintrag" placeholder and
            // non-ComboItem entries are dropped.
            historie = Enumerable.Reverse(historie).ToArray();
            BaseComboBox.ComboItem[] items = (from item in historie
                                              let comboItem = item as BaseComboBox.ComboItem
                                              where (comboItem != null) && (comboItem.Name != "Neuer Eintrag")
                                              select item).Cast<BaseComboBox.ComboItem>().ToArray<BaseComboBox.ComboItem>();
            // At most two entries are shown. Example: five entries A..E become E, D, C, B, A, and
            // E and D become tasks such as "Auftrag 12 7".
            int count = items.Length > 2 ? 2 : items.Length;
            for (int i = 0; i < count; i++)
            {
                BaseComboBox.ComboItem item = items[i];
                JumpListItemTask task = new JumpListItemTask(item.Name);
                task.Path = GBForm.GEObüroParameter.ExecutablePath;
                task.Arguments = string.Format("{0} {1} {2}", art, item.Wert, windowsUserId);
                listCategory.JumpItems.Add(task);
            }
            this.taskbarAssistant1.Refresh();
        }
        #region Interprocess Communication

        private void InitInterProcessCommunication()
        {
            // The manager comes from a lazy factory, so the first call here creates it.
            ProcessMessageManager = processMessageManagerFactory.Value;

            // The monitor runs only while this window is active and the system has started and not
            // yet finished.
            processMessageMonitor = new ProcessMessageMonitor(
                ProcessMessageManager,
                () => this.IsActive && BaseDataRowViewModel.SystemStarted && !BaseDataRowViewModel.SystemFinished);

            ((ProcessManager)ProcessMessageManager.ProcessByTable("termin"))
                .ProcessStarted += (_, e) => terminkalenderAutostartProcess = e.Value;

            // Requests arriving from other processes are queued with BeginInvoke, so they run
            // later on the UI thread and never block the sender.
            ProcessMessageManager.ExecuteNew =
                (tablename, daten) => BeginInvoke((Action)(() => New(tablename, daten)));

            ProcessMessageManager.ExecuteOpen =
                (message) => BeginInvoke((Action)(() => Open(message)));

            ProcessMessageManager.ExecuteEdit =
                (tableName, id) => BeginInvoke((Action)(() => Edit(tableName, id)));

            // Each handler is removed before it is added, so calling this method again does not
            // register it twice.
            Activated -= GEObüroMain_Activated_StartProcessMessageMonitor;
            Activated += GEObüroMain_Activated_StartProcessMessageMonitor;

            Activated -= this.GEObüroMain_Activated_SetActiveTabbedDocument;
            Activated += this.GEObüroMain_Activated_SetActiveTabbedDocument;

            Deactivate -= this.GEObüroMain_Deactivate_StopProcessMessageMonitor;
            Deactivate += this.GEObüroMain_Deactivate_StopProcessMessageMonitor;
        }

        private void GEObüroMain_Activated_SetActiveTabbedDocument(object sender, EventArgs e)
        {
            WennFloatFormIsActiveThenActivateLastSelectedTabbedDocument();
        }

        private void GEObüroMain_Deactivate_StopProcessMessageMonitor(object sender, EventArgs e)
        {
            StopProcessPoll();
        }

        private void Open(IProcessMessage message)
        {
            // Messages from another user appear first as an alert showing sender name and date;
            // messages without a sender or from the current user open the target dialog directly.
            if (message.SenderUserId.HasValue && (message.SenderUserId.Value != GBForm.UserID))
            {
                string absender = benutzerRepository.Value.GetName(message.SenderUserId.Value);
                var dt = message.Datum.ToSmallDateTime();
                string senderdatum = $"'{absender}' - {dt}";
                alertControlForMessage.Show(this, senderdatum, message.Text, message.Text, Icons16.Notes_16x16, message);
            }
            else
            {
                this.ShowMdiForm(message);
            }
        }


        private void AlertControlForMessage_FormLoad(object sender, AlertFormLoadEventArgs e)
        {
            // The pin button is pressed and then hidden, so the user cannot toggle the pinned
            // state.
            e.Buttons.PinButton.SetDown(true);
            e.Buttons.PinButton.Visible = false;

            AufgabenInfoAusgeben(e);
        }

        private void AufgabenInfoAusgeben(AlertFormLoadEventArgs e)
        {
            bool isAufgabenInfo = IsAufgabenInfo(e);
            if (isAufgabenInfo)
            {
                AufgabenButtonAusblenden(e, isAufgabenInfo);
                SetAufgabenInfoTexte(e);
            }
        }

        private bool IsAufgabenInfo(AlertFormLoadEventArgs e)
        {
            // Task notices are recognized only by this exact prefix at the start of the alert
            // text.
            return e.AlertForm.Info.Text.StartsWith("Neue Aufgabe erstellt!");
        }

        private void AufgabenButtonAusblenden(AlertFormLoadEventArgs e, bool isAufgabenInfo)
        {
            e.Buttons[STR_ButtonTask].Visible = !isAufgabenInfo;
        }

        private void SetAufgabenInfoTexte(AlertFormLoadEventArgs e)
        {
            string neuerText = $"Neue Aufgabe erstellt!\r\n{e.AlertForm.Info.Caption}";
            // Caption and text are swapped around the prefix. Example: caption "X" and text "Neue
            // Aufgabe erstellt! Prüfen" become caption "Neue Aufgabe erstellt!\r\nX" and text
            // "Prüfen".
            string neueUeberschrift = e.AlertForm.Info.Text.Substring("Neue Aufgabe erstellt!".Length).Trim();
            e.AlertForm.Info.Caption = neuerText;
            e.AlertForm.Info.Text = neueUeberschrift;
        }

        private void AlertControlForMessage_AlertClick(object sender, AlertClickEventArgs e)
        {
            IProcessMessage message = (IProcessMessage)e.Info.Tag;
            this.ShowMdiForm(message);
        }

        private void alertControlForMessage_ButtonClick(object sender, DevExpress.XtraBars.Alerter.AlertButtonClickEventArgs e)
        {
            switch (e.Button.Name)
            {
                case STR_ButtonBookmark: AddToBookmark(e); break;
                case STR_ButtonTask: AddAsTask(e); break;
            }
            // The clicked button is hidden afterwards, so one alert cannot create the same
            // bookmark or task twice.
            AlertButtonAusblenden(e);
        }

        private void AlertButtonAusblenden(AlertButtonClickEventArgs e)
        {
            e.Button.Visible = false;
        }

        private void AddAsTask(AlertButtonClickEventArgs e)
        {
            IProcessMessage message = (IProcessMessage)e.Info.Tag;
            string text = GetTextForBookmark(e);
            IClipboard iClipboard = new ClipboardAccess();
            string tablename = message.Table;
            TeilenController controller = new TeilenController(tablename, null, gbform.ProcessMessageManager, null, iClipboard, GBDB.Instance, GBForm.GEObüroParameter);
            // The last line of the alert text becomes the task's final argument, and all earlier
            // lines are joined as its middle text. Example: "Erhalten von/am: C\r\nT" gives
            // lastLine "T" and mitteltext "Erhalten von/am: C".
            string lastLine = text.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Last();
            int lastIndex = Math.Max(0, text.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Length - 1);
            var mittel = text.Split(new[] { Environment.NewLine }, StringSplitOptions.None)
                .Take(lastIndex);

            string mitteltext = string.Join(Environment.NewLine, mittel);

            // A message without an id is stored with -1.
            controller.AddAufgabe(1, mitteltext, GBForm.UserID, message.Id ?? -1, lastLine);
        }
        private void AddToBookmark(AlertButtonClickEventArgs e)
        {
            IProcessMessage message = (IProcessMessage)e.Info.Tag;
            string text = GetTextForBookmark(e);
            // A message without an id is bookmarked with -1 as its record id.
            BookmarkRepository.Add(text, message.Table, message.Id ?? -1);
        }

        private string GetTextForBookmark(AlertButtonClickEventArgs e)
        {
            return "Erhalten von/am: " + e.Info.Caption + "\r\n" + e.Info.Text;
        }

        private void ShowMdiForm(IProcessMessage message)
        {
            // Opening is queued onto the UI thread; a null message id becomes a null id string and
            // passes through to ShowMdiForm unchanged.
            BeginInvoke((Action)(() => {
                string id = message.Id?.ToString();
                string tableName = GetTableName(message);

                this.ShowMdiForm(tableName, id);
            }));
        }

        private static string GetTableName(IProcessMessage message)
        {
            string tableName = message.Table;
            // The GB prefix is stripped without regard to case, so "GBAuftrag" and "gbAuftrag"
            // both yield "Auftrag".
            if (tableName.StartsWith("GB", StringComparison.OrdinalIgnoreCase))
            {
                tableName = tableName.Substring(2);
            }

            return tableName;
        }

        #endregion

    }
}

/*
 * Handles licensing for the main MDI window, its closing sequence, company switching and the
 * opening of detail forms by dialog name. LizenzInit creates one static licence manager, and
 * LizenzExit disposes of it. When that manager reports that no valid licence exists, the window
 * disables almost all bar items and opens the about dialog. Closing stops the background monitors,
 * asks the user, then checks the monitored documents, and restarts the monitors if any step
 * cancelled. ShowMdiForm turns a dialog name into a type name and then takes one of three paths:
 * it sends some types off as process messages, marshals other calls onto the UI thread, or reuses
 * or creates a FormDetail and applies the requested selection. The instance methods that touch
 * lizenzManager need LizenzInit to have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Forms.KommandoParser;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Controls.BaseComboBox;
using VELVORA.Core.Forms.Views;
using VELVORA.Core.Forms.Win32API;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Dokumente.Controller;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.GuiLogic;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Io;
using VELVORA.GEObüro.Kostenordnung;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Properties;
using VELVORA.GEObüro.Rechte.Data;
using VELVORA.GEObüro.Suche.Data;
using VELVORA.GEObüro.Terminkalender;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Controls.GBRechtegruppe;

namespace VELVORA.GEObüro.Windows.Forms {
    public partial class GEObüroMain : 
        GEObüroIconForm, 
        IExecutor, 
        IExecutable,
        IFirmaSelection,
        IApplicationUIController,
        ISettingsUI {
        #region Dinge, welche die Lizenzen betreffen

        /// <summary>
        /// Reacts only to Refresh changes whose element is a BarItem. Only items that are enabled
        /// at that moment are passed to modulExtender.Process together with the licence manager,
        /// and disabled items are left alone.
        /// </summary>
        private void OnEnableMonitoring(object sender, CollectionChangeEventArgs e) {
            if (e.Action == CollectionChangeAction.Refresh && e.Element is BarItem) {
                BarItem item = (BarItem)e.Element;
                if (item.Enabled) {
                    modulExtender.Process(LizenzManager, item);
                }
            }
        }

        /// <summary>
        /// noValidLizenz is cleared on every call, but a manager is only created when none exists
        /// yet. A second call without LizenzExit in between ignores both arguments, including a
        /// passed-in manager, and it does not subscribe the static handler a second time.
        /// </summary>
        public static void LizenzInit(IEnumerable<string> moduleOhneLizenz = null, LizenzManager manager = null) {
            noValidLizenz = null;
            if (lizenzManager == null) {
                lizenzManager = manager ?? CreateDefaultLizenzManager();
                lizenzManager.NoValidLizenzFound += LizenzManager_NoValidLizenzFound;
                lizenzManager.Init(moduleOhneLizenz);
            }
        }

        /// <summary>
        /// Builds the manager from a user communicator created with a null argument and a service
        /// creator whose lambda wraps the shared GBDB.Instance in a DbConnectorAdapter.
        /// </summary>
        private static LizenzManager CreateDefaultLizenzManager() {
            var userCommunicator = CoreFactory.CreateUserCommunicator(null);

            var dbFactory = new FuncServiceCreator<IDbConnector>(
                () => new DbConnectorAdapter(GBDB.Instance));

            return new LizenzManager(userCommunicator, dbFactory);
        }

        /// <summary>
        /// Records the event's Cancel value in the static noValidLizenz field and leaves e.Cancel
        /// unchanged. ProcessNoLizenzFound and LizenzInit both reset the field to null.
        /// </summary>
        private static void LizenzManager_NoValidLizenzFound(object sender, CancelEventArgs e) {
            noValidLizenz = e.Cancel;
        }

        /// <summary>
        /// The null check makes repeated calls harmless. After this call, LizenzInit builds a fresh
        /// manager.
        /// </summary>
        public static void LizenzExit() {
            if (lizenzManager != null) {
                lizenzManager.Exit();
                lizenzManager = null;
            }
        }

        private void OnLizenzChanged(object sender, EventArgs e) {
            modulExtender.Process(lizenzManager);
        }

        /// <summary>
        /// Unsubscribing first means that repeated calls leave exactly one subscription, because
        /// removing a handler that was never added does nothing in .NET. lizenzManager must not be
        /// null here.
        /// </summary>
        private void SubscribeToNoLizenzValid() {
            UnSubscribeToNoLizenzValid();
            lizenzManager.NoValidLizenzFound += OnNoValidLizenzFound;
        }

        private void UnSubscribeToNoLizenzValid() {
            lizenzManager.NoValidLizenzFound -= OnNoValidLizenzFound;
        }

        /// <summary>
        /// The incoming Cancel value is read as the "no licence at all" flag before it is
        /// overwritten. Setting Cancel to true afterwards is what this handler reports back to the
        /// manager.
        /// </summary>
        private void OnNoValidLizenzFound(object sender, CancelEventArgs e) {
            ProcessNoLizenzFound(e.Cancel);
            e.Cancel = true;
        }

        /// <summary>
        /// processingNoLizenzFound guards against re-entry: while a message box is open, a repeated
        /// no-licence event falls straight through without showing a second box. The flag is reset
        /// in finally, so an exception cannot leave it stuck at true.
        /// </summary>
        private void ProcessNoLizenzFound(bool noLizenz) {
            noValidLizenz = null;
            if (processingNoLizenzFound == false) {
                try {
                    this.processingNoLizenzFound = true;
                    // True means that no valid licence was found or the demo time ran out. False
                    // means that only no free access licence was available. Both cases end in
                    // PrepareForNoLicence.
                    if (noLizenz) {
                        MessageBox.Show(
                            owner: this,
                            text:
                            "Es wurde keine gültige Lizenz gefunden, oder die Demo-Zeit ist abgelaufen." +
                            "\n\nWenden Sie sich an Ihren Support-Partner",
                            caption: this.Text,
                            buttons: MessageBoxButtons.OK,
                            icon: MessageBoxIcon.Information);
                    }
                    else {
                        MessageBox.Show(ml.ml_string(2662, "keine freie Zugriffslizenz gefunden"));
                    }

                    PrepareForNoLicence();
                }
                finally {
                    processingNoLizenzFound = false;
                }
            }
        }

        private void PrepareForNoLicence()
        {
            // Every bar item except BarSubItem instances is disabled, so the menus still open
            // while their commands stay greyed out.
            foreach (BarItem item in this.barManager1.Items)
            {
                if (!(item is BarSubItem))
                {
                    item.Enabled = false;
                }
            }
            // modulExtender's AutoEnable is switched off before the few remaining commands are
            // re-enabled.
            modulExtender.AutoEnable = false;
            // Exit, about and remote maintenance are the only commands re-enabled, so the user can
            // still quit, see the licence dialog and get support.
            barButtonItemBeenden.Enabled = true; 
            barButtonItemÜberGEObüro.Enabled = true; // damit kann man die Versionsinfo aufrufen
            barButtonItemFernwartung.Enabled = true;
            AboutForm.ShowLizenzDialog = true;
            // PerformClick runs the about item's click handler, and it does so after
            // ShowLizenzDialog has been set, so that handler already sees the flag.
            this.barButtonItemÜberGEObüro.PerformClick();
        }

        #endregion

        #region private functions

        private bool IsTerminkalenderAutostartNeeded() {
            return TerminKalenderKonfiguration.AutoStart;
        }

        private void OpenTerminkalender() {
            ProcessMessageManager.PushOpenTerminkalender();
        }

        /// <summary>
        /// Fills the tooltip of an MDI tab page only when the tab's child is a FormDetail whose
        /// AuswahlCombo implements IToolTipData. In every other case the event arguments are left
        /// untouched and no tooltip is forced.
        /// </summary>
        private void ToolTipController_BeforeShow(object sender, ToolTipControllerShowEventArgs e) {
            var page = e.SelectedObject as DevExpress.XtraTabbedMdi.XtraMdiTabPage;
            if (page != null) {
                var form = page.MdiChild as FormDetail;
                if (form != null) {
                    var toolTipData = form.AuswahlCombo as IToolTipData;
                    if (toolTipData != null) {
                        e.ToolTip = toolTipData.GetToolTipText();
                        e.Show = true;
                    }
                }
            }
        }

        /// <summary>
        /// Passing false clears the global ConfirmExit setting, so AskUserForApplicationExit skips
        /// the question. The setting stays false afterwards. BarItemExtender.Reset runs after Close
        /// returns, whether or not the close was cancelled.
        /// </summary>
        public void Close(bool showMessageBox) {
            if (!showMessageBox) {
                GBEinstellungen.ConfirmExit = false;
            }
            Close();
            BarItemExtender.Reset();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Closing"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs"></see> that contains the event data.</param>
        protected override void OnFormClosing(FormClosingEventArgs e) {
            // The monitors are stopped first, so they are idle while the question and the document
            // check run. base.OnFormClosing raises the FormClosing event, so external handlers can
            // already have set Cancel before the user is asked.
            StopBackgroundProcesses();
            base.OnFormClosing(e);
            AskUserForApplicationExit(e);
            
            // Both checks look at e.Cancel first, so a cancel from an earlier step skips the later
            // ones. The document check runs inside
            // ExceptionHandlerForDbConnectionKillStatus.Execute because it queries the database.
            ExceptionHandlerForDbConnectionKillStatus.Execute(() => VerifyNochOffeneDokumenteInÜberwachung(e));

            // A cancelled close restarts exactly the monitors stopped above, and the window stays
            // usable. Otherwise Finish handles the cleanup of the calendar process.
            if (e.Cancel) {
                StartBackgroundProcesses();
            }
            else {
                Finish();
            }
        }

        /// <summary>
        /// Counterpart of StopBackgroundProcesses, called only when a close was cancelled: the
        /// document monitor, the reminder monitor and the process message poll are started again.
        /// </summary>
        private void StartBackgroundProcesses() {
            StartDokumentenMonitor();
            StartErinnerungenMonitor();
            StartProcessPoll();
        }

        private void StartErinnerungenMonitor() {
            erinnerungenMonitor.StartErinnerungsMonitor();
        }

        private void StartProcessPoll() {
            processMessageMonitor.Start();
        }

        private void StopProcessPoll() {
            processMessageMonitor.Stop();
        }

        private void StopBackgroundProcesses() {
            StopDocumentenMonitor();
            erinnerungenMonitor.StopErinnerungsMonitor();
            StopProcessPoll();
        }

        #region Alles was mit dem User zu tun hat

        private void AskUserForApplicationExit(FormClosingEventArgs e) {
            // The question is asked only when the close is not already cancelled, was not caused
            // by Application.Exit, ConfirmExit is on and DialogResult is OK. Answering no cancels
            // the close.
            if (!e.Cancel &&
                e.CloseReason != CloseReason.ApplicationExitCall &&
                GBEinstellungen.ConfirmExit &&
                DialogResult == DialogResult.OK) {
                var text = ml.ml_string(1978, "Möchten Sie GEObüro wirklich beenden?");
                if (!this.CreateUserCommunicator().Question(ml.ml_string(1979, "GEObüro beenden?"), text)) {
                    e.Cancel = true;
                }
            }
        }

        private void VerifyNochOffeneDokumenteInÜberwachung(FormClosingEventArgs e) {
            // AcceptAllOpenDocuments runs only when nothing has cancelled yet. If documents are
            // still listed, the user gets an error, the document monitor list is opened through
            // its bar button and the close is cancelled.
            if (!e.Cancel && !AcceptAllOpenDocuments()) {
                userCommunicator.Value.Error("Dokumentenüberwachung", "Bitte schließen Sie alle aus GEObüro geöffneten Dokumente.");
                this.barButtonItemDokumentMonitor.PerformClick();
                e.Cancel = true;
            }
        }

        #endregion Ende: Alles was mit dem User zu tun hat

        /// <summary>
        /// The wrapper is cast before the row lookup. Select filters the monitor table on the
        /// [#Dokument] column, for example "[#Dokument]=42", and only the first matching row is
        /// edited. No match returns without doing anything.
        /// </summary>
        public void EditDokumentMonitorItem(int dokumentId) {
            var dokumente = ((DokumentInBearbeitungWrapper) barItemExtender.GetWrapper(barSubItemDokumenteInBearbeitung));
            
            DataRow[] rows = dokumentMonitorRepository.DataTable.Select("[#Dokument]=" + dokumentId);
            
            if (rows is null || rows.Length == 0) {
                return;
            }

            var item = new DokumentMonitorItem(rows[0]);
            dokumente.EditDokumentMonitor(item);
        }

        /// <summary>
        /// Builds its own repository with a fresh DokumentMonitorQuery instead of reusing
        /// dokumentMonitorRepository, so the rows reflect the current database state at the moment
        /// of closing.
        /// </summary>
        private bool AcceptAllOpenDocuments() {
            var documentRepository = new DataTableRepository(
                GBDB.Instance,
                new DokumentMonitorQuery(GBForm.GEObüroParameter, true, 
                () => meineRechte, true));
            var controller = new DokumentBearbeitungsEndeController(DokumentenManagement.Instance);
            
            documentRepository.Load();
            if (documentRepository.DataTable.Rows.Count > 0) {
                int fehlende = 0;
                // For each listed document: a missing local file is only counted, an existing
                // unlocked file has its changes accepted through the controller, and a locked file
                // is left as it is. Example: with one missing, one locked and one unlocked file,
                // only the unlocked one goes to AcceptChanges.
                foreach (DataRow row in documentRepository.DataTable.Rows) {
                    var item = new DokumentMonitorItem(row);
                    if (!System.IO.File.Exists(item.Dateipfad)) {
                        fehlende++;
                    }
                    else {
                        if (!FileLock.IsFileLocked(item.Dateipfad)) {
                            controller.AcceptChanges(item);
                        }
                    }
                }
                // One summary error is shown however many files are missing, followed by opening
                // the monitor list so the user can discard those changes.
                if (fehlende > 0) {
                    userCommunicator.Value.Error("Dokumentüberwachung", "Die Dateien, die sich derzeit noch in der Bearbeitung befinden, sind lokal nicht mehr vorhanden.\r\n" +
                                       "Bitte prüfen Sie mittels des Dialoges \"Liste der Dokumente im Zugriff\" den Bearbeitungsstand.\r\n" +
                                       "Verwerfen Sie ggfs. die Änderungen.");
                    this.barButtonItemDokumentMonitor.PerformClick();
                }
                // The reload decides the result: the method returns true only when the query
                // returns no rows afterwards. So a locked or missing file that is still listed
                // blocks the close.
                documentRepository.Load();
            }
            return documentRepository.DataTable.Rows.Count <= 0;
        }

        private void Finish() {
            CloseAutoStartedTerminkalender();
        }

        private void CloseAutoStartedTerminkalender() {
            try {
                // A null process makes the ?. chain null, and ?? turns that into false. A running
                // process gives !false, which is true. CloseMainWindow asks the window to close,
                // and Close releases the Process object. Any exception from these calls is
                // swallowed so that closing the main window continues.
                if (!terminkalenderAutostartProcess?.HasExited ?? false) {
                    terminkalenderAutostartProcess.CloseMainWindow();
                    terminkalenderAutostartProcess.Close();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Only the first tab hosting the given form gets its image set from the form's icon. If no
        /// tab matches, nothing changes.
        /// </summary>
        private void RefreshTabbedIcon(Form form) {
            foreach (DevExpress.XtraTabbedMdi.XtraMdiTabPage page in xtraTabbedMdiManager1.Pages) {
                if (page.MdiChild == form) {
                    page.Image = form.Icon.ToBitmap();
                    break;
                }
            }
        }

        /// <summary>
        /// Returns early while the company combo box does not exist yet. Otherwise the order of
        /// steps matters: the new company is stored, then the fee schedule is switched, then the
        /// order history is re-sorted for that company, and finally the order combo box is told its
        /// selection changed so that dependent views reload.
        /// </summary>
        private void FirmaChanged(object sender, EventArgs e) {
            if (FirmaFilterCombobox == null) {
                return;
            }
            this.SetFirmaInEinstellungen();
            kostenordnungsManager.ChangeFirma();
            SortHistory();
            AuftragFilterCombobox.RaiseSelectedIndexChanged();
        }

        private void SetFirmaInEinstellungen() {
            if (FirmaFilterCombobox == null) {
                return;
            }
            // SelectedValue is cast straight to int, so the combo box must hold an int value here.
            // _rechnungtimestamp is reset to DateTime.MinValue along with the company change.
            GEObüroEinstellungen.aktuelleFirma = 
                (int)FirmaFilterCombobox.SelectedValue;
            GEObüroEinstellungen._rechnungtimestamp = DateTime.MinValue;
        }

        /// <summary>
        /// Reorders the "Auftrag" history around the current company. Entries whose ID is not
        /// returned by the query are re-added first, and the returned ones are re-added after them,
        /// each pass keeping the old order. Example: history 5, 8, 12 where the company owns 8 and
        /// 12 gives the query result 8, 12. It is re-added as 5, then 8, then 12.
        /// </summary>
        public void SortHistory() {
            object[] auftragsHistory = History.GetAll("Auftrag");
            if (auftragsHistory != null && auftragsHistory.Length > 0) {
                var anf = new StringBuilder();

                // The IN list is built with literal ID values, and the company number is inserted
                // through string.Format.
                anf.Append(string.Format(@"
select GBAuftrag.ID 
from gbauftrag 
join gbauftragsart on gbauftragsart.id=#auftragsart 
where gbauftrag.#Firma={0} and gbauftrag.id in (",
                    GEObüroEinstellungen.aktuelleFirma));

                foreach (ComboItem item in auftragsHistory) {
                    // Only int values go into the IN list. Entries with other values can never
                    // match a result row, so they end up in the first pass.
                    if (item.Wert is int) {
                        anf.Append(item.Wert);
                        anf.Append(',');
                    }
                }
                // If no int value was appended, the builder still ends with "(", and the whole
                // block is skipped with the history unchanged. Otherwise the trailing comma is
                // replaced, for example "in (5,8," becomes "in (5,8)".
                if (anf[anf.Length - 1] == ',') {
                    anf.Length -= 1;
                    anf.Append(")");
                    DataTable dt = new DataTable();

                    using (var da = Data.OleDb.GBDB.Instance.CreateDataAdapter(anf.ToString())) {
                        da.Fill(dt);
                    }
                    // The history is cleared only after the query has filled the table, so a
                    // failing query leaves the history as it was.
                    History.Clear("Auftrag");

                    for (int i = 0; i < auftragsHistory.Length; i++)
                    {
                        ComboItem item = auftragsHistory[i] as ComboItem;
                        bool found = false;
                        foreach (DataRow row in dt.Rows)
                        {
                            if (row[0].Equals(item.Wert))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found == false)
                        {
                            History.Add("Auftrag", item);
                            // Nulling the array slot marks the entry as already re-added, so the
                            // second pass skips it.
                            auftragsHistory[i] = null;
                        }
                    }

                    bool anyFound = false;
                    foreach (ComboItem item in auftragsHistory) {
                        if (item != null) {
                            anyFound = true;
                            History.Add("Auftrag", item);
                        }
                    }
                    // When none of the history entries belongs to the current company,
                    // ExecuteScalar supplies the first column of the first row, which is the
                    // company's order with the lowest nummer. It is added only if the value is an
                    // int.
                    if (!anyFound) {
                        var obj = Data.OleDb.GBDB.Instance.CreateCommand(
                                "select GBAuftrag.ID from gbauftrag where #Firma=" +
                                GEObüroEinstellungen.aktuelleFirma +
                                " order by gbauftrag.nummer")
                            .ExecuteScalar();

                        if (obj is int) {
                            History.Add("Auftrag", new ComboItem("Auftrag", obj));
                        }
                    }
                }
            }
        }

        #endregion private functions

        #region IExecutor Member

        /// <summary>
        /// Gets the icon associated with a windows file.
        /// </summary>
        /// <value>The file.</value>
        public Icon GetSystemIcon(string file) {
            return IconReader.GetFileIcon(file, IconReader.IconSize.Small);
        }

        /// <summary>
        /// Gets the icon associated with a windows file.
        /// </summary>
        /// <value>The file.</value>
        public Icon GetSystemLargeIcon(string file) {
            return IconReader.GetFileIcon(file, IconReader.IconSize.Large);
        }

        /// <summary>
        /// When true, FindFormDetail behaves as if Shift were held, so callers get a new form
        /// instead of an existing one.
        /// </summary>
        public bool ForceOpenMultiForm { get; set; }

        public FormDetail FindFormDetail(string name, bool existingForm = false) {
            // Returns null, which makes the caller create a new form, only when an existing form
            // was not requested, multi-opening is allowed and CanOpenMultiFormsBy permits it for
            // this name. With existingForm set to true the search always runs.
            if (existingForm == false && AllowOpenMultiForm() && CanOpenMultiFormsBy(name)) {
                return null;
            }
            else {
                return SearchForm(form => (form is FormDetail) && FormName.IsName(form, name)) as FormDetail;
            }
        }

        /// <summary>
        /// Checks the MDI children from the last to the first, then the tabbed manager's floating
        /// forms, also from the last to the first. The first match wins, and null means no form
        /// matched.
        /// </summary>
        private Form SearchForm(Func<Form, bool> compare) {
            for (var i = MdiChildren.Length - 1; i >= 0; i--) {
                var form = MdiChildren[i];
                if (compare(form)) {
                    return form;
                }
            }

            if (xtraTabbedMdiManager1.FloatForms != null) {
                for (var i = xtraTabbedMdiManager1.FloatForms.Count - 1; i >= 0; i--) {
                    var form = xtraTabbedMdiManager1.FloatForms[i];
                    if (compare(form)) {
                        return form;
                    }
                }
            }

            return null;
        }

        private bool AllowOpenMultiForm() {
            // The comparison with Keys.Shift is exact, so Shift alone counts but Shift with Ctrl
            // does not.
            return this.ForceOpenMultiForm || ModifierKeys == Keys.Shift;
        }

        private bool IsActiveForm(string name) {
            return ActiveMdiForm.Name == name;
        }

        private bool ExistForm(string name) {
            // Goes through FindFormDetail with existingForm false, so while Shift is held this can
            // report false even though the form is open.
            return FindFormDetail(name) is not null;
        }

        private void OpenErinnerungen() {
            // Loads the names of the saved queries the current user left open. A null or empty
            // result opens nothing.
            var secondaryDb = new ErinnerungenRepository(GBForm.UserID, GBDB.Instance);
            var openAbfragen = secondaryDb.GetOpenAbfragen();

            if (openAbfragen is null || openAbfragen.Length == 0) { return; }

            try {
                // The cache flag is on only while these queries are opened, and finally resets it
                // even when opening a form throws.
                SuchabfragenContainer.CacheSuchabfragen = true;
                foreach (var name in openAbfragen) {
                    ShowErinnerung(name);
                }
            }
            finally {
                SuchabfragenContainer.CacheSuchabfragen = false;
            }
        }

        /// <summary>
        /// Shows an erinnerung, when it was not visible. Is not really visible, when it is on another tab.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="forceShow"></param>
        public void ShowErinnerung(string s, bool forceShow = false) {
            // The query is looked up by name among the saved queries. An unknown name shows
            // nothing.
            var abfrage = this.GetAbfrage(s);
            if (abfrage != null) {
                this.ShowErinnerung(abfrage, forceShow);
            }
        }

        public void ShowErinnerung(SuchAbfrage abfrage, bool forceShow = false) {
            // A form whose Tag equals the query name counts as already open. In that case nothing
            // is shown, even when forceShow is true.
            if (ExistAbfrageForm(abfrage.AbfrageName)) {
                return;
            }

            try {
                // The wait view is shown with the query name before the form is built and hidden
                // in finally. This way a failing CreateAbfrageForm or Show never leaves it on
                // screen.
                WaitView.WaitController.Show(abfrage.AbfrageName, "Öffnen...", splashForm);
                var form = this.CreateAbfrageForm(abfrage, forceShow);
                RefreshTabbedIcon(form);
                WaitView.WaitController.Description = "Laden...";
                form.Show();
            }
            finally {
                WaitView.WaitController.Hide();
            }
        }

        private bool ExistAbfrageForm(string abfrageName) {
            // string.Equals(object) is true only when Tag is a string with the same text, so forms
            // with other Tag values never match.
            return SearchForm(form => abfrageName.Equals(form.Tag)) != null;
        }

        private SuchAbfrage GetAbfrage(string s) {
            // The container is fetched from the database on every call. The comparison is exact
            // and case-sensitive, and the first match wins.
            foreach (SuchAbfrage abfrage in SuchabfragenContainer.GetSuchAbfragenContainerFromDatabase().GespeicherteAbfragen)
            {
                if (abfrage.AbfrageName == s)
                {
                    return abfrage;
                }                    
            }
            return null;
        }

        private FormAbfragen CreateAbfrageForm(SuchAbfrage a, bool forceShow =false) {
            var query = new SucheErgebnisRepository(GBDB.Instance, new SucheErgebnisQuery());
            // The form's icon comes from the bar item registered for "Erinnerungen".
            var form = new FormAbfragen(a, forceShow, query)
            {
                MdiParent = gbform
            };
            var item = FindItemByTableName("Erinnerungen");
            this.SetFormIcon(form, item);
            return form;
        }

        // Es gibt bestimmte Rechte, die nur initialisiert werden dürfen,
        // wenn die Datenbankverbindung bereits initialisiert wurde. (keine Ahnung warum)
        // Deshalb muss dieser Wert zurückgesetzt werden, sobald
        // die Datenbankverbindung initialisiert wird
        public static void RefreshRechte() {
            // Clearing both cached fields means the next getRechteKonfig call builds a new factory
            // against the now initialised database.
            _meineRechte = null;
            rechtekonfigurationsFactory = null;
        }

        private static Rechtekonfiguration getRechteKonfig() {
            // The ??= assignment creates the factory only on first use or after RefreshRechte.
            // Create is called again on every call.
            rechtekonfigurationsFactory ??= new RechtekonfigurationsFactory(() => GBForm.GEObüroParameter, Data.OleDb.GBDB.Instance);
            return rechtekonfigurationsFactory.Create();
        }

        public GBVisualisieren GetVisualisierungControl() {
            var manager = lizenzManager;

            // Without the BSMAP module the method returns null before any form is searched or
            // opened. lizenzManager must already be set.
            if (manager.Module.BSMAP == false) {
                return null;
            }
            // An existing form is reused, and only if none is found is one opened. The result is
            // null when the form's ObjektControl is not a GBVisualisieren.
            var form = FindFormDetail("Visualisieren") ?? ShowMdiForm("Visualisieren");
            if (form == null) {
                return null;
            }
            return form.ObjektControl as GBVisualisieren;
        }

        /// <summary>
        /// Navigiert innerhalb von GEObüro
        /// </summary>
        /// <param name="link">Link to element in GEObüroMobile, eg. "GEObüro://adresse/123"</param>
        public void Navigate(string link)
        {
            // GEObüro://Adresse/456
            string[] parts = link.ToLower().Split("/".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length != 3 || parts[0] != "geobuero:") return;

            var dialogName = new StringBuilder(parts[1]);
            // Only dialog names with at least two characters are used. Their first letter is
            // capitalised, for example "adresse" becomes "Adresse", before the form is opened and
            // the main window activated.
            if (dialogName.Length >= 2)
            {
                dialogName[0] = char.ToUpper(dialogName[0]);
                ShowMdiForm(dialogName.ToString(), parts[2]);
                Activate();
            }
        }

        private bool CheckAbrechnungsmodule(SelectEventArgs args) {
            var elemtype = args.ElementTyp.ToLower();

            // Only these three element types depend on the billing modules. Every other type
            // passes straight through.
            if (elemtype == "abrechnungsmodule" ||
               elemtype == "artikelstamm" ||
               elemtype == "einstellungen") {

                // CreateDBAbrechnungsmodule is called on each check. A null result or a failed
                // update blocks the dialog and shows an error.
                if (Abrechnungsmodul.CreateDBAbrechnungsmodule() == null || Abrechnungsmodul.ErrorDuringUpdate) {
                    GBControl.ShowErrorMessage(this,
                        ml.ml_string(2142, 
                        "Der Dialog kann nicht geöffnet werden, da der automatische Import der Abrechnungsmodule" +
                        " fehlgeschlagen ist."),
                        Application.ProductName);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Öffnet das Maskenfenster.
        /// </summary>
        /// <param name="name">Dialogname der Maske (Bsp: Adressen)</param>
        /// <returns>Die geöffnete Maske, oder null, wenn sie nicht geöffnet werden konnte.</returns>
        public FormDetail ShowMdiForm(string name) {
            // The cast to string selects the (string, string) overload instead of the int one.
            return ShowMdiForm(name, (string)null);
        }

        public FormDetail ShowMdiForm(string name, int id) {
            return ShowMdiForm(name, id.ToString(), null, null);
        }

        public FormDetail ShowMdiForm(string name, string id)
        {
            return ShowMdiForm(name, id, null, null);
        }

        /// <summary>
        /// "Termin" is handed to the calendar process together with the data. Any other table gets
        /// a new FormDetail whose controller starts a new element. A table without a FormDetail
        /// throws NotImplementedException with the table name.
        /// </summary>
        public void New(string tableName, string daten) {
            if (tableName == "Termin") {
                ProcessMessageManager.PushNewTermin(daten);
            }
            else {
                var detail = FormDetail.CreateFormDetail(tableName);
                detail?.ObjektController?.OnNeu();
                if (detail == null) {
                    throw new NotImplementedException(tableName);
                }
            }
        }

        /// <summary>
        /// Only "Termin" is supported here. It goes to the calendar process as an edit request for
        /// the id.
        /// </summary>
        public void Edit(string tableName, int id) {
            if (tableName == "Termin") {
                ProcessMessageManager.PushEditTermin(id);
            }
            else {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// If a UI type is found, its name loses its first two characters, for example "GBAdresse"
        /// becomes "Adresse". Otherwise only the first letter is uppercased, for example
        /// "vorschuss" becomes "Vorschuss". The two special names override both results.
        /// </summary>
        private string KorrigiereTypName(string typ) {
            // GBAdresse -> Adresse
            string uiTypeName = UiFinder.GetTypeName(typ);

             Type fullNameType = UiFinder.FindUiType(uiTypeName);
            
            string correctedTypeName = null;

            if (fullNameType != null) {
                correctedTypeName = fullNameType.Name.Substring(2); // GBAdresse -> Adresse
            }
            else {
                if (Char.IsLower(uiTypeName[0])) {
                    correctedTypeName = uiTypeName.ToUpper()[0] + uiTypeName.Substring(1);
                }
                else {
                    correctedTypeName = uiTypeName;
                }
            }

            if (uiTypeName.Equals("Terminkalender", StringComparison.OrdinalIgnoreCase)) {
                correctedTypeName = "Termin";
            }
            else if (uiTypeName.Equals("rechnungsdaten", StringComparison.OrdinalIgnoreCase)) {
                correctedTypeName = "Abrechnungsmodule";
            }

            return correctedTypeName;
        }

        private bool NeedsDialogFirmenAuswahl(string dialogName) {
            // The comparisons ignore case, so "vorschuss" and "Vorschuss" both require a company
            // to be selected.
            return dialogName.Equals("Abrechnungsmodule", StringComparison.OrdinalIgnoreCase) ||
                   dialogName.Equals("RechnungEinfach",    StringComparison.OrdinalIgnoreCase) ||
                   dialogName.Equals("Vorschuss",          StringComparison.OrdinalIgnoreCase) ||
                   dialogName.Equals("Stornierung",        StringComparison.OrdinalIgnoreCase) 
                ;
        }

        public FormDetail ShowMdiForm(string dialogName, string id, BarItem item, Func<FormDetail> createForm = null, SelectEventArgs selectEventArgs = null, bool onlyOpen = false) {
            string type = this.KorrigiereTypName(dialogName);
            // Billing dialogs are refused with null when IsBSMULTINOhneFirmenauswahl(true) reports
            // that no company has been selected.
            if (NeedsDialogFirmenAuswahl(type) && IsBSMULTINOhneFirmenauswahl(true)) {
                return null;
            }
            FormDetail form = null;
            try {
                // An empty id becomes "-2". A null id stays null and becomes -1 only in the
                // calendar and scheduling branches below, so those two cases stay distinguishable.
                if (id == string.Empty) {
                    id = "-2";
                }
                // Calendar, scheduling and calendar sync are not MDI forms. They are sent as
                // process messages and the method returns null.
                if (type == "Termin") {
                    LogToTrimbleEventOpen(type);

                    int terminkalenderId = Convert.ToInt32(id ?? "-1");
                    ProcessMessageManager.PushOpenTerminkalender(terminkalenderId);
                }
                else if (type.Equals("Einsatzplanung", StringComparison.OrdinalIgnoreCase)) {
                    LogToTrimbleEventOpen(type);

                    int einsatzplanungId = Convert.ToInt32(id ?? "-1");
                    ProcessMessageManager.PushOpenEinsatzplanung(einsatzplanungId);
                }
                else if (type == "OutlookTerminSync") {
                    LogToTrimbleEventOpen(type);

                    this.ProcessMessageManager.PushOpenOutlookSync();
                }
                else if (InvokeRequired) {
                    var d = new ShowMdiFormCallback(ShowMdiForm);
                    Invoke(d, new object[] {type, id});
                }
                else {
                    // A null args, which happens for "buchungsart" and "abrechnungsart", opens
                    // nothing and returns null.
                    var args = selectEventArgs ?? this.CreateSelectEventArgs(type, id);
                    if (args != null && CheckAbrechnungsmodule(args)) {
                        // An existing form is reused but must save its pending changes first. If
                        // SaveChanges(true) returns false, form becomes null and nothing further
                        // happens.
                        form = this.FindFormDetail(type);
                        if (form == null) {
                            if (item == null) {
                                item = FindItemByTableName(args.ElementTyp);
                            }

                            // A supplied createForm delegate replaces the default creation. Icons
                            // are set only when a form was actually created.
                            form = createForm == null ? this.CreateFormDetail(args) : createForm.Invoke();
                            if (form != null) {
                                SetFormIcon(form, item);
                                RefreshTabbedIcon(form);
                            }

                            form?.LogTimeForShow();
                        }
                        else if (!form.SaveChanges(true)) {
                            form = null;
                        }

                        if (form != null) {
                            LogToTrimbleEventOpen(form);
                            if (!onlyOpen)
                            {
                                var objektController = form.ObjektController;
                                // The selection is applied to list controls always, and to other
                                // controls only when an element id was requested and the current
                                // element differs in type or id. Example: a form already showing
                                // Adresse 456, asked again for Adresse 456, keeps its state.
                                if (form.ObjektControl is GBBasisListe || (
                                    args.ElementId != null && (objektController.CurrentElem == null ||
                                                               objektController.CurrentElem.ElementTyp !=
                                                               args.ElementTyp ||
                                                               objektController.CurrentElem.ElementId !=
                                                               args.ElementId)))
                                {
                                    if (form.IsShown) {
                                        objektController.SetSelect(args);
                                    } else {
                                        // A form that is not shown yet gets the selection when it
                                        // reports that it is ready for loading, instead of right
                                        // away.
                                        objektController.ReadyForLoadingChanged += (_, __) => LoadDataWhileFormReadyForLoading(objektController, args, form );
                                    }
                                    
                                }
                            }

                            form.BringToFront();
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Any exception is reported under the dialog type as its title, and whatever form
                // was reached so far is still returned.
                userCommunicator.Value.Error(type, ex);
            }

            return form;
        }

        private void LoadDataWhileFormReadyForLoading(IGBObjekt objektController, SelectEventArgs args, FormDetail form) {
            // Forms with AutoLoad set load on their own, so the deferred selection is skipped for
            // them.
            if (form.AutoLoad)
            {
                return;
            }
            objektController.SetSelect(args);
        }

        public static void LogToTrimbleEventOpen(BarItem item)
        {
            LogToTrimbleEventOpen(item.Caption);
        }

        private void LogToTrimbleEventOpen(System.Windows.Forms.Form form)
        {
            var formDetail = form as FormDetail;

            // FormDetail windows are logged under their analytics group name, and other forms
            // under their window text.
            LogToTrimbleEventOpen(formDetail != null ? formDetail.TrimbleAnalyticsGroupName : form.Text);
        }

        private static void LogToTrimbleEventOpen(string groupName)
        {
            Logger.LogOpen(groupName);
        }

        private SelectEventArgs CreateSelectEventArgs(string name, string id) {
            // The name is matched case-insensitively. Two names mean "no form" and three are
            // renamed. All others pass through with their original casing.
            switch (name.ToLower()) {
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
                    name = "Adresse";
                    break;
            }

            return new SelectEventArgs(name, id);
        }

        private  FormDetail CreateFormDetail(SelectEventArgs args) {
            FormDetail formDetail = null;
            try {
                formDetail = FormDetail.CreateFormDetail(args);
            }
            catch (Exception ex) {
                // The innermost exception's message is shown, so the user sees the root cause
                // rather than a wrapper. After a failure the method returns null.
                while (ex.InnerException != null) {
                    ex = ex.InnerException;
                }

                var message = ex.Message;
                GBControl.ShowErrorMessage(this, message, "Fehler");
            }
            return formDetail;
        }

        public Image GetImage(string name) {
            BarItem foundItem = this.FindItemByTableName(name);
            if (foundItem != null) {
                // A bar item's glyph takes priority. Otherwise its image index selects from the
                // 16x16 collection, and null is returned when neither exists.
                if (foundItem.Glyph != null) {
                    return foundItem.Glyph;
                }
                if (foundItem.ImageIndex > -1) {
                    return imageCollection16_16.Images[foundItem.ImageIndex];
                }
            }
            return null;
        }
        #endregion
    }
}

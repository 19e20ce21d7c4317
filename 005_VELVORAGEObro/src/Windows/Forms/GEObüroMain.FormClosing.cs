/*
 * Part of the main MDI window: it wires menu and alert buttons and tab tooltips, locks the menus
 * on licence events, and runs the closing sequence. Closing stops the background monitors, asks
 * the user to confirm, checks that no monitored documents are still open, and restarts the
 * monitors if anything cancelled the close. Changing the firm stores it in the settings, re-sorts
 * the order history against the database and then re-raises the order selection. Child forms are
 * looked up among MDI children and floating tabbed documents, searching each list from its end,
 * before a new form is opened. Licence state lives in static fields that the static and instance
 * licence handlers share.
 */
#region Usings

using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.Core.Forms.Win32API;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Dokumente.Controller;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.Suche.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms;
using static VELVORA.GEObüro.ExternesProgramm;

#endregion Usings

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
    {
        #region Init Methods

        /// <summary>
        /// Adds the two extra buttons shown on message alerts; the constant passed as the name is
        /// what tells the buttons apart, since the hint is only display text.
        /// </summary>
        private void InitAlertControl()
        {
            AddButtonToAlertControl(Ressource.Icons16.star_gelb_16x16, "Hinzufügen zum Schnellzugriff", STR_ButtonBookmark);
            AddButtonToAlertControl(Ressource.Icons16.Task_Add_16x16, "Hinzufügen als Aufgabe", STR_ButtonTask);
        }

        private void AddButtonToAlertControl(Bitmap image, string hint, string name)
        {
            var bookmarkButton = new AlertButton(image);

            bookmarkButton.Hint = hint;
            bookmarkButton.Name = name;

            alertControlForMessage.Buttons.Add(bookmarkButton);
        }

        #endregion Init Methods

        #region Event Handler

        private void GEObüroMain_InitTapi_Shown(object sender, EventArgs e)
        {
            // Detaches itself first, so TAPI is initialised only on the first Shown event and not
            // each time the form is shown again.
            Shown -= GEObüroMain_InitTapi_Shown;

            tapiManager.InitTAPI();
        }

        public bool ShowAlleAufträge
        {
            // Reads the current state of the order filter combo box on every access rather than
            // caching it.
            get => AuftragFilterCombobox.ShowAlleAufträge;
        }

        #endregion Event Handler

        #region Private Methods

        /// <summary>
        /// With CausesValidation set, clicking these items validates the focused control before the
        /// item's action runs, so pending input is checked before closing windows, switching user
        /// or exiting.
        /// </summary>
        private void BarItemsRegisterForControlValidation()
        {
            barButtonItemAlleFensterSchließen.CausesValidation = true;
            barButtonItemBenutzer.CausesValidation = true;
            barButtonItemBeenden.CausesValidation = true;
        }

        private void AddExternesProgrammLink(BarSubItem barSubItem, string extProgrammBefehl, bool beginGroup = false)
        {
            // BeginUpdate and EndUpdate wrap the remove and add, so the menu is redrawn once
            // instead of after each change.
            barManager1.BeginUpdate();

            // Only read-only external programs match, and the first one whose command equals the
            // given command is used.
            var item = barManager1.Items.FirstOrDefault(o => o is ExternProgrammMenuItem pgmItem && pgmItem.ExternesProgramm is ReadonlyExternesProgramm && pgmItem.ExternesProgramm.Befehl == extProgrammBefehl);
            var link = barSubItem.ItemLinks.FirstOrDefault(o => o.Item == item);

            // An existing link is removed and added again, so calling this twice leaves one link,
            // placed at the end of the submenu with the requested group separator.
            if (link != null)
            {
                barSubItem.ItemLinks.Remove(link);
            }

            if (item != null)
            {
                barSubItem.ItemLinks.Add(item).BeginGroup = beginGroup;
            }

            barManager1.EndUpdate();
        }

        private Image GetGlyphByName(string name)
        {
            // A name of length 2 leaves an empty table name, and a shorter name makes Substring
            // throw ArgumentOutOfRangeException.
            var item = (BarButtonItem) FindItemByTableName(name.Substring(2)); //lt. Vereinbarung die ersten beiden Buchstaben weg lassen

            return GetGlyphByItem(item);
        }

        private Image GetGlyphByItem(BarItem barItem)
        {
            // The image is chosen in a fixed order: an image index in the 16x16 collection, then
            // an image key in the same collection, and only then the item's own glyph.
            if (barItem.ImageIndex >= 0)
            {
                return imageCollection16_16.Images[barItem.ImageIndex];
            }

            if (!string.IsNullOrEmpty(barItem.ImageOptions.ImageKey))
            {
                return imageCollection16_16.Images[barItem.ImageOptions.ImageKey];
            }

            return barItem.Glyph;
        }

        #region BarButtonClick

        private void AddButtonEvents()
        {
            barLargeButtonItemAmt.ItemClick += (_, __) => OpenAmtsauswertungForm();

            // The button's Down state, read at click time, decides whether the quick access window
            // is opened or closed.
            barLargeButtonItemSchnellzugriff.ItemClick += (_, __) => OpenCloseSchnellzugriffForm(barLargeButtonItemSchnellzugriff.Down);
        }

        private void OpenAmtsauswertungForm()
        {
            var amt_form = new AmtsauswertungForm(userCommunicator);

            // The dialog is shown modally and its result is discarded; the call blocks until the
            // user closes it.
            _ = amt_form.ShowDialog();
        }

        private void OpenCloseSchnellzugriffForm(bool open)
        {
            // Keeps the button's Down state in step with the window when this is called directly
            // rather than from the button.
            barLargeButtonItemSchnellzugriff.Down = open;

            if (open)
            {
                // A new window is created on every open; the closing branch drops the reference,
                // so no window is reused between openings.
                schnellzugriffForm = new SchnellzugriffForm(GBDB.Instance, userCommunicator.Value, GBForm.GEObüroParameter, this);

                schnellzugriffForm.Show();

                // The bookmark toolbar is hidden while the quick access window is shown, because
                // both offer the same bookmarks.
                barBookmarks.Visible = false;
            }
            else
            {
                schnellzugriffForm?.Close();
                schnellzugriffForm = null;

                // On closing, the bookmark toolbar is initialised again from scratch.
                bookmarkToolBarInitializer?.Init();
            }
        }

        #endregion BarButtonClick

        private void OnEnableMonitoring(object sender, CollectionChangeEventArgs e)
        {
            // Only Refresh notifications for bar items are handled, and only for items that are
            // currently enabled, so the module extender can re-apply licence rules to an item that
            // has just been switched on.
            if (e.Action == CollectionChangeAction.Refresh && e.Element is BarItem)
            {
                var item = (BarItem) e.Element;
                if (item.Enabled)
                {
                    modulExtender.Process(LizenzManager, item);
                }
            }
        }

        #region Lizenz/ Demo

        public static void LizenzInit(IEnumerable<string> moduleOhneLizenz = null, LizenzManager manager = null)
        {
            // Resets the recorded licence result on every call, even when a licence manager
            // already exists.
            noValidLizenz = null;

            // The manager is created and initialised only once; later calls keep the existing one
            // until LizenzExit clears it.
            if (lizenzManager == null)
            {
                lizenzManager = manager ?? CreateDefaultLizenzManager();

                // The handler is attached before Init, so a missing licence found during Init is
                // already recorded in noValidLizenz.
                lizenzManager.NoValidLizenzFound += LizenzManager_NoValidLizenzFound;
                lizenzManager.Init(moduleOhneLizenz, moduleCheck: true);
            }
        }

        private static LizenzManager CreateDefaultLizenzManager()
        {
            var userCommunicator = CoreFactory.CreateUserCommunicator(null);
            // The connector factory is a delegate, so the adapter over the shared database
            // instance is built only when the licence manager requests it.
            var dbConnectorFactory = new FuncServiceCreator<IDbConnector>(() => new DbConnectorAdapter(GBDB.Instance));

            return new LizenzManager(userCommunicator, dbConnectorFactory);
        }

        private static void LizenzManager_NoValidLizenzFound(object sender, CancelEventArgs e)
        {
            // Stores the event's Cancel flag, which ProcessNoLizenzFound then receives as the
            // choice between its two messages.
            noValidLizenz = e.Cancel;
        }

        public static void LizenzExit()
        {
            if (lizenzManager != null)
            {
                // Clearing the field after Exit lets a later LizenzInit create and initialise a
                // new manager.
                lizenzManager.Exit();
                lizenzManager = null;
            }
        }

        private void OnLizenzChanged(object sender, EventArgs e)
        {
            modulExtender.Process(lizenzManager);
        }

        private void SubscribeToNoLizenzValid()
        {
            // Removing the handler first makes sure it is attached at most once, because removing
            // an unattached handler from a C# event does nothing.
            UnSubscribeToNoLizenzValid();

            lizenzManager.NoValidLizenzFound += OnNoValidLizenzFound;
        }

        private void UnSubscribeToNoLizenzValid()
        {
            lizenzManager.NoValidLizenzFound -= OnNoValidLizenzFound;
        }

        private void OnNoValidLizenzFound(object sender, CancelEventArgs e)
        {
            // The incoming Cancel value picks the message; setting Cancel to true afterwards
            // reports back to the licence manager that the event has been handled.
            ProcessNoLizenzFound(e.Cancel);

            e.Cancel = true;
        }

        private void ProcessNoLizenzFound(bool noLizenz)
        {
            // The recorded static result is cleared because this instance now deals with the event
            // itself.
            noValidLizenz = null;

            // Re-entry guard: PrepareForNoLicence clicks the About button and shows dialogs, which
            // can raise the licence event again while this call is still running.
            if (processingNoLizenzFound)
            {
                return;
            }

            try
            {
                processingNoLizenzFound = true;

                // True means no valid licence or an expired demo; false means a licence exists but
                // no free access licence is left.
                if (noLizenz)
                {
                    _ = MessageBox.Show(this, "Es wurde keine gültige Lizenz gefunden, oder die Demo-Zeit ist abgelaufen.\n\nWenden Sie sich an Ihren Support-Partner", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    _ = MessageBox.Show(ml.ml_string(2662, "keine freie Zugriffslizenz gefunden"));
                }

                PrepareForNoLicence();
            }
            finally
            {
                // Cleared in finally so a later event is still handled if showing a message or
                // locking the menus throws.
                processingNoLizenzFound = false;
            }
        }

        private void PrepareForNoLicence()
        {
            // Submenus stay enabled so their menus can still open; every other item is disabled.
            foreach (BarItem barItem in barManager1.Items)
            {
                if (!(barItem is BarSubItem))
                {
                    barItem.Enabled = false;
                }
            }

            // AutoEnable is turned off before the three items are re-enabled, so only exit, About
            // and remote maintenance remain usable.
            modulExtender.AutoEnable = false;

            barButtonItemBeenden.Enabled = true;
            barButtonItemÜberGEObüro.Enabled = true;
            barButtonItemFernwartung.Enabled = true;

            // The flag is set before the click, so the About form opens with its licence dialog.
            AboutForm.ShowLizenzDialog = true;
            barButtonItemÜberGEObüro.PerformClick();
        }

        #endregion Lizenz/ Demo

        #region Terminkalender

        private bool IsTerminkalenderAutostartNeeded()
        {
            return TerminKalenderKonfiguration.AutoStart;
        }

        private void OpenTerminkalender()
        {
            // Pushes the request onto the process message manager rather than opening the calendar
            // directly.
            ProcessMessageManager.PushOpenTerminkalender(-1);
        }

        #endregion Terminkalender

        private void ToolTipController_GetActiveObjectInfo_TooltipForFormTab(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            ToolTipControlInfo info = CreateTooltipInfo(e);

            SetTooltipInfo(e, info);
        }

        private void SetTooltipInfo(ToolTipControllerGetActiveObjectInfoEventArgs e, ToolTipControlInfo info)
        {
            // With no info the event arguments are left as they were, so the default tooltip
            // behaviour applies.
            if (info == null)
            {
                return;
            }

            e.Info = info;
        }

        /// <summary>
        /// Erzeugt für den gegebenen Tabreiter den Tooltip der anzuzeigenden werden soll.
        /// </summary>
        private ToolTipControlInfo CreateTooltipInfo(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Tab headers belong to the MDI client area; tooltips for other controls are left to
            // their default handling.
            if (!(e.SelectedControl is MdiClient))
            {
                return null;
            }

            BaseViewHitInfo hitInfo = GetHitInfo(e);

            return GetToolTipInfo(hitInfo);
        }

        private ToolTipControlInfo GetToolTipInfo(BaseViewHitInfo hitInfo)
        {
            // Only hits on a tab header produce a tooltip; hits on a document's body return null.
            if (!hitInfo.Info.InHeader)
            {
                return null;
            }

            // Documents whose form is not a FormDetail yield null here and therefore no tooltip.
            var form = hitInfo?.Document?.Form as FormDetail;

            return GetToolTipInfo(form);
        }

        private ToolTipControlInfo GetToolTipInfo(FormDetail form)
        {
            if (form == null)
            {
                return null;
            }

            var text = GetTooltipText(form);

            return GetTooltipInfo(text);
        }

        /// <summary>
        /// Liefert für den gegebenen Text ein neues tooltipInfo.
        /// </summary>
        private ToolTipControlInfo GetTooltipInfo(string text)
        {
            // Both null and empty text lead to no tooltip.
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            // The same text is used as both the identifying object and the displayed text.
            return new ToolTipControlInfo(text, text);
        }

        /// <summary>
        /// Ermittelt den TabBereich der vom Tooltip angezeigt werden soll.
        /// </summary>
        private BaseViewHitInfo GetHitInfo(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // The mouse position from the event is given in MDI client coordinates and is
            // hit-tested against the tabbed documents.
            return documentManager1.CalcHitInfo(e.ControlMousePosition);
        }

        /// <summary>
        /// Liefert den Text, der innerhalb des Tooltip dargestellt werden soll.
        /// </summary>
        private string GetTooltipText(FormDetail form)
        {
            IToolTipData tooltipData = GetTooltipData(form);

            // A navigator that supplies its own tooltip data takes precedence; otherwise the
            // navigator control's Text is shown.
            if (tooltipData != null)
            {
                return GetTooltipText(tooltipData);
            }

            return form?.NavigatorManager?.NavigatorControl?.Text;
        }

        /// <summary>
        /// Liefert die Daten zum Ermitteln des Tooltip Textes.
        /// </summary>
        private IToolTipData GetTooltipData(FormDetail form)
        {
            return form?.NavigatorManager?.NavigatorControl as IToolTipData;
        }

        /// <summary>
        /// Liefert den Text für die übergebenen Daten.
        /// </summary>
        private string GetTooltipText(IToolTipData tooltipData)
        {
            // Passes an empty Point, which is (0,0), so the text does not depend on the mouse
            // position within the control.
            return tooltipData?.GetToolTipText(new Point());
        }

        #region FormClosing

        public void Close(bool showMessageBox)
        {
            if (!showMessageBox)
            {
                // Turning off ConfirmExit makes AskUserForApplicationExit skip its question during
                // this close.
                GBEinstellungen.ConfirmExit = false;
            }

            base.Close();

            // Runs after base.Close returns, once the closing events have been handled.
            VELVORA.GEObüro.Windows.Forms.Controls.BarItemExtender.Reset();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The monitors are stopped before the closing handlers and checks run, so they don't
            // act while the user is being asked or documents are being checked.
            StopBackgroundProcesses();

            // The base call raises the FormClosing event first, so a handler that sets Cancel
            // stops both checks below, since each returns early when Cancel is already set.
            base.OnFormClosing(e);

            AskUserForApplicationExit(e);
            // The document check runs only after the user has confirmed; if the user declined,
            // Cancel is already true and no documents are checked.
            ExceptionHandlerForDbConnectionKillStatus.Execute(() => VerifyNochOffeneDokumenteInÜberwachung(e));

            // A cancelled close leaves the application running, so the monitors stopped above are
            // started again; Finish runs only when the close goes ahead.
            if (e.Cancel)
            {
                StartBackgroundProcesses();
            }
            else
            {
                Finish();
            }
        }

        private void StartBackgroundProcesses()
        {
            // With monitoring turned off nothing is started, which matches the state before the
            // close began.
            if (!MonitoreAktiv) //Ausgeschalteten?
            {
                return;
            }

            // Start order is the reverse of StopBackgroundProcesses except for the user licence
            // monitor, which may be null and is then skipped.
            StartBenutzerLizenzMonitor();
            StartDokumentenMonitor();
            StartErinnerungenMonitor();
            StartProcessPoll();
        }

        private void StartBenutzerLizenzMonitor()
        {
            benutzerLizenzMonitor?.Start();
        }

        private void StartErinnerungenMonitor()
        {
            erinnerungenMonitor.StartErinnerungsMonitor();
        }

        private void StartProcessPoll()
        {
            // The check is repeated here because this method is also called on its own.
            if (!MonitoreAktiv) //Ausgeschalteten?
            {
                return;
            }

            processMessageMonitor.Start();
        }

        private void StopProcessPoll()
        {
            processMessageMonitor.Stop();
        }

        public void StopBackgroundProcesses()
        {
            // Stops all four monitors unconditionally, whatever MonitoreAktiv says; only the user
            // licence monitor is allowed to be null.
            StopDocumentenMonitor();
            erinnerungenMonitor.StopErinnerungsMonitor();
            StopProcessPoll();
            StopBenutzerLizenzMonitor();
        }

        private void StopBenutzerLizenzMonitor()
        {
            benutzerLizenzMonitor?.Stop();
        }

        private void AskUserForApplicationExit(FormClosingEventArgs e)
        {
            // The question is asked only when nothing has cancelled yet, the close is not an
            // Application.Exit call, confirmation is enabled and the form's DialogResult is OK.
            if (!e.Cancel &&
                e.CloseReason != CloseReason.ApplicationExitCall &&
                GBEinstellungen.ConfirmExit &&
                DialogResult == DialogResult.OK)
            {
                var gefragt = ml.ml_string(1978, "Möchten Sie GEObüro wirklich beenden?");
                // Question returns the user's yes or no; a no becomes cancel = true.
                var cancel = !CoreFactory.CreateUserCommunicator(this).Question(ml.ml_string(1979, "GEObüro beenden?"), gefragt, true);

                if (cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void VerifyNochOffeneDokumenteInÜberwachung(FormClosingEventArgs e)
        {
            // Runs only when no earlier step has cancelled; a false result shows the error, opens
            // the document monitor list and cancels the close.
            if (!e.Cancel && !AcceptAllOpenDocuments())
            {
                userCommunicator.Value.Error("Dokumentenüberwachung", "Bitte schließen Sie alle aus GEObüro geöffneten Dokumente.");
                barButtonItemDokumentMonitor.PerformClick();

                e.Cancel = true;
                return;
            }
        }

        public void EditDokumentMonitorItem(int dokumentId)
        {
            // The cast assumes the wrapper registered for the documents-in-progress submenu is a
            // DokumentInBearbeitungWrapper.
            var wrapper = (DokumentInBearbeitungWrapper) barItemExtender.GetWrapper(barSubItemDokumenteInBearbeitung);
            // The filter is built by string concatenation; for dokumentId 42 it reads
            // [#Dokument]=42.
            DataRow[] matchingRows = dokumentMonitorRepository.DataTable.Select("[#Dokument]=" + dokumentId);

            // An unknown id does nothing; when several rows match, only the first is edited.
            if (matchingRows == null || matchingRows.Length == 0)
            {
                return;
            }

            var rowItem = new DokumentMonitorItem(matchingRows[0]);
            wrapper.EditDokumentMonitor(rowItem);
        }

        private bool AcceptAllOpenDocuments()
        {
            // A separate repository is built here, so this check reads the database anew and does
            // not rely on the monitor repository's loaded data.
            var repository = new DataTableRepository(GBDB.Instance, new DokumentMonitorQuery(GBForm.GEObüroParameter, true, () => meineRechte, true));
            var dokumentBearbeitungsEndeController = new DokumentBearbeitungsEndeController(DokumentenManagement.Instance);

            repository.Load();

            if (repository.DataTable.Rows.Count > 0)
            {
                int nichtVorhandeneDokumente = 0;

                foreach (DataRow row in repository.DataTable.Rows)
                {
                    var monitorItem = new DokumentMonitorItem(row);
                    // A document counts as free when its file exists and is not locked, meaning
                    // the editing program has released it.
                    var isNotLocked = File.Exists(monitorItem.Dateipfad) && !FileLock.IsFileLocked(monitorItem.Dateipfad);

                    if (isNotLocked)
                    {
                        // Free documents are accepted one at a time, so each is handled by itself.
                        dokumentBearbeitungsEndeController.AcceptChanges(new Dokumente.Data.IDokumentMonitorItem[] { monitorItem });
                        continue;
                    }

                    // Locked files are neither accepted nor counted; only missing files increase
                    // the counter.
                    if (!File.Exists(monitorItem.Dateipfad))
                    {
                        nichtVorhandeneDokumente++;
                    }
                }

                // One message covers all missing files; for example, three rows with one free, one
                // locked and one missing file accept the first and show this message once.
                if (nichtVorhandeneDokumente > 0)
                {
                    userCommunicator.Value.Error("Dokumentüberwachung", "Die Dateien, die sich derzeit noch in der Bearbeitung befinden, sind lokal nicht mehr vorhanden.\r\nBitte prüfen Sie mittels des Dialoges \"Liste der Dokumente im Zugriff\" den Bearbeitungsstand.\r\nVerwerfen Sie ggfs. die Änderungen.");
                    barButtonItemDokumentMonitor.PerformClick();
                }

                // Reloads after accepting, so the result reflects what is still in the database.
                repository.Load();
            }

            // True only when the reloaded table is empty; an empty first load returns true without
            // a second load.
            return repository.DataTable.Rows.Count == 0;
        }

        #endregion FormClosing

        private void Finish()
        {
            CloseAutoStartedTerminkalender();
        }

        #region Terminkalender

        /// <summary>
        /// Schließt einen beim Start von VELVORA.GEObüro.exe gestarteten Terminkalender falls er noch immer offen ist!
        /// </summary>
        private void CloseAutoStartedTerminkalender()
        {
            try
            {
                // The comparison with false also handles a null process, since null == false is
                // false.
                if (terminkalenderAutostartProcess?.HasExited == false)
                {
                    // CloseMainWindow only asks the calendar to close its main window; Close then
                    // frees the Process object without ending the process.
                    _ = terminkalenderAutostartProcess.CloseMainWindow();
                    terminkalenderAutostartProcess.Close();
                }
            }
            catch (Exception)
            { }
        }

        #endregion Terminkalender

        #region Erinnerung

        private void RefreshTabbedIcon(Form form)
        {
            // Only the first document showing the given form gets the icon; if none matches,
            // nothing changes.
            foreach (BaseDocument doc in tabbedView1.Documents)
            {
                if (doc.Form == form)
                {
                    doc.Image = form.Icon.ToBitmap();
                    return;
                }
            }
        }

        #endregion Erinnerung

        #region Firma

        private void FirmaChanged(object sender, EventArgs e)
        {
            // Handles events that arrive before the combo box exists.
            if (FirmaFilterCombobox == null)
            {
                return;
            }

            // The firm is stored before the history is sorted, because SortHistory's SQL reads the
            // current firm from the settings.
            SetFirmaInEinstellungen();
            kostenordnungsManager.ChangeFirma();

            //Bei Wechsel der Firma sind die Verlauf-Auftragseinträge zu sortieren.
            SortHistory();

            //Raise aus den AuftagComboBox
            AuftragFilterCombobox.RaiseSelectedIndexChanged();
        }

        private void SetFirmaInEinstellungen()
        {
            if (FirmaFilterCombobox == null)
            {
                return;
            }

            // The cast needs SelectedValue to hold a boxed int; a null value would throw.
            GEObüroEinstellungen.aktuelleFirma = (int) FirmaFilterCombobox.SelectedValue;
            // Setting the timestamp to DateTime.MinValue marks it as older than any real time.
            GEObüroEinstellungen._rechnungtimestamp = DateTime.MinValue;
        }

        /// <summary>
        /// Sortiert die Auftagsliste (des Verlaufes) neu. Nach Mitbenutzer
        /// </summary>
        public void SortHistory()
        {
            var elements = History.GetAll("Auftrag");

            // An empty history leaves everything unchanged and sends no query.
            if (elements == null || elements.Length == 0)
            {
                return;
            }

            var sb = new StringBuilder();
            sb.Append($"{Environment.NewLine}select GBAuftrag.ID {Environment.NewLine}from gbauftrag {Environment.NewLine}join gbauftragsart on gbauftragsart.id=#auftragsart {Environment.NewLine}where gbauftrag.#Firma={GEObüroEinstellungen.aktuelleFirma} and gbauftrag.id in (");
            // Only entries whose value is an int end up in the IN list; for values 12 and 15 the
            // query ends with in (12,15).
            foreach (BaseComboBox.ComboItem item in elements)
            {
                if (item.Wert is int)
                {
                    sb.Append(item.Wert);
                    sb.Append(',');
                }
            }
            // If no int values were appended, the last character is the opening bracket and the
            // method returns before clearing the history.
            if (sb[sb.Length - 1] != ',')
            {
                return;
            }
            // Drops the trailing comma before closing the bracket.
            sb.Length -= 1;
            sb.Append(")");
            //prüfen welche Einträge valide sind
            var dt = new DataTable();
            using (var da = GBDB.Instance.CreateDataAdapter(sb.ToString()))
            {
                da.Fill(dt);
            }
            //Liste des Verlaufes durchlaufen und alle nicht Validen Einträge entfernen.
            History.Clear("Auftrag");
            // Entries whose id is not among the query's rows are added back first and set to null,
            // so the second loop skips them.
            for (var i = 0; i < elements.Length; i++)
            {
                var item = elements[i] as BaseComboBox.ComboItem;
                var dRow = false;
                foreach (DataRow row in dt.Rows)
                {
                    if (row[0].Equals(item.Wert))
                    {
                        dRow = true;
                        break;
                    }
                }
                if (!dRow)
                {
                    History.Add("Auftrag", item);
                    elements[i] = null;
                }
            }
            //wenn die Aufträge der erlaubten Firmen alle in der Verlaufliste entfernt wurden, zeige ich einen aus der erlaubten Firma, da dies eine Voraussetzung von GEObüro ist!
            var found = false;
            // The entries that were found, still non-null, are then added in their original order.
            foreach (var item in elements)
            {
                if (!(item is null))
                {
                    found = true;
                    History.Add("Auftrag", item);
                }
            }
            // If no entry was found, the firm's order with the lowest number is added, provided
            // the scalar query returns an int.
            if (!found)
            {
                var auftrag = GBDB.Instance.CreateCommand($"select GBAuftrag.ID from gbauftrag where #Firma={GEObüroEinstellungen.aktuelleFirma} order by gbauftrag.nummer").ExecuteScalar();
                if (auftrag is int)
                {
                    History.Add("Auftrag", new BaseComboBox.ComboItem("Auftrag", auftrag));
                }
            }
            // das einfüge über History.Add("Auftrag", element); kommt dann in der Info betreuter Auftrag an, auch bei Versand Mail-PDF steht korrekt Kunde zu erwarten
        }

        #endregion Firma

        #region Form

        public Icon GetSystemIcon(string file)
        {
            // Both methods differ only in the requested icon size; the third argument is false for
            // both.
            return IconReader.GetFileIcon(file, IconReader.IconSize.Small, false);
        }

        public Icon GetSystemLargeIcon(string file)
        {
            return IconReader.GetFileIcon(file, IconReader.IconSize.Large, false);
        }

        public bool ForceOpenMultiForm { get; set; }

        // Wenn mehr als eine Instanz in VELVORA.GEObüro.exe gestattet ist, muss der user seine Absicht mit der Shift-Taste auch zeigen, dass er das will!
        public FormDetail FindOrOpenFormDetail(string name, bool onlyExistingForm = false)
        {
            FormDetail form = FindFormDetail(name, onlyExistingForm);

            // Three outcomes: no form found and opening allowed opens a new one; a found form is
            // brought to the front; otherwise null is returned.
            if (!onlyExistingForm && form is null)
            {
                form = ShowMdiForm(name);
            }
            else if (form != null)
            {
                form.BringToFront();
            }

            return form;
        }

        public FormDetail FindFormDetail(string name, bool onlyExistingForm = false)
        {
            // Wenn GEObüro nur Formularen tolleriert, die nicht mehrfach gleichzeitig offen gehalten werden dürfen, muss kein Form gesucht werden!
            if (!onlyExistingForm && AllowOpenMultiForm() && CanOpenMultiFormsBy(name))
            {
                return null;
            }

            return (FormDetail) SearchForm(form => form is FormDetail && FormName.IsName(form, name));
        }

        private Form SearchForm(Func<Form, bool> compare)
        {
            // Children are searched from the end of the array, then floating documents from the
            // end of their list; the first match is returned.
            for (var i = MdiChildren.Length - 1; i >= 0; i--)
            {
                Form form = MdiChildren[i];
                if (compare(form)) //findet FormDetail und Nicht-FormDetail(e)
                {
                    return form;
                }
            }

            // Floating documents are checked for null and empty separately before indexing into
            // them.
            if (tabbedView1.FloatDocuments == null)
            {
                return null;
            }

            if (tabbedView1.FloatDocuments.Count == 0)
            {
                return null;
            }

            for (var i = tabbedView1.FloatDocuments.Count - 1; i >= 0; i--)
            {
                Form form = tabbedView1.FloatDocuments[i].Form;
                if (compare(form))
                {
                    return form; //findet FormDetail und Nicht-FormDetail(e)
                }
            }

            return null;
        }

        private bool AllowOpenMultiForm()
        {
            // Shift must be the only modifier held; Shift+Ctrl does not count.
            return ForceOpenMultiForm || ModifierKeys == Keys.Shift;
        }

        /// <summary>
        /// An iterator: forms are produced lazily as the caller enumerates, MDI children first,
        /// then floating documents.
        /// </summary>
        public IEnumerable<Form> GetAllChildForms(Func<Form, bool> predict = null)
        {
            for (var i = MdiChildren.Length - 1; i >= 0; i--)
            {
                // Every child is passed as it is, whether or not it is a FormDetail. Floating
                // documents are not cast either.
                Form form = MdiChildren[i];
                if (predict == null || predict.Invoke(form))
                {
                    yield return form;
                }
            }

            if (tabbedView1.FloatDocuments == null)
            {
                yield break;
            }

            if (tabbedView1.FloatDocuments.Count == 0)
            {
                yield break;
            }

            foreach (BaseDocument doc in tabbedView1.FloatDocuments)
            {
                Form form = doc.Form;
                if (predict == null || predict.Invoke(form))
                {
                    yield return form;
                }
            }
        }

        #region Erinnerung

        private bool IsActiveForm(string name)
        {
            // Compares against the document that the activation monitor reports as active.
            return FormName.IsName(DocumentActivationMonitor.ActiveDocumentForm, name);
        }

        private bool ExistForm(string name)
        {
            // Passing true forces a real search, so holding Shift cannot make an existing form
            // look absent.
            return FindFormDetail(name, true) != null;
        }

        #endregion Erinnerung

        #region Erinnerungen

        private void OpenErinnerungen()
        {
            // Only queries reported as open for the current user are shown; an empty or null
            // result opens nothing.
            string[] openAbfragen = new ErinnerungenRepository(GBForm.UserID, GBDB.Instance).GetOpenAbfragen();

            if (openAbfragen == null || openAbfragen.Length == 0)
            {
                return;
            }

            try
            {
                // The flag stays set only while the loop runs and is cleared in finally, even if
                // showing one query throws.
                SuchabfragenContainer.CacheSuchabfragen = true;

                foreach (var s in openAbfragen)
                {
                    ShowErinnerung(s);
                }
            }
            finally
            {
                SuchabfragenContainer.CacheSuchabfragen = false;
            }
        }

        public void ShowErinnerung(string s, bool forceShow = false)
        {
            SuchAbfrage abfrage = GetAbfrage(s);

            // Names with no matching saved query are skipped.
            if (abfrage == null)
            {
                return;
            }

            ShowErinnerung(abfrage, forceShow);
        }

        public void ShowErinnerung(SuchAbfrage abfrage, bool forceShow = false)
        {
            // A query whose name equals any open form's Tag is not opened again.
            if (ExistAbfrageForm(abfrage.AbfrageName))
            {
                return;
            }

            try
            {
                // The wait view stays up while the form is created and loaded and is hidden in
                // finally, even if Show throws.
                VELVORA.Core.Forms.Views.WaitView.WaitController.Show(abfrage.AbfrageName, "Öffnen...", splashForm);

                FormAbfragen child = CreateAbfrageForm(abfrage, forceShow);
                RefreshTabbedIcon(child);

                VELVORA.Core.Forms.Views.WaitView.WaitController.Description = "Laden...";
                child.Show();
            }
            finally
            {
                VELVORA.Core.Forms.Views.WaitView.WaitController.Hide();
            }
        }

        private bool ExistAbfrageForm(string abfrageName)
        {
            // The name is compared with each form's Tag, so a form without a Tag never matches.
            return SearchForm(form => abfrageName.Equals(form.Tag)) != null;
        }

        private SuchAbfrage GetAbfrage(string s)
        {
            // The container is fetched on each call and searched in order; the first exact,
            // case-sensitive name match wins.
            var cont = SuchabfragenContainer.GetSuchAbfragenContainerFromDatabase();
            foreach (SuchAbfrage item in cont.GespeicherteAbfragen)
            {
                if (item.AbfrageName == s)
                {
                    return item;
                }
            }

            return null;
        }

        #endregion Erinnerungen

        private FormAbfragen CreateAbfrageForm(SuchAbfrage a, bool forceShow = false)
        {
            var cont = new SucheErgebnisRepository(GBDB.Instance, new SucheErgebnisQuery());

            // The form becomes an MDI child of gbform as soon as it is created.
            var child = new FormAbfragen(a, forceShow, cont) { MdiParent = gbform };

            // Suchunsymbol
            var item = FindItemByTableName("Erinnerungen");
            // The icon is taken from the Erinnerungen menu item.
            SetFormIcon(child, item);

            return child;
        }

        #endregion Form

        #region Rechte

        public static void RefreshRechte()
        {
            // Clears both cached values, the current user's rights and the rights configuration
            // factory, so they are not reused after rights change.
            _meineRechte = null;
            rechtekonfigurationsFactory = null;
        }

        #endregion Rechte

        #endregion Private Methods
    }
}

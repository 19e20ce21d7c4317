/*
 * Handles the main window's menu and toolbar clicks: clipboard and tab keystrokes, help and
 * support pages, imports and exports, logout, template folders, search windows, module forms and
 * the edit commands of the active document. Most handlers first check an access right through
 * getZugriffsRecht or IsAufrufenErlaubt, record the click through the logging helpers, and then
 * start a manager, a dialog or a form. Module forms are opened by OpenFormForItem, which uses
 * OpenItem and ShowMdiForm, and the one-shot MenuClickDefaultID is read and cleared by GetIdFrom.
 * Edit buttons go through OnBearbeitenItemClick, which maps the button name to an "On…" method on
 * the active form's controller and calls it by reflection between BeginUpdate and EndUpdate.
 * Search windows are reused or created by OpenSuche, and Dispose tears down the shared static
 * instances.
 */
using Autofac;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Views;
using VELVORA.Core.IO;
using VELVORA.Core.NLog;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Forms.Extensions;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.PlugIns;
using VELVORA.GEObüro.Suche;
using VELVORA.GEObüro.Suche.Data;
using VELVORA.GEObüro.Terminkalender;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using Environment = System.Environment;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Summary description for GEObüroMain.
    /// </summary>
    
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
    {
        #region Menü und Toolbar Ereignisse

        private void barButtonItemEinfügen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The click is logged before the keystroke is sent, so it is recorded even if the
            // paste has no effect.
            LogClickToTrimble(e);
            RaiseEinfügen();
        }

        /// <summary>
        /// Records a "Menu" action. Its name is the caption of the active document form, or null
        /// when no document form is active, and its method is the clicked item's caption; a null e
        /// or item gives a null method and does not throw.
        /// </summary>
        private void LogClickToTrimble(ItemClickEventArgs e)
        {
            var formName = DocumentActivationMonitor.ActiveDocumentForm?.Text;
            
            Logger.LogAction("Menu", p =>
            {
                p.Name = formName;
                p.Method = e?.Item?.Caption;
            });
        }

        /// <summary>
        /// Static so scripts and other forms can call it without this window. SendWait blocks until
        /// the keystroke has been processed, and the paste goes to whichever control has keyboard
        /// focus, not to a particular editor.
        /// </summary>
        public static void RaiseEinfügen()
        {
            SendKeys.SendWait("^v");
        }

        private void barButtonItemKopieren_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogClickToTrimble(e);
            RaiseKopieren();
        }

        /// <summary>
        /// Same keystroke approach as RaiseEinfügen: Ctrl+C goes to the focused control.
        /// </summary>
        public static void RaiseKopieren()
        {
            SendKeys.SendWait("^c");
        }

        private void barButtonItemAusschneiden_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogClickToTrimble(e);
            RaiseAusschneiden();
        }

        /// <summary>
        /// Same keystroke approach: Ctrl+X goes to the focused control.
        /// </summary>
        public static void RaiseAusschneiden()
        {
            SendKeys.SendWait("^x");
        }

        private void barButtonItemSuportinfo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // No access check here; the support page opens in the system's default browser through
            // the shell.
            LogToTrimbleEventOpen(barButtonItemSuportinfo);
            Process.Start("http://www.support-portal.example/index.php/support");
        }

        private void barButtonItemInhalt_HilfeClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemHilfe);
            HelpViewer.ShowHelp();
        }

        private void BarButtonItemAnleitung_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemAnleitung);
            HelpViewer.ShowHelpPage("Anhang/dokumentationen.htm");
        }

        private void barButtonItemExportAbrechnungsmodule_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The access check comes first, and logging happens only after permission is granted,
            // so denied clicks are never logged as opened modules.
            if (IsAufrufenErlaubt(e))
            {
                LogToTrimbleEventOpen(barButtonItemExportAbrechnungsmodule);
                // A new manager is created for each export and gets the shared user communicator,
                // so it can report to the user.
                var manager = new AbrechnungsmodulManager(userCommunicator);
                manager.Export(this);
            }
        }

        private void barButtonItemDBExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemDBExport);
            GBdbExport.DoIt(false);
        }

        /// <summary>
        /// aktiviert/disabled die Einträge für die Sicht aufs MDI-Form
        /// </summary>
        /// <param name="activatedForm">die aktuell aktive GEObüro-Form</param>
        private void EnableFensterOptionen(Form activatedForm)
        {
            // The activatedForm argument is not used: both window commands depend only on whether
            // the activation monitor currently has a document form.
            bool fensterVorhanden = DocumentActivationMonitor.ActiveDocumentForm != null;
            barButtonItemAlleFensterSchließen.Enabled = fensterVorhanden;
            barButtonItemAlleFensterAndocken.Enabled = fensterVorhanden;
        }

        private void barSubItemReports_GetItemData(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Walks a menu recursively and removes every link whose item Tag is exactly of removeType.
        /// The test uses GetType equality, so subclasses do not match. A removed submenu is not
        /// searched further.
        /// </summary>
        private void removeMenuItems(BarSubItem item, Type removeType)
        {
            for (int i = 0; i < item.ItemLinks.Count; i++)
            {
                BarItemLink link = item.ItemLinks[i];
                BarItem bar = link.Item;
                if (bar.Tag != null && bar.Tag.GetType() == removeType)
                {
                    item.ItemLinks.Remove(link);
                    // Remove shifts the later links down by one, so i is stepped back to look at
                    // the same index again. Example: for links [A(match), B], A is removed at i=0,
                    // B moves to index 0, and i-- followed by i++ checks B; without the step back
                    // B would be skipped.
                    i--;
                }
                else if (bar is BarSubItem)
                {
                    removeMenuItems((BarSubItem)bar, removeType);
                }
            }
        }

        /// <summary>
        /// One factory is shared across the whole recursive build. first=true lets the first RTF
        /// file at the top level begin a new group in the menu.
        /// </summary>
        private void addRTFMenuItem(BarSubItem item, string pfad)
        {
            Components.RTFItemFactory factory = new Components.RTFItemFactory();
            addRTFMenuItem(item, pfad, factory, true);
        }

        private void addRTFMenuItem(BarSubItem item, string pfad, Components.RTFItemFactory factory, bool first)
        {
            BarItem newitem;
            // Folders are handled before files, so submenus come ahead of single documents.
            // Folders named "include" are skipped, and a submenu is attached only if the recursion
            // gave it at least one link, so empty folder trees add nothing.
            foreach (string folder in Directory.GetDirectories(pfad))
            {
                newitem = factory.CreateItem(folder);
                if (newitem != null && newitem.Caption != "include" && newitem is BarSubItem)
                {
                    addRTFMenuItem((BarSubItem)newitem, folder, factory, false);
                    if (((BarSubItem)newitem).ItemLinks.Count > 0)
                    {
                        item.ItemLinks.Add(newitem);
                    }
                }
            }
            foreach (string file in Directory.GetFiles(pfad, "*.rtf"))
            {
                // The file name is taken after the last backslash and ".rtf" is stripped. Names
                // starting with "~" are skipped; for example "C:\Vorlagen\~Brief.rtf" gives
                // "~Brief" and is left out.
                if (file.Substring(file.LastIndexOf("\\") + 1).Replace(".rtf", "").StartsWith("~") == false)
                {
                    newitem = factory.CreateItem(file);
                    // Only the first accepted file on this level gets beginGroup=true, and only at
                    // the top level, because recursive calls pass first=false.
                    item.ItemLinks.Add(newitem, first);
                    first = false;
                }
            }
        }

        private void barButtonItemGemarkungen_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (IsAufrufenErlaubt(e))
            {
                LogToTrimbleEventOpen(barButtonItemGemarkungen);
                var gemarkungsManager = new GemarkungsManager();
                gemarkungsManager.Import();
            }
        }

        private void barButtonItemLänderdaten_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (IsAufrufenErlaubt(e))
            {
                LogToTrimbleEventOpen(barButtonItemLänderdaten);
                GBConvert.ImportLänder();
            }
        }

        private void barButtonItemImportBlz_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (IsAufrufenErlaubt(e))
            {
                LogToTrimbleEventOpen(barButtonItemImportBlz);
                var blzManager = new BlzManager();
                blzManager.Import();
            }
        }

        private void barButtonItemImportAbrechnungsmodul_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (IsAufrufenErlaubt(e))
            {
                // The import dialog opens only while neither the "Abrechnungsmodule" window nor
                // the "Artikelstamm" window is open. Otherwise the user is asked to close both and
                // start the import again.
                if (!ExistForm("Abrechnungsmodule") &&
                    !ExistForm("Artikelstamm"))
                {
                    LogToTrimbleEventOpen(barButtonItemImportAbrechnungsmodul);
                    var form = new AbrechnungsmodulImportForm();
                    var abrechnungsmodulManager = new AbrechnungsmodulManager(userCommunicator);
                    // The form gets the same manager instance and user communicator before
                    // ShowDialog, so Init must run before the dialog is shown.
                    form.Init(abrechnungsmodulManager, userCommunicator);
                    form.ShowDialog();
                }
                else
                {
                    userCommunicator.Value.Info("Rechnungsmodule/LV-Import",
                    ML.ml.ml_string(4890, "Bitte schließen Sie zuerst die Fenster \"Abrechnungsmodule\" und \"Artikelstamm\".\nWählen Sie anschließend erneut den Import um eine Datei auszuwählen."));
                }
            }
        }

        /// <summary>
        /// Looks up the right under the access-right name mapped to the clicked item. A missing
        /// right, a missing Aufrufen entry or Erlaubt == false all count as denied: the no-access
        /// dialog is shown and false is returned.
        /// </summary>
        private bool IsAufrufenErlaubt(ItemClickEventArgs e)
        {
            GBZugriffsrecht right = getZugriffsRecht(modulExtender.GetZugriffsrechtName(e.Item), true);
            bool aufrufen = true;
            if (right == null || right.Aufrufen == null || !right.Aufrufen.Erlaubt)
            {
                userCommunicator.Value.ShowNoAccessToDialog(e, null);
                aufrufen = false;
            }
            return aufrufen;
        }

        private void barButtonItemGemarkungenExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemGemarkungsExport);
            var gemarkungsManager = new GemarkungsManager();
            gemarkungsManager.Export();
        }

        private void barButtonItemDatenpflege_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemDatenpflege);
            GBDatenpflege.DoIt(false);
        }
        
        private void barButtonItemBenutzer_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Logout uses a fixed right name rather than the item's mapped name, so the check does
            // not depend on how the button is registered with the module extender.
            string zugriffsrechtbenutzerabmelden = "Benutzer abmelden";
            GBZugriffsrecht right = getZugriffsRecht(zugriffsrechtbenutzerabmelden, true);
            if (right != null && right.Aufrufen != null && right.Aufrufen.Erlaubt)
            {
                Close(false);
                DialogResult = DialogResult.None;
            }
            else
            {
                userCommunicator.Value.ShowNoAccessToDialog(zugriffsrechtbenutzerabmelden);
            }
        }

        private void barButtonItemPasswortÄndern_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The password form comes from the container and is shown modally with gbform as its
            // owner.
            var form = IoC.Resolve<FormPassword>();
            LogToTrimbleEventOpen(barButtonItemPasswortÄndern);
            form.ShowDialog(gbform);
        }

        private void barButtonItemVorlagen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A missing right makes the handler stop before logging or starting anything.
            if (!HasAufrufenRecht("Vorlagen"))
            {
                return;
            }
            LogToTrimbleEventOpen(barButtonItemVorlagen);
            // The setting may list several paths separated by ";", and only the first is started
            // through the shell. For example, "D:\Vorlagen;E:\Alt" opens D:\Vorlagen. An empty
            // setting yields one empty entry, whose start fails and lands in the catch.
            var Vorlagenpfad =
                GBEinstellungen.Vorlagenpfad.Split(";".ToCharArray());
            try
            {
                Process prc = new Process();
                prc.StartInfo.FileName = Vorlagenpfad[0];
                prc.Start();
            }
            catch (Exception ex)
            {
                // A failed start is shown with the path that was tried and the exception text, and
                // it is not rethrown.
                MessageBox.Show(
                    Vorlagenpfad[0] + "\n" +
                    ex.Message, Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void barButtonItemVorwärts_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogClickToTrimble(e);
            // Sends Ctrl+Shift+Tab so that the document view's own keyboard handling switches to
            // another tab.
            SendKeys.SendWait("+^{TAB}");
        }

        private void barButtonItemZurück_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogClickToTrimble(e);
            // Sends Ctrl+Tab, the opposite direction of the Vorwärts handler.
            SendKeys.SendWait("^{TAB}");
        }

        protected override void Dispose(bool disposing)
        {
            // SystemFinished is set before the disposing check, so it is set even when
            // Dispose(false) is called.
            BaseDataRowViewModel.SystemFinished = true;
            if (disposing)
            {
                // While disposing, the wait view's parent is released and services are shut down
                // first. The license-changed handler is then removed so it cannot fire on a
                // disposed form, and the static instances and the container reference are cleared
                // last, before the designer components.
                WaitView.ParentForm = null;
                tapiManager.ShutDown();
                Abrechnungsmodul.Reset();
                UnSubscribeToNoLizenzValid();
                lizenzManager.LizenzChanged -= OnLizenzChanged;
                DokumentenManagement.Instance = null;
                ToolTipManager.Instance = null;
                skinMenuManager?.Dispose();
                skinMenuManager = null;
                IoC = null;
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // The base class disposes last, after this form's own resources are released.
            base.Dispose(disposing);
        }
        #endregion

        #region Menü EventHandler ...

        private void barButtonItemAlleFensterSchließen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // closes also floating MDI forms
            foreach (var childForm in MdiChildren.ToList())
            {
                childForm.Close();
            }
            foreach (var baseDocument in tabbedView1.FloatDocuments.ToList())
            {
                baseDocument.Form?.Close();
            }
        }

        private void barButtonItemAlleFensterAndocken_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Docks every floating document back into the tabbed view.
            tabbedView1.Controller.DockAll();
        }

        private void setIngMenuVisibility()
        {
            // Visibility is set in both directions, so calling this again after IngModus changes
            // also brings the three items back.
            BarItemVisibility visibility = BarItemVisibility.Always;
            if (GBEinstellungen.IngModus)
            {
                visibility = BarItemVisibility.Never;
            }
            barButtonItemGemarkung.Visibility = visibility;
            barButtonItemGemarkungsstatistik.Visibility = visibility;
            barButtonItemGrenztermine.Visibility = visibility;
        }

        /// <summary>
        /// Für Aufrufe von außerhalb der Klasse (Skripting)
        /// </summary>
        /// <returns>Referenz auf MDI-Form mit dem Suchmodus "Rechnung"; null im Fehlerfall</returns>
        public FormDetail OpenRechnungSuche()
        {
            // Gives scripting a fixed search name, so the caller does not need to know the search
            // object names.
            return OpenSuche("Rechnung");
        }
        public FormDetail OpenAuftragSuche()
        {
            // Same as OpenRechnungSuche, with the search name "Auftrag".
            return OpenSuche("Auftrag");
        }
        public FormDetail OpenSuche(string suche = null, object[] defaultValues = null)
        {
            // An empty string is turned into null, so IsDefaultSuche treats "" and null the same
            // way.
            if (string.IsNullOrEmpty(suche)) suche = null;

            // With no name given, and only after the system has started, the search name is taken
            // from the active document form's name.
            if (suche == null && DocumentActivationMonitor.ActiveDocumentForm != null && BaseDataRowViewModel.SystemStarted)
            {
                // beim programmstart das System.Form nicht laden, da dort die GBSuche benötigt wird die noch nicht erstellt wurde
                suche = FormName.IdentName(DocumentActivationMonitor.ActiveDocumentForm.Name);
            }

            // There is only one search form: an existing one is reused, and null comes back only
            // when creation fails.
            FormDetail f = GetFormDetailForSuche();
            if (f == null)
            {
                return null;
            }

            ActivateSuchPage(suche, f);
            // An empty ID means no search object matched, or the system had not started. The last
            // history value, or else the first configured search object, is then selected.
            if (string.IsNullOrEmpty(f.ID))
            {
                OpenDefaultSuche(f);

                // The error appears only for a named search that exists as a search object but is
                // not among the configured ones, which tells the user to enable it in the
                // settings.
                if (!IsDefaultSuche(suche) && ExistsSuchObjekt(suche))
                {
                    userCommunicator.Value.Error(
                        $"Suche öffnen",
                        $"Die Suche für '{suche}' konnte nicht geöffnet werden.\r\nBitte aktivieren/erlauben Sie die Suche nach '{suche}' in den GEObüro-Einstellungen.");
                }
            }

            //focus behebt ein problem mit dem weglaufen des fokus
            (f.ObjektController as GBSuche)?.SetFocusToDefaultControl();
            // The form is marked ready and brought to the front only after the page and focus are
            // set.
            f.SetFormIsReadyForUse();
            f.BringToFront();

            return f;
        }

        private void OpenDefaultSuche(FormDetail f)
        {
            // The navigator's history comes first; the first configured search object is used only
            // when there is no history.
            var lastSearchValue = f.NavigatorManager.GetLastHistoryValue();
            f.NavigatorManager.SelectedValue = lastSearchValue ?? GetFirstSuchElement();
        }

        private string GetFirstSuchElement()
        {
            // Returns null when no search objects are configured, which leaves the navigator
            // without a selection.
            var suchElement = GBEinstellungen.Suchobjekte.FirstOrDefault();
            if (suchElement == null)
            {
                return null;
            }

            return suchElement.Wert.ToString();
        }

        /// <summary>
        /// Sets the form's ID from the first configured search object whose name contains the
        /// search string. Before startup only the ID is set (break) and no data is loaded; after
        /// startup the data is loaded at once. A null form or a null search does nothing.
        /// </summary>
        private void ActivateSuchPage(string suche, FormDetail f)
        {
            if (f == null)
            {
                return;
            }
            if (suche == null)
            {
                return;
            }

            LogToTrimbleEventOpen(f);
            foreach (var suchobjekteItem in GBEinstellungen.Suchobjekte)
            {
                if (IsSuchPage(suche, suchobjekteItem))
                {
                    f.ID = suchobjekteItem.Wert.ToString();
                    if (!BaseDataRowViewModel.SystemStarted)
                    {
                        break;
                    }
                    f.LoadData();
                    return;
                }
            }
        }

        private bool ExistsSuchObjekt(string suche)
        {
            // A search counts as existing if any search object is named exactly like it or like
            // the table-search name built from it.
            var suchobjekte = SuchObjekte.GetAllSuchObjekte();
            var tabellenSuche = SuchObjekte.CreateTabellenSuchName(suche);

            return suchobjekte.Any(o => o.Name == suche || o.Name == tabellenSuche);
        }

        private bool IsDefaultSuche(string suche)
        {
            return (suche == null);
        }

        private FormDetail FindSucheForm()
        {
            return FindFormDetail("Suche", false);
        }

        private bool IsSuchPage(string suche, GEObüroEinstellungen.SuchObjekt suchobjekteItem)
        {
            // This is a case-sensitive substring test, so a search such as "Auftrag" also matches
            // a longer name that contains it; the first match in the settings order wins.
            return suchobjekteItem.Name.IndexOf(suche) != -1;
        }

        private FormDetail GetFormDetailForSuche()
        {
            // An existing search form is returned as it is; creation is attempted only when none
            // is found.
            var f = FindFormDetail("Suche", true);
            if (f == null)
            {
                try
                {
                    // beim Erstellen des FormDetail kann die GBSuche selbst dazu führen, dass ein FormDetail
                    // angefragt wird, was zu einem systemabsturz führt

                    // darum wird hier der aufruf der GBSuche unterbunden
                    GBSuche.FormInitialisierung = true;
                    f = TryToCreateNewSuche(f);
                }
                finally
                {
                    // The flag is reset in finally, so a failed creation cannot leave search
                    // initialisation switched off for good.
                    GBSuche.FormInitialisierung = false;
                }
            }
            return f;
        }

        private FormDetail TryToCreateNewSuche(FormDetail f)
        {
            // A form passed in is returned unchanged; otherwise a new "Suche" form is created.
            if (f != null)
            {
                return f;
            }

            f = FormDetail.CreateFormDetail("Suche");
            if (f == null)
            {
                return null;
            }

            // The icon comes from the main search button and the tab icon is refreshed, but only
            // when creation succeeded.
            SetFormIcon(f, barButtonItemSuche);
            RefreshTabbedIcon(f);

            return f;
        }

        private void barButtonItemSofortDruckenModus_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The button's checked state sets the static flag. Switching it on processes the
            // queued print jobs at once; switching it off leaves the queue untouched.
            DruckController.SofortDruckAktiv = barButtonItemSofortDruckenModus.Checked;
            if (DruckController.SofortDruckAktiv)
            {
                DruckController.ProcessDruckJobs();
            }
        }

        /// <summary>
        /// Klassen die von formDetailFactory präpariert und geöffnet werden dürfen (mehrfach geöffnet)
        /// </summary>
        public bool CanOpenMultiFormsBy(string className)
        {
            // Exact, case-sensitive comparison: only these three classes may have several open
            // windows, and every other class is limited to one.
            return (className == "Auftrag") || (className == "Adresse") || (className == "Tagebuch");
        }

        public void barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var item = e.Item;
            OpenFormForItem(item);
        }

        private string GetFormNameBy(BarItem item)
        {
            // Casts the item's license entry to BarLizenzItem and turns its access-right name into
            // the form class name.
            return FormDetail.GetClassName(((Components.BarItemLizenzControllerExtender.BarLizenzItem)modulExtender.GetLizenzItem(item)).ZugriffsrechtName);
        }

        private void OpenFormForItem(BarItem item)
        {
            var className = GetFormNameBy(item);
            //e.g. Auftrag, Adresse, Tagebuch
            //dürfen öfter als einmal geöffnet werden
            FormDetail f = null;
            // A new window is created only when the class allows several, one is already open, and
            // either that class is active or windows are being reopened from the settings. In
            // every other case ShowMdiForm decides, with OpenItem as the factory.
            if (CanOpenMultiFormsBy(className) && ExistForm(className) && (IsActiveForm(className) || openWindowsFromSettings))
            {
                f = OpenItem(item); // create multiple forms
                if (f != null)
                {
                    LogToTrimbleEventOpen(f);

                    // In any start mode other than Standard, an extra window opens maximized.
                    if (StartModus != StartModi.Standard)
                    {
                        f.WindowState = FormWindowState.Maximized;
                    }
                    Refresh();
                }
            }
            else //form oder kalender
            {
                //wenn inaktiv, dann die gleiche geblende Form zeigen
                var modul = (Components.BarItemLizenzControllerExtender.BarLizenzItem)modulExtender.GetLizenzItem(item);
                var defaultFormIdentName = GetIdFrom(modul);

                // On this path GetIdFrom has already read and cleared MenuClickDefaultID, so if
                // the OpenItem factory runs, its own GetIdFrom call sees only the module's
                // DefaultID.
                f = ShowMdiForm(className, defaultFormIdentName, item, () => OpenItem(item));
            }
            // The null-conditional call covers the case where no form was opened or found.
            f?.SetFormIsReadyForUse();
        }

        private string GetIdFrom(Components.BarItemLizenzControllerExtender.BarLizenzItem modul)
        {
            // The module's DefaultID takes priority. MenuClickDefaultID is cleared on every call,
            // even when it was not used. Example: with MenuClickDefaultID "17" and no DefaultID,
            // this returns "17", and the next call returns null.
            string defaultFormIdentName = modul.DefaultID ?? MenuClickDefaultID;
            MenuClickDefaultID = null; // once only
            return defaultFormIdentName;
        }

        private FormDetail OpenItem(BarItem item)
        {
            var modul = (Components.BarItemLizenzControllerExtender.BarLizenzItem)modulExtender.GetLizenzItem(item);

            FormDetail f = null;
            // Without an access-right name no form is created and null is returned.
            if (modul.ZugriffsrechtName != null)
            {
                string zugriffsrechtName = modul.ZugriffsrechtName;
                string navigatorName = modul.NavigatorName;
                string defaultFormIdentName = GetIdFrom(modul);
                bool modal = modul.Modal;

                // Caption, default ID, navigator, right, image and modality all come from the item
                // and its license entry.
                f = FormDetail.CreateFormDetail(item.Caption, defaultFormIdentName, navigatorName, zugriffsrechtName, item.ImageIndex, modal);
                if (f != null)
                {
                    SetFormIcon(f, item);
                    RefreshTabbedIcon(f);
                }
            }

            return f;
        }

        private void barButtonItemDBImport_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemDBImport);
            GBdbImport.DoIt();
        }

        private void barButtonItemBeenden_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Closes the main window the same way logout does.
            Close(false);
        }

        private void barButtonItemSuche_ItemClick(object sender, ItemClickEventArgs e)
        {
            FormDetail f;
            // The main search button only brings the existing search window forward; no search
            // page is changed.
            if (e.Item == barButtonItemSuche && ExistForm("Suche"))
            {
                f = FindFormDetail("Suche", true);
                LogToTrimbleEventOpen(f); // is the multiform-suche, only activating here
                f.BringToFront();
                return;
            }

            // The search name is the item name after "barButtonItemSuche"; for example
            // "barButtonItemSucheRechnung" gives "Rechnung". The main button gives "", which
            // OpenSuche treats as the default search.
            string suche = e.Item.Name.Substring("barButtonItemSuche".Length);
            OpenSuche(suche);
        }

        private void barButtonItemBearbeiten_ItemClick(object sender, ItemClickEventArgs e)
        {
            // fokus auf's Hauptfenster bringen, damit die bearbeitung funktioniert
            if (!IsActive)
            {
                // The main window is activated first, and a floating document is then swapped for
                // the selected tabbed one, before the command is dispatched.
                Activate();
            }
            WennFloatFormIsActiveThenActivateLastSelectedTabbedDocument();
            LogClickToTrimble(e);
            OnBearbeitenItemClick(e);
        }

        private void WennFloatFormIsActiveThenActivateLastSelectedTabbedDocument()
        {
            // Each guard returns early: no documents, no active document form, or an active form
            // that fails IsFloatFormOrForm all leave the activation unchanged.
            if (tabbedView1?.Documents == null)
            {
                return;
            }
            if (tabbedView1.Documents.Count == 0)
            {
                return;
            }
            if (DocumentActivationMonitor.ActiveDocumentForm == null)
            {
                return;
            }
            if (!IsFloatFormOrForm(DocumentActivationMonitor.ActiveDocumentForm))
            {
                return;
            }

            ActivateSelectedTabbedDocument();
        }

        private void ActivateSelectedTabbedDocument()
        {
            // Activates the first selected document that is not floating.
            foreach (var document in documentManager1.View.Documents.OfType<Document>())
            {
                if (document.IsSelected && !document.IsFloating)
                {
                    documentManager1.View.ActivateDocument(document.Form);
                    return;
                }
            }
        }

        public void OnBearbeitenItemClick(ItemClickEventArgs e)
        {
            // The command is the item name after "barButtonItem", for example
            // "barButtonItemSpeichern" gives "Speichern", which ExecuteOnMethod turns into
            // OnSpeichern. Two button names are mapped to different method names.
            string funktion = e.Item.Name.Substring("barButtonItem".Length);
            switch (funktion)
            {
                case "Dokumentvorschau":
                    funktion = "Ansicht";
                    break;
                case "DokumentErzeugen":
                    funktion = "Drucken";
                    break;
            }

            Form f = DocumentActivationMonitor.ActiveDocumentForm;
            if (f is FormDetail formDetail && formDetail.ObjektControl != null)
            {
                // With a navigator but no loaded record (empty ID), every command except "Neu"
                // only beeps. Aktenbegleitblatt is exempt because it has no ID in the search.
                if (funktion != "Neu" &&
                    formDetail.NavigatorManager != null &&
                    string.IsNullOrEmpty(formDetail.ID) &&
                    !(formDetail.ObjektControl is GBAktenbegleitblatt)) // hat in der suche kein .ID mehr und darf kein beep hören
                {
                    Win32.Beep();
                }
                else
                {
                    // When the controller says the record cannot be deleted, a DEL keystroke goes
                    // to the focused control instead of calling OnLöschen.
                    if (funktion == "Löschen" && !formDetail.ObjektController.IsDeletable())
                    {
                        // der Fall das Datensatz einer Auswahlliste gelöscht werden soll
                        SendKeys.SendWait("{DEL}");
                        return;
                    }

                    ExecuteInUpdateMode(formDetail, () => ExecuteOnMethod(formDetail, funktion));
                }
            }
            else if (f is GBForm)
            {
                // For the GBForm case the gbform field is reloaded in update mode.
                ExecuteInUpdateMode(gbform, () => gbform.LoadData());
            }
        }

        private void ExecuteInUpdateMode(BaseForm formDetail, Action action)
        {
            try
            {
                // EndUpdate sits in finally, so the form leaves update mode even when the action
                // throws.
                formDetail.BeginUpdate();
                action.Invoke();
            }
            finally
            {
                formDetail.EndUpdate();
            }
        }

        private void ExecuteOnMethod(FormDetail formDetail, string funktion)
        {
            // Looks up a public method named "On" plus the command on the controller's runtime
            // type and calls it with no arguments.
            MethodInfo onMethode = formDetail.ObjektController.GetType().GetMethod("On" + funktion);
            if (onMethode != null)
            {
                // If the control does not have focus and a record is loaded, the focus moves into
                // the object and validation is skipped. Otherwise every command except "Speichern"
                // validates first and stops on failure.
                if (!formDetail.ObjektControl.ContainsFocus && formDetail.ID != null)
                {
                    formDetail.FocusObjekt();
                }
                else if (funktion != "Speichern")
                {
                    if (!formDetail.ObjektControl.Validate())
                    {
                        return;
                    }
                }

                var isAktualisierenFunktion = funktion == "Aktualisieren";
                // A form without a navigator always counts as not new. With a navigator, an ID of
                // "-1" or null counts as new, so "Aktualisieren" then only reloads the data, and
                // the On method is not called.
                var isNotNew = formDetail.NavigatorManager == null || (formDetail.ID != "-1" && formDetail.ID != null);
                var forceReload = isAktualisierenFunktion && isNotNew;
                try
                {
                    if (isAktualisierenFunktion && !isNotNew)
                    {
                        formDetail.LoadData();
                        return;
                    }
                    if (forceReload)
                    {
                        // The force-reload mode stays on only for the duration of the invoked
                        // method and is switched off in finally.
                        DataLoadTimestamp.ActivateForceReload();
                    }

                    onMethode.Invoke(formDetail.ObjektController, new object[] { });
                    return;
                }
                catch (OperationCanceledException)
                {
                    // nothing to do, just continue
                    return;
                }
                catch (Exception ex)
                {
                    // Invoke wraps the controller's exception, so the loop unwraps the chain and
                    // collects each message. A cancellation anywhere in the chain ends silently,
                    // and the stack trace is added only when no ApplicationException appears in
                    // the chain.
                    var message = string.Empty;
                    var hasCustomizedMessage = ex is ApplicationException;
                    while (ex.InnerException != null)
                    {
                        message += ex.Message + Environment.NewLine;
                        ex = ex.InnerException;
                        if (ex is OperationCanceledException)
                        {
                            return;
                        }
                        hasCustomizedMessage = hasCustomizedMessage || ex is ApplicationException;
                    }
                    message += ex.Message;
                    if (!hasCustomizedMessage)
                    {
                        message += "\n" + ex.StackTrace;
                    }

                    ShowMessage(funktion, formDetail, message, ex);
                    return;
                }
                finally
                {
                    if (forceReload)
                    {
                        DataLoadTimestamp.DeactivateForceReload();
                    }
                }
            }

            // Reached only when the On method does not exist, because every path inside the if
            // returns.
            var titel = ((Control)formDetail).Name;
            var meldung = string.Format(ML.ml.ml_string(2631, "Funktion {0} ist nicht implementiert"), funktion);
            CoreFactory.CreateUserCommunicator(formDetail).Error(titel, meldung);
        }

        private void ShowMessage(string funktion, FormDetail f, string message, Exception exception)
        {
            // The title names the object control and the command for the error dialog.
            var objektTitel = GetObjektTitel(funktion, f); //wichtig für gbfirma.Kontaktpersonenm
            CoreFactory.CreateUserCommunicator(f).Error(objektTitel, message, exception);
        }

        private string GetObjektTitel(string funktion, FormDetail f)
        {
            // Every "Objekt" is removed from the control name; for example "AdressObjekt" with
            // "Speichern" gives "Adress - Speichern".
            return f.ObjektControl.Name.Replace("Objekt", "") + " - " + funktion;
        }

        #endregion

        private void doSelect_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Uses the access-right name directly as the form name, with no default ID and no
            // factory.
            var item = (Components.BarItemLizenzControllerExtender.BarLizenzItem)modulExtender.GetLizenzItem(e.Item);
            ShowMdiForm(item.ZugriffsrechtName, null, e.Item);
        }
        
        private void barButtonItemOutlookSync_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The right is always read for the sync button itself, whichever item raised the
            // click.
            GBZugriffsrecht right = getZugriffsRecht(modulExtender.GetZugriffsrechtName(barButtonItemOutlookSync), true);
            if (right != null && right.Aufrufen != null && right.Aufrufen.Erlaubt)
            {
                // The sync dialog is shown modally with gbform as owner and is disposed when it
                // closes.
                using (var form = new OutlookSyncForm())
                {
                    LogToTrimbleEventOpen(barButtonItemOutlookSync);
                    form.Owner = gbform;
                    form.ShowDialog();
                }
            }
            else
            {
                userCommunicator.Value.ShowNoAccessToDialog(e, null);
            }
        }
    }
}

/*
 * Runs the search control's query lifecycle: it builds the criteria tab pages for the current
 * search object, runs searches, and saves or exports their results. prepareSuchpage calls
 * AddTabPages to fill tabSuche for suchObjekt.Name and then restores layout settings and focus.
 * suchen_Click checks the input, takes either the hand-written SQL text or the statement from
 * buildselect, runs doSuche, and can run the query again without the row limit. SaveChanges opens
 * AbfrageListenForm and passes the rows it uses to the query, list, CSV and KML save steps. State
 * shared between calls includes the must_requery and ignore_requery flags, barsettingsDict keyed
 * by controller.CurrentSuchName, and the beforeQuery and afterQuery strings that checkUmsatz
 * appends to.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Suche;
using VELVORA.GEObüro.Suche.IO;
using DataView = System.Data.DataView;
using static VELVORA.Core.Forms.Views.WaitView;
using System.Collections;
using System.Text;
using System.Data.OleDb;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public partial class GBSuche : GBControl, IAuftragControl, IExecutor
{
    /// <summary>
    /// Only flags that a requery is needed, and only while the result tab is showing; the search
    /// itself is not run here.
    /// </summary>
    private void AuftragFilterCombobox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (tabSuche.SelectedTabPage == tabErgebnis)
        {
            must_requery = true;
        }
    }

    protected override void afterDeleted()
    {
    }

    /// <summary>
    /// Runs the search again unless ignore_requery is set. Both flags are cleared afterwards, so a
    /// skip set by SaveChanges affects exactly one requery.
    /// </summary>
    protected override void Requery()
    {
        if (!ignore_requery)
        {
            suchen_Click(null, null);
        }

        ignore_requery = false;
        must_requery = false;
    }

    /// <summary>
    /// Deletes the saved query named in the Abfragen box. It returns false without any change when
    /// no name is entered or the container refuses the delete; on success it clears the criteria
    /// and reloads the query list.
    /// </summary>
    protected override bool Delete()
    {
        var name = GetAbfragenName();
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        if (!suchAbfragenContainer.deleteSuchabfrage(name))
        {
            return false;
        }

        clearControl(tabSuche);
        GetAbfragen();
        return true;
    }

    public override bool IsDeletable()
    {
        // A query can only be deleted when one is named in the Abfragen box.
        return base.IsDeletable() && !string.IsNullOrEmpty(GetAbfragenName());
    }

    private string GetAbfragenName()
    {
        return Abfragen.Text;
    }

    protected override string GetLöschenMessage()
    {
        return string.Format(ML.ml.ml_string(2472, "Abfrage '{0}' löschen ?"), Abfragen.Text);
    }

    /// <summary>
    /// Needs a finished search: with no DataView bound to the result grid it throws instead of
    /// opening the dialog. An empty column name for Auftrag or Adresse tells the dialog that the
    /// matching list cannot be saved.
    /// </summary>
    public override void SaveChanges()
    {
        var gridView = gridViewErgebnisse;
        if (gridView.DataSource != null)
        {
            var dataTable = ((DataView)gridView.DataSource).Table;
            var isSearchResultView = tabSuche.SelectedTabPage == tabErgebnis;

            using (var dlg = new AbfrageListenForm())
            {
                dlg.SetAbfrageName(Abfragen.Text);

                // Column names are looked up in the result table because the query that produced
                // it may name the order and address ID columns differently.
                var auftragColumnName = DataSourceManager.GetColumnNameFor("Auftrag", dataTable);
                var adresseColumnName = DataSourceManager.GetColumnNameFor("Adresse", dataTable);
                dlg.InitDialog(suchObjekt, suchAbfragenContainer, !ergebnisViewModel.IsSuchspeicherShown, isSearchResultView,
                    !string.IsNullOrEmpty(auftragColumnName), !string.IsNullOrEmpty(adresseColumnName));

                if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    // "as int?" yields null when the dialog returns no existing list ID, which
                    // IsAllowedToSaveList treats as a new list that needs no overwrite prompt.
                    var auftragsListeId = dlg.GetAuftragsListenID() as int?;
                    var auftragsListeName = dlg.GetAuftragListenName();
                    var adresslisteId = dlg.GetAdressListenID() as int?;
                    var adresslisteName = dlg.GetAdressListenName();

                    // The rows are read once, so every save and export step below works on the
                    // same selection.
                    var rows = GetSelectedOrAllRows(gridView);

                    if (dlg.ShouldAbfrageSave())
                    {
                        SaveAbfrage(dlg.GetAbfrageName());
                    }

                    if (dlg.ShouldAuftragsListenSave() && IsAllowedToSaveList(auftragsListeId, auftragsListeName))
                    {
                        SaveAuftragsliste(rows, auftragColumnName, auftragsListeId, auftragsListeName);
                    }

                    if (dlg.ShouldAdressListenSave() && IsAllowedToSaveList(adresslisteId, adresslisteName))
                    {
                        SaveAdressliste(rows, adresseColumnName, adresslisteId, adresslisteName);
                    }

                    if (dlg.IsCSVDefined())
                    {
                        var csvExporter = new CsvExporter();
                        csvExporter.ExportCsv(gridView, rows, dlg.GetCSVPath());
                    }

                    if (dlg.IsKMLDefined())
                    {
                        var kmlExporter = new KmlExporter(dbConnector, userCommunicator);
                        kmlExporter.ExportKml(gridView, rows, auftragColumnName, dlg.GetKMLPath());
                    }
                }
            }

            // Set whether the dialog ended with OK or not, so the next Requery does not run the
            // search again.
            ignore_requery = true;
        }
        else
        {
            throw new System.ApplicationException("Bitte führen Sie zuerst eine Suche aus.");
        }
    }

    /// <summary>
    /// No confirmation is asked for a new list (null ID) or for a name starting with "_". For
    /// example, existing list 5 named "Kunden" prompts before it is overwritten, but "_tmp" is
    /// overwritten silently.
    /// </summary>
    private bool IsAllowedToSaveList(object listenId, string listenName)
    {
        return listenId == null || listenName.StartsWith("_") || ConfirmMessage(string.Format(ML.ml.ml_string(1692, "Liste {0} wirklich überschreiben ?"), listenName), true);
    }

    private void SaveAuftragsliste(System.Collections.Generic.IEnumerable<DataRow> rows, string idColName, int? auftragslisteId, string listenName)
    {
        // Values that are not int, such as DBNull, are dropped and duplicates removed: values 3,
        // DBNull, 3, 7 give 3 and 7. The filter combobox is then requeried so the saved list can
        // be picked there.
        var auftragsIds = rows.ToList().Select(r => r[idColName] as int?).Where(id => id is int).Distinct().Cast<int>();
        controller.SaveAuftragsliste(auftragsIds, auftragslisteId, listenName);
        GEObüroMain.gbform.AuftragFilterCombobox.Requery();
    }

    private void SaveAdressliste(System.Collections.Generic.IEnumerable<DataRow> rows, string idColName, int? adresslisteId, string listenName)
    {
        // Same filtering as for order lists: only int address IDs, each at most once.
        var adressIds = rows.ToList().Select(r => r[idColName] as int?).Where(id => id is int).Distinct().Cast<int>();
        controller.SaveAdressliste(adressIds, adresslisteId, listenName);
        GEObüroMain.gbform.AuftragFilterCombobox.Requery();
    }

    /// <summary>
    /// With nothing selected it returns every row of the underlying table, including rows hidden by
    /// a grid filter. Otherwise the selected row handles are mapped to their DataRows.
    /// </summary>
    private System.Collections.Generic.IEnumerable<DataRow> GetSelectedOrAllRows(GridView gridView)
    {
        if (gridView.SelectedRowsCount <= 0)
        {
            return ((DataView)gridView.DataSource).Table.Select();
        }
        return gridView.GetSelectedRows().Select(h => gridView.GetDataRow(h));
    }

    /// <summary>
    /// Saves only when checkAbfragen(name) returns false. The stored criteria are the values of the
    /// tabSuche controls plus the order filter combobox settings under a fixed key.
    /// </summary>
    private void SaveAbfrage(string name)
    {
        if (!checkAbfragen(name))
        {
            var criteriaList = new System.Collections.ArrayList();
            getStoreValues(tabSuche, criteriaList);

            var auftragsfilterItem = new SerializableAuftragsfilterItem(GEObüroMain.gbform.AuftragFilterCombobox.Settings);
            criteriaList.Add(new Suchkriterium("AuftragsfilterCombobox", auftragsfilterItem));

            var selectStatement = buildselect();
            // For a SQL search the hand-written text is stored; CalculatedSQLStatement always
            // keeps the statement built from the criteria.
            var sqlStatement = suchObjekt.Name == "SQL" && SQL_Statement.Text != null
                ? SQL_Statement.Text.ToString()
                : selectStatement;

            SuchAbfrage suchAbfrage = new SuchAbfrage(name, suchObjekt.Name, criteriaList, sqlStatement, true.Equals(checkBoxEinfacheSuche.Checked));
            suchAbfrage.CalculatedSQLStatement = selectStatement;

            suchAbfragenContainer.addSuchabfrage(suchAbfrage);

            // Saving under a new name while another query is selected offers to delete the old
            // one, with No as the default. Answering Yes acts as a rename.
            if (Abfragen.SelectedIndex > -1 && Abfragen.Text.Length > 0 && Abfragen.Text != name)
            {
                if (MessageBox.Show(string.Format(ML.ml.ml_string(2473, "Soll die Abfrage '{0}' gelöscht werden?"), Abfragen.Text), ML.ml.ml_string(5, "Abfrage"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    suchAbfragenContainer.deleteSuchabfrage(Abfragen.Text);
                }
            }

            // The list is reloaded before the name is set, so the new entry exists when the box
            // shows it.
            GetAbfragen();
            Abfragen.Text = name;
        }
    }

    protected override void Addnew()
    {
        // Deselects the saved query and empties all criteria, so the next save starts from a blank
        // query.
        Abfragen.SelectedIndex = -1;
        clearControl(tabSuche);
    }

    private void SaveBarSettings()
    {
        // Settings are stored per search name, and only when the result tab is part of tabSuche
        // and an initializer has been created.
        if (tabSuche.TabPages.Contains(tabErgebnis) && barSettingsInitializerErgebnisse != null)
        {
            barsettingsDict[controller.CurrentSuchName] = barSettingsInitializerErgebnisse.SaveSettings();
        }
    }

    private void RestoreBarSettings()
    {
        // A fresh initializer is built on every call. The Distinct checkbox travels in the Extern
        // field: it is saved as "DISTINCT" or null, and it is restored as checked only when Extern
        // contains "DISTINCT".
        barSettingsInitializerErgebnisse = new GridControlBarSettingsInitializer(barErgebnisse, gridControlErgebnisse, _ => SetStatus());
        barSettingsInitializerErgebnisse.Controller.RestoredSettings += item => { checkEditDistinct.Checked = item.Extern?.Contains("DISTINCT") ?? false; };
        barSettingsInitializerErgebnisse.Controller.SavedSettings += item => { item.Extern = checkEditDistinct.Checked ? "DISTINCT" : null; };

        if (barsettingsDict.ContainsKey(controller.CurrentSuchName))
        {
            barSettingsInitializerErgebnisse.RestoreSettings(barsettingsDict[controller.CurrentSuchName]);
        }
    }

    private void RestoreBearbeitungsstandSettings()
    {
        // The Bearbeitungsstand grid layout is held as an XML string in memory; restoring is
        // skipped until one has been saved.
        if (!string.IsNullOrEmpty(bearbeitungsstandSettings))
        {
            var helper = new XtraSerializationHelper();
            helper.RestoreLayout(gridControlBearbeitungsstand, bearbeitungsstandSettings);
        }
    }

    private void SaveBearbeitungsstandSettings()
    {
        var helper = new XtraSerializationHelper();
        bearbeitungsstandSettings = helper.GetXMLFromLayout(gridControlBearbeitungsstand);
    }

    private void prepareSuchpage(SelectEventArgs e)
    {
        // Focus is read before the pages are rebuilt, because rebuilding them moves focus away
        // from the selection combobox.
        var auswahlComboboxFocused = IsAuswahlComboboxFocused();
        // Bar and detail settings of the previous search are saved before its pages are replaced.
        SaveBarSettings();

        var formDetail = GetFormDetail();
        if (formDetail.IsShown)
        {
            formDetail.SettingsController.Save();
        }

        XtraTabPage selectedTab = null;
        try
        {
            // updateTabPages stays true only while the pages are rebuilt; the finally block resets
            // it even when building fails.
            updateTabPages = true;
            selectedTab = AddTabPages(e);
            InitTabPages();
        }
        finally
        {
            updateTabPages = false;
        }

        InitTabPage();

        formDetail.SettingsController.Restore();

        //Tooltips hinzufügen
        addSuchInfos(selectedTab);

        // When the selection combobox had focus it keeps it; otherwise focus moves from the new
        // page into its first control.
        if (!auswahlComboboxFocused)
        {
            ActiveControl = selectedTab;
            ProcessTabKey(true);
        }
        else
        {
            var fd = GetFormDetail();
            fd.FocusControl(fd.AuswahlCombo);
        }

        GetAbfragen();
    }

    private bool IsAuswahlComboboxFocused()
    {
        var formDetail = GetFormDetail();

        return formDetail.ActiveControl == formDetail.AuswahlCombo;
    }

    private void InitTabPages()
    {
        // Records every page that has been shown at least once; the Contains check keeps the list
        // free of duplicates.
        foreach (XtraTabPage page in tabSuche.TabPages)
        {
            if (!instancedTabPages.Contains(page))
            {
                instancedTabPages.Add(page);
            }
        }
    }

    private XtraTabPage AddTabPages(SelectEventArgs e)
    {
        // Clears all pages and adds only those for suchObjekt.Name. The returned page receives the
        // tooltips and the first focus.
        tabSuche.TabPages.Clear();
        XtraTabPage page;

        switch (suchObjekt.Name)
        {
            case "Auftrag":
                tabSuche.TabPages.Add(page = tabAuftrag_Kriterien);
                tabSuche.TabPages.Add(tabAuftrag_Bearbeitungsstand);
                tabSuche.TabPages.Add(tabAuftrag_Eigene);
                //Eigene erzeugen, bevor sie angezeigt werden, damit die Reihenfolge der Eigenen Felder richtig ist
                tabSuche.SelectedTabPage = tabAuftrag_Eigene;
                // For Auftrag the user-data search is created after the pages are selected, and
                // then the saved Bearbeitungsstand layout is applied.
                tabSuche.SelectedTabPage = tabAuftrag_Kriterien; createAuftragPages(); RestoreBearbeitungsstandSettings();
                break;

            case "Adresse":
                createAdressPages();
                tabSuche.TabPages.Add(page = tabAdresse_Kriterien);
                tabSuche.TabPages.Add(tabAdresse_Eigene);
                //Eigene erzeugen, bevor sie angezeigt werden, damit die Reihenfolge der Eigenen Felder richtig ist
                tabSuche.SelectedTabPage = tabAdresse_Eigene;
                tabSuche.SelectedTabPage = tabAdresse_Kriterien;
                break;

            case "Mitarbeiter":
                createMitarbeiterPages();
                tabSuche.TabPages.Add(page = CreateDefaultTabpage(e));
                tabSuche.TabPages.Add(tabMitarbeiter_Eigene);
                //Eigene erzeugen, bevor sie angezeigt werden, damit die Reihenfolge der Eigenen Felder richtig ist
                tabSuche.SelectedTabPage = tabMitarbeiter_Eigene;
                tabSuche.SelectedTabPage = page;
                break;

            case "Rechnung":
                // The invoice number range is cleared, and the amount fields are disabled when the
                // user's rights forbid money amounts.
                Rechnung_von.Text = Rechnung_bis.Text = "";
                Rechnung_Betrag_Von.Enabled = Rechnung_Betrag_Bis.Enabled = !GEObüroMain.meineRechte.Keine_Geldbeträge;
                tabSuche.TabPages.Add(page = tabRechnung_Kriterien);
                break;

            case "Tagebuch":
                // Called with a null sender, so the handler changes nothing here. With the
                // Eigene_Tagebücher right, the employee box is fixed to the current user.
                nur_aktive_CheckedChanged(null, EventArgs.Empty);
                if (GEObüroMain.meineRechte.Eigene_Tagebücher)
                {
                    Tagebuch_Mitarbeiter.SelectedValue = GEObüroMain.MitarbeiterID;
                    Tagebuch_Mitarbeiter.ReadOnly = true;
                }
                tabSuche.TabPages.Add(page = tabTagebuch_Kriterien);
                break;

            case "SQL":
                tabSuche.TabPages.Add(page = tabSQL);
                break;

            case "Dokument":
                tabSuche.TabPages.Add(page = tabDokument_Kriterien);
                break;

            case "Termin":
                tabSuche.TabPages.Add(page = tabTermin_Kriterien);
                break;

            default:
                tabSuche.TabPages.Add(page = CreateDefaultTabpage(e));
                // Generic pages get a general help name; only a page named Vorgang gets its own
                // help entry.
                if (page.Name == "Vorgang")
                {
                    ((SuchenTabPage)page).HelpName = "Vorgang";
                }
                break;
        }
        return page;
    }

    private XtraTabPage CreateDefaultTabpage(SelectEventArgs args)
    {
        // The tab text is the search object's name with every "*" removed, e.g. "*Vorgang" becomes
        // "Vorgang". The text is also used as the page name and as the select argument for the
        // embedded search.
        SuchenTabPage page = new SuchenTabPage();
        page.Text = suchObjekt.Name.Replace("*", "");
        page.Name = page.Text;
        page.HelpName = "Suchmöglichkeiten";

        Universalsuche universalsuche = new Universalsuche(suchObjekt.TabName, false, checkBoxEinfacheSuche);
        universalsuche.EnableUmbruch = true;
        universalsuche.Dock = DockStyle.Fill;
        SelectEventArgs pageArgs = new SelectEventArgs(page.Text, null);
        universalsuche.SetSelect(pageArgs);
        // The incoming select arguments supply only default values; the table being searched comes
        // from pageArgs.
        universalsuche.SetDefaultValues(args);
        page.Controls.Add(universalsuche);

        return page;
    }

    private void createAdressPages()
    {
        // Created once and kept in a field, so later switches back to this search reuse the same
        // control. The Eigene tab's first control is expected to be a GBPanel.
        if (Adresse_AdressUserdaten == null)
        {
            Adresse_AdressUserdaten = new Universalsuche("Adresseuserdaten", false, checkBoxEinfacheSuche);
            Adresse_AdressUserdaten.EnableUmbruch = true;
            Adresse_AdressUserdaten.Dock = DockStyle.Fill;
            ((tabAdresse_Eigene.Controls[0]) as GBPanel).Controls.Add(Adresse_AdressUserdaten);
            Adresse_AdressUserdaten.SetSelect(new SelectEventArgs("Adresseuserdaten", null));
        }
    }

    private void createAuftragPages()
    {
        // Built only on the first call, like the address and employee user-data searches.
        if (Auftrag_AuftragUserdaten == null)
        {
            var panel = tabAuftrag_Bearbeitungsstand.Controls[0];

            Auftrag_AuftragUserdaten = new Universalsuche("Auftraguserdaten", false, checkBoxEinfacheSuche);
            Auftrag_AuftragUserdaten.EnableUmbruch = true;
            Auftrag_AuftragUserdaten.Dock = DockStyle.Fill;
            ((tabAuftrag_Eigene.Controls[0]) as GBPanel).Controls.Add(Auftrag_AuftragUserdaten);
            Auftrag_AuftragUserdaten.SetSelect(new SelectEventArgs("Auftraguserdaten", null));
        }
    }

    private void createMitarbeiterPages()
    {
        if (Mitarbeiter_MitarbeiterUserdaten == null)
        {
            Mitarbeiter_MitarbeiterUserdaten = new Universalsuche("Mitarbeiteruserdaten", false, checkBoxEinfacheSuche);
            Mitarbeiter_MitarbeiterUserdaten.EnableUmbruch = true;
            Mitarbeiter_MitarbeiterUserdaten.Dock = DockStyle.Fill;
            ((tabMitarbeiter_Eigene.Controls[0]) as GBPanel).Controls.Add(Mitarbeiter_MitarbeiterUserdaten);
            Mitarbeiter_MitarbeiterUserdaten.SetSelect(new SelectEventArgs("Mitarbeiteruserdaten", null));
        }
    }

    private void AddDoubleClickHandler(Control c)
    {
        // A GBComboBox gets the handler and its children are not visited; any other control is
        // searched recursively for comboboxes.
        if (c is GBComboBox)
        {
            c.DoubleClick += new EventHandler(Combo_Click);
        }
        else if (c.HasChildren)
        {
            foreach (Control currentC in c.Controls)
            {
                AddDoubleClickHandler(currentC);
            }
        }
    }

    private void suchliste_Selected(object sender, SelectEventArgs args)
    {
        // Opens the form for the chosen element type and ID in the main window.
        GEObüroMain.gbform.ShowMdiForm(args.ElementTyp, args.ElementId);
    }

    private void nur_aktive_CheckedChanged(object sender, EventArgs e)
    {
        var oldValue = Tagebuch_Mitarbeiter.SelectedValue;

        // A call from code (null sender) does nothing. A user toggle reloads the employee list and
        // then tries to restore the earlier selection.
        if (sender != null)
        {
            Tagebuch_Mitarbeiter.Requery();
            Tagebuch_Mitarbeiter.Text = "";
            Tagebuch_Mitarbeiter.SelectedValue = oldValue;
        }
    }

    private void suchen_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Every return inside the try still reaches the finally block that hides the wait
            // display.
            WaitController.Show("Suche", "Datenabfrage...");
            status.Text = ML.ml.ml_string(2474, "Suche gestartet");
            // A null sender means the search was started from code, not by the button.
            if (sender is GBButton btn && !btn.Focused)
            {
                btn.Focus();
            }

            string Statement = "";

            // Vorbereitungen treffen
            switch (suchObjekt.Name)
            {
                case "SQL":
                    if (SQL_Statement.Text == null)
                    {
                        // A SQL search with no text ends without running a query.
                        return;
                    }
                    break;

                case "Auftrag":
                    // When all three display options are off, all are switched on, so the search
                    // does not start with every kind of order hidden.
                    if (!ergebnisViewModel.HauptaufträgeAnzeigen && !ergebnisViewModel.UnteraufträgeAnzeigen && !ergebnisViewModel.AbschnitteAnzeigen)
                    {
                        ergebnisViewModel.HauptaufträgeAnzeigen = true;
                        ergebnisViewModel.UnteraufträgeAnzeigen = true;
                        ergebnisViewModel.AbschnitteAnzeigen = true;
                    }
                    break;

                case "Adresse":
                    // Same rule for addresses: with neither active nor archived addresses
                    // selected, both are selected.
                    if (Convert.ToBoolean(false).Equals(Adresse_laufende_Adressen.Checked) && Convert.ToBoolean(false).Equals(Adresse_archivierte_Adressen.Checked))
                    {
                        Adresse_laufende_Adressen.Checked = true;
                        Adresse_archivierte_Adressen.Checked = true;
                    }
                    break;

                default:
                    // Only generic search pages are checked; an invalid input stops the search
                    // with a message.
                    if (tabSuche.SelectedTabPage is SuchenTabPage tabPage)
                    {
                        if (!eingabenPrüfen(tabPage))
                        {
                            ErrorMessage(ML.ml.ml_string(2475, "Die Suchparameter sind nicht korrekt eingegeben."));
                            return;
                        }
                    }
                    break;
            }

            if (suchObjekt.Name == "SQL" && SQL_Statement.Text != null)
            {
                Statement = SQL_Statement.Text.ToString();
            }

            // Statement if not in SQL-Tab
            if (Statement == string.Empty)
            {
                Statement = buildselect();
            }

            LogWriter.Trace(Logger, this, Statement, null, "suchen_Click");

            doSuche(Statement);
            // The first query runs limited. Only when it returns at least 10,000 rows is the user
            // asked, and on yes the statement is rebuilt from buildselect with AbfrageUnlimited
            // set and run again. A hand-written SQL statement is kept and run again as written.
            if (!ergebnisViewModel.AbfrageUnlimited)
            {
                //Anzeige auf 10.000 Datensätze beschränken
                if (ergebnisViewModel.DataSource != null && ergebnisViewModel.DataSource.Rows.Count >= 10000)
                {
                    if (AskForSucheWithUnlimitedResults())
                    {
                        ergebnisViewModel.AbfrageUnlimited = true;
                        Statement = suchObjekt.Name == "SQL" && SQL_Statement.Text != null
                            ? SQL_Statement.Text.ToString()
                            : buildselect();
                        LogWriter.Trace(Logger, this, Statement, null, "suchen_Click");

                        doSuche(Statement);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are shown to the user and not passed on, so callers such as Requery continue.
            userCommunicator.Error("Suche", ex);
        }
        finally
        {
            WaitController.Hide();
        }
    }

    private bool AskForSucheWithUnlimitedResults()
    {
        // Asked only once the limited query has returned at least 10,000 rows.
        string message = "Es werden nicht alle Ergebnisse der Suchabfrage angezeigt, da die zu durchsuchenden Daten sehr umfangreich sind.\r\n\t\tMöchten Sie die Suche jetzt ohne Ergebnis-Berenzung durchführen?";
        return userCommunicator.Question("Suche", message);
    }

    private bool eingabenPrüfen(Control c)
    {
        // Depth-first: a SuchPanel decides for its whole branch, and the first failing branch ends
        // the walk with false. A tree with no SuchPanel counts as valid.
        if (c is SuchPanel panel)
        {
            return panel.EingabenPrüfen();
        }

        foreach (Control nc in c.Controls)
        {
            if (!eingabenPrüfen(nc))
            {
                return false;
            }
        }
        return true;
    }

    private void InitTabPage()
    {
        SetStatus();
        SaveBarSettings();
    }

    protected override bool ProcessKeyPreview(ref Message m)
    {
        // The status line is refreshed on every key, so the filter and selection counts stay
        // current.
        SetStatus();

        return base.ProcessKeyPreview(ref m);
    }

    private int GetRowCount()
    {
        // Counts every row of the bound table, or 0 when no DataView is bound; filtered rows are
        // counted by the view itself.
        return (gridViewErgebnisse.DataSource as DataView)?.Table.Rows.Count ?? 0;
    }

    private int GetFilteredRowCount()
    {
        return gridViewErgebnisse.DataRowCount;
    }

    private int GetSelectedRowCount()
    {
        return gridViewErgebnisse.SelectedRowsCount;
    }

    private void SetStatus()
    {
        var text = ML.ml.ml_string(2476, "Suchkriterien eingeben...");
        if (tabSuche.SelectedTabPage == tabErgebnis)
        {
            var visibleRows = GetRowCount();
            var filteredRows = GetFilteredRowCount();
            var selectedRows = GetSelectedRowCount();

            // Example: 120 rows filtered down to 30 with 5 selected give "30 / 120 Elemente, 5
            // markiert"; with no filter it reads "120 Elemente".
            text = visibleRows == filteredRows
                ? string.Format("{0} Elemente", visibleRows)
                : string.Format("{0} / {1} Elemente", filteredRows, visibleRows);
            if (selectedRows > 0)
            {
                text += string.Format(", {0} markiert", selectedRows);
            }
        }
        status.Text = text;
    }

    private void eigeneAbfragen_CheckedChanged(object sender, EventArgs e)
    {
        GetAbfragen();
    }

    private bool checkUmsatz()
    {
        // Adds revenue tables only for an address search where some revenue bound is set; an
        // amount of 0 and a non-date value count as unset.
        if (suchObjekt.Name == "Adresse")  // Umsätze nur bei Adresssuche verwenden
        {
            if (Adresse_Umsatz_Von.Value != 0m || Adresse_Umsatz_Bis.Value != 0m || Adresse_UmsatzDatum_Von.Value is DateTime || Adresse_UmsatzDatum_Bis.Value is DateTime)
            {
                // Tabellen definieren und befüllen
                string tmpTables = "select GBRechnung.ID as Rechnung, GBVorgang.#Adresse as Adresse into #tempRechnungen from GBVorgang join GBRechnung on GBRechnung.#Vorgang=GBVorgang.ID; ";
                tmpTables += "insert into #tempRechnungen (Rechnung, Adresse) select GBRechnung.ID, #Adresse from GBAuftragAdresse join GBRechnung on GBRechnung.#Auftrag=GBAuftragAdresse.#Auftrag where #Adresstyp=1; ";
                // Bookings are summed per distinct invoice and address pair, leaving out
                // Buchungsart -1, and then summed per address into #tempBeträge.
                tmpTables += "select Adresse, sum(Betrag) as Umsatz into #tempBeträge from (select Rechnung, Adresse, sum (Betrag) as Betrag from (select distinct Rechnung, Adresse from #tempRechnungen) A join GBBuchung on GBBuchung.#Rechnung=Rechnung where #Buchungsart <> -1 ";
                if (Adresse_UmsatzDatum_Von.Value is DateTime)
                {
                    // The date is embedded as text, so it is formatted as yyyyMMdd, which the
                    // database parses the same whatever the client's date format.
                    tmpTables += $"and Datum>='{((DateTime)Adresse_UmsatzDatum_Von.Value).Date.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}' ";
                }
                if (Adresse_UmsatzDatum_Bis.Value is DateTime)
                {
                    // dateadd(-1) < bis is the same as Datum < bis + 1 day, so bookings on the
                    // "bis" day itself are included and those on the next day are not.
                    tmpTables += $"and dateadd(DAY,-1,Datum)<'{((DateTime)Adresse_UmsatzDatum_Bis.Value).Date.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}' ";
                }
                tmpTables += "group by Rechnung, Adresse) B group by Adresse; ";
                tmpTables += "drop table #tempRechnungen ";
                // The script runs before the main query and #tempBeträge is dropped after it. The
                // true result tells the caller to use the revenue table.
                beforeQuery += tmpTables;
                afterQuery += "drop table #tempBeträge";
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts from an empty form. Flur becomes a prefix pattern ("12" gives "12*") and Flurstück a
    /// contains pattern ("34" gives "*34*"); empty values stay empty. The search then runs
    /// immediately.
    /// </summary>
    public void SucheGemarkung(object gemarkung, string flur, string flurstück)
    {
        OnNeu();
        Auftrag_Gemarkung.SelectedValue = gemarkung;
        if (flur.Length > 0)
        {
            flur += "*";
        }

        Auftrag_Flur.Text = flur;
        if (flurstück.Length > 0)
        {
            flurstück = "*" + flurstück + "*";
        }

        Auftrag_Flurstück.Text = flurstück;
        suchen_Click(null, null);
    }

    public void SucheOffeneRechnungen(int adressID)
    {
        // Resets the form, limits it to open invoices of one address, and runs the search.
        this.OnNeu();

        this.Rechnung_Adresse.SelectedValue = adressID;
        this.Rechnung_Adresse.Refresh();
        this.Rechnung_nur_Offene.CheckState = CheckState.Checked;
        this.suchen_Click(null, null);

    }

    /// <summary>
    /// Fügt die Unteradressen der Ergebnisse hinzu
    /// </summary>
    private void ReloadForUnteradressen(DataTable dataTableErgebnisse, string sql)
    {
        // Reads the address ID column of every result row; the table is expected to have a
        // "_Adresse" column.
        ArrayList ids = new();
        foreach (DataRow row in dataTableErgebnisse.Rows)
        {
            ids.Add(row["_Adresse"]);
        }

        // The same list is passed as the set of known IDs, so the result holds only sub-addresses
        // not already in the results.
        ids = GetUnteradressenIDs(ids, ids);

        // Nothing is loaded when no result address has sub-addresses.
        if (ids.Count > 0)
        {
            if (!string.IsNullOrEmpty(join))
            {
                sql = sql.Replace(join, "");
            }

            // The where clause is rebuilt from scratch: the active and archived filters are kept,
            // and all other criteria are replaced by the sub-address ID list.
            @where = string.Empty;

            addquery(Adresse_archivierte_Adressen);
            addquery(Adresse_laufende_Adressen);

            addwhere("GBAdresse.ID in (" + string.Join(",", ids.ToArray()) + ") ", true);

            // The beforeQuery prefix and the revenue column are removed. The statement must
            // contain "where" and "order": "select … from GBAdresse where X order by Name" becomes
            // the from part, the new where and "order by Name".
            string query = sql.Substring(beforeQuery.Length).Replace(", Umsatz", "");

            int iwhere = query.IndexOf("where");
            string fromPart = query.Substring(0, iwhere);

            int iorder = query.IndexOf("order");
            string orderPart = query.Substring(iorder);

            sql = beforeQuery + fromPart + @where + orderPart;
            
            // The rows are added to the existing results rather than replacing them.
            controller.AddLoadErgebnisse(sql);
            ergebnisViewModel.ShowErgebnisse();
        }
    }

    /// <summary>
    /// Walks the hierarchy one level per call. "alle" collects every ID seen, so each child is
    /// returned once and IDs that come up again end the recursion. Example: 1 has children 2 and 3,
    /// and 2 has child 4; starting from 1 this returns 2, 3, 4.
    /// </summary>
    private ArrayList GetUnteradressenIDs(ArrayList alle, ArrayList ids)
    {
        var ret = new ArrayList();
        if (ids.Count > 0)
        {
            string idstr = string.Join(",", ids.ToArray());
            string script = "select ID from GBAdresse where #adresse#übergeordnet in (" + idstr + ")";
            using (var cmd = GBDB.Instance.CreateCommand(script))
            {
                using (var dr = cmd.ExecuteReader())
                {
                    var neueIds = new ArrayList();
                    while (dr.Read())
                    {
                        var id = dr["ID"];
                        if (!alle.Contains(id))
                        {
                            alle.Add(id);
                            neueIds.Add(id);
                        }
                    }
                    ret.AddRange(neueIds);
                    var sub = GetUnteradressenIDs(alle, neueIds);
                    ret.AddRange(sub);
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Returns the start ID followed by all its descendants as a comma list, one level at a time.
    /// Example: 1 with children 2 and 3, where 3 has child 5, gives "1,2,3,5".
    /// </summary>
    public static string GetUnterobjektIDs(object objID, UnterobjektArt objArt)
    {
        var idCsv = new StringBuilder(objID.ToString());

        getUnterobjektIDs(idCsv, new[] {objID}, objArt);

        return idCsv.ToString();
    }

    private static void getUnterobjektIDs(StringBuilder idCsv, object[] ids, UnterobjektArt objArt)
    {
        StringBuilder script;
        // Addresses are linked through their parent-address column, and everything else through
        // the main-order column.
        if (objArt == UnterobjektArt.Adressen)
        {
            script = new StringBuilder("SELECT ID FROM GBAdresse WHERE #Adresse#übergeordnet IN (");
        }
        else
        {
            script = new StringBuilder("SELECT ID FROM GBAuftrag WHERE #Auftrag#Hauptauftrag IN (");
        }

        foreach (object id in ids)
        {
            script.Append(id);
            script.Append(',');
        }

        // Turns the trailing comma into the closing bracket, e.g. "IN (1,2," becomes "IN (1,2)".
        // ids is never empty here: the first call passes one ID and recursion happens only for a
        // non-empty level.
        script[script.Length - 1] = ')';

        var idlist = new ArrayList();

        using (OleDbCommand cmd = GBDB.Instance.CreateCommand(script.ToString()))
        {
            using (OleDbDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    idCsv.Append(',');
                    idCsv.Append(dr.GetValue(0));
                    idlist.Add(dr.GetValue(0));
                }
            }
        }

        if (idlist.Count > 0)
        {
            getUnterobjektIDs(idCsv, idlist.ToArray(), objArt);
        }
    }
}

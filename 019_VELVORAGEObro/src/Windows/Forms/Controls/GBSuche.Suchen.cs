/*
 * Runs the search screen: it rebuilds the tab pages for the chosen search object, runs the search
 * with built or typed SQL, and can save the settings as a named query or the result IDs as order
 * or address lists. prepareSuchpage is the main path: it saves the bar layout under
 * controller.CurrentSuchName, rebuilds the pages with updateTabPages set so
 * tabSuche_SelectedIndexChanged does nothing, then wires every search button to suchen_Click.
 * suchen_Click picks or builds the SQL, runs doSuche, and may run again without the result cap.
 * Layout state is kept in barsettingsDict, keyed by search name, and in the
 * bearbeitungsstandSettings XML string.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Services;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Extensions;
using SqlKata;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBSuche : GBControl, IAuftragControl, IExecutor
    {
        /// <summary>
        /// ToList runs at once, but the Select/Where/Distinct chain stays lazy until the controller
        /// enumerates it. `as int?` turns DBNull or any non-int cell into null, and those are
        /// dropped. Example: IDs 5, 5, DBNull, 7 give 5, 7. The filter combobox is requeried
        /// afterwards so the saved list can appear in it.
        /// </summary>
        private void SaveAuftragsliste(IEnumerable<DataRow> rows, string idColName, int? auftragslisteId, string listenName)
        {
            IEnumerable<int> auftragsIds = rows.ToList()
                      .Select(r => r[idColName] as int?)
                      .Where(id => id is int)
                      .Distinct()
                      .Cast<int>();

            controller.SaveAuftragsliste(auftragsIds, auftragslisteId, listenName);
            GEObüroMain.gbform.AuftragFilterCombobox.Requery();
        }

        /// <summary>
        /// Works the same way as SaveAuftragsliste but passes address IDs. It also requeries the
        /// same AuftragFilterCombobox afterwards.
        /// </summary>
        private void SaveAdressliste(IEnumerable<DataRow> rows, string idColName, int? adresslisteId, string listenName)
        {
            IEnumerable<int> adressIds = rows.ToList()
                      .Select(r => r[idColName] as int?)
                      .Where(id => id is int)
                      .Distinct()
                      .Cast<int>();

            controller.SaveAdressliste(adressIds, adresslisteId, listenName);
            GEObüroMain.gbform.AuftragFilterCombobox.Requery();
        }

        /// <summary>
        /// Returns a lazy sequence. Throws if the grid's data source is not a DataView.
        /// </summary>
        private IEnumerable<DataRow> GetSelectedOrAllRows(GridView gridView)
        {
            // With no selection, the rows come from the DataTable itself, so any filter or sort on
            // the grid view is ignored.
            if (gridView.SelectedRowsCount <= 0)
            {
                //Alle Zeilen ausgeben
                IEnumerable<DataRow> rows = ((DataView)gridView.DataSource).Table.Select();
                return rows;
            }

            // Row handles from the selection are mapped back to their DataRows in selection order.
            return gridView.GetSelectedRows().Select(h => gridView.GetDataRow(h));
        }

        /// <summary>
        /// Does nothing when checkAbfragen returns true for the name. Otherwise it stores control
        /// values, filter settings and SQL under the name.
        /// </summary>
        private void SaveAbfrage(string name)
        {
            if (!this.checkAbfragen(name))
            {
                ArrayList arraylist = new ArrayList();
                // Collects the current values of the controls under tabSuche into the list that
                // the query will carry.
                this.getStoreValues(tabSuche, arraylist);

                SerializableAuftragsfilterItem auftragsfilterItem = new SerializableAuftragsfilterItem(GEObüroMain.gbform.AuftragFilterCombobox.Settings);
                // The filter combobox's settings travel with the query as one extra criterion
                // under a fixed key.
                arraylist.Add(new Suchkriterium("AuftragsfilterCombobox", auftragsfilterItem));

                var calculatedSQLStatement = buildselect();
                // For the SQL search object the typed text is stored as the statement. The built
                // select is still kept separately in CalculatedSQLStatement.
                var statement = (suchObjekt.Name == "SQL" && SQL_Statement.Text != null) ? SQL_Statement.Text.ToString() : calculatedSQLStatement;

                // true.Equals is true only when Checked is exactly true.
                SuchAbfrage suchAbfrage = new SuchAbfrage(name, suchObjekt.Name, arraylist, statement, true.Equals(this.checkBoxEinfacheSuche.Checked))
                {
                    CalculatedSQLStatement = calculatedSQLStatement,
                };
                this.suchAbfragenContainer.addSuchabfrage(suchAbfrage);

                // When a different stored query was selected, saving under a new name offers to
                // delete the old one. Answering yes turns the save into a rename.
                if (this.Abfragen.SelectedIndex > -1)
                {
                    if (this.Abfragen.Text.Length > 0)
                    {
                        if (this.Abfragen.Text != name)
                        {
                            if (MessageBox.Show(string.Format(ml.ml_string(2473, "Soll die Abfrage '{0}' gelöscht werden?"), this.Abfragen.Text), ml.ml_string(5, "Abfrage"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                this.suchAbfragenContainer.deleteSuchabfrage(this.Abfragen.Text);
                            }
                        }
                    }
                }

                // Reloads the query list before setting the text, so the new name is already one
                // of its entries.
                this.GetAbfragen();
                this.Abfragen.Text = name;
            }
        }


        /// <summary>
        /// Clears the query selection and resets every control under tabSuche.
        /// </summary>
        protected override void Addnew()
        {
            this.Abfragen.SelectedIndex = -1;
            this.clearControl(this.tabSuche);
        }

        private void SaveBarSettings()
        {
            // Settings are saved only while the result page is among the current pages. Any
            // earlier entry for the same search name is overwritten.
            if (this.tabSuche.TabPages.Contains(this.tabErgebnis) && this.barSettingsInitializerErgebnisse != null)
            {
                this.barsettingsDict[this.controller.CurrentSuchName] = this.barSettingsInitializerErgebnisse.SaveSettings();
            }
        }

        private void RestoreBarSettings()
        {
            // A new initializer is made on each call. Its callback refreshes the status line
            // whenever the bar changes.
            this.barSettingsInitializerErgebnisse = new GridControlBarSettingsInitializer(this.barErgebnisse, this.gridControlErgebnisse, _ => this.SetStatus());
            // The DISTINCT checkbox is kept in the settings' Extern field. Restoring checks it
            // only when Extern contains "DISTINCT", and saving writes "DISTINCT" or null.
            barSettingsInitializerErgebnisse.Controller.RestoredSettings += item => checkEditDistinct.Checked = item.Extern?.Contains("DISTINCT") ?? false;
            barSettingsInitializerErgebnisse.Controller.SavedSettings += item => item.Extern = checkEditDistinct.Checked ? "DISTINCT" : null;
            if (this.barsettingsDict.ContainsKey(this.controller.CurrentSuchName))
            {
                this.barSettingsInitializerErgebnisse.RestoreSettings(this.barsettingsDict[this.controller.CurrentSuchName]);
            }
        }

        private void RestoreBearbeitungsstandSettings()
        {
            // An empty or null string means no layout has been saved yet, so the grid keeps its
            // designer layout.
            if (!string.IsNullOrEmpty(bearbeitungsstandSettings))
            {
                var xtraSerializationHelper = new XtraSerializationHelper();
                xtraSerializationHelper.RestoreLayout(gridControlBearbeitungsstand, bearbeitungsstandSettings);
            }
        }

        private void SaveBearbeitungsstandSettings()
        {
            var xtraSerializationHelper = new XtraSerializationHelper();
            // Keeps the layout only in memory as XML. It is read back by
            // RestoreBearbeitungsstandSettings when the Auftrag pages are built again.
            bearbeitungsstandSettings = xtraSerializationHelper.GetXMLFromLayout(gridControlBearbeitungsstand);
        }

        private void prepareSuchpage(SelectEventArgs e)
        {
            // Focus is read first, because rebuilding the pages moves it.
            bool focusHauptControl = IsAuswahlComboboxFocused();

            // The previous search's bar layout must be saved now, before the pages are replaced.
            this.SaveBarSettings();

            FormDetail fd = GetFormDetail();
            if (fd.IsShown)
                fd.SettingsController.Save();
            TabPage tabPage = null;
            try
            {
                // The flag makes tabSuche_SelectedIndexChanged ignore the many SelectedTab changes
                // during the rebuild. The finally block clears it even if building fails.
                this.updateTabPages = true;
                tabPage = AddTabPages(e);
                InitTabPages();
            }
            finally
            {
                this.updateTabPages = false;
            }
            // Runs the tab initialisation once for the final page, in place of once per
            // intermediate change.
            InitTabPage();
            fd.SettingsController.Restore();
            addSuchInfos(tabPage);

            if (!focusHauptControl)
            {
                this.ActiveControl = tabPage;
                ProcessTabKey(true); // Focus to search button
            }
            else
            {
                // If the selection combobox had focus before, it gets it back, so the user can
                // keep choosing search objects.
                FormDetail formDetail = GetFormDetail();
                formDetail.FocusControl(formDetail.AuswahlCombo);
            }

            // Reloads the stored queries to match the new search object.
            this.GetAbfragen();
        }

        private bool IsAuswahlComboboxFocused()
        {
            var fd = this.GetFormDetail();
            return fd.ActiveControl == fd.AuswahlCombo;
        }

        private void InitTabPages()
        {
            // Removing the handler before adding it keeps exactly one subscription when a reused
            // designer page passes through here again.
            foreach (TabPage tabPage in this.tabSuche.TabPages)
            {
                if (tabPage is SuchenTabPage suchenTabPage)
                {
                    suchenTabPage.SuchButton.Click -= this.suchen_Click;
                    suchenTabPage.SuchButton.Click += this.suchen_Click;
                }

                // instancedTabPages records each page ever shown, once.
                if (!instancedTabPages.Contains(tabPage))
                    instancedTabPages.Add(tabPage);
            }
        }

        private TabPage AddTabPages(SelectEventArgs e)
        {
            // Adds the pages for the current search object and returns the first criteria page.
            // That page later receives focus and search infos.
            this.tabSuche.TabPages.Clear();
            TabPage tp;
            switch (suchObjekt.Name)
            {
                case "Auftrag":
                    {
                        this.tabSuche.TabPages.Add(tp = this.tabAuftrag_Kriterien);
                        this.tabSuche.TabPages.Add(this.tabAuftrag_Bearbeitungsstand);
                        this.tabSuche.TabPages.Add(this.tabAuftrag_Eigene);

                        // Selecting the own-data page and then the criteria page means both have
                        // been selected once, and the criteria page is left active.
                        this.tabSuche.SelectedTab = this.tabAuftrag_Eigene;
                        this.tabSuche.SelectedTab = this.tabAuftrag_Kriterien;

                        // The user-data search control is created only on the first visit. The
                        // saved Bearbeitungsstand grid layout is then applied.
                        createAuftragPages();
                        RestoreBearbeitungsstandSettings();
                        break;
                    }
                case "Adresse":
                    createAdressPages();
                    this.tabSuche.TabPages.Add(tp = this.tabAdresse_Kriterien);
                    this.tabSuche.TabPages.Add(this.tabAdresse_Eigene);

                    this.tabSuche.SelectedTab = this.tabAdresse_Eigene;
                    this.tabSuche.SelectedTab = this.tabAdresse_Kriterien;
                    break;
                case "Mitarbeiter":
                    {
                        this.createMitarbeiterPages();
                        this.tabSuche.TabPages.Add(tp = CreateDefaultTabpage(e));
                        this.tabSuche.TabPages.Add(this.tabMitarbeiter_Eigene);
                        this.tabSuche.SelectedTab = this.tabMitarbeiter_Eigene;
                        this.tabSuche.SelectedTab = tp;
                        break;
                    }
                case "Rechnung":
                    {
                        // Clears both date fields. The amount fields are disabled when the user's
                        // rights forbid money amounts.
                        Rechnung_von.Text = Rechnung_bis.Text = "";
                        Rechnung_Betrag_Von.Enabled = Rechnung_Betrag_Bis.Enabled = !GEObüroMain.meineRechte.Keine_Geldbeträge;
                        this.tabSuche.TabPages.Add(tp = this.tabRechnung_Kriterien);
                        break;
                    }
                case "Tagebuch":
                    {
                        nur_aktive_CheckedChanged(null, EventArgs.Empty);

                        // With the right to see only their own diaries, the employee is fixed to
                        // the current user and cannot be changed.
                        if (GEObüroMain.meineRechte.Eigene_Tagebücher)
                        {
                            Tagebuch_Mitarbeiter.SelectedValue = GEObüroMain.MitarbeiterID;
                            Tagebuch_Mitarbeiter.ReadOnly = true;
                        }

                        this.tabSuche.TabPages.Add(tp = this.tabTagebuch_Kriterien);
                        break;
                    }
                case "SQL":
                    {
                        this.tabSuche.TabPages.Add(tp = this.tabSQL);
                        break;
                    }
                case "Dokument":
                    {
                        this.tabSuche.TabPages.Add(tp = tabDokument_Kriterien);
                        break;
                    }
                case "Termin":
                    this.tabSuche.TabPages.Add(tp = tabTermin_Kriterien);
                    break;
                // Any other search object gets a generated page. For "Vorgang" the page is given
                // its own help name.
                default:
                    this.tabSuche.TabPages.Add(tp = CreateDefaultTabpage(e));
                    if (tp.Name == "Vorgang")
                    {
                        // für einfachere Suchanleitung auf Vorgangssuche
                        ((SuchenTabPage)tp).HelpName = "Vorgang";
                    }
                    break;
            }
            return tp;
        }

        /// <summary>
        /// Builds a generic search page. Its text and name are the search object's name with every
        /// "*" removed, so "Vorgang*" becomes "Vorgang".
        /// </summary>
        private TabPage CreateDefaultTabpage(SelectEventArgs args)
        {
            SuchenTabPage tp = new SuchenTabPage
            {
                Text = this.suchObjekt.Name.Replace("*", ""),
            };
            tp.Name = tp.Text;
            tp.HelpName = "Suchmöglichkeiten";

            // The search control works on the search object's TabName, but its SetSelect call gets
            // the page text. The caller's args then supply default values.
            Universalsuche universalsuche = new Universalsuche(this.suchObjekt.TabName, false, checkBoxEinfacheSuche);
            universalsuche.EnableUmbruch = true;
            universalsuche.Dock = DockStyle.Fill;

            var se = new SelectEventArgs(tp.Text, null);
            universalsuche.SetSelect(se);

            universalsuche.SetDefaultValues(args);
            tp.Controls.Add(universalsuche);
            return tp;
        }

        private void createAdressPages()
        {
            // Created once and reused on later visits. It is placed in the GBPanel that is the
            // first child of the own-data page.
            if (this.Adresse_AdressUserdaten == null)
            {
                this.Adresse_AdressUserdaten = new Universalsuche("Adresseuserdaten", false, checkBoxEinfacheSuche);
                this.Adresse_AdressUserdaten.EnableUmbruch = true;
                this.Adresse_AdressUserdaten.Dock = DockStyle.Fill;
                (this.tabAdresse_Eigene.Controls[0] as GBPanel).Controls.Add(this.Adresse_AdressUserdaten);
                this.Adresse_AdressUserdaten.SetSelect(new SelectEventArgs("Adresseuserdaten", null));
            }
        }

        private void createAuftragPages()
        {
            // Same lazy, one-time creation as for addresses, here for order user data on the
            // own-data order page.
            if (this.Auftrag_AuftragUserdaten == null)
            {
                var internalPanel = this.tabAuftrag_Bearbeitungsstand.Controls[0];
                this.Auftrag_AuftragUserdaten = new Universalsuche("Auftraguserdaten", false, checkBoxEinfacheSuche);
                this.Auftrag_AuftragUserdaten.EnableUmbruch = true;
                this.Auftrag_AuftragUserdaten.Dock = DockStyle.Fill;
                (this.tabAuftrag_Eigene.Controls[0] as GBPanel).Controls.Add(this.Auftrag_AuftragUserdaten);
                this.Auftrag_AuftragUserdaten.SetSelect(new SelectEventArgs("Auftraguserdaten", null));

            }
        }

        private void createMitarbeiterPages()
        {
            // Same lazy, one-time creation for employee user data. addSuchInfos also passes this
            // control on.
            if (this.Mitarbeiter_MitarbeiterUserdaten == null)
            {
                this.Mitarbeiter_MitarbeiterUserdaten = new Universalsuche("Mitarbeiteruserdaten", false, checkBoxEinfacheSuche);
                this.Mitarbeiter_MitarbeiterUserdaten.EnableUmbruch = true;
                this.Mitarbeiter_MitarbeiterUserdaten.Dock = DockStyle.Fill;
                (this.tabMitarbeiter_Eigene.Controls[0] as GBPanel).Controls.Add(this.Mitarbeiter_MitarbeiterUserdaten);
                this.Mitarbeiter_MitarbeiterUserdaten.SetSelect(new SelectEventArgs("Mitarbeiteruserdaten", null));
            }
        }

        /// <summary>
        /// Walks the control tree and adds Combo_Click on double-click to each GBComboBox. It does
        /// not descend into the combo boxes themselves.
        /// </summary>
        private void AddDoubleClickHandler(Control c)
        {
            if (c is GBComboBox)
            {
                c.DoubleClick += new System.EventHandler(this.Combo_Click);
            }
            else if (c.HasChildren)
            {
                foreach (Control child in c.Controls)
                    this.AddDoubleClickHandler(child);
            }
        }

        private void suchliste_Selected(object sender, SelectEventArgs args)
        {
            // Opens the MDI form for the element type and ID carried by the event.
            GEObüroMain.gbform.ShowMdiForm(args.ElementTyp, args.ElementId);
        }

        private void nur_aktive_CheckedChanged(object sender, EventArgs e)
        {
            // Requery changes the list, so the current value is read first and set again
            // afterwards. With a null sender nothing is changed.
            object id = Tagebuch_Mitarbeiter.SelectedValue;
            if (!(sender is null))
            {
                Tagebuch_Mitarbeiter.Requery();
                Tagebuch_Mitarbeiter.Text = "";
                Tagebuch_Mitarbeiter.SelectedValue = id;
            }
        }

        private void suchen_Click(object sender, EventArgs e)
        {
            // The finally block hides the wait display on every exit, including the early returns.
            try
            {
                WaitController.Show("Suche", "Datenabfrage...");

                this.status.Text = ml.ml_string(2474, "Suche gestartet");

                // A clicked search button takes focus before any input is read or checked.
                if (sender is GBButton sb && !sb.Focused)
                {
                    sb.Focus();
                }

                string sql = "";
                switch (suchObjekt.Name)
                {
                    case "SQL":
                        // A null SQL text ends the search. An empty text falls through to
                        // buildselect below.
                        if (this.SQL_Statement.Text == null) return;
                        sql = SQL_Statement.Text.ToString();
                        break;
                    case "Auftrag":
                        // Choosing none of main orders, sub-orders and sections is treated as
                        // choosing all three.
                        if (!this.ergebnisViewModel.HauptaufträgeAnzeigen && !this.ergebnisViewModel.UnteraufträgeAnzeigen && !this.ergebnisViewModel.AbschnitteAnzeigen)
                        {
                            this.ergebnisViewModel.HauptaufträgeAnzeigen = true;
                            this.ergebnisViewModel.UnteraufträgeAnzeigen = true;
                            this.ergebnisViewModel.AbschnitteAnzeigen = true;
                        }
                        break;
                    case "Adresse":
                        // Likewise, choosing neither current nor archived addresses searches both.
                        if (false.Equals(this.Adresse_laufende_Adressen.Checked) && false.Equals(this.Adresse_archivierte_Adressen.Checked))
                        {
                            this.Adresse_laufende_Adressen.Checked = true;
                            this.Adresse_archivierte_Adressen.Checked = true;
                        }
                        break;
                    default:
                        // Only generated search pages are checked. A failed check shows an error
                        // and runs no query.
                        if (this.tabSuche.SelectedTab is SuchenTabPage stp)
                        {
                            stp.SuchButton.Focus();
                            if (!this.eingabenPrüfen(tabSuche.SelectedTab))
                            {
                                this.ErrorMessage(ml.ml_string(2475, "Die Suchparameter sind nicht korrekt eingegeben."));
                                return;
                            }
                        }
                        break;
                }

                if (sql == string.Empty)
                    sql = this.buildselect();

                LogWriter.Trace(Logger, this, sql);

                doSuche(sql);

                // 10000 is taken as the sign of a capped result. Only when the limit was active
                // and the user agrees is the SQL rebuilt with AbfrageUnlimited set and the search
                // run a second time; a hand-written SQL text is run again as written.
                if (!ergebnisViewModel.AbfrageUnlimited && ergebnisViewModel.DataSource != null
                    && ergebnisViewModel.DataSource.Rows.Count >= 10000
                    && AskForSucheWithUnlimitedResults())
                {
                    ergebnisViewModel.AbfrageUnlimited = true;
                    if (suchObjekt.Name != "SQL")
                        sql = this.buildselect();
                    LogWriter.Trace(Logger, this, sql);

                    doSuche(sql);
                }
            }
            catch (Exception exc)
            {
                // Any error in building or running the search is reported to the user and not
                // thrown on.
                userCommunicator.Error("Suche", exc);
            }
            finally
            {
                WaitController.Hide();
            }
        }

        private bool AskForSucheWithUnlimitedResults()
        {
            // Returns the user's answer. Only yes leads to the unlimited second search.
            string message = "Es werden nicht alle Ergebnisse der Suchabfrage angezeigt, da die zu durchsuchenden Daten sehr umfangreich sind.\r\n\t\tMöchten Sie die Suche jetzt ohne Ergebnis-Berenzung durchführen?";

            return userCommunicator.Question("Suche", message, true);
        }

        /// <summary>
        /// Depth-first check that stops at the first SuchPanel reporting bad input. A SuchPanel's
        /// own children are not visited, and a tree without any SuchPanel passes.
        /// </summary>
        private bool eingabenPrüfen(Control c)
        {
            if (c is SuchPanel sp)
            {
                return sp.EingabenPrüfen();
            }
            else
            {
                foreach (Control child in c.Controls)
                    if (!this.eingabenPrüfen(child))
                        return false;
                return true;
            }
        }

        private void tabSuche_SelectedIndexChanged(object sender, EventArgs e)
        {
            // do nothing in design mode
            if (DesignMode)
                return;

            // Ignored while prepareSuchpage rebuilds the pages. It then calls InitTabPage once
            // itself.
            if (this.updateTabPages)
                return;

            if (tabSuche?.SelectedTab == null)
                return;

            InitTabPage();
        }

        /// <summary>
        /// Refreshes the status text and the Enter-key target, then saves the bar layout.
        /// </summary>
        private void InitTabPage()
        {
            SetStatus();
            SetAcceptButton();
            SaveBarSettings();
        }

        private void SetAcceptButton()
        {
            var activeSearchTabPage = tabSuche.SelectedTab as SuchenTabPage;
            // Enter triggers the page's search button only while this control holds focus and a
            // generated search page is active. Otherwise the form has no accept button.
            FindForm().AcceptButton = ContainsFocus && activeSearchTabPage != null ? activeSearchTabPage.SuchButton : null;
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // The status line is refreshed on every key message, so selection changes made by
            // keyboard show up in it.
            this.SetStatus();
            return base.ProcessKeyPreview(ref m);
        }

        private int GetRowCount()
        {
            // Counts every row of the underlying table. Without a DataView it counts 0.
            return (gridViewErgebnisse.DataSource as DataView)?.Table.Rows.Count ?? 0;
        }

        private int GetFilteredRowCount()
        {
            // Counts only the rows left after the grid's own filter.
            return gridViewErgebnisse.DataRowCount;
        }

        private int GetSelectedRowCount()
        {
            return gridViewErgebnisse.SelectedRowsCount;
        }

        private void SetStatus()
        {
            string str = ml.ml_string(2476, "Suchkriterien eingeben...");
            // Counts appear only on the result page. Example: 120 rows, 30 left after filtering, 5
            // selected gives "30 / 120 Elemente, 5 markiert". With no filter it gives "120
            // Elemente".
            if (tabSuche.SelectedTab == this.tabErgebnis)
            {
                int rowCount = GetRowCount();
                int filteredRowCount = GetFilteredRowCount();
                int selectedRowCount = GetSelectedRowCount();
                str = rowCount == filteredRowCount
                    ? string.Format("{0} Elemente", rowCount)
                    : string.Format("{0} / {1} Elemente", filteredRowCount, rowCount);
                if (selectedRowCount > 0)
                    str += string.Format(", {0} markiert", selectedRowCount);
            }
            this.status.Text = str;
        }

        private void eigeneAbfragen_CheckedChanged(object sender, EventArgs e)
        {
            GetAbfragen();
        }

        /// <summary>
        /// Applies only to address searches with a revenue limit: a non-zero amount bound or any
        /// date bound. It then appends a SQL batch that builds #tempBeträge, one total per address,
        /// and returns true.
        /// </summary>
        private bool checkUmsatz()
        {
            if ((this.suchObjekt.Name == "Adresse"))
            {
                if (0.0m != Adresse_Umsatz_Von.Value || 0.0m != Adresse_Umsatz_Bis.Value ||
                     Adresse_UmsatzDatum_Von.Value is DateTime || Adresse_UmsatzDatum_Bis.Value is DateTime)
                {
                    // Invoices reach an address either through their Vorgang or through an order
                    // address of type 1. Both sets go into #tempRechnungen.
                    string sql = "select GBRechnung.ID as Rechnung, GBVorgang.#Adresse as Adresse into #tempRechnungen from GBVorgang join GBRechnung on GBRechnung.#Vorgang=GBVorgang.ID; ";
                    sql += "insert into #tempRechnungen (Rechnung, Adresse) select GBRechnung.ID, #Adresse from GBAuftragAdresse join GBRechnung on GBRechnung.#Auftrag=GBAuftragAdresse.#Auftrag where #Adresstyp=1; ";
                    // Pairs are made distinct before the bookings are summed, so an invoice found
                    // by both paths counts once. Bookings of type -1 are excluded.
                    sql += "select Adresse, sum(Betrag) as Umsatz into #tempBeträge from (select Rechnung, Adresse, sum (Betrag) as Betrag from (select distinct Rechnung, Adresse from #tempRechnungen) A join GBBuchung on GBBuchung.#Rechnung=Rechnung where #Buchungsart <> -1 ";
                    if (Adresse_UmsatzDatum_Von.Value is DateTime)
                        sql += string.Format("and Datum>='{0}' ", ((DateTime)Adresse_UmsatzDatum_Von.Value).Date.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
                    // Dates are written as invariant eight-digit year-month-day text. Subtracting
                    // a day before comparing with "less than" keeps bookings dated on the end day
                    // and drops those from the next day on.
                    if (Adresse_UmsatzDatum_Bis.Value is DateTime)
                        sql += string.Format("and dateadd(DAY,-1,Datum)<'{0}' ", ((DateTime)Adresse_UmsatzDatum_Bis.Value).Date.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
                    sql += "group by Rechnung, Adresse) B group by Adresse; ";
                    sql += "drop table #tempRechnungen ";
                    // The batch runs before the main query. #tempBeträge is dropped only in
                    // afterQuery, so the main query can join it.
                    this.beforeQuery += sql;
                    this.afterQuery += "drop table #tempBeträge";
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts a fresh search for a cadastral district. A non-empty flur "3" becomes "3*" and a
        /// parcel "12" becomes "*12*", so both match as patterns. The search runs with no sender,
        /// so no button takes focus.
        /// </summary>
        public void SucheGemarkung(object gemarkung, string flur, string flurstück)
        {
            this.OnNeu();
            this.Auftrag_Gemarkung.SelectedValue = gemarkung;
            if (flur.Length > 0) flur += "*";
            this.Auftrag_Flur.Text = flur;
            if (flurstück.Length > 0) flurstück = "*" + flurstück + "*";
            this.Auftrag_Flurstück.Text = flurstück;
            this.suchen_Click(null, null);
        }

        /// <summary>
        /// Resets the form, sets the address, ticks "only open" and starts the search directly.
        /// </summary>
        public void SucheOffeneRechnungen(int adressID)
        {
            this.OnNeu();
            this.Rechnung_Adresse.SelectedValue = adressID;
            this.Rechnung_Adresse.Refresh();
            this.Rechnung_nur_Offene.CheckState = CheckState.Checked;
            this.suchen_Click(null, null);
        }

        public void SucheAusführen()
        {
            if (this.tabSuche.SelectedTab is SuchenTabPage stp)
            {
                // PerformClick goes through the button's Click event, which InitTabPages wired to
                // suchen_Click, so the button is the sender.
                stp.SuchButton.PerformClick();
            }
            else
            {
                suchen_Click(null, null);
            }
        }

        private void addSuchInfos(TabPage page)
        {

            // Adds search metadata for the object's criteria. Employees get it for both the page
            // and the user-data control, and unlisted objects use the page with TabName.
            switch (suchObjekt.Name)
            {
                case "Auftrag":
                    this.addAuftragSuchInfo();
                    break;
                case "Adresse":
                    this.addAdresseSuchInfo();
                    break;
                case "Rechnung":
                    this.addRechnungSuchInfo();
                    break;
                case "Tagebuch":
                    this.addTagebuchSuchInfo();
                    break;
                case "Mitarbeiter":
                    this.addDefaultSuchInfo(page, suchObjekt.TabName);
                    this.addDefaultSuchInfo(Mitarbeiter_MitarbeiterUserdaten, "GBMitarbeiterUserdaten");
                    break;
                case "Dokument":
                    this.addDokumentSuchInfo();
                    break;
                case "Termin":
                    this.addTerminSuchInfo();
                    break;
                case "Gemarkung":
                    this.AddGemarkungSuchInfo();
                    break;
                default:
                    this.addDefaultSuchInfo(page, suchObjekt.TabName);
                    break;
            }
        }

        private void AddGemarkungSuchInfo()
        {
            // Points the four area columns on the active page at their GBGemarkungslinks columns
            // before the default search info is added.
            this.SetSuchColumnName("#GemarkungsLand", "GBGemarkungslinks.#GemarkungsLand");
            this.SetSuchColumnName("#GemarkungsBezirk", "GBGemarkungslinks.#GemarkungsBezirk");
            this.SetSuchColumnName("#GemarkungsKreis", "GBGemarkungslinks.#GemarkungsKreis");
            this.SetSuchColumnName("#GemarkungsGemeinde", "GBGemarkungslinks.#GemarkungsGemeinde");

            this.addDefaultSuchInfo(tabSuche.SelectedTab, "GBGemarkung");
        }

        private void SetSuchColumnName(string columnName, string newColumnName)
        {
            SetSuchColumnNameInControl(tabSuche.SelectedTab, columnName, newColumnName);
        }
        /// <summary>
        /// Renames every SuchPanel with a matching column name in the tree. A match ends the
        /// descent for that branch. A renamed panel no longer matches, so repeated calls change
        /// nothing further.
        /// </summary>
        private void SetSuchColumnNameInControl(Control searchInControl, string columnName, string newColumnName)
        {
            if (searchInControl is SuchPanel suchPanel && suchPanel.ColumnName == columnName)
            {
                suchPanel.ColumnName = newColumnName;
                return;
            }
            foreach (Control child in searchInControl.Controls)
            {
                SetSuchColumnNameInControl(child, columnName, newColumnName);
            }
        }
    }
}

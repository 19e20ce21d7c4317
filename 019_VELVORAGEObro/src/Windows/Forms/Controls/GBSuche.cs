/*
 * Builds and runs the search page: a criteria tab, a result grid with a saved-row store
 * ("Suchspeicher"), and a grid of processing states. The constructor creates a SucheController
 * from repositories on the GBDB connection and wraps it in two view models. Check boxes and
 * buttons are bound to those view models and their commands. SetSelect is called by the hosting
 * FormDetail to choose a search object through the form's selection combo and prepare the page.
 * The flags must_requery and ignore_requery decide whether the next Requery, which the form's
 * Activated event triggers, runs the search again. SaveChanges stores the query, writes the result
 * rows to order or address lists, and exports them.
 */
using Autofac;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Access;
using VELVORA.Core.BL;
using VELVORA.Core.Collections;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.NLog;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Config;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Drucken;
using VELVORA.GEObüro.Forms.Behaviors.Visualisieren;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Parameter.GEObüroEinstellungen;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Suche;
using VELVORA.GEObüro.Suche.Controller;
using VELVORA.GEObüro.Suche.Data;
using VELVORA.GEObüro.Suche.Initializers;
using VELVORA.GEObüro.Suche.IO;
using VELVORA.GEObüro.Suche.Policies;
using VELVORA.GEObüro.Windows.Controls;
using VELVORA.GEObüro.Windows.Forms.Contracts.Ergebnisliste;
using VELVORA.GEObüro.Windows.Forms.Preferences;
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using static VELVORA.GEObüro.Windows.Forms.GEObüroMain;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary> 
    /// Summary description for GBSuche.
    /// </summary>
    public partial class GBSuche : GBControl, IAuftragControl, IExecutor
    {
        /// <summary>
        /// Filled with the default bar settings by DefaultBarSettingsInitializer in the
        /// constructor.
        /// </summary>
        private Dictionary<string, object> barsettingsDict = new Dictionary<string, object>();
        /// <summary>
        /// Holds every tab page present after construction, so Dispose can dispose all of them.
        /// </summary>
        private readonly List<TabPage> instancedTabPages = new List<TabPage>();

        private GBAdresseLookUpEditConfigurator adresseLookUpEditConfigurator = new GBAdresseLookUpEditConfigurator();
        /// <summary>
        /// Name of the hidden result column that carries an address's colour id: the lookup
        /// editor's text-colour column name with a leading underscore.
        /// </summary>
        private string adressFarbIdColumnName = "_" + ColoredLookUpEditConfigurator.TextFarbeColumnName;
        /// <summary>
        /// Stays true until the first SetSelect completes; the tab logger's condition reads it.
        /// </summary>
        private bool firstSetSelect = true;

        private bool selbst_gesetzt = true;

        /// <summary>
        /// der konstruktor der suchmaske...
        /// </summary>
        public GBSuche()
        {
            InitializeComponent();

            // In the designer only the designed controls are built; none of the runtime wiring
            // below runs.
            if (Designer.DesignMode)
                return;

            ConfigureStandaloneBarDockControl.Configure(standaloneBarDockControlErgebnisse);

            // Created lazily; the last lambda is evaluated at log time, so it sees the current
            // values of updateTabPages and firstSetSelect.
            tabLogger = new Lazy<TabLogger>(() =>
                new TabLogger(Logger, tabSuche, () => TrimbleAnalyticsGroupName
                , () => updateTabPages || firstSetSelect));

            Suche.Initializers.Distinct.Register();

            if (this.ContextMenu == null)
                this.ContextMenu = new System.Windows.Forms.ContextMenu();

            // Must come after the context menu is ensured above, because it adds items to it.
            AddLayoutControlCustomizationToContextmenu();

            this.ContextMenu.Popup += ContextMenu_Popup;

            AddDoubleClickHandler(this);

            deleteable = true;

            suchAbfragenContainer = SuchabfragenContainer.GetSuchAbfragenContainerFromDatabase();
            dbConnector = GBDB.Instance;
            userCommunicator = new UserCommunicator();

            ReportInfo innerInfo = new ReportInfo(this);
            ReportGenerator innerGenerator = new ReportGenerator(this, innerInfo)
            {
                Utf8 = true
            };

            // The Suchspeicher lambdas read controller and suchObjekt only when they are invoked,
            // so using controller inside the statement that assigns it works once construction is
            // done.
            controller = new SucheController(dbConnector,
                                             new AdresseAdresslistenRepository(dbConnector),
                                             new AdresslistenRepository(dbConnector),
                                             new AuftragAuftragslistenRepository(dbConnector),
                                             new AuftragslistenRepository(dbConnector),
                                             innerGenerator,
                                             new Suchspeicher(() => controller.DataTableErgebnisse,
                                                              () => suchObjekt.Name),
                                             new SucheErgebnisRepository(dbConnector, new SucheErgebnisQuery()),
                                             new BearbeitungsstandController(
                                                 new BearbeitungsstandSqlBuilder(),
                                                 new BearbeitungsstandRepository()));

            ergebnisViewModel = new SucheErgebnisViewModel(controller);
            bearbeitungsstandViewModel = new SucheBearbeitungsstandViewModel(controller.BearbeitungsstandController);

            // Runs before the Bearbeitungsstand grid gets its data source further down, so "von"
            // and "bis" are already date fields when the columns are first built.
            SetDateFieldsInBearbeitungsstandGridControl();

            ergebnisViewModel.DataSourceChanged += ControllerOnDataSourceChanged;
            innerGenerator.WriteContent += ReportGenerator_WriteContent;

            // The status line is refreshed after mouse clicks, filter changes and column moves in
            // the result grid, because each can change what it reports.
            gridViewErgebnisse.MouseUp += (_, __) =>
            {
                SetStatus();
            };

            gridViewErgebnisse.ColumnFilterChanged += (_, __) =>
            {
                SetStatus();
            };

            gridViewErgebnisse.ColumnPositionChanged += (_, __) =>
            {
                SetStatus();
            };

            Dokument_Volltext.Enabled = GBDB.IsFullTextRdy;

            new DefaultBarSettingsInitializer(barsettingsDict);
            new GridColumnNameInitializer(gridViewErgebnisse);

            distinctInitializer = new GridViewDistinctDataInitializer(gridViewErgebnisse, checkEditDistinct);
            distinctInitializer.DistinctChanged += () => SetStatus();

            // Opening the result tab with both display options off would show nothing, so the
            // Ergebnisse option is switched on.
            tabSuche.Selected += (object sender, TabControlEventArgs e) =>
            {
                if (e.TabPage == tabErgebnis && !checkEditAnzeigeErgebnisse.Checked
                && !checkEditAnzeigeSuchspeicher.Checked)
                    checkEditAnzeigeErgebnisse.Checked = true;
            };

            SucheGridViewInitializer sucheGridViewInitializer 
                = new SucheGridViewInitializer(gridViewErgebnisse);

            // Registers this control as IExecutor in the column manager's Autofac container, so
            // generated result columns can resolve it.
            autoGridColumnInitializerErgebnisse.AutoGridColumnManager
                .ContainerBuilder.RegisterInstance(this).As<IExecutor>();

            autoGridColumnInitializerErgebnisse.AutoGridColumnManager
                .SetPolicy(gridViewErgebnisse, new ReadOnlyPolicy());
            
            #region Suchspeicher

            // Each Suchspeicher button passes either the selected result rows or, with no
            // selection, all rows to its command.
            simpleButtonSuchspeicherAdd.AddCommand(ergebnisViewModel.SuchspeicherAddCommand, GetSelectedOrAllErgebnisRows);
            simpleButtonSuchspeicherRemove.AddCommand(ergebnisViewModel.SuchspeicherRemoveCommand, GetSelectedOrAllErgebnisRows);
            simpleButtonSuchspeicherIntersect.AddCommand(ergebnisViewModel.SuchspeicherIntersectCommand, GetSelectedOrAllErgebnisRows);
            gridViewErgebnisse.SelectionChanged += GridViewErgebnisse_SelectionChanged;
            // Subscribes to the long-lived main form's filter combo; Dispose removes this handler
            // again.
            GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged += AuftragFilterCombobox_SelectedIndexChanged;

            checkEditAnzeigeSuchspeicher.BindToPoco(ergebnisViewModel, nameof(SucheErgebnisViewModel.SuchspeicherActive));

            #endregion Suchspeicher

            #region Wirksam

            checkBoxAbfrageBegrenzungUnlimited.BindToPoco(ergebnisViewModel, nameof(SucheErgebnisViewModel.AbfrageUnlimited));
            checkBoxHauptaufträge.BindToPoco(ergebnisViewModel, nameof(SucheErgebnisViewModel.HauptaufträgeAnzeigen));
            checkBoxUnteraufträge.BindToPoco(ergebnisViewModel, nameof(SucheErgebnisViewModel.UnteraufträgeAnzeigen));
            checkBoxAbschnitte.BindToPoco(ergebnisViewModel, nameof(SucheErgebnisViewModel.AbschnitteAnzeigen));

            #endregion Wirksam

            BearbeitungsstandGridViewInitializer bearbeitungsstandGridViewInitializer 
                = new BearbeitungsstandGridViewInitializer(gridViewBearbeitungsstand, 
                    new BearbeitungsstandPolicyManager());

            // Rebuilds the Bearbeitungsstand columns whenever that grid gets a new data source.
            gridViewBearbeitungsstand.DataSourceChanged += (_, __) =>
                {
                    autoGridColumnInitializerBearbeitungsstand.InitColumns();
                };

            gridControlBearbeitungsstand.DataSource = bearbeitungsstandViewModel.DataSourceBearbeitungsstände;
            
            gridViewErgebnisse.RowCellStyle += GridViewErgebnisse_RowCellStyle_ShowAdressenColor;

            setCombosMultiselect();

            foreach (TabPage tab in tabSuche.TabPages)
                instancedTabPages.Add(tab);

            // In IngModus the cadastral criteria (Gemarkung, Gemeinde, Flur, Flurstück,
            // Flurstücksinfo) are hidden.
            if (GEObüroMain.GBEinstellungen.IngModus)
            {
                layoutControlItemGemarkung.Visibility = LayoutVisibility.Never;
                layoutControlItemGemeinde.Visibility = LayoutVisibility.Never;
                layoutControlItemFlur.Visibility = LayoutVisibility.Never;
                layoutControlItemFlurstück.Visibility = LayoutVisibility.Never;
                layoutControlItemFlurstücksInfo.Visibility = LayoutVisibility.Never;
            }
        }

        private void GridViewErgebnisse_RowCellStyle_ShowAdressenColor(object sender, RowCellStyleEventArgs e)
        {
            // Only the "Adresse" search object has the colour column, so rows of other searches
            // are left unstyled.
            if (suchObjekt.Name != "Adresse")
                return;
            var view = (GridView) sender;
            DataRow row = view.GetDataRow(e.RowHandle);
            SetFarbeForAdressRow(e, row);
        }

        private void SetFarbeForAdressRow(RowCellStyleEventArgs e, DataRow row)
        {
            // A handle without a data row gives null here and is skipped.
            if (row == null)
                return;
            // Reads the colour id from the hidden column and lets the address lookup configurator
            // apply its appearance to the cell.
            int id = (int) row[adressFarbIdColumnName];
            adresseLookUpEditConfigurator.SetAppearance(e.Appearance, id);
        }

        private void SetDateFieldsInBearbeitungsstandGridControl()
        {
            // Casts to DefaultGridColumnManager; a different manager type would throw here.
            DefaultGridColumnManager manager = (DefaultGridColumnManager)autoGridColumnInitializerBearbeitungsstand.AutoGridColumnManager.Manager;
            manager.DateFields.Add("von");
            manager.DateFields.Add("bis");
        }

        private void AddLayoutControlCustomizationToContextmenu()
        {

                // The "Anpassen" entry, which opens the layout customization form, is added only
                // when the user's rights allow layout customization.
                if (meineRechte.AllowCustomizationLayout)
                {
                    ContextMenuItem item = new ContextMenuItem("Anpassen");
                    item.Click += ItemAnpassen_Click;
                    this.ContextMenu.MenuItems.Add(item);
                    new HideContextMenu(this, layoutControlAuftrag);
                }
        }

        private void GridViewErgebnisse_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection decides which rows the Suchspeicher commands act on, so their enabled
            // state is re-evaluated on every change.
            ergebnisViewModel.SuchspeicherAddCommand.RaiseCanExecuteChanged();
            ergebnisViewModel.SuchspeicherRemoveCommand.RaiseCanExecuteChanged();
            ergebnisViewModel.SuchspeicherIntersectCommand.RaiseCanExecuteChanged();
        }

        private void ItemAnpassen_Click(object sender, EventArgs e)
        {
            layoutControlAuftrag.ShowCustomizationForm();
        }

        private IEnumerable<DataRow> GetSelectedOrAllErgebnisRows(object arg)
        {
            // With nothing selected all rows are returned in grid sort order; otherwise the
            // selected row handles are mapped to their DataRows.
            return gridViewErgebnisse.SelectedRowsCount == 0
                ? gridViewErgebnisse.GetSortedDataRows()
                : gridViewErgebnisse.GetSelectedRows().Select(h => gridViewErgebnisse.GetDataRow(h));
        }

        private VisualisierungsArt GetVisualisierungsArt()
        {
            // Maps the search object name to a visualisation kind; "Auftrag*" and "Auftrag" both
            // count as Auftrag, any other name is Unbekannt.
            switch (suchObjekt.Name)
            {
                case "Adresse":
                    return VisualisierungsArt.Adresse;

                case "Auftrag*":
                case "Auftrag":
                    return VisualisierungsArt.Auftrag;

                default:
                    return VisualisierungsArt.Unbekannt;
            }
        }

        private void GBSuche_Activated(object sender, EventArgs e)
        {
            // Reloads only when something flagged the results as outdated, for example a change of
            // the main form's filter combo.
            if (must_requery)
                Requery();
        }

        /// <summary>
        /// Contextmenü popup
        /// </summary>
        /// <remarks>
        /// Das ContextMenü ist nur auf der Seite "Suchkriterien" enthalten
        /// </remarks>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            // The "Startfeld" submenu is removed before each popup and rebuilt, so entries do not
            // pile up and the check marks match the current DefaultFocusObject.
            ContextMenu.MenuItems.RemoveByKey(ml.ml_string(4802, "Startfeld"));
            if (tabSuche.SelectedTab == tabAuftrag_Kriterien)
            {
                ContextMenuItem mDef = new ContextMenuItem(ml.ml_string(4802, "Startfeld"));
                // Name is set to the text so that RemoveByKey above finds this item on the next
                // popup.
                mDef.Name = mDef.Text;
                addControls(panel1, mDef);
                this.ContextMenu.MenuItems.Add(mDef);
            }
        }

        /// <summary>
        /// aktiviert das multiselect für ausgewählte suchcombos
        /// </summary>
        private void setCombosMultiselect()
        {
            Auftrag_Auftragsart.Multiselect = true;
            Auftrag_Adresstyp.Multiselect = true;
            Auftrag_Bearbeiter.Multiselect = true;
            Adresse_Adressliste.Multiselect = true;
            Adresse_Adresstyp.Multiselect = true;
            Tagebuch_Mitarbeiter.Multiselect = true;
            Tagebuch_Mitarbeitergruppe.Multiselect = true;
            Tagebuch_Abteilung.Multiselect = true;
            Tagebuch_Tätigkeitsart.Multiselect = true;
        }

        /// <summary>
        /// fügt alle controls einen kontext menüeintrag hinzu
        /// </summary>
        private void addControls(Control parent, ContextMenuItem m)
        {
            // Walks the control tree depth first; TextBox and ComboBox controls become entries,
            // other controls are searched only when they have children.
            foreach (Control c in parent.Controls)
            {
                if (c is TextBox || c is ComboBox)
                {
                    ContextMenuItem item = new ContextMenuItem();
                    item.Text = c.Name;
                    // Drops the 8-character "Auftrag_" prefix: "Auftrag_Nummer" becomes "Nummer",
                    // is looked up as "NUMMER" in the column name resources, and stays "Nummer"
                    // when no resource exists.
                    if (item.Text.StartsWith("Auftrag_"))
                        item.Text = item.Text.Substring(8);

                    item.Text = GBBasisListe.ColumnNameResourceManager.GetString(item.Text.ToUpper())
                        ?? item.Text;

                    item.Click += defaultFocusClicked;
                    // Checks the entry of the control that currently receives the start focus.
                    item.Checked = c == DefaultFocusObject;
                    item.Tag = c;
                    m.MenuItems.Add(item);
                }
                else if (c.Controls.Count > 0)
                    addControls(c, m);
            }
        }

        /// <summary>
        /// callback funktion: setzt das control, welches beim starten der suche den focus bekommt...
        /// </summary>
        /// <remarks>
        /// das control ist im tag des aufrufenden ContextMenuItem gespeichert...
        /// </remarks>
        private void defaultFocusClicked(object sender, EventArgs e)
        {
            // The chosen control travels in the item's Tag, set when addControls built the entry.
            DefaultFocusObject = (sender as ContextMenuItem).Tag as Control;
        }

        /// <summary>
        /// sucht ein control aus der control hierarchie..
        /// </summary>
        /// <param name="parent">parent control: dort beginnt die suche..</param>
        /// <param name="name">name des gesuchten controls</param>
        private Control getControl(Control parent, string name)
        {
            // A null name matches nothing and returns null without walking the tree.
            if (name == null)
                return null;

            // Depth first search: each child is compared, then its subtree is searched, and the
            // first match wins.
            foreach (Control c in parent.Controls)
            {
                if (c.Name == name)
                    return c;

                Control r = getControl(c, name);
                if (r != null)
                    return r;
            }

            return null;
        }

        private void barButtonItemStop_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            AdressAufkleberGenerator.Instance.Stop();
        }

        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();

            if (Designer.DesignMode)
                return;

            ((VELVORAForm)FindForm()).SettingsController.SettingItemProvider
                .Add(this.layoutControlAuftrag, "7315BC27-6FB3-4B9B-8ABE-DC36B64F5F14", "Auftrag");
        }
        
        /// <summary>
        /// fügt wichtige ereignishandler in den FormDetail ein...
        /// </summary>
        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();

            if (Designer.DesignMode)
                return;

            FormDetail fd = (FormDetail)FindForm();
            // Removing before adding keeps a single handler when this method runs more than once
            // for the same form.
            fd.Activated -= GBSuche_Activated;
            fd.Activated += GBSuche_Activated;

            fd.FormClosed -= Fd_FormClosed;
            fd.FormClosed += Fd_FormClosed;

            GBComboBox auswahlCombo = fd.AuswahlCombo;
            // Clears the selection so that the following SetSelect call sets a value itself.
            auswahlCombo.SelectedIndex = -1;

            // Settings are restored only when there are search objects to choose; without any the
            // whole tab control is hidden.
            if (auswahlCombo.Items.Count > 0)
            {
                fd.SettingsController.Restore();
            }
            else
            {
                tabSuche.Visible = false;
            }
        }

        /// <summary>
        /// was passiert beim schließen das FormDetail...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Fd_FormClosed(object sender, FormClosedEventArgs e)
        {
            (sender as FormDetail).FormClosed -= Fd_FormClosed;

            FormDetail fd = sender as FormDetail;
            
            base.Dispose();
            
            fd.Controls.Remove(this);

            fd.Activated -= GBSuche_Activated;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Own resources are released only on explicit disposal; the main form's combo handler
            // is removed here so that form no longer references this control.
            if (disposing)
            {
                autoGridColumnInitializerBearbeitungsstand?.Dispose();
                autoGridColumnInitializerErgebnisse?.Dispose();
                // Set before the tab pages are disposed; the tab logger's condition reads this
                // flag.
                updateTabPages = true;
                instancedTabPages.ForEach(tab => tab.Dispose());

                GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= AuftragFilterCombobox_SelectedIndexChanged;

                if (components != null)
                {
                    components.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Previous/next navigation does nothing on the search page.
        /// </summary>
        protected override void OnPrevNext(bool rückwärts)
        {
        }

        /// <summary>
        /// die ueberschriebene Methode, welche die suchseite konfiguriert
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            // SuchSelectEventArgs always force a reload; any other args are ignored when the same
            // element is already loaded.
            bool isSuchSelectEventArgs = e is SuchSelectEventArgs;

            if (SucheBereitsGeladen(e) && !isSuchSelectEventArgs) 
                return;

            GBComboBoxSuche auswahlCombo = GetComboBoxAuswahl();

            // Also skips when the previously stored args have an Id equal to the combo's current
            // value.
            if (_currentelem != null && SucheBereitsAusgewählt(_currentelem, auswahlCombo) && !isSuchSelectEventArgs) 
                return;
            
            _currentelem = e;

            FormDetail fd = GetFormDetail();

            // The form's flag is saved and restored in finally, so setting the combo value below
            // does not trigger an extra load, and the old flag comes back even after the early
            // return.
            bool tmpDontLoad = fd.dontLoadForTheNextSelectedIndexChanged;

            try
            {
                must_requery = false;

                // An Id of -1 picks the first search object; otherwise the item whose value text
                // equals ElementId is used. A missing Id gives the type's default, which is not
                // -1, so the ElementId lookup is used.
                BaseComboBox.ComboItem selectedItem = (e.Id.GetValueOrDefault() == -1)
                    ? GetFirstAuswahlItem(auswahlCombo)
                    : GetAuswahlItem(auswahlCombo, e.ElementId);
                if (selectedItem == null)
                    return;

                fd.dontLoadForTheNextSelectedIndexChanged = true;

                auswahlCombo.SelectedValue = selectedItem.Wert;

                // Must follow the assignment to SelectedValue, since GetSuchObjekt reads the
                // combo's new selection.
                suchObjekt = GetSuchObjekt();
                auswahlCombo.Text = suchObjekt.TranslatedName;

                prepareSuchpage(e);

                // The Suchspeicher belongs to the previous search object and is invalidated when
                // the object changes.
                controller.Suchspeicher.Invalidate();

                // With no AcceptButton, pressing Enter in a criteria field does not press a
                // default button of the form.
                fd.AcceptButton = null;

                Control focusControl = GetFirstFocusedControl();

                fd.FocusControl(focusControl);

                tabLogger.Value.Log();

                // Reached only after a successful selection; an early return leaves the first-time
                // flag set.
                firstSetSelect = false;
            }
            finally
            {
                fd.dontLoadForTheNextSelectedIndexChanged = tmpDontLoad;
            }
        }

        /// <summary>
        /// prüft, ob das aktuelle Suchobjekt neu geladen werdem muss.
        /// </summary>
        /// <remarks>
        /// Es wird dann nicht neu geladen, wenn dasaktuell geladene Suchobjekt dem chronologisch zuletzt ausgewählten entspricht.
        /// Das hilft, um das Neuladen bei erneutem Auswählen einer History-Abfrage aus dem Bearbeitungsstand zu verhindern,
        /// falls ohnehin das aktuelle Suchobjekt ausgewählt ist.
        /// </remarks>
        private bool SucheBereitsGeladen(SelectEventArgs e)
        {
            // When CurrentElem is null the result is true only if e.ElementId is null as well.
            return CurrentElem?.ElementId == e.ElementId;
        }

        private bool SucheBereitsAusgewählt(SelectEventArgs e, GBComboBoxSuche auswahlCombo)
        {
            // Object.Equals compares type and value, so the boxed combo value must be of the same
            // type as e.Id.
            return auswahlCombo.SelectedValue != null && (e.Id.HasValue && auswahlCombo.SelectedValue.Equals(e.Id.Value));
        }

        /// <summary>
        /// setzt den focus auf das default control der suche
        /// </summary>
        public void SetFocusToDefaultControl()
        {
            FormDetail fd = GetFormDetail();
            Control focusControl = GetFirstFocusedControl();
            fd.FocusControl(focusControl);
        }

        private FormDetail GetFormDetail()
        {
            return (FormDetail)FindForm();
        }
        
        private Control GetFirstFocusedControl()
        {
            // The cast makes this a plain reference check, independent of any == operator defined
            // for SuchObjekt.
            if ((object)suchObjekt == null)
                return null;

            // Only the "Auftrag" search has a configurable start field; all others return null and
            // FirstFocusedControl falls back to the base control.
            if (suchObjekt.Name != "Auftrag")
                return null;

            if (DefaultFocusObject == null)
                return null;

            return DefaultFocusObject;
        }

        /// <summary>
        /// der firstfocused control...
        /// </summary>
        public override Control FirstFocusedControl
        {
            // Falls back to the base class's control whenever no Auftrag start field applies.
            get { return GetFirstFocusedControl() ?? base.FirstFocusedControl; }
        }

        /// <summary>
        /// einen combo-items aus den auswahlitems extrahieren..
        /// </summary>
        private BaseComboBox.ComboItem GetFirstAuswahlItem(GBComboBoxSuche auswahlCombo)
        {
            // Returns null when the combo is missing or has no items, which makes SetSelect stop.
            return auswahlCombo?.Items.Cast<BaseComboBox.ComboItem>().FirstOrDefault();
        }

        /// <summary>
        /// selektiert ein auswahlitem über die element - id
        /// </summary>
        private BaseComboBox.ComboItem GetAuswahlItem(GBComboBoxSuche auswahlCombo, string id)
        {
            // Items are matched by the text of their value, so 5 matches the id "5"; no match
            // gives null.
            return auswahlCombo?.Items.Cast<BaseComboBox.ComboItem>()
                .Where(item => item.Wert.ToString() == id).FirstOrDefault();
        }

        /// <summary>
        /// holt die suchauswahlcombobox des FormDetail's ab
        /// </summary>
        private GBComboBoxSuche GetComboBoxAuswahl()
        {
            return GetFormDetail().AuswahlCombo as GBComboBoxSuche;
        }

        /// <summary>
        /// liefert das suchobjekt aus der hauptcombobox der suche...
        /// </summary>
        private GEObüroEinstellungen.SuchObjekt GetSuchObjekt()
        {
            GBComboBoxSuche auswahlCombo = GetComboBoxAuswahl();
            // No selection, or a selected item that is not a ComboItem, gives null.
            BaseComboBox.ComboItem selectedItem = auswahlCombo?.SelectedItem as BaseComboBox.ComboItem;
            if (selectedItem == null)
                return null;
            // The settings' search object is matched to the selected item by the text of both
            // values.
            return GBEinstellungen.Suchobjekte.Cast<GEObüroEinstellungen.SuchObjekt>()
                .Where(suchObjekt => suchObjekt.Wert.ToString() == selectedItem.Wert.ToString()).FirstOrDefault();
        }

        private void AuftragFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only marks the results as outdated while the result tab is shown; the search runs
            // again on the next activation of the form.
            if (tabSuche.SelectedTab != tabErgebnis) 
                return;
            must_requery = true;
        }

        #region Abfrage - Zeugs
        protected override void afterDeleted()
        {
        }

        /// <summary>
        /// lädt die abfrage erneut in die suchform
        /// </summary>
        protected override void Requery()
        {
            // ignore_requery skips exactly one search run, for example after SaveChanges; both
            // flags are reset afterwards either way.
            if (!ignore_requery)
            {
                suchen_Click(null, null);
            }

            ignore_requery = false;
            must_requery = false;
        }

        /// <summary>
        /// löschen einer abfrage...
        /// </summary>
        protected override bool Delete()
        {
            // On success the criteria are cleared and the query list is reloaded; if the container
            // refuses, nothing changes and false is returned.
            if (suchAbfragenContainer.deleteSuchabfrage(Abfragen.Text))
            {
                clearControl(tabSuche);
                GetAbfragen();
                return true;
            }

            return false;
        }

        protected override string GetLöschenMessage()
        {
            return string.Format(ml.ml_string(2472, "Abfrage '{0}' löschen ?"), Abfragen.Text);
        }

        /// <summary>
        /// abfrage speichern
        /// </summary>
        public override void SaveChanges()
        {
            var view = this.gridViewErgebnisse;

            // The result grid has a data source only after a search has run.
            if (view.DataSource == null)
                throw new ApplicationException("Bitte führen Sie zuerst eine Suche aus.");

            DataTable dataTable = ((DataView) view.DataSource).Table;

            bool isErgebnisTabShown = tabSuche.SelectedTab == tabErgebnis;

            using (AbfrageListenForm form = new AbfrageListenForm())
            {
                form.SetAbfrageName(Abfragen.Text);
                // An empty column name means the table has no order or address column; the dialog
                // is told so, and the matching list options depend on it.
                string auftragNrColumnName = DataSourceManager.GetColumnNameFor("Auftrag", dataTable);
                string adrIdColumnName = DataSourceManager.GetColumnNameFor("Adresse", dataTable);

                form.InitDialog(suchObjekt, suchAbfragenContainer,
                                !ergebnisViewModel.IsSuchspeicherShown,
                                isErgebnisTabShown, // ...ob die Ergebnistabelle sichtbar ist,
                                !string.IsNullOrEmpty(auftragNrColumnName), // ...ob sie eine Auftragsnummer enthält,
                                !string.IsNullOrEmpty(adrIdColumnName)); // ...und ob sie eine Adress-ID enthält.

                if (form.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    int? auftragsListenId = form.GetAuftragsListenID() as int?;
                    string auftragsListenName = form.GetAuftragListenName();

                    int? adressListenId = form.GetAdressListenID() as int?;
                    string adressListenName = form.GetAdressListenName();

                    // The rows are taken once, so the query, both lists and both exports all use
                    // the same row set.
                    IEnumerable<DataRow> rows = GetSelectedOrAllRows(view);
                    
                    if (form.ShouldAbfrageSave())
                        SaveAbfrage(form.GetAbfrageName());

                    if (form.ShouldAuftragsListenSave() 
                        && IsAllowedToSaveList(auftragsListenId, auftragsListenName))
                        SaveAuftragsliste(rows, 
                                          auftragNrColumnName, 
                                          auftragsListenId, 
                                          auftragsListenName);

                    if (form.ShouldAdressListenSave() 
                        && IsAllowedToSaveList(adressListenId, adressListenName))
                        SaveAdressliste(rows, 
                                        adrIdColumnName, 
                                        adressListenId, 
                                        adressListenName);

                    // CSV and KML exports are independent of the list options; KML uses the order
                    // number column.
                    if (form.IsCSVDefined())
                        new CsvExporter().ExportCsv(view, rows, form.GetCSVPath());
                    if (form.IsKMLDefined())
                        new KmlExporter(dbConnector, userCommunicator).ExportKml(view, 
                                             rows, 
                                             auftragNrColumnName, 
                                             form.GetKMLPath());
                }
            }

            // Stops the next requery from running the search again after the dialog has closed.
            ignore_requery = true;
        }

        private bool IsAllowedToSaveList(object listenId, string listenName)
        {
            // A new list (no id) and automatically created lists whose names start with "_" are
            // written without asking; an existing named list is overwritten only after the user
            // confirms.
            return listenId == null
                // Die automatisch angelegte Liste will der User nicht im Listenmanager sehen.
                || listenName.StartsWith("_")
                || ConfirmMessage(string.Format(ml.ml_string(1692, "Liste {0} wirklich überschreiben ?"), listenName));
        }
        #endregion
    }
}

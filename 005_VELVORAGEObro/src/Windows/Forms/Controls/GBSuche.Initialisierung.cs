/*
 * Builds and wires the search control: the constructor creates a controller over one shared
 * database connector, plus two view models, grid initializers, Suchspeicher buttons and context
 * menu handlers, and binds the check boxes once ReadyForLoadingChanged fires. A selection arrives
 * through SetSelect, which resolves an entry of the form's choice combo and hands it to LoadPage.
 * LoadPage sets suchObjekt, prepares the page, invalidates the Suchspeicher and moves focus.
 * suchObjekt is read later by the row color handler, the focus lookup and the Suchspeicher name
 * delegate. updateTabPages suppresses tab page initialization, and Dispose sets it before
 * disposing the pages. When the hosting form closes, the control unhooks its handlers and disposes
 * itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Drucken;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Suche.Data;
using VELVORA.GEObüro.Suche.Initializers;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Suche.Policies;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Suche.Controller;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.NLog;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Forms.Extensions;
using ComboItem = VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem;
using static VELVORA.GEObüro.Forms.Behaviors.Visualisieren;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBSuche : GBControl, IAuftragControl, IExecutor
    {
        /// <summary>
        /// Runs InitTabPage for the newly selected page, but not in the designer, not while
        /// updateTabPages is set and not when no page is selected.
        /// </summary>
        private void TabSuche_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (DesignMode)
                return;

            // Dispose sets this flag before disposing the pages, so page changes raised during
            // teardown do not reach InitTabPage.
            if (updateTabPages)
                return;

            if (tabSuche?.SelectedTabPage == null)
                return;

            InitTabPage();
        }

        /// <summary>
        /// Filled by DefaultBarSettingsInitializer in the constructor.
        /// </summary>
        private Dictionary<string, object> barsettingsDict = new Dictionary<string, object>();

        /// <summary>
        /// Snapshot of the tab pages taken at construction; Dispose disposes every page in this
        /// list, whether or not it is still in tabSuche.TabPages.
        /// </summary>
        private readonly List<XtraTabPage> instancedTabPages = new List<XtraTabPage>();

        /// <summary>
        /// Turns an address color id into a text color in SetFarbeForAdressRow.
        /// </summary>
        private GBAdresseLookUpEditConfigurator adresseLookUpEditConfigurator = new GBAdresseLookUpEditConfigurator();

        /// <summary>
        /// Name of the result column holding the address color id: an underscore followed by
        /// TextFarbeColumnName. Rows whose table lacks this column keep the default style.
        /// </summary>
        private string adressFarbIdColumnName = "_" + ColoredLookUpEditConfigurator.TextFarbeColumnName;

        /// <summary>
        /// Stays true until the first LoadPage completes; the TabLogger predicate also reads it.
        /// </summary>
        private bool firstSetSelect = true;

        private bool selbst_gesetzt = true;

        public GBSuche() 
        {
            InitializeComponent();

            // Nichts weiter, um die Komponente im Designer sichtbar zu lassen.
            if (DesignMode)
                return;

            SofortLaden = true;

            ConfigureStandaloneBarDockControl.Configure(standaloneBarDockControlErgebnisse);

            // The logger is created on first access in LoadPage. Its last delegate is evaluated
            // each time it is called, so it sees the current updateTabPages and firstSetSelect
            // values, not those at construction.
            tabLogger = new Lazy<TabLogger>(() => new TabLogger(Logger, tabSuche, () => TrimbleAnalyticsGroupName, () => updateTabPages || firstSetSelect));

            Distinct.Register();

            // A context menu must exist before the customization item and the Popup handler are
            // attached below.
            if (this.ContextMenu == null)
                this.ContextMenu = new System.Windows.Forms.ContextMenu();

            AddLayoutControlCustomizationToContextmenu();

            this.ContextMenu.Popup += ContextMenu_Popup;

            AddDoubleClickHandler(this);

            deleteable = true;

            suchAbfragenContainer = SuchabfragenContainer.GetSuchAbfragenContainerFromDatabase();

            dbConnector = GBDB.Instance;
            userCommunicator = new UserCommunicator(null);
            var reportInfo = new ReportInfo(this);
            var reportGenerator = new ReportGenerator(this, reportInfo) { Utf8 = true };
            // All repositories share the same dbConnector. The Suchspeicher delegates are
            // evaluated only when invoked, so they can refer to controller, which this statement
            // is assigning, and to suchObjekt, which LoadPage sets later.
            controller = new SucheController(dbConnector, 
                new AdresseAdresslistenRepository(dbConnector),
                new AdresslistenRepository(dbConnector),
                new AuftragAuftragslistenRepository(dbConnector),
                new AuftragslistenRepository(dbConnector),
                reportGenerator, 
                new Suchspeicher(() => controller.DataTableErgebnisse, 
                                 () => suchObjekt.Name),
                new SucheErgebnisRepository(dbConnector, new SucheErgebnisQuery()),
                new BearbeitungsstandController(new BearbeitungsstandSqlBuilder(),
                                                new BearbeitungsstandRepository())
                );

            ergebnisViewModel = new SucheErgebnisViewModel(controller);
            // The Bearbeitungsstand view model works on the controller's own
            // BearbeitungsstandController, so both views share one instance.
            bearbeitungsstandViewModel = new SucheBearbeitungsstandViewModel(controller.BearbeitungsstandController);

            // Runs before any data source is bound, so the date fields are registered when the
            // columns are first generated.
            SetDateFieldsInBearbeitungsstandGridControl();

            ergebnisViewModel.DataSourceChanged += ControllerOnDataSourceChanged;

            reportGenerator.WriteContent += ReportGenerator_WriteContent;

            // The status is refreshed after mouse clicks, filter changes and column moves, and,
            // below, whenever the distinct setting changes.
            this.gridViewErgebnisse.MouseUp += (_, __) => SetStatus();

            this.gridViewErgebnisse.ColumnFilterChanged += (_, __) => SetStatus();

            this.gridViewErgebnisse.ColumnPositionChanged += (_, __) => SetStatus();

            // The full text field is usable only when the database reports full text search as
            // ready.
            this.Dokument_Volltext.Enabled = GBDB.IsFullTextRdy;
            new DefaultBarSettingsInitializer(barsettingsDict);
            new GridColumnNameInitializer(gridViewErgebnisse);
            new GridControlDeleteRowsByKeyInitializer(gridControlErgebnisse, gridViewErgebnisse);
            // Keeps the result view tied to checkEditDistinct; the instance is kept so its
            // DistinctChanged event can refresh the status.
            distinctInitializer = new GridViewDistinctDataInitializer(this.gridViewErgebnisse, this.checkEditDistinct);
            distinctInitializer.DistinctChanged += () => SetStatus();

            this.tabSuche.Selected += (object sender, DevExpress.XtraTab.TabPageEventArgs e) =>
            {
                // Wenn der User im Suchengebiet lediglich zwischen den Tabs "Kriterien" und "Ergebnisse" wechselt, soll
                // sichergestellt sein, dass die Ergebnisse angezeigt werden.
                if (e.Page == this.tabErgebnis
                    && this.checkEditAnzeigeErgebnisse.Checked is false
                    && this.checkEditAnzeigeSuchspeicher.Checked is false)
                {
                    this.checkEditAnzeigeErgebnisse.Checked = true;
                }
            };

            new SucheGridViewInitializer(gridViewErgebnisse);

            // The result grid's column manager gets an OnlyDeletePolicy.
            autoGridColumnInitializerErgebnisse.AutoGridColumnManager.SetPolicy(gridViewErgebnisse, new OnlyDeletePolicy());

            // Each Suchspeicher button runs its command on the rows returned by
            // GetSelectedOrAllErgebnisRows; SelectionChanged below re-evaluates whether the
            // commands can run.
            simpleButtonSuchspeicherAdd.AddCommand(ergebnisViewModel.SuchspeicherAddCommand, GetSelectedOrAllErgebnisRows);
            simpleButtonSuchspeicherRemove.AddCommand(ergebnisViewModel.SuchspeicherRemoveCommand, GetSelectedOrAllErgebnisRows);
            simpleButtonSuchspeicherIntersect.AddCommand(ergebnisViewModel.SuchspeicherIntersectCommand, GetSelectedOrAllErgebnisRows);

            gridViewErgebnisse.SelectionChanged += GridViewErgebnisse_SelectionChanged;
            // This subscription on the main form's combo box is removed in Dispose; otherwise the
            // main form would keep a reference to this disposed control.
            GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged += AuftragFilterCombobox_SelectedIndexChanged;

            new BearbeitungsstandGridViewInitializer(gridViewBearbeitungsstand, new BearbeitungsstandPolicyManager());

            // Columns of the Bearbeitungsstand grid are rebuilt every time its data source
            // changes.
            gridViewBearbeitungsstand.DataSourceChanged += (_, __) => autoGridColumnInitializerBearbeitungsstand.InitColumns();

            this.gridViewErgebnisse.RowCellStyle += GridViewErgebnisse_RowCellStyle_ShowAdressenColor;

            setCombosMultiselect();

            foreach (XtraTabPage instancedTabPage in this.tabSuche.TabPages)
            {
                instancedTabPages.Add(instancedTabPage);
            }

            // In IngModus the Gemarkung, Gemeinde, Flur, Flurstück and Flurstücksinfo layout items
            // are never shown.
            if (GEObüroMain.GBEinstellungen.IngModus)
            {
                layoutControlItemGemarkung.Visibility =
                layoutControlItemGemeinde.Visibility =
                layoutControlItemFlur.Visibility =
                layoutControlItemFlurstück.Visibility =
                layoutControlItemFlurstücksInfo.Visibility = LayoutVisibility.Never;
            }

            // Handlers run in subscription order: the focus navigator is set first, then the data
            // bindings are created.
            this.ReadyForLoadingChanged += GBSuche_ReadyForLoadingChanged_SetFocusableNavigator;
            this.ReadyForLoadingChanged += GBSuche_ReadyForLoadingChanged_InitDataBinding;

            this.Abfragen.SelectedValueChanged += (_, __) => this.FormDetail.UpdateMenu();
        }

        /// <summary>
        /// Bindings are set only once the control is ready for loading, not in the constructor.
        /// nameof ties each check box to a view model property, so renaming that property keeps the
        /// binding intact.
        /// </summary>
        private void GBSuche_ReadyForLoadingChanged_InitDataBinding(object sender, EventArgs e)
        {
            this.gridControlBearbeitungsstand.DataSource = bearbeitungsstandViewModel.DataSourceBearbeitungsstände;

            this.checkEditAnzeigeSuchspeicher.BindToPoco(ergebnisViewModel, nameof(SucheErgebnisViewModel.SuchspeicherActive));
            this.checkBoxAbfrageBegrenzungUnlimited.BindToPoco(ergebnisViewModel, nameof(SucheErgebnisViewModel.AbfrageUnlimited));

            this.checkBoxHauptaufträge.BindToPoco(ergebnisViewModel, nameof(SucheErgebnisViewModel.HauptaufträgeAnzeigen));
            this.checkBoxUnteraufträge.BindToPoco(ergebnisViewModel, nameof(SucheErgebnisViewModel.UnteraufträgeAnzeigen));
            this.checkBoxAbschnitte.BindToPoco(ergebnisViewModel, nameof(SucheErgebnisViewModel.AbschnitteAnzeigen));
        }

        private void UnsubscribeTabStop()
        {
            this.SubscribeTabStop(false);
        }

        /// <summary>
        /// Toggles TabStop on the four search controls together; SetSelect turns it off while a
        /// page loads and back on afterwards.
        /// </summary>
        private void SubscribeTabStop(bool enabled = true)
        {
            Abfragen.TabStop = enabled;
            this.checkBoxAbfrageBegrenzungUnlimited.TabStop = enabled;
            this.checkBoxEinfacheSuche.TabStop = enabled;
            this.tabSuche.TabStop = enabled;
        }

        /// <summary>
        /// Makes the form's choice combo the control that the form's navigator always focuses.
        /// </summary>
        private void GBSuche_ReadyForLoadingChanged_SetFocusableNavigator(object sender, EventArgs e)
        {
            this.GetFormDetail().ForceFocusableNavigator = this.GetComboBoxAuswahl();
        }

        /// <summary>
        /// Turns the form's refresh button into a "Suchen" button with search icons and marks id 0
        /// as valid for this form.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            DevExpress.XtraBars.BarItem suchenButton = this.FormDetail.MenuManager.barButtonItemAktualisieren;
            this.FormDetail.Id0IsValid = true;
            suchenButton.Caption = "Suchen";
            suchenButton.ImageOptions.Image = Ressource.Icons16.Search_16x16;
            suchenButton.ImageOptions.LargeImage = Ressource.Icons32.Search_32x32;
        }

        /// <summary>
        /// Colors result rows only when the current search object is "Adresse"; other objects keep
        /// the grid's default style.
        /// </summary>
        private void GridViewErgebnisse_RowCellStyle_ShowAdressenColor(object sender, RowCellStyleEventArgs e)
        {
            if (suchObjekt.Name != "Adresse")
                return;

            var gridView = (GridView) sender;
            var row = gridView.GetDataRow(e.RowHandle);
            SetFarbeForAdressRow(e, row);
        }

        /// <summary>
        /// Example: if the row's color column holds the int 3, SetTextColor is called with 3. A
        /// DBNull or any non-int value, or a missing column, leaves the appearance unchanged.
        /// </summary>
        private void SetFarbeForAdressRow(RowCellStyleEventArgs e, DataRow row)
        {
            if (row == null)
                return;

            if (!ExistColumn(row, adressFarbIdColumnName))
                return;

            var readValue = row[adressFarbIdColumnName];
            if (readValue is int adressFarbId)
                adresseLookUpEditConfigurator.SetTextColor(e.Appearance, adressFarbId);
        }

        /// <summary>
        /// Checks the row's table schema, not the value, so a present column holding DBNull still
        /// returns true.
        /// </summary>
        private bool ExistColumn(DataRow row, string columnName)
        {
            return row.Table.Columns.Contains(columnName);
        }

        /// <summary>
        /// The manager is cast to DefaultGridColumnManager so "von" and "bis" can be registered as
        /// date columns; a different manager type would throw at this cast.
        /// </summary>
        private void SetDateFieldsInBearbeitungsstandGridControl()
        {
            var manager = (DefaultGridColumnManager) autoGridColumnInitializerBearbeitungsstand.AutoGridColumnManager.Manager;
            manager.DateFields.Add("von");
            manager.DateFields.Add("bis");
        }

        /// <summary>
        /// Only users with the layout customization right get the "Anpassen" item, which opens the
        /// layout customization form, plus the HideContextMenu behavior on layoutControlAuftrag.
        /// </summary>
        private void AddLayoutControlCustomizationToContextmenu()
        {
            if (GEObüroMain.meineRechte.AllowCustomizationLayout)
            {
                var item_anpassen = new Core.Forms.Components.ContextMenuItem("Anpassen");
                item_anpassen.Click += this.ItemAnpassen_Click;
                this.ContextMenu.MenuItems.Add(item_anpassen);

                new HideContextMenu(this, layoutControlAuftrag);
            }
        }

        private void GridViewErgebnisse_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ergebnisViewModel.SuchspeicherAddCommand.RaiseCanExecuteChanged();
            ergebnisViewModel.SuchspeicherRemoveCommand.RaiseCanExecuteChanged();
            ergebnisViewModel.SuchspeicherIntersectCommand.RaiseCanExecuteChanged();
        }

        private void ItemAnpassen_Click(object sender, System.EventArgs e)
        {
            this.layoutControlAuftrag.ShowCustomizationForm();
        }

        /// <summary>
        /// With no selection, every row is returned in the grid's sorted order; otherwise only the
        /// selected ones are. The Select is evaluated lazily, so it reads the selection when the
        /// command enumerates it. Example: with 3 of 10 rows selected, only those 3 are returned.
        /// </summary>
        private IEnumerable<DataRow> GetSelectedOrAllErgebnisRows(object arg)
        {
            if (gridViewErgebnisse.SelectedRowsCount == 0)
                return gridViewErgebnisse.GetSortedDataRows();

            return gridViewErgebnisse.GetSelectedRows().Select(h => gridViewErgebnisse.GetDataRow(h));
        }

        /// <summary>
        /// "Adresse" maps to Adresse, "Auftrag" and "Auftrag*" map to Auftrag, and any other name
        /// falls through to Abschnitt.
        /// </summary>
        private VisualisierungsArt GetVisualisierungsArt()
        {
            switch (suchObjekt.Name)
            {
                case "Adresse":
                    return VisualisierungsArt.Adresse;
                case "Auftrag*":
                case "Auftrag":
                    return VisualisierungsArt.Auftrag;
            }

            return VisualisierungsArt.Abschnitt;
        }

        /// <summary>
        /// The query is repeated on form activation only while must_requery is set; SetSelect
        /// clears it.
        /// </summary>
        private void GBSuche_Activated(object sender, EventArgs e)
        {
            if (must_requery)
                Requery();
        }

        /// <summary>
        /// Removes the previous "Startfeld" item before rebuilding it, so repeated popups do not
        /// add duplicates. Name and Text come from the same ml_string call, so the removal key
        /// matches. The item is offered only on the criteria tab.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            this.ContextMenu.MenuItems.RemoveByKey(ml.ml_string(4802, "Startfeld"));

            if (this.tabSuche.SelectedTabPage == tabAuftrag_Kriterien)
            {
                var defaultFocusContextMenu = new Core.Forms.Components.ContextMenuItem
                {
                    Name = ml.ml_string(4802, "Startfeld"),
                    Text = ml.ml_string(4802, "Startfeld")
                };
                addControls(panel1, defaultFocusContextMenu);

                this.ContextMenu.MenuItems.Add(defaultFocusContextMenu);
            }
        }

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
        /// Walks the tree depth-first: every TextBox or ComboBox becomes a menu item, and other
        /// controls with children are searched further. Example: "Auftrag_Auftragsart" loses its
        /// 8-character prefix and is looked up as "AUFTRAGSART"; if no resource exists,
        /// "Auftragsart" is shown. Tag holds the control, and the current default focus control is
        /// checked.
        /// </summary>
        private void addControls(Control parent, Core.Forms.Components.ContextMenuItem menu)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is TextBox || c is ComboBox)
                {
                    var item = new Core.Forms.Components.ContextMenuItem();
                    item.Text = c.Name;
                    if (item.Text.StartsWith("Auftrag_"))
                        item.Text = item.Text.Substring(8);
                    item.Text = GBBasisListe.ColumnNameResourceManager.GetString(item.Text.ToUpper()) ?? item.Text;
                    item.Click += defaultFocusClicked;
                    item.Checked = c == this.DefaultFocusObject;
                    item.Tag = c;

                    menu.MenuItems.Add(item);
                }
                else if (c.Controls.Count > 0)
                {
                    addControls(c, menu);
                }
            }
        }

        /// <summary>
        /// The chosen control becomes DefaultFocusObject, which GetFirstFocusedControl prefers when
        /// the search object is "Auftrag".
        /// </summary>
        private void defaultFocusClicked(object sender, EventArgs e)
        {
            DefaultFocusObject = ((Core.Forms.Components.ContextMenuItem)sender).Tag as Control;
        }

        private Control getControl(Control parent, string name)
        {
            if (name == null)
                return null;

            foreach (Control c in parent.Controls)
            {
                if (c.Name == name)
                    return c;

                Control found = this.getControl(c, name);
                if (found != null)
                    return found;
            }

            return null;
        }

        private void barButtonItemStop_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            AdressAufkleberGenerator.Instance.Stop();
        }

        /// <summary>
        /// Registers layoutControlAuftrag with the form's settings provider under a fixed key, so
        /// SettingsController.Restore in OnReadyForLoadingChanged can restore its layout.
        /// </summary>
        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();

            if (DesignMode)
                return;

            ((VELVORAForm) FindForm()).SettingsController.SettingItemProvider.Add(layoutControlAuftrag, "7315BC27-6FB3-4B9B-8ABE-DC36B64F5F14", "Auftrag");
        }

        #region InitializeForFirstUsage

        /// <summary>
        /// Each handler is removed before it is added, so calling this method more than once still
        /// leaves exactly one subscription each.
        /// </summary>
        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();

            if (DesignMode)
                return;

            var fd = (Form) GetFormDetail();
            fd.Activated -= new EventHandler(GBSuche_Activated);
            fd.Activated += new EventHandler(GBSuche_Activated);
            fd.FormClosed -= new FormClosedEventHandler(Fd_FormClosed);
            fd.FormClosed += new FormClosedEventHandler(Fd_FormClosed);
        }
        
        /// <summary>
        /// If the choice combo has entries, data is loaded and settings are restored, but only when
        /// FormInitialisierung is false. Without entries there is nothing to search, and the whole
        /// tab control is hidden.
        /// </summary>
        protected override void OnReadyForLoadingChanged()
        {
            base.OnReadyForLoadingChanged();

            var fd = GetFormDetail();
            if (ExistsSuchmöglichkeiten(fd))
            {
                if (FormInitialisierung is false)
                {
                    fd.LoadData();

                    fd.SettingsController.Restore();
                }
            }
            else
            {
                this.tabSuche.Visible = false;
            }
        }

        private bool ExistsSuchmöglichkeiten(FormDetail fd)
        {
            return fd.AuswahlCombo.Items.Count > 0;
        }

        /// <summary>
        /// Unhooks from the closing form, disposes this control, removes it from the form's
        /// controls and then drops the Activated handler.
        /// </summary>
        private void Fd_FormClosed(object sender, FormClosedEventArgs e)
        {
            var form = sender as FormDetail;

            form.FormClosed -= Fd_FormClosed;

            this.Dispose();

            form.Controls.Remove(this);

            form.Activated -= GBSuche_Activated;
        }

        #endregion InitializeForFirstUsage

        /// <summary>
        /// Cleans up after the base dispose. updateTabPages is set before the pages are disposed so
        /// TabSuche_SelectedPageChanged ignores the resulting page changes, and the main form's
        /// combo handler is removed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                autoGridColumnInitializerBearbeitungsstand?.Dispose();
                autoGridColumnInitializerErgebnisse?.Dispose();

                updateTabPages = true;
                instancedTabPages.ForEach(tab => tab.Dispose());

                GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= AuftragFilterCombobox_SelectedIndexChanged;

                if (components != null)
                    components.Dispose();
            }
        }

        #region KB P_OnGEOSuche

        protected override void OnPrevNext(bool rückwärts)
        {
            // das muss abgefangen werden, weil das KeyDown-Event zweimal ausgeführt wird, wenn der Focus anderweitig (z.B. über entsprechendes Suchfenster) gesetzt wird
            // der Einfachheit halber alles abschalten
        }

        /// <summary>
        /// Tab stops are off while the page loads. Example: if the current ElementId equals
        /// e.ElementId and e is a plain SelectEventArgs, only the tab stops are restored; a
        /// SuchSelectEventArgs always reloads.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            UnsubscribeTabStop();

            var suchSelectEvent = e is SuchSelectEventArgs;

            if (SucheBereitsGeladen(e) && !suchSelectEvent)
            {
                SubscribeTabStop();
                return;
            }

            _currentelem = e;
            must_requery = false;
            var auswahlCombo = GetComboBoxAuswahl();

            // DefaultSucheIndex selects the first combo entry; any other id is matched against the
            // entries' Wert.
            var auswahlItem = e.ElementId == DefaultSucheIndex
                ? GetFirstAuswahlItem(auswahlCombo)
                : GetAuswahlItem(auswahlCombo, e.ElementId);

            LoadPage(auswahlCombo, auswahlItem);

            // Re-enabling is queued with BeginInvoke, so it happens only after the messages
            // already pending, including focus changes from LoadPage, have been processed.
            this.BeginInvoke(new Action(() =>
            {
                SubscribeTabStop();
            }));
        }

        /// <summary>
        /// Does nothing for a null item, or when the control is not ready for loading and the item
        /// is already selected. Otherwise it selects the item, resolves suchObjekt from the combo
        /// and shows its translated name, prepares the page for _currentelem, invalidates the
        /// Suchspeicher, clears AcceptButton, focuses the default control, logs the tab and ends
        /// the first-selection phase.
        /// </summary>
        private void LoadPage(GBComboBoxSuche auswahlCombo, ComboItem auswahlItem)
        {
            if (auswahlItem is null)
                return;

            if (ReadyForLoading is false && auswahlItem == auswahlCombo.SelectedItem)
                return;

            if (auswahlCombo.Items.Count == 0)
                auswahlCombo.Requery();

            auswahlCombo.SelectedValue = auswahlItem.Wert;
            suchObjekt = GetSuchObjekt(auswahlCombo);

            auswahlCombo.Text = suchObjekt.TranslatedName;

            prepareSuchpage(_currentelem);

            controller.Suchspeicher.Invalidate();

            GetFormDetail().AcceptButton = null;

            SetFocusToDefaultControl();

            tabLogger.Value.Log();

            firstSetSelect = false;
        }

        /// <summary>
        /// True when the element id is unchanged; with no current element the comparison is against
        /// null.
        /// </summary>
        private bool SucheBereitsGeladen(SelectEventArgs e)
        {
            return CurrentElem?.ElementId == e.ElementId;
        }

        public void SetFocusToDefaultControl()
        {
            var controlToFocus = GetFirstFocusedControl();
            this.FormDetail.FocusControl(controlToFocus);
        }

        private FormDetail GetFormDetail()
        {
            return this.FormDetail;
        }

        /// <summary>
        /// Order of preference: no search object gives null; "Auftrag" with a chosen default focus
        /// gives that control; otherwise the first focusable control on the selected tab page.
        /// </summary>
        private Control GetFirstFocusedControl()
        {
            if (suchObjekt == null)
                return null;

            if (suchObjekt.Name == "Auftrag" && DefaultFocusObject != null)
                return DefaultFocusObject;

            var currentTabPage = tabSuche.SelectedTabPage;

            if (currentTabPage == null)
                return null;

            return FindFirstFocusableControl(currentTabPage);
        }

        /// <summary>
        /// Children are visited by ascending TabIndex. A LayoutControl ends the search with its
        /// FocusHelper's first control, even if that is null. Otherwise the first enabled, visible,
        /// tab-stop child wins, or the search recurses into the child's children. Example: a panel
        /// at TabIndex 0 holding an enabled text box beats a text box at TabIndex 2.
        /// </summary>
        private Control FindFirstFocusableControl(Control container)
        {
            var children = container.Controls.Cast<Control>()
                                  .OrderBy(c => c.TabIndex)
                                  .ToList();

            foreach (var child in children)
            {
                if (child is LayoutControl lc)
                    return lc.FocusHelper.GetFirstControl();

                if (child.Enabled && child.Visible && child.TabStop && !(child is LayoutControl))
                    return child;

                if (child.Controls.Count > 0)
                {
                    var result = FindFirstFocusableControl(child);
                    if (result != null)
                        return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Falls back to the base control when no search-specific control is found.
        /// </summary>
        public override Control FirstFocusedControl 
        {
            get
            {
                return GetFirstFocusedControl() ?? base.FirstFocusedControl;
            }
        }

        private ComboItem GetFirstAuswahlItem(GBComboBoxSuche auswahlCombo)
        {
            if (auswahlCombo is null)
                return null;

            return auswahlCombo.Items.Cast<ComboItem>().FirstOrDefault();
        }

        /// <summary>
        /// Compares the entries' Wert as text, so a Wert of 12 matches the id "12"; the first match
        /// wins, and null is returned when nothing matches.
        /// </summary>
        private ComboItem GetAuswahlItem(GBComboBoxSuche auswahlCombo, string id)
        {
            return auswahlCombo?.Items.Cast<ComboItem>()
                               .Where(item => item.Wert.ToString() == id)
                               .FirstOrDefault();
        }

        private GBComboBoxSuche GetComboBoxAuswahl()
        {
            return GetFormDetail().AuswahlCombo as GBComboBoxSuche;
        }

        /// <summary>
        /// Finds the search object whose Wert has the same text form as the selected entry's Wert;
        /// returns null when nothing is selected or nothing matches.
        /// </summary>
        private VELVORA.GEObüro.Parameter.GEObüroEinstellungen.SuchObjekt GetSuchObjekt(GBComboBoxSuche auswahlCombo)
        {
            var auswahlItem = auswahlCombo?.SelectedItem as ComboItem;

            if (auswahlItem is null)
                return null;

            return GEObüroMain.GBEinstellungen.Suchobjekte.Cast<VELVORA.GEObüro.Parameter.GEObüroEinstellungen.SuchObjekt>()
                                  .Where(suchObjekt => suchObjekt.Wert.ToString() == auswahlItem.Wert.ToString())
                                  .FirstOrDefault();
        }
        #endregion
    }
}

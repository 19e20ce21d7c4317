/*
 * Builds a WinForms panel for a monthly staff evaluation. On the left are two radio choices for
 * the evaluation point (last saved state, or up to and including a picked date), a month calendar
 * and three radio choices for printing. On the right, a tabbed group holds three read-only grids
 * (Stunden, Beträge, Saldenliste), each with its own toolbar docked above it. The control only
 * arranges and exposes its parts: owning code reads the choices through the properties, fills the
 * grids, and calls SetGroupText and SetStandVomText to put dates into captions.
 * InitializeComponent creates every part once, from the constructor.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.GEObüro.XtraGrid;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Personalmonatsliste.Forms {

    /// <summary>
    /// Every public property returns a field that InitializeComponent assigns, so none of them is
    /// null once construction has finished.
    /// </summary>
    public class PersonalmonatslisteControl : DevExpress.XtraEditors.XtraUserControl {
        #region Initialisierung

        /// <summary>
        /// InitializeComponent must run before any property is read, because each property returns
        /// one of the fields it creates.
        /// </summary>
        public PersonalmonatslisteControl() {
            this.InitializeComponent();
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Datum bei dem die Aurwertung enden soll.
        /// </summary>
        public DateEdit DateAuswertenBis {
            // The property is typed DateEdit but returns a GBDateTimePicker. Its EditValue starts
            // as null, so it holds no date until one is picked or set.
            get { return this.dateEditAuswertenBis; }
        }

        /// <summary>
        /// Shares RadioGroupIndex 0 with the "auswerten bis" radio, so checking one unchecks the
        /// other. This one starts checked (EditValue true).
        /// </summary>
        public CheckEdit CheckStandVom {
            get { return this.checkEditStandVom; }
        }

        /// <summary>
        /// Returns checkEditAuswertenBis, the "auswerten bis inkl.:" radio in the same group as
        /// CheckStandVom.
        /// </summary>
        public CheckEdit CheckAusgewertetBis {
            get { return this.checkEditAuswertenBis; }
        }

        /// <summary>
        /// Checkbox alle Listen drucken
        /// </summary>
        public CheckEdit CheckPrintAlle {
            // Together with CheckPrintPersonal and CheckPrintSalden this uses RadioGroupIndex 1,
            // so exactly one print choice stays selected. "alle Listen" starts checked.
            get { return this.checkEditAlle; }
        }

        /// <summary>
        /// Checkbox Personalmonatsliste drucken
        /// </summary>
        public CheckEdit CheckPrintPersonal {
            get { return this.checkEditPersonal; }
        }

        /// <summary>
        /// Checkbox Urlaubssaldenliste drucken
        /// </summary>
        public CheckEdit CheckPrintSalden {
            get { return this.checkEditSalden; }
        }

        /// <summary>
        /// All three views are read-only, allow multi-cell selection, keep the find panel visible
        /// and show a footer whose columns carry Sum summaries.
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView GridViewStunden {
            get { return this.gridViewStunden; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView GridViewBeträge {
            get { return this.gridViewBeträge; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView GridViewSalden {
            get { return this.gridViewSalden; }
        }

        /// <summary>
        /// All three grid controls share the same design location and size. The layout control
        /// places each one on its own tab page, below that tab's toolbar.
        /// </summary>
        public GridControl GridControlStunden {
            get { return this.gridControlStunden; }
        }

        public GridControl GridControlBeträge {
            get { return this.gridControlBeträge; }
        }

        public GridControl GridControlSalden {
            get { return this.gridControlSalden; }
        }

        public DevExpress.XtraLayout.LayoutControl LayoutControl {
            get { return this.layoutControl1; }
        }

        /// <summary>
        /// This group's design caption is "Stand:". SetGroupText relies on that colon to know where
        /// the date goes.
        /// </summary>
        public DevExpress.XtraLayout.LayoutControlGroup PersonalGroup {
            get { return this.layoutControlGroupPersonalmonatsliste; }
        }

        /// <summary>
        /// Sits alone in the "Tagebuchübersicht" group, with its layout item fixed at 291×258 and
        /// ShowToday turned off.
        /// </summary>
        public GBMonthCalendar MonthCalendar {
            get { return this.gbMonthCalendar1; }
        }

        /// <summary>
        /// Each of the three initializers gets its matching GridControl in InitializeComponent.
        /// Callers reach them only through these properties.
        /// </summary>
        public AutoGridColumnInitializer AutoGridColumnInitializerStunden {
            get { return this.autoGridColumnInitializerStunden; }
        }

        public AutoGridColumnInitializer AutoGridColumnInitializerBeträge {
            get { return this.autoGridColumnInitializerBeträge; }
        }

        public AutoGridColumnInitializer AutoGridColumnInitializerSalden {
            get { return this.autoGridColumnInitializerSalden; }
        }

        #endregion Eigenschaften

        #region Public Methods

        /// <summary>
        /// Writes the date into the caption of the right-hand results group. For example, "Stand:"
        /// becomes "Stand: " followed by the short date.
        /// </summary>
        public void SetGroupText(DateTime date) {
            AddDateToGroupText(date, this.PersonalGroup);
        }

        public void SetStandVomText(DateTime date) {
            // Replaces the whole caption, including the design-time text, with the fixed prefix
            // and the short date in the current culture. Repeated calls therefore replace the old
            // date instead of appending another.
            this.checkEditStandVom.Properties.Caption = "Stand letzte Auswertung: " + date.ToShortDateString();
        }

        /// <summary>
        /// Each of the three bars belongs to its own BarManager and is docked Standalone into the
        /// strip above the matching grid. Items added here appear only on that tab.
        /// </summary>
        public DevExpress.XtraBars.Bar BarAnsichtenStunden {
            get { return this.barAnsichtenStunden; }
        }

        public DevExpress.XtraBars.Bar BarAnsichtenBeträge {
            get { return this.barAnsichtenBeträge; }
        }

        public DevExpress.XtraBars.Bar BarAnsichtenSaldenliste {
            get { return this.barAnsichtenSaldenliste; }
        }

        #endregion

        #region Private Methods

        private void AddDateToGroupText(DateTime date, DevExpress.XtraLayout.LayoutControlGroup group) {
            // The caption must contain a colon. With none, IndexOf returns -1 and the Remove call
            // below throws ArgumentOutOfRangeException.
            int position = group.Text.IndexOf(':');
            // Despite its name, suffix holds the text before the first colon. Cutting there lets
            // repeated calls replace the earlier date: "Stand: <old date>" is cut back to "Stand"
            // and then rebuilt.
            string suffix = group.Text.Remove(position);
            group.Text = suffix + ": " + date.ToShortDateString();
        }

        #endregion

        #region Ressourcencleanup

        /// <summary>
        /// Störende genützte Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False</param>
        protected override void Dispose(bool disposing) {
            // The components container holds the three BarManagers, which were created with it as
            // their container, so disposing it releases them.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Runs whether or not disposing is set. The base class disposes the child controls
            // added to Controls, including layoutControl1 and the bar dock controls.
            base.Dispose(disposing);
        }

        #endregion

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.standaloneBarDockControlSaldenliste = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barManagerStunden = new DevExpress.XtraBars.BarManager(this.components);
            this.barAnsichtenStunden = new DevExpress.XtraBars.Bar();
            this.checkEditSalden = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditPersonal = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditAlle = new DevExpress.XtraEditors.CheckEdit();
            this.gridControlSalden = new DevExpress.XtraGrid.GridControl();
            this.gridViewSalden = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnSaldenName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSaldenPersonalNr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUrlaubAlt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUrlaubAkt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSaldenSonderurlaub = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSaldenKrank = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnÜberstundensaldo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAusgewertetBis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControlBeträge = new DevExpress.XtraGrid.GridControl();
            this.gridViewBeträge = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnBeträgeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBeträgePersonalNr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBeträgeMitarbeitergruppe = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBeträgeFehlendeZettel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBeträgeZusätzlicheZettel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnKilometer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnZulage1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnZulage2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnZulage3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAuslagen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTGsteuerfrei = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTGsteuerpflichtig = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGesamtzulagen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControlStunden = new DevExpress.XtraGrid.GridControl();
            this.gridViewStunden = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPersonalNr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMitarbeitergruppe = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFehlendeZettel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnZusätzlicheZettel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAußen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnInnen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnVerwaltung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUrlaub = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUrlaubstage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSonderurlaub = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFeiertage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnKrank = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnKurzarbeit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGesamtstunden = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSollstunden = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPlusMinus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNachtarbeit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSonnFeiertagsstunden = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dateEditAuswertenBis = new VELVORA.Core.Forms.GBDateTimePicker();
            this.checkEditAuswertenBis = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditStandVom = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupPersonalmonatsliste = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupSaldenliste = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupTagebuchübersicht = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gbMonthCalendar1 = new GBMonthCalendar();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            this.autoGridColumnInitializerStunden = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.autoGridColumnInitializerBeträge = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.autoGridColumnInitializerSalden = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.standaloneBarDockControlStunden = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.standaloneBarDockControlBeträge = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barManagerBeträge = new DevExpress.XtraBars.BarManager(this.components);
            this.barAnsichtenBeträge = new DevExpress.XtraBars.Bar();
            this.barManagerSaldenliste = new DevExpress.XtraBars.BarManager(this.components);
            this.barAnsichtenSaldenliste = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl5 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl6 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl7 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl8 = new DevExpress.XtraBars.BarDockControl();
            this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerStunden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSalden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPersonal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAlle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSalden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSalden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlBeträge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBeträge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlStunden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStunden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAuswertenBis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditStandVom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPersonalmonatsliste)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupSaldenliste)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupTagebuchübersicht)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerBeträge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerSaldenliste)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.standaloneBarDockControlSaldenliste);
            this.layoutControl1.Controls.Add(this.standaloneBarDockControlBeträge);
            this.layoutControl1.Controls.Add(this.standaloneBarDockControlStunden);
            this.layoutControl1.Controls.Add(this.gbMonthCalendar1);
            this.layoutControl1.Controls.Add(this.checkEditSalden);
            this.layoutControl1.Controls.Add(this.checkEditPersonal);
            this.layoutControl1.Controls.Add(this.checkEditAlle);
            this.layoutControl1.Controls.Add(this.gridControlSalden);
            this.layoutControl1.Controls.Add(this.gridControlBeträge);
            this.layoutControl1.Controls.Add(this.gridControlStunden);
            this.layoutControl1.Controls.Add(this.dateEditAuswertenBis);
            this.layoutControl1.Controls.Add(this.checkEditAuswertenBis);
            this.layoutControl1.Controls.Add(this.checkEditStandVom);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(441, 580, 650, 400);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(1010, 640);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // standaloneBarDockControlSaldenliste
            // 
            this.standaloneBarDockControlSaldenliste.CausesValidation = false;
            this.standaloneBarDockControlSaldenliste.Location = new System.Drawing.Point(361, 80);
            this.standaloneBarDockControlSaldenliste.Manager = this.barManagerSaldenliste;
            this.standaloneBarDockControlSaldenliste.Name = "standaloneBarDockControlSaldenliste";
            this.standaloneBarDockControlSaldenliste.Size = new System.Drawing.Size(613, 20);
            this.standaloneBarDockControlSaldenliste.Text = "standaloneBarDockControl1";
            // 
            // barManagerStunden
            // 
            this.barManagerStunden.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barAnsichtenStunden});
            this.barManagerStunden.DockControls.Add(this.barDockControlTop);
            this.barManagerStunden.DockControls.Add(this.barDockControlBottom);
            this.barManagerStunden.DockControls.Add(this.barDockControlLeft);
            this.barManagerStunden.DockControls.Add(this.barDockControlRight);
            this.barManagerStunden.DockControls.Add(this.standaloneBarDockControlStunden);
            this.barManagerStunden.Form = this;
            // 
            // barAnsichtenStunden
            // 
            this.barAnsichtenStunden.BarName = "Custom 2";
            this.barAnsichtenStunden.DockCol = 0;
            this.barAnsichtenStunden.DockRow = 0;
            this.barAnsichtenStunden.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barAnsichtenStunden.FloatLocation = new System.Drawing.Point(333, 284);
            this.barAnsichtenStunden.StandaloneBarDockControl = this.standaloneBarDockControlStunden;
            this.barAnsichtenStunden.Text = "Custom 2";
            // 
            // checkEditSalden
            // 
            this.checkEditSalden.Location = new System.Drawing.Point(24, 513);
            this.checkEditSalden.MaximumSize = new System.Drawing.Size(84, 0);
            this.checkEditSalden.MinimumSize = new System.Drawing.Size(84, 0);
            this.checkEditSalden.Name = "checkEditSalden";
            this.checkEditSalden.Properties.Caption = "Saldenliste";
            this.checkEditSalden.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.checkEditSalden.Properties.RadioGroupIndex = 1;
            this.checkEditSalden.Size = new System.Drawing.Size(84, 20);
            this.checkEditSalden.StyleController = this.layoutControl1;
            this.checkEditSalden.TabIndex = 13;
            this.checkEditSalden.TabStop = false;
            // 
            // checkEditPersonal
            // 
            this.checkEditPersonal.Location = new System.Drawing.Point(24, 489);
            this.checkEditPersonal.MinimumSize = new System.Drawing.Size(128, 0);
            this.checkEditPersonal.Name = "checkEditPersonal";
            this.checkEditPersonal.Properties.Caption = "Personalmonatsliste (Stunden und Beträge)";
            this.checkEditPersonal.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.checkEditPersonal.Properties.RadioGroupIndex = 1;
            this.checkEditPersonal.Size = new System.Drawing.Size(287, 20);
            this.checkEditPersonal.StyleController = this.layoutControl1;
            this.checkEditPersonal.TabIndex = 12;
            this.checkEditPersonal.TabStop = false;
            // 
            // checkEditAlle
            // 
            this.checkEditAlle.EditValue = true;
            this.checkEditAlle.Location = new System.Drawing.Point(24, 465);
            this.checkEditAlle.MaximumSize = new System.Drawing.Size(80, 0);
            this.checkEditAlle.MinimumSize = new System.Drawing.Size(80, 0);
            this.checkEditAlle.Name = "checkEditAlle";
            this.checkEditAlle.Properties.Caption = "alle Listen";
            this.checkEditAlle.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.checkEditAlle.Properties.RadioGroupIndex = 1;
            this.checkEditAlle.Size = new System.Drawing.Size(80, 20);
            this.checkEditAlle.StyleController = this.layoutControl1;
            this.checkEditAlle.TabIndex = 11;
            // 
            // gridControlSalden
            // 
            this.gridControlSalden.Location = new System.Drawing.Point(361, 104);
            this.gridControlSalden.MainView = this.gridViewSalden;
            this.gridControlSalden.Name = "gridControlSalden";
            this.gridControlSalden.Size = new System.Drawing.Size(613, 500);
            this.gridControlSalden.TabIndex = 10;
            this.gridControlSalden.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSalden});
            // 
            // gridViewSalden
            // 
            this.gridViewSalden.Appearance.FooterPanel.BackColor = System.Drawing.SystemColors.Info;
            this.gridViewSalden.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridViewSalden.AppearancePrint.FooterPanel.BackColor = System.Drawing.SystemColors.Info;
            this.gridViewSalden.AppearancePrint.FooterPanel.Options.UseBackColor = true;
            this.gridViewSalden.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnSaldenName,
            this.gridColumnSaldenPersonalNr,
            this.gridColumnUrlaubAlt,
            this.gridColumnUrlaubAkt,
            this.gridColumnSaldenSonderurlaub,
            this.gridColumnSaldenKrank,
            this.gridColumnÜberstundensaldo,
            this.gridColumnAusgewertetBis});
            this.gridViewSalden.GridControl = this.gridControlSalden;
            this.gridViewSalden.Name = "gridViewSalden";
            this.gridViewSalden.OptionsBehavior.ReadOnly = true;
            this.gridViewSalden.OptionsFind.AlwaysVisible = true;
            this.gridViewSalden.OptionsMenu.EnableFooterMenu = false;
            this.gridViewSalden.OptionsSelection.MultiSelect = true;
            this.gridViewSalden.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridViewSalden.OptionsView.ShowFooter = true;
            this.gridViewSalden.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnSaldenName
            // 
            this.gridColumnSaldenName.Caption = "Name";
            this.gridColumnSaldenName.FieldName = "#Mitarbeiter";
            this.gridColumnSaldenName.Name = "gridColumnSaldenName";
            this.gridColumnSaldenName.Visible = true;
            this.gridColumnSaldenName.VisibleIndex = 0;
            // 
            // gridColumnSaldenPersonalNr
            // 
            this.gridColumnSaldenPersonalNr.Caption = "Personalnr.";
            this.gridColumnSaldenPersonalNr.FieldName = "PersonalNr";
            this.gridColumnSaldenPersonalNr.Name = "gridColumnSaldenPersonalNr";
            this.gridColumnSaldenPersonalNr.Visible = true;
            this.gridColumnSaldenPersonalNr.VisibleIndex = 1;
            // 
            // gridColumnUrlaubAlt
            // 
            this.gridColumnUrlaubAlt.Caption = "Urlaub Vorjahr";
            this.gridColumnUrlaubAlt.FieldName = "Urlaub_Alt";
            this.gridColumnUrlaubAlt.Name = "gridColumnUrlaubAlt";
            this.gridColumnUrlaubAlt.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Urlaub_Alt", "∑={0:0.00}")});
            this.gridColumnUrlaubAlt.Visible = true;
            this.gridColumnUrlaubAlt.VisibleIndex = 2;
            // 
            // gridColumnUrlaubAkt
            // 
            this.gridColumnUrlaubAkt.Caption = "Urlaub";
            this.gridColumnUrlaubAkt.FieldName = "Urlaub_Akt";
            this.gridColumnUrlaubAkt.Name = "gridColumnUrlaubAkt";
            this.gridColumnUrlaubAkt.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Urlaub_Akt", "∑={0:0.00}")});
            this.gridColumnUrlaubAkt.Visible = true;
            this.gridColumnUrlaubAkt.VisibleIndex = 3;
            // 
            // gridColumnSaldenSonderurlaub
            // 
            this.gridColumnSaldenSonderurlaub.Caption = "Sonderurlaub";
            this.gridColumnSaldenSonderurlaub.FieldName = "Sonderurlaub";
            this.gridColumnSaldenSonderurlaub.Name = "gridColumnSaldenSonderurlaub";
            this.gridColumnSaldenSonderurlaub.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sonderurlaub", "∑={0:0.00}")});
            this.gridColumnSaldenSonderurlaub.Visible = true;
            this.gridColumnSaldenSonderurlaub.VisibleIndex = 4;
            // 
            // gridColumnSaldenKrank
            // 
            this.gridColumnSaldenKrank.Caption = "Krank";
            this.gridColumnSaldenKrank.FieldName = "Krank";
            this.gridColumnSaldenKrank.Name = "gridColumnSaldenKrank";
            this.gridColumnSaldenKrank.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Krank", "∑={0:0.00}")});
            this.gridColumnSaldenKrank.Visible = true;
            this.gridColumnSaldenKrank.VisibleIndex = 5;
            // 
            // gridColumnÜberstundensaldo
            // 
            this.gridColumnÜberstundensaldo.Caption = "Überstundensaldo";
            this.gridColumnÜberstundensaldo.FieldName = "Überstundensaldo";
            this.gridColumnÜberstundensaldo.Name = "gridColumnÜberstundensaldo";
            this.gridColumnÜberstundensaldo.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Überstundensaldo", "∑={0:0.00}")});
            this.gridColumnÜberstundensaldo.Visible = true;
            this.gridColumnÜberstundensaldo.VisibleIndex = 6;
            // 
            // gridColumnAusgewertetBis
            // 
            this.gridColumnAusgewertetBis.Caption = "ausgewertet bis";
            this.gridColumnAusgewertetBis.FieldName = "ausgewertet_bis";
            this.gridColumnAusgewertetBis.Name = "gridColumnAusgewertetBis";
            this.gridColumnAusgewertetBis.Visible = true;
            this.gridColumnAusgewertetBis.VisibleIndex = 7;
            // 
            // gridControlBeträge
            // 
            this.gridControlBeträge.Location = new System.Drawing.Point(361, 104);
            this.gridControlBeträge.MainView = this.gridViewBeträge;
            this.gridControlBeträge.Name = "gridControlBeträge";
            this.gridControlBeträge.Size = new System.Drawing.Size(613, 500);
            this.gridControlBeträge.TabIndex = 9;
            this.gridControlBeträge.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewBeträge});
            // 
            // gridViewBeträge
            // 
            this.gridViewBeträge.Appearance.FooterPanel.BackColor = System.Drawing.SystemColors.Info;
            this.gridViewBeträge.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridViewBeträge.AppearancePrint.FooterPanel.BackColor = System.Drawing.SystemColors.Info;
            this.gridViewBeträge.AppearancePrint.FooterPanel.Options.UseBackColor = true;
            this.gridViewBeträge.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnBeträgeName,
            this.gridColumnBeträgePersonalNr,
            this.gridColumnBeträgeMitarbeitergruppe,
            this.gridColumnBeträgeFehlendeZettel,
            this.gridColumnBeträgeZusätzlicheZettel,
            this.gridColumnKilometer,
            this.gridColumnZulage1,
            this.gridColumnZulage2,
            this.gridColumnZulage3,
            this.gridColumnAuslagen,
            this.gridColumnTGsteuerfrei,
            this.gridColumnTGsteuerpflichtig,
            this.gridColumnGesamtzulagen});
            this.gridViewBeträge.GridControl = this.gridControlBeträge;
            this.gridViewBeträge.Name = "gridViewBeträge";
            this.gridViewBeträge.OptionsBehavior.ReadOnly = true;
            this.gridViewBeträge.OptionsFind.AlwaysVisible = true;
            this.gridViewBeträge.OptionsMenu.EnableFooterMenu = false;
            this.gridViewBeträge.OptionsSelection.MultiSelect = true;
            this.gridViewBeträge.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridViewBeträge.OptionsView.ShowFooter = true;
            this.gridViewBeträge.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnBeträgeName
            // 
            this.gridColumnBeträgeName.Caption = "Name";
            this.gridColumnBeträgeName.FieldName = "#Mitarbeiter";
            this.gridColumnBeträgeName.Name = "gridColumnBeträgeName";
            this.gridColumnBeträgeName.Visible = true;
            this.gridColumnBeträgeName.VisibleIndex = 0;
            // 
            // gridColumnBeträgePersonalNr
            // 
            this.gridColumnBeträgePersonalNr.Caption = "Personalnr.";
            this.gridColumnBeträgePersonalNr.FieldName = "PersonalNr";
            this.gridColumnBeträgePersonalNr.Name = "gridColumnBeträgePersonalNr";
            this.gridColumnBeträgePersonalNr.Visible = true;
            this.gridColumnBeträgePersonalNr.VisibleIndex = 1;
            // 
            // gridColumnBeträgeMitarbeitergruppe
            // 
            this.gridColumnBeträgeMitarbeitergruppe.Caption = "Mitarbeitergruppe";
            this.gridColumnBeträgeMitarbeitergruppe.FieldName = "#Mitarbeitergruppe";
            this.gridColumnBeträgeMitarbeitergruppe.Name = "gridColumnBeträgeMitarbeitergruppe";
            this.gridColumnBeträgeMitarbeitergruppe.Visible = true;
            this.gridColumnBeträgeMitarbeitergruppe.VisibleIndex = 2;
            // 
            // gridColumnBeträgeFehlendeZettel
            // 
            this.gridColumnBeträgeFehlendeZettel.Caption = "fehlt";
            this.gridColumnBeträgeFehlendeZettel.FieldName = "fehlende_Zettel";
            this.gridColumnBeträgeFehlendeZettel.Name = "gridColumnBeträgeFehlendeZettel";
            this.gridColumnBeträgeFehlendeZettel.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "fehlende_Zettel", "∑={0:0}")});
            this.gridColumnBeträgeFehlendeZettel.Visible = true;
            this.gridColumnBeträgeFehlendeZettel.VisibleIndex = 3;
            // 
            // gridColumnBeträgeZusätzlicheZettel
            // 
            this.gridColumnBeträgeZusätzlicheZettel.Caption = "zus.";
            this.gridColumnBeträgeZusätzlicheZettel.FieldName = "zusätzliche_Zettel";
            this.gridColumnBeträgeZusätzlicheZettel.Name = "gridColumnBeträgeZusätzlicheZettel";
            this.gridColumnBeträgeZusätzlicheZettel.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "zusätzliche_Zettel", "∑={0:0}")});
            this.gridColumnBeträgeZusätzlicheZettel.Visible = true;
            this.gridColumnBeträgeZusätzlicheZettel.VisibleIndex = 4;
            // 
            // gridColumnKilometer
            // 
            this.gridColumnKilometer.Caption = "km";
            this.gridColumnKilometer.FieldName = "Kilometer";
            this.gridColumnKilometer.Name = "gridColumnKilometer";
            this.gridColumnKilometer.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Kilometer", "∑={0:0}")});
            this.gridColumnKilometer.Visible = true;
            this.gridColumnKilometer.VisibleIndex = 5;
            // 
            // gridColumnZulage1
            // 
            this.gridColumnZulage1.Caption = "Zulage1";
            this.gridColumnZulage1.FieldName = "Zulage1";
            this.gridColumnZulage1.Name = "gridColumnZulage1";
            this.gridColumnZulage1.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Zulage1", "∑={0:c2}")});
            this.gridColumnZulage1.Visible = true;
            this.gridColumnZulage1.VisibleIndex = 6;
            // 
            // gridColumnZulage2
            // 
            this.gridColumnZulage2.Caption = "Zulage2";
            this.gridColumnZulage2.FieldName = "Zulage2";
            this.gridColumnZulage2.Name = "gridColumnZulage2";
            this.gridColumnZulage2.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Zulage2", "∑={0:c2}")});
            this.gridColumnZulage2.Visible = true;
            this.gridColumnZulage2.VisibleIndex = 7;
            // 
            // gridColumnZulage3
            // 
            this.gridColumnZulage3.Caption = "Zulage3";
            this.gridColumnZulage3.FieldName = "Zulage3";
            this.gridColumnZulage3.Name = "gridColumnZulage3";
            this.gridColumnZulage3.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Zulage3", "∑={0:c2}")});
            this.gridColumnZulage3.Visible = true;
            this.gridColumnZulage3.VisibleIndex = 8;
            // 
            // gridColumnAuslagen
            // 
            this.gridColumnAuslagen.Caption = "Auslagen";
            this.gridColumnAuslagen.FieldName = "Auslagen";
            this.gridColumnAuslagen.Name = "gridColumnAuslagen";
            this.gridColumnAuslagen.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Auslagen", "∑={0:c2}")});
            this.gridColumnAuslagen.Visible = true;
            this.gridColumnAuslagen.VisibleIndex = 9;
            // 
            // gridColumnTGsteuerfrei
            // 
            this.gridColumnTGsteuerfrei.Caption = "TG frei";
            this.gridColumnTGsteuerfrei.FieldName = "TGsteuerfrei";
            this.gridColumnTGsteuerfrei.Name = "gridColumnTGsteuerfrei";
            this.gridColumnTGsteuerfrei.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TGsteuerfrei", "∑={0:c2}")});
            this.gridColumnTGsteuerfrei.Visible = true;
            this.gridColumnTGsteuerfrei.VisibleIndex = 10;
            // 
            // gridColumnTGsteuerpflichtig
            // 
            this.gridColumnTGsteuerpflichtig.Caption = "TG stpf";
            this.gridColumnTGsteuerpflichtig.FieldName = "TGsteuerpflichtig";
            this.gridColumnTGsteuerpflichtig.Name = "gridColumnTGsteuerpflichtig";
            this.gridColumnTGsteuerpflichtig.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TGsteuerpflichtig", "∑={0:c2}")});
            this.gridColumnTGsteuerpflichtig.Visible = true;
            this.gridColumnTGsteuerpflichtig.VisibleIndex = 11;
            // 
            // gridColumnGesamtzulagen
            // 
            this.gridColumnGesamtzulagen.Caption = "Gesamtzulagen";
            this.gridColumnGesamtzulagen.FieldName = "Gesamtzulagen";
            this.gridColumnGesamtzulagen.Name = "gridColumnGesamtzulagen";
            this.gridColumnGesamtzulagen.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Gesamtzulagen", "∑={0:c2}")});
            this.gridColumnGesamtzulagen.Visible = true;
            this.gridColumnGesamtzulagen.VisibleIndex = 12;
            // 
            // gridControlStunden
            // 
            this.gridControlStunden.Location = new System.Drawing.Point(361, 104);
            this.gridControlStunden.MainView = this.gridViewStunden;
            this.gridControlStunden.Name = "gridControlStunden";
            this.gridControlStunden.Size = new System.Drawing.Size(613, 500);
            this.gridControlStunden.TabIndex = 8;
            this.gridControlStunden.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewStunden});
            // 
            // gridViewStunden
            // 
            this.gridViewStunden.Appearance.FooterPanel.BackColor = System.Drawing.SystemColors.Info;
            this.gridViewStunden.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridViewStunden.AppearancePrint.FooterPanel.BackColor = System.Drawing.SystemColors.Info;
            this.gridViewStunden.AppearancePrint.FooterPanel.Options.UseBackColor = true;
            this.gridViewStunden.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnName,
            this.gridColumnPersonalNr,
            this.gridColumnMitarbeitergruppe,
            this.gridColumnFehlendeZettel,
            this.gridColumnZusätzlicheZettel,
            this.gridColumnAußen,
            this.gridColumnInnen,
            this.gridColumnVerwaltung,
            this.gridColumnUrlaub,
            this.gridColumnUrlaubstage,
            this.gridColumnSonderurlaub,
            this.gridColumnFeiertage,
            this.gridColumnKrank,
            this.gridColumnKurzarbeit,
            this.gridColumnGesamtstunden,
            this.gridColumnSollstunden,
            this.gridColumnPlusMinus,
            this.gridColumnNachtarbeit,
            this.gridColumnSonnFeiertagsstunden});
            this.gridViewStunden.GridControl = this.gridControlStunden;
            this.gridViewStunden.Name = "gridViewStunden";
            this.gridViewStunden.OptionsBehavior.ReadOnly = true;
            this.gridViewStunden.OptionsFind.AlwaysVisible = true;
            this.gridViewStunden.OptionsMenu.EnableFooterMenu = false;
            this.gridViewStunden.OptionsSelection.MultiSelect = true;
            this.gridViewStunden.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridViewStunden.OptionsView.ShowFooter = true;
            this.gridViewStunden.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "Name";
            this.gridColumnName.FieldName = "#Mitarbeiter";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 0;
            // 
            // gridColumnPersonalNr
            // 
            this.gridColumnPersonalNr.Caption = "Personalnr.";
            this.gridColumnPersonalNr.FieldName = "PersonalNr";
            this.gridColumnPersonalNr.Name = "gridColumnPersonalNr";
            this.gridColumnPersonalNr.Visible = true;
            this.gridColumnPersonalNr.VisibleIndex = 1;
            // 
            // gridColumnMitarbeitergruppe
            // 
            this.gridColumnMitarbeitergruppe.Caption = "Mitarbeitergruppe";
            this.gridColumnMitarbeitergruppe.FieldName = "#Mitarbeitergruppe";
            this.gridColumnMitarbeitergruppe.Name = "gridColumnMitarbeitergruppe";
            this.gridColumnMitarbeitergruppe.Visible = true;
            this.gridColumnMitarbeitergruppe.VisibleIndex = 2;
            // 
            // gridColumnFehlendeZettel
            // 
            this.gridColumnFehlendeZettel.Caption = "fehlt";
            this.gridColumnFehlendeZettel.FieldName = "fehlende_Zettel";
            this.gridColumnFehlendeZettel.Name = "gridColumnFehlendeZettel";
            this.gridColumnFehlendeZettel.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "fehlende_Zettel", "∑={0:0}")});
            this.gridColumnFehlendeZettel.Visible = true;
            this.gridColumnFehlendeZettel.VisibleIndex = 3;
            // 
            // gridColumnZusätzlicheZettel
            // 
            this.gridColumnZusätzlicheZettel.Caption = "zusätzlich";
            this.gridColumnZusätzlicheZettel.FieldName = "zusätzliche_Zettel";
            this.gridColumnZusätzlicheZettel.Name = "gridColumnZusätzlicheZettel";
            this.gridColumnZusätzlicheZettel.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "zusätzliche_Zettel", "∑={0:0}")});
            this.gridColumnZusätzlicheZettel.Visible = true;
            this.gridColumnZusätzlicheZettel.VisibleIndex = 4;
            // 
            // gridColumnAußen
            // 
            this.gridColumnAußen.Caption = "Außen";
            this.gridColumnAußen.FieldName = "Außen";
            this.gridColumnAußen.Name = "gridColumnAußen";
            this.gridColumnAußen.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Außen", "∑={0:0.00}")});
            this.gridColumnAußen.Visible = true;
            this.gridColumnAußen.VisibleIndex = 5;
            // 
            // gridColumnInnen
            // 
            this.gridColumnInnen.Caption = "Innen";
            this.gridColumnInnen.FieldName = "Innen";
            this.gridColumnInnen.Name = "gridColumnInnen";
            this.gridColumnInnen.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Innen", "∑={0:0.00}")});
            this.gridColumnInnen.Visible = true;
            this.gridColumnInnen.VisibleIndex = 6;
            // 
            // gridColumnVerwaltung
            // 
            this.gridColumnVerwaltung.Caption = "Verwaltung";
            this.gridColumnVerwaltung.FieldName = "Verwaltung";
            this.gridColumnVerwaltung.Name = "gridColumnVerwaltung";
            this.gridColumnVerwaltung.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Verwaltung", "∑={0:0.00}")});
            this.gridColumnVerwaltung.Visible = true;
            this.gridColumnVerwaltung.VisibleIndex = 7;
            // 
            // gridColumnUrlaub
            // 
            this.gridColumnUrlaub.Caption = "Urlaub";
            this.gridColumnUrlaub.FieldName = "Urlaub";
            this.gridColumnUrlaub.Name = "gridColumnUrlaub";
            this.gridColumnUrlaub.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Urlaub", "∑={0:0.00}")});
            this.gridColumnUrlaub.Visible = true;
            this.gridColumnUrlaub.VisibleIndex = 8;
            // 
            // gridColumnUrlaubstage
            // 
            this.gridColumnUrlaubstage.Caption = "Urlaub (Tage)";
            this.gridColumnUrlaubstage.FieldName = "Urlaubstage";
            this.gridColumnUrlaubstage.Name = "gridColumnUrlaubstage";
            this.gridColumnUrlaubstage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Urlaubstage", "∑={0:0.00}")});
            this.gridColumnUrlaubstage.Visible = true;
            this.gridColumnUrlaubstage.VisibleIndex = 9;
            // 
            // gridColumnSonderurlaub
            // 
            this.gridColumnSonderurlaub.Caption = "Sonderurlaub";
            this.gridColumnSonderurlaub.FieldName = "Sonderurlaub";
            this.gridColumnSonderurlaub.Name = "gridColumnSonderurlaub";
            this.gridColumnSonderurlaub.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sonderurlaub", "∑={0:0.00}")});
            this.gridColumnSonderurlaub.Visible = true;
            this.gridColumnSonderurlaub.VisibleIndex = 10;
            // 
            // gridColumnFeiertage
            // 
            this.gridColumnFeiertage.Caption = "Feiertage";
            this.gridColumnFeiertage.FieldName = "Feiertage";
            this.gridColumnFeiertage.Name = "gridColumnFeiertage";
            this.gridColumnFeiertage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Feiertage", "∑={0:0.00}")});
            this.gridColumnFeiertage.Visible = true;
            this.gridColumnFeiertage.VisibleIndex = 11;
            // 
            // gridColumnKrank
            // 
            this.gridColumnKrank.Caption = "Krank";
            this.gridColumnKrank.FieldName = "Krankheit";
            this.gridColumnKrank.Name = "gridColumnKrank";
            this.gridColumnKrank.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Krankheit", "∑={0:0.00}")});
            this.gridColumnKrank.Visible = true;
            this.gridColumnKrank.VisibleIndex = 12;
            // 
            // gridColumnKurzarbeit
            // 
            this.gridColumnKurzarbeit.Caption = "Kurzarbeit";
            this.gridColumnKurzarbeit.FieldName = "Kurzarbeit";
            this.gridColumnKurzarbeit.Name = "gridColumnKurzarbeit";
            this.gridColumnKurzarbeit.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Kurzarbeit", "∑={0:0.00}")});
            this.gridColumnKurzarbeit.Visible = true;
            this.gridColumnKurzarbeit.VisibleIndex = 13;
            // 
            // gridColumnGesamtstunden
            // 
            this.gridColumnGesamtstunden.Caption = "Gesamt";
            this.gridColumnGesamtstunden.FieldName = "Gesamtstunden";
            this.gridColumnGesamtstunden.Name = "gridColumnGesamtstunden";
            this.gridColumnGesamtstunden.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Gesamtstunden", "∑={0:0.00}")});
            this.gridColumnGesamtstunden.Visible = true;
            this.gridColumnGesamtstunden.VisibleIndex = 14;
            // 
            // gridColumnSollstunden
            // 
            this.gridColumnSollstunden.Caption = "Soll";
            this.gridColumnSollstunden.FieldName = "Sollstunden";
            this.gridColumnSollstunden.Name = "gridColumnSollstunden";
            this.gridColumnSollstunden.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sollstunden", "∑={0:0.00}")});
            this.gridColumnSollstunden.Visible = true;
            this.gridColumnSollstunden.VisibleIndex = 15;
            // 
            // gridColumnPlusMinus
            // 
            this.gridColumnPlusMinus.Caption = "+/-";
            this.gridColumnPlusMinus.FieldName = "+/-";
            this.gridColumnPlusMinus.Name = "gridColumnPlusMinus";
            this.gridColumnPlusMinus.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "+/-", "∑={0:0.00}")});
            this.gridColumnPlusMinus.Visible = true;
            this.gridColumnPlusMinus.VisibleIndex = 16;
            // 
            // gridColumnNachtarbeit
            // 
            this.gridColumnNachtarbeit.Caption = "Nachtstunden";
            this.gridColumnNachtarbeit.FieldName = "Nachtarbeit";
            this.gridColumnNachtarbeit.Name = "gridColumnNachtarbeit";
            this.gridColumnNachtarbeit.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Nachtarbeit", "∑={0:0.00}")});
            this.gridColumnNachtarbeit.Visible = true;
            this.gridColumnNachtarbeit.VisibleIndex = 17;
            // 
            // gridColumnSonnFeiertagsstunden
            // 
            this.gridColumnSonnFeiertagsstunden.Caption = "Sonn-/Feiertags-Stunden";
            this.gridColumnSonnFeiertagsstunden.FieldName = "Sonn-/Feiertagsstunden";
            this.gridColumnSonnFeiertagsstunden.Name = "gridColumnSonnFeiertagsstunden";
            this.gridColumnSonnFeiertagsstunden.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sonn-/Feiertagsstunden", "∑={0:0.00}")});
            this.gridColumnSonnFeiertagsstunden.Visible = true;
            this.gridColumnSonnFeiertagsstunden.VisibleIndex = 18;
            // 
            // dateEditAuswertenBis
            // 
            this.dateEditAuswertenBis.EditValue = null;
            this.dateEditAuswertenBis.Location = new System.Drawing.Point(40, 93);
            this.dateEditAuswertenBis.Name = "dateEditAuswertenBis";
            this.dateEditAuswertenBis.Size = new System.Drawing.Size(271, 20);
            this.dateEditAuswertenBis.StyleController = this.layoutControl1;
            this.dateEditAuswertenBis.TabIndex = 7;
            // 
            // checkEditAuswertenBis
            // 
            this.checkEditAuswertenBis.Location = new System.Drawing.Point(24, 69);
            this.checkEditAuswertenBis.Name = "checkEditAuswertenBis";
            this.checkEditAuswertenBis.Properties.Caption = "auswerten bis inkl.:";
            this.checkEditAuswertenBis.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.checkEditAuswertenBis.Properties.RadioGroupIndex = 0;
            this.checkEditAuswertenBis.Size = new System.Drawing.Size(287, 20);
            this.checkEditAuswertenBis.StyleController = this.layoutControl1;
            this.checkEditAuswertenBis.TabIndex = 6;
            this.checkEditAuswertenBis.TabStop = false;
            // 
            // checkEditStandVom
            // 
            this.checkEditStandVom.EditValue = true;
            this.checkEditStandVom.Location = new System.Drawing.Point(24, 45);
            this.checkEditStandVom.Name = "checkEditStandVom";
            this.checkEditStandVom.Properties.Caption = "Stand letzte Auswertung";
            this.checkEditStandVom.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.checkEditStandVom.Properties.RadioGroupIndex = 0;
            this.checkEditStandVom.Size = new System.Drawing.Size(287, 20);
            this.checkEditStandVom.StyleController = this.layoutControl1;
            this.checkEditStandVom.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupPersonalmonatsliste,
            this.emptySpaceItem3,
            this.layoutControlGroup5,
            this.layoutControlGroupTagebuchübersicht,
            this.layoutControlGroup2,
            this.splitterItem2});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1010, 640);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroupPersonalmonatsliste
            // 
            this.layoutControlGroupPersonalmonatsliste.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1});
            this.layoutControlGroupPersonalmonatsliste.Location = new System.Drawing.Point(325, 0);
            this.layoutControlGroupPersonalmonatsliste.Name = "layoutControlGroupPersonalmonatsliste";
            this.layoutControlGroupPersonalmonatsliste.Size = new System.Drawing.Size(665, 620);
            this.layoutControlGroupPersonalmonatsliste.Text = "Stand:";
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup3;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(641, 575);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.layoutControlGroupSaldenliste});
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutControlItem12});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(617, 528);
            this.layoutControlGroup3.Text = "Stunden";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.gridControlStunden;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(617, 504);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.standaloneBarDockControlStunden;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(617, 24);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem14});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(617, 528);
            this.layoutControlGroup4.Text = "Beträge";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.gridControlBeträge;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(617, 504);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.standaloneBarDockControlBeträge;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(617, 24);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlGroupSaldenliste
            // 
            this.layoutControlGroupSaldenliste.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7,
            this.layoutControlItem13});
            this.layoutControlGroupSaldenliste.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupSaldenliste.Name = "layoutControlGroupSaldenliste";
            this.layoutControlGroupSaldenliste.Size = new System.Drawing.Size(617, 528);
            this.layoutControlGroupSaldenliste.Text = "Saldenliste";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.gridControlSalden;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(617, 504);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.standaloneBarDockControlSaldenliste;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(617, 24);
            this.layoutControlItem13.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 537);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(315, 83);
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 420);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new System.Drawing.Size(315, 117);
            this.layoutControlGroup5.Text = "Druckausgabe";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.checkEditAlle;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(291, 24);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.checkEditPersonal;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(291, 24);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.checkEditSalden;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(291, 24);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlGroupTagebuchübersicht
            // 
            this.layoutControlGroupTagebuchübersicht.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11});
            this.layoutControlGroupTagebuchübersicht.Location = new System.Drawing.Point(0, 117);
            this.layoutControlGroupTagebuchübersicht.Name = "layoutControlGroupTagebuchübersicht";
            this.layoutControlGroupTagebuchübersicht.Size = new System.Drawing.Size(315, 303);
            this.layoutControlGroupTagebuchübersicht.Text = "Tagebuchübersicht";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.gbMonthCalendar1;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.MaxSize = new System.Drawing.Size(291, 258);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(291, 258);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(291, 258);
            this.layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.TextVisible = false;
            // 
            // gbMonthCalendar1
            // 
            this.gbMonthCalendar1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.gbMonthCalendar1.Location = new System.Drawing.Point(24, 162);
            this.gbMonthCalendar1.Name = "gbMonthCalendar1";
            this.gbMonthCalendar1.ShowToday = false;
            this.gbMonthCalendar1.TabIndex = 14;
            this.gbMonthCalendar1.TitleBackColor = System.Drawing.Color.FromArgb(0, 165, 145);
            this.gbMonthCalendar1.TitleForeColor = System.Drawing.Color.White;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem4});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(315, 117);
            this.layoutControlGroup2.Text = "Auswahl";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem1.Control = this.checkEditStandVom;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(291, 24);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem3.Control = this.checkEditAuswertenBis;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(291, 24);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem4.Control = this.dateEditAuswertenBis;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(291, 24);
            this.layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(16, 0, 0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // splitterItem2
            // 
            this.splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem2.Location = new System.Drawing.Point(315, 0);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(10, 620);
            // 
            // autoGridColumnInitializerStunden
            // 
            this.autoGridColumnInitializerStunden.GridControl = this.gridControlStunden;
            // 
            // autoGridColumnInitializerBeträge
            // 
            this.autoGridColumnInitializerBeträge.GridControl = this.gridControlBeträge;
            // 
            // autoGridColumnInitializerSalden
            // 
            this.autoGridColumnInitializerSalden.GridControl = this.gridControlSalden;
            // 
            // standaloneBarDockControlStunden
            // 
            this.standaloneBarDockControlStunden.CausesValidation = false;
            this.standaloneBarDockControlStunden.Location = new System.Drawing.Point(361, 80);
            this.standaloneBarDockControlStunden.Manager = this.barManagerStunden;
            this.standaloneBarDockControlStunden.Name = "standaloneBarDockControlStunden";
            this.standaloneBarDockControlStunden.Size = new System.Drawing.Size(50, 20);
            this.standaloneBarDockControlStunden.Text = "standaloneBarDockControl1";
            // 
            // standaloneBarDockControlBeträge
            // 
            this.standaloneBarDockControlBeträge.CausesValidation = false;
            this.standaloneBarDockControlBeträge.Location = new System.Drawing.Point(361, 80);
            this.standaloneBarDockControlBeträge.Manager = this.barManagerBeträge;
            this.standaloneBarDockControlBeträge.Name = "standaloneBarDockControlBeträge";
            this.standaloneBarDockControlBeträge.Size = new System.Drawing.Size(613, 20);
            this.standaloneBarDockControlBeträge.Text = "standaloneBarDockControl2";
            // 
            // barManagerBeträge
            // 
            this.barManagerBeträge.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barAnsichtenBeträge});
            this.barManagerBeträge.DockControls.Add(this.barDockControl1);
            this.barManagerBeträge.DockControls.Add(this.barDockControl2);
            this.barManagerBeträge.DockControls.Add(this.barDockControl3);
            this.barManagerBeträge.DockControls.Add(this.barDockControl4);
            this.barManagerBeträge.DockControls.Add(this.standaloneBarDockControlBeträge);
            this.barManagerBeträge.Form = this;
            // 
            // barAnsichtenBeträge
            // 
            this.barAnsichtenBeträge.BarName = "Custom 2";
            this.barAnsichtenBeträge.DockCol = 0;
            this.barAnsichtenBeträge.DockRow = 0;
            this.barAnsichtenBeträge.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barAnsichtenBeträge.FloatLocation = new System.Drawing.Point(247, 182);
            this.barAnsichtenBeträge.StandaloneBarDockControl = this.standaloneBarDockControlBeträge;
            this.barAnsichtenBeträge.Text = "Custom 2";
            // 
            // barManagerSaldenliste
            // 
            this.barManagerSaldenliste.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barAnsichtenSaldenliste});
            this.barManagerSaldenliste.DockControls.Add(this.barDockControl5);
            this.barManagerSaldenliste.DockControls.Add(this.barDockControl6);
            this.barManagerSaldenliste.DockControls.Add(this.barDockControl7);
            this.barManagerSaldenliste.DockControls.Add(this.barDockControl8);
            this.barManagerSaldenliste.DockControls.Add(this.standaloneBarDockControlSaldenliste);
            this.barManagerSaldenliste.Form = this;
            // 
            // barAnsichtenSaldenliste
            // 
            this.barAnsichtenSaldenliste.BarName = "Custom 3";
            this.barAnsichtenSaldenliste.DockCol = 0;
            this.barAnsichtenSaldenliste.DockRow = 0;
            this.barAnsichtenSaldenliste.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barAnsichtenSaldenliste.StandaloneBarDockControl = this.standaloneBarDockControlSaldenliste;
            this.barAnsichtenSaldenliste.Text = "Custom 3";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManagerStunden;
            this.barDockControlTop.Size = new System.Drawing.Size(1010, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 640);
            this.barDockControlBottom.Manager = this.barManagerStunden;
            this.barDockControlBottom.Size = new System.Drawing.Size(1010, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManagerStunden;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 640);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1010, 0);
            this.barDockControlRight.Manager = this.barManagerStunden;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 640);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Manager = this.barManagerBeträge;
            this.barDockControl1.Size = new System.Drawing.Size(1010, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 640);
            this.barDockControl2.Manager = this.barManagerBeträge;
            this.barDockControl2.Size = new System.Drawing.Size(1010, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Manager = this.barManagerBeträge;
            this.barDockControl3.Size = new System.Drawing.Size(0, 640);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(1010, 0);
            this.barDockControl4.Manager = this.barManagerBeträge;
            this.barDockControl4.Size = new System.Drawing.Size(0, 640);
            // 
            // barDockControl5
            // 
            this.barDockControl5.CausesValidation = false;
            this.barDockControl5.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl5.Location = new System.Drawing.Point(0, 0);
            this.barDockControl5.Manager = this.barManagerSaldenliste;
            this.barDockControl5.Size = new System.Drawing.Size(1010, 0);
            // 
            // barDockControl6
            // 
            this.barDockControl6.CausesValidation = false;
            this.barDockControl6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl6.Location = new System.Drawing.Point(0, 640);
            this.barDockControl6.Manager = this.barManagerSaldenliste;
            this.barDockControl6.Size = new System.Drawing.Size(1010, 0);
            // 
            // barDockControl7
            // 
            this.barDockControl7.CausesValidation = false;
            this.barDockControl7.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl7.Location = new System.Drawing.Point(0, 0);
            this.barDockControl7.Manager = this.barManagerSaldenliste;
            this.barDockControl7.Size = new System.Drawing.Size(0, 640);
            // 
            // barDockControl8
            // 
            this.barDockControl8.CausesValidation = false;
            this.barDockControl8.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl8.Location = new System.Drawing.Point(1010, 0);
            this.barDockControl8.Manager = this.barManagerSaldenliste;
            this.barDockControl8.Size = new System.Drawing.Size(0, 640);
            // 
            // PersonalmonatslisteControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Controls.Add(this.barDockControl7);
            this.Controls.Add(this.barDockControl8);
            this.Controls.Add(this.barDockControl6);
            this.Controls.Add(this.barDockControl5);
            this.Name = "PersonalmonatslisteControl";
            this.Size = new System.Drawing.Size(1010, 640);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManagerStunden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSalden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPersonal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAlle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSalden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSalden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlBeträge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBeträge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlStunden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStunden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAuswertenBis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditStandVom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPersonalmonatsliste)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupSaldenliste)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupTagebuchübersicht)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerBeträge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerSaldenliste)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Container passed to each BarManager constructor. Dispose releases everything it holds.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.CheckEdit checkEditStandVom;
        private DevExpress.XtraEditors.CheckEdit checkEditAuswertenBis;
        /// <summary>
        /// Added to layoutControl1 at an indent of 16 pixels (layoutControlItem4 spacing), so it
        /// lines up under the "auswerten bis" radio.
        /// </summary>
        private VELVORA.Core.Forms.GBDateTimePicker dateEditAuswertenBis;
        private DevExpress.XtraEditors.CheckEdit checkEditSalden;
        private DevExpress.XtraEditors.CheckEdit checkEditPersonal;
        private DevExpress.XtraEditors.CheckEdit checkEditAlle;
        /// <summary>
        /// Salden grid: Urlaub_Alt, Urlaub_Akt, Sonderurlaub, Krank and Überstundensaldo have
        /// footer sums formatted to two decimals.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControlSalden;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSalden;
        /// <summary>
        /// Beträge grid: the slip counts and km sum with format 0, while the money columns sum with
        /// c2, the current culture's currency format.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControlBeträge;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewBeträge;
        /// <summary>
        /// Stunden grid: the two slip counts sum with format 0, and every hour column sums with two
        /// decimals.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControlStunden;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewStunden;
        /// <summary>
        /// Right-hand group around tabbedControlGroup1. Its Text is the caption that SetGroupText
        /// rewrites.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPersonalmonatsliste;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private GBMonthCalendar gbMonthCalendar1;
        private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerStunden;
        private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerBeträge;
        private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerSalden;
        /// <summary>
        /// Name columns in all three views bind to the field "#Mitarbeiter", and the group columns
        /// bind to "#Mitarbeitergruppe". These are the names the bound data must use.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPersonalNr;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMitarbeitergruppe;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBeträgeName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBeträgePersonalNr;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBeträgeMitarbeitergruppe;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBeträgeFehlendeZettel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBeträgeZusätzlicheZettel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKilometer;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnZulage1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnZulage2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnZulage3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAuslagen;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTGsteuerfrei;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTGsteuerpflichtig;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGesamtzulagen;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFehlendeZettel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnZusätzlicheZettel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAußen;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnInnen;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnVerwaltung;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUrlaub;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUrlaubstage;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSonderurlaub;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFeiertage;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKrank;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKurzarbeit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGesamtstunden;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSollstunden;
        /// <summary>
        /// Both the caption and the FieldName are "+/-", so the bound data needs a column with that
        /// exact name.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPlusMinus;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNachtarbeit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSonnFeiertagsstunden;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSaldenName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSaldenPersonalNr;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUrlaubAlt;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUrlaubAkt;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSaldenSonderurlaub;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSaldenKrank;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnÜberstundensaldo;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAusgewertetBis;
        /// <summary>
        /// Besides the standalone strip, each BarManager gets four edge dock controls of zero width
        /// or height on this control. This gives each manager its own set, with no sharing between
        /// managers.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManagerStunden;
        private DevExpress.XtraBars.Bar barAnsichtenStunden;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControlStunden;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarManager barManagerBeträge;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControlBeträge;
        private DevExpress.XtraBars.Bar barAnsichtenBeträge;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControlSaldenliste;
        private DevExpress.XtraBars.BarDockControl barDockControl5;
        private DevExpress.XtraBars.BarManager barManagerSaldenliste;
        private DevExpress.XtraBars.Bar barAnsichtenSaldenliste;
        private DevExpress.XtraBars.BarDockControl barDockControl6;
        private DevExpress.XtraBars.BarDockControl barDockControl7;
        private DevExpress.XtraBars.BarDockControl barDockControl8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupTagebuchübersicht;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        /// <summary>
        /// Collapsible splitter, 10 pixels wide, between the left selection column (315 wide) and
        /// the results group that starts at x = 325.
        /// </summary>
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupSaldenliste;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        #endregion
    }
}

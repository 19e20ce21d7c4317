/*
 * Shows a monthly hours report as a WinForms user control: a month picker, read-only boxes for
 * hour totals, and two tabs holding a summary grid and a pivot grid of hours per activity and day.
 * The constructor builds the designer layout. Outside design mode it then sets date-stamped
 * captions and hooks month changes to show or hide the "bis heute" row. It also registers a
 * per-column callback that adds colour rules to the summary grid. Those rules only affect rows
 * whose Beschreibung starts with '+'. Nothing here binds data; callers fill the grids and editors
 * through the read-only properties, and can switch to the Details tab or filter the pivot grid by
 * day.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraPivotGrid;
using VELVORA.GEObüro.XtraGrid;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace VELVORA.GEObüro.Stundennachweis.Forms
{
    public class StundennachweisControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Marks rows whose Beschreibung starts with '+'. AddRuleForNegativeValues writes the same
        /// pattern out literally, so both must match for a row's yellow header and coloured numbers
        /// to appear together.
        /// </summary>
        const string BESCHREIBUNG_DIFF_ZEILE = "[Beschreibung] like '+%'";

        private System.ComponentModel.IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private PivotGridControl pivotGridControl1;
        private LayoutControlItem layoutControlItem1;
        private TextEdit textEditSollStunden;
        private TextEdit textEditÜberstundensaldo;
        private TextEdit textEditMehrMinderStunden;
        private TextEdit textEditStunden;
        private DateEdit dateEditMonat;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItemÜberstundensaldo;
        private LayoutControlItem layoutControlItem7;
        private PivotGridField pivotGridFieldAuftragTätigkeit;
        private PivotGridField pivotGridFieldDatum;
        private PivotGridField pivotGridFieldStunden;
        private PivotGridField pivotGridFieldIsTätigkeit;
        private GridControl gridControl1;
        private GridView gridView1;
        private GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
        private DevExpress.Utils.SharedImageCollection sharedImageCollection1;
        private LayoutControlGroup layoutControlGroupDetails;
        private LayoutControlGroup layoutControlGroup4;
        private LayoutControlGroup layoutControlGroup6;
        private TabbedControlGroup tabbedControlGroup1;
        private LayoutControlGroup layoutControlGroupÜbersicht;
        private LayoutControlItem layoutControlItem6;
        private EmptySpaceItem emptySpaceItem1;
        private SplitterItem splitterItem1;
        private PivotGridField pivotGridFieldDatumWochenTag;
        private PivotGridField pivotGridFieldTag;
        private LayoutControlItem layoutControlItemMehrMinderBisHeute;
        public TextEdit textEditMehrMinderBisHeute;

        public StundennachweisControl()
        {
            InitializeComponent();

            // In the designer none of the runtime captions, handlers or format rules are applied,
            // so the designer-set captions stay.
            if (System.Windows.Forms.Designer.DesignMode)
                return;

            ShowColumnHeaderMultiline();
            // These captions use today's date once, at construction; they are not refreshed while
            // the control stays open.
            SetÜberstundensaldoTextToCurrentDate();
            SetMehrMinderstundenBisHeute();
            // Only fires on a change, so until the month is first changed the row keeps its
            // designer visibility.
            dateEditMonat.EditValueChanged += DateEditMonat_EditValueChanged_ShowMehrMinderstundenOnlyForCurrentMonth;
            layoutControl1.AllowCustomization = false;

            // Runs for each column the manager configures, so rules are added per column as
            // columns are created.
            autoGridColumnInitializer1.AutoGridColumnManager.CustomConfigureColumn += AutoGridColumnManager_CustomConfigureColumn_AddFormatRule;

        }

        private void DateEditMonat_EditValueChanged_ShowMehrMinderstundenOnlyForCurrentMonth(object sender, EventArgs e)
        {
            var datumMonat = dateEditMonat.DateTime;
            var heute = DateTime.Today;
            // Month and year must both match: with today in month 3 of year Y, picking month 3 of
            // Y shows the row, but month 3 of Y-1 hides it.
            var datumAusgewhltMonatIstHeute = datumMonat.Month == heute.Month && datumMonat.Year == heute.Year;
            layoutControlItemMehrMinderBisHeute.Visibility = datumAusgewhltMonatIstHeute ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        private void ShowColumnHeaderMultiline()
        {
            SummeGridView.OptionsView.ColumnHeaderAutoHeight = DefaultBoolean.True;
            SummeGridView.OptionsPrint.AllowMultilineHeaders = true;
        }

        private void AutoGridColumnManager_CustomConfigureColumn_AddFormatRule(GridColumn column)
        {
            // Numeric (double) columns get two colour rules and the Beschreibung column gets the
            // yellow highlight; every other column gets no rule.
            if (column.ColumnType == typeof(double))
            {
                AddRuleForNegativeValuesDisplayRed(column);
                AddRuleForPositivValuesDisplayGreen(column);
            }
            else if (column.FieldName == @"Beschreibung")
            {
                SetColorForRowHeader(column);
            }
        }
        /// <summary>
        /// Highlights only the Beschreibung cell of '+' rows yellow, leaving the rest of the row to
        /// the numeric rules.
        /// </summary>
        private static void SetColorForRowHeader(GridColumn column)
        {
            var gridFormatRule = new GridFormatRule();
            var formatCondition = new FormatConditionRuleExpression();
            gridFormatRule.Column = column;
            formatCondition.Expression = BESCHREIBUNG_DIFF_ZEILE;
            formatCondition.Appearance.BackColor = System.Drawing.Color.Yellow;
            gridFormatRule.Rule = formatCondition;
            column.View.FormatRules.Add(gridFormatRule);
        }

        private void AddRuleForPositivValuesDisplayGreen(GridColumn column)
        {
            AddRuleForNegativeValues(column, System.Drawing.Color.Green, ">=");
        }

        private void AddRuleForNegativeValuesDisplayRed(GridColumn column)
        {
            AddRuleForNegativeValues(column, System.Drawing.Color.Red, @"<");
        }

        /// <summary>
        /// Builds an expression such as "[Beschreibung] like '+%' AND [Wert]&lt;0" for a column
        /// named Wert. Called once with "&lt;" and red and once with "&gt;=" and green, so each
        /// numeric cell in a '+' row gets exactly one colour and other rows keep the default.
        /// </summary>
        private void AddRuleForNegativeValues(GridColumn column, System.Drawing.Color foreColor, string comparerSymbol)
        {
            var gridFormatRule = new GridFormatRule();
            var formatCondition = new FormatConditionRuleExpression();
            gridFormatRule.Column = column;
            formatCondition.Expression = "[Beschreibung] like '+%' AND [" + column.FieldName + "]" + comparerSymbol + "0";
            formatCondition.Appearance.ForeColor = foreColor;
            gridFormatRule.Rule = formatCondition;
            column.View.FormatRules.Add(gridFormatRule);
        }


        public void ShowDetails()
        {
            tabbedControlGroup1.SelectedTabPage = layoutControlGroupDetails;
        }

        /// <summary>
        /// Replaces any earlier pivot filter; dayOfMonth 5 yields "GetDay([Datum])=5", keeping only
        /// entries dated on the 5th.
        /// </summary>
        public void FilterPivotGrid(int dayOfMonth)
        {
            pivotGridControl1.ActiveFilterString = string.Format("GetDay([Datum])={0}", dayOfMonth);
        }

        private void SetÜberstundensaldoTextToCurrentDate()
        {
            // Uses the current culture's short date format for the stand-date.
            layoutControlItemÜberstundensaldo.Text = @"Überstundensaldo (Stand: " + DateTime.Today.ToShortDateString() + @"):";
        }

        private void SetMehrMinderstundenBisHeute()
        {
            // "MMMM" gives the full month name in the current culture.
            layoutControlItemMehrMinderBisHeute.Text = @"Mehr-/Minderstunden bis heute (" + DateTime.Today.ToString("MMMM") + @"):";
        }

        /// <summary>
        /// Width of both row-area fields together; with the designer widths this is 67 + 67 = 134
        /// until the user resizes them.
        /// </summary>
        public int GetRowAreaWidth()
        {
            return pivotGridFieldIsTätigkeit.Width + pivotGridFieldAuftragTätigkeit.Width;
        }

        /// <summary>
        /// The Datum field is hidden in the designer; its Width stays at 67 unless changed
        /// elsewhere.
        /// </summary>
        public int GetDatumColumnWidth()
        {
            return pivotGridFieldDatum.Width;
        }

        public LayoutControl LayoutControl => layoutControl1;
        public PivotGridControl PivotGridControl => pivotGridControl1;

        public GridControl SummeGridControl => gridControl1;

        public GridView SummeGridView => gridView1;

        public TextEdit TextEditSollStunden => textEditSollStunden;

        public TextEdit TextEditÜberstundensaldo => textEditÜberstundensaldo;

        public TextEdit TextEditMehrMinderStunden => textEditMehrMinderStunden;

        public TextEdit TextEditStunden => textEditStunden;

        public DateEdit DateEditMonat => dateEditMonat;

        public Core.Forms.AutoGridColumnManager AutoGridColumnManager => autoGridColumnInitializer1.AutoGridColumnManager;

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "autoGridColumnInitializer1", Justification = "System.ComponentModel.Component does not implement IDisposable.")]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components holds sharedImageCollection1, which was created with it as container;
                // the child controls are released by base.Dispose.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Designer-generated layout. Datum feeds three pivot fields: the hidden Datum field, a
        /// weekday field ("ddd") and a day field ("dd"). The column area shows the weekday first,
        /// then the day. The month picker uses mask "Y" and refuses null input. The
        /// Überstundensaldo caption set here is a placeholder that the constructor overwrites at
        /// runtime.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraPivotGrid.DataSourceColumnBinding dataSourceColumnBinding25 = new DevExpress.XtraPivotGrid.DataSourceColumnBinding();
            DevExpress.XtraPivotGrid.DataSourceColumnBinding dataSourceColumnBinding26 = new DevExpress.XtraPivotGrid.DataSourceColumnBinding();
            DevExpress.XtraPivotGrid.DataSourceColumnBinding dataSourceColumnBinding27 = new DevExpress.XtraPivotGrid.DataSourceColumnBinding();
            DevExpress.XtraPivotGrid.DataSourceColumnBinding dataSourceColumnBinding28 = new DevExpress.XtraPivotGrid.DataSourceColumnBinding();
            DevExpress.XtraPivotGrid.DataSourceColumnBinding dataSourceColumnBinding29 = new DevExpress.XtraPivotGrid.DataSourceColumnBinding();
            DevExpress.XtraPivotGrid.DataSourceColumnBinding dataSourceColumnBinding17 = new DevExpress.XtraPivotGrid.DataSourceColumnBinding();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StundennachweisControl));
            this.layoutControl1 = new LayoutControl();
            this.textEditMehrMinderBisHeute = new TextEdit();
            this.gridControl1 = new GridControl();
            this.gridView1 = new GridView();
            this.textEditSollStunden = new TextEdit();
            this.textEditÜberstundensaldo = new TextEdit();
            this.textEditMehrMinderStunden = new TextEdit();
            this.textEditStunden = new TextEdit();
            this.dateEditMonat = new DateEdit();
            this.pivotGridControl1 = new PivotGridControl();
            this.pivotGridFieldAuftragTätigkeit = new PivotGridField();
            this.pivotGridFieldDatum = new PivotGridField();
            this.pivotGridFieldStunden = new PivotGridField();
            this.pivotGridFieldIsTätigkeit = new PivotGridField();
            this.pivotGridFieldDatumWochenTag = new PivotGridField();
            this.pivotGridFieldTag = new PivotGridField();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.tabbedControlGroup1 = new TabbedControlGroup();
            this.layoutControlGroupÜbersicht = new LayoutControlGroup();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlGroupDetails = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.splitterItem1 = new SplitterItem();
            this.layoutControlGroup4 = new LayoutControlGroup();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlGroup6 = new LayoutControlGroup();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItemÜberstundensaldo = new LayoutControlItem();
            this.layoutControlItemMehrMinderBisHeute = new LayoutControlItem();
            this.sharedImageCollection1 = new DevExpress.Utils.SharedImageCollection(this.components);
            this.autoGridColumnInitializer1 = new GEObüro.XtraGrid.AutoGridColumnInitializer();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMehrMinderBisHeute.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSollStunden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditÜberstundensaldo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMehrMinderStunden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStunden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditMonat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditMonat.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupÜbersicht)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemÜberstundensaldo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMehrMinderBisHeute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1.ImageSource)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.textEditMehrMinderBisHeute);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.textEditSollStunden);
            this.layoutControl1.Controls.Add(this.textEditÜberstundensaldo);
            this.layoutControl1.Controls.Add(this.textEditMehrMinderStunden);
            this.layoutControl1.Controls.Add(this.textEditStunden);
            this.layoutControl1.Controls.Add(this.dateEditMonat);
            this.layoutControl1.Controls.Add(this.pivotGridControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-3212, 790, 1368, 1076);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(1077, 632);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // textEditMehrMinderBisHeute
            // 
            this.textEditMehrMinderBisHeute.Location = new System.Drawing.Point(229, 186);
            this.textEditMehrMinderBisHeute.Margin = new System.Windows.Forms.Padding(2);
            this.textEditMehrMinderBisHeute.MinimumSize = new System.Drawing.Size(100, 0);
            this.textEditMehrMinderBisHeute.Name = "textEditMehrMinderBisHeute";
            this.textEditMehrMinderBisHeute.Properties.ReadOnly = true;
            this.textEditMehrMinderBisHeute.Size = new System.Drawing.Size(100, 20);
            this.textEditMehrMinderBisHeute.StyleController = this.layoutControl1;
            this.textEditMehrMinderBisHeute.TabIndex = 16;
            // 
            // gridControl1
            // 
            this.gridControl1.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.gridControl1.Location = new System.Drawing.Point(367, 47);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Margin = new System.Windows.Forms.Padding(2);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(686, 561);
            this.gridControl1.TabIndex = 11;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.DetailHeight = 239;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsFilter.AllowAutoFilterConditionChange = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsFilter.AllowMRUFilterList = false;
            this.gridView1.OptionsFilter.InHeaderSearchMode = DevExpress.XtraGrid.Views.Grid.GridInHeaderSearchMode.Disabled;
            this.gridView1.OptionsFind.AllowFindPanel = false;
            this.gridView1.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // textEditSollStunden
            // 
            this.textEditSollStunden.Location = new System.Drawing.Point(229, 138);
            this.textEditSollStunden.Margin = new System.Windows.Forms.Padding(2);
            this.textEditSollStunden.MinimumSize = new System.Drawing.Size(100, 0);
            this.textEditSollStunden.Name = "textEditSollStunden";
            this.textEditSollStunden.Properties.ReadOnly = true;
            this.textEditSollStunden.Size = new System.Drawing.Size(100, 20);
            this.textEditSollStunden.StyleController = this.layoutControl1;
            this.textEditSollStunden.TabIndex = 10;
            // 
            // textEditÜberstundensaldo
            // 
            this.textEditÜberstundensaldo.Location = new System.Drawing.Point(229, 210);
            this.textEditÜberstundensaldo.Margin = new System.Windows.Forms.Padding(2);
            this.textEditÜberstundensaldo.MinimumSize = new System.Drawing.Size(100, 0);
            this.textEditÜberstundensaldo.Name = "textEditÜberstundensaldo";
            this.textEditÜberstundensaldo.Properties.ReadOnly = true;
            this.textEditÜberstundensaldo.Size = new System.Drawing.Size(100, 20);
            this.textEditÜberstundensaldo.StyleController = this.layoutControl1;
            this.textEditÜberstundensaldo.TabIndex = 9;
            // 
            // textEditMehrMinderStunden
            // 
            this.textEditMehrMinderStunden.Location = new System.Drawing.Point(229, 162);
            this.textEditMehrMinderStunden.Margin = new System.Windows.Forms.Padding(2);
            this.textEditMehrMinderStunden.MinimumSize = new System.Drawing.Size(100, 0);
            this.textEditMehrMinderStunden.Name = "textEditMehrMinderStunden";
            this.textEditMehrMinderStunden.Properties.ReadOnly = true;
            this.textEditMehrMinderStunden.Size = new System.Drawing.Size(100, 20);
            this.textEditMehrMinderStunden.StyleController = this.layoutControl1;
            this.textEditMehrMinderStunden.TabIndex = 8;
            // 
            // textEditStunden
            // 
            this.textEditStunden.Location = new System.Drawing.Point(229, 114);
            this.textEditStunden.Margin = new System.Windows.Forms.Padding(2);
            this.textEditStunden.MinimumSize = new System.Drawing.Size(100, 0);
            this.textEditStunden.Name = "textEditStunden";
            this.textEditStunden.Properties.ReadOnly = true;
            this.textEditStunden.Size = new System.Drawing.Size(100, 20);
            this.textEditStunden.StyleController = this.layoutControl1;
            this.textEditStunden.TabIndex = 7;
            // 
            // dateEditMonat
            // 
            this.dateEditMonat.EditValue = null;
            this.dateEditMonat.Location = new System.Drawing.Point(70, 45);
            this.dateEditMonat.Margin = new System.Windows.Forms.Padding(2);
            this.dateEditMonat.MaximumSize = new System.Drawing.Size(260, 0);
            this.dateEditMonat.MinimumSize = new System.Drawing.Size(117, 0);
            this.dateEditMonat.Name = "dateEditMonat";
            this.dateEditMonat.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dateEditMonat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditMonat.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditMonat.Properties.MaskSettings.Set("mask", "Y");
            this.dateEditMonat.Properties.UseMaskAsDisplayFormat = true;
            this.dateEditMonat.Properties.VistaCalendarViewStyle = DevExpress.XtraEditors.VistaCalendarViewStyle.YearView;
            this.dateEditMonat.Size = new System.Drawing.Size(259, 20);
            this.dateEditMonat.StyleController = this.layoutControl1;
            this.dateEditMonat.TabIndex = 6;
            // 
            // pivotGridControl1
            // 
            this.pivotGridControl1.Fields.AddRange(new DevExpress.XtraPivotGrid.PivotGridField[] {
            this.pivotGridFieldAuftragTätigkeit,
            this.pivotGridFieldDatum,
            this.pivotGridFieldStunden,
            this.pivotGridFieldIsTätigkeit,
            this.pivotGridFieldDatumWochenTag,
            this.pivotGridFieldTag});
            this.pivotGridControl1.OptionsData.DataProcessingEngine = DevExpress.XtraPivotGrid.PivotDataProcessingEngine.Optimized;
            this.pivotGridControl1.OptionsDataField.RowHeaderWidth = 67;
            this.pivotGridControl1.OptionsPrint.PrintColumnAreaOnEveryPage = true;
            this.pivotGridControl1.OptionsPrint.PrintColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridControl1.OptionsPrint.PrintDataHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridControl1.OptionsPrint.PrintFilterHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridControl1.OptionsPrint.PrintRowAreaOnEveryPage = true;
            this.pivotGridControl1.OptionsPrint.PrintRowHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridControl1.OptionsView.RowTreeOffset = 14;
            this.pivotGridControl1.OptionsView.RowTreeWidth = 67;
            this.pivotGridControl1.OptionsView.ShowColumnTotals = false;
            this.pivotGridControl1.OptionsView.ShowTotalsForSingleValues = true;
            this.pivotGridControl1.Location = new System.Drawing.Point(367, 47);
            this.pivotGridControl1.Margin = new System.Windows.Forms.Padding(2);
            this.pivotGridControl1.Name = "pivotGridControl1";
            this.pivotGridControl1.Size = new System.Drawing.Size(686, 561);
            this.pivotGridControl1.TabIndex = 4;
            // 
            // pivotGridFieldAuftragTätigkeit
            // 
            this.pivotGridFieldAuftragTätigkeit.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridFieldAuftragTätigkeit.AreaIndex = 1;
            this.pivotGridFieldAuftragTätigkeit.Caption = "Auftrag/Sonstiges";
            dataSourceColumnBinding25.ColumnName = "Auftrag/Sonstiges";
            this.pivotGridFieldAuftragTätigkeit.DataBinding = dataSourceColumnBinding25;
            this.pivotGridFieldAuftragTätigkeit.GrandTotalText = "Summe";
            this.pivotGridFieldAuftragTätigkeit.MinWidth = 13;
            this.pivotGridFieldAuftragTätigkeit.Name = "pivotGridFieldAuftragTätigkeit";
            this.pivotGridFieldAuftragTätigkeit.Width = 67;
            // 
            // pivotGridFieldDatum
            // 
            this.pivotGridFieldDatum.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.pivotGridFieldDatum.AreaIndex = 0;
            this.pivotGridFieldDatum.Caption = "Datum";
            this.pivotGridFieldDatum.CellFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dataSourceColumnBinding26.ColumnName = "Datum";
            this.pivotGridFieldDatum.DataBinding = dataSourceColumnBinding26;
            this.pivotGridFieldDatum.MinWidth = 13;
            this.pivotGridFieldDatum.Name = "pivotGridFieldDatum";
            this.pivotGridFieldDatum.Options.AllowExpand = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridFieldDatum.Options.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridFieldDatum.TopValueShowOthers = true;
            this.pivotGridFieldDatum.ValueFormat.FormatString = "ddd\\nd";
            this.pivotGridFieldDatum.ValueFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.pivotGridFieldDatum.Visible = false;
            this.pivotGridFieldDatum.Width = 67;
            // 
            // pivotGridFieldStunden
            // 
            this.pivotGridFieldStunden.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.pivotGridFieldStunden.AreaIndex = 0;
            this.pivotGridFieldStunden.Caption = "Stunden";
            this.pivotGridFieldStunden.CellFormat.FormatString = "0.00";
            this.pivotGridFieldStunden.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            dataSourceColumnBinding27.ColumnName = "Stunden";
            this.pivotGridFieldStunden.DataBinding = dataSourceColumnBinding27;
            this.pivotGridFieldStunden.GrandTotalText = "Summe";
            this.pivotGridFieldStunden.MinWidth = 13;
            this.pivotGridFieldStunden.Name = "pivotGridFieldStunden";
            this.pivotGridFieldStunden.Width = 67;
            // 
            // pivotGridFieldIsTätigkeit
            // 
            this.pivotGridFieldIsTätigkeit.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.pivotGridFieldIsTätigkeit.AreaIndex = 0;
            this.pivotGridFieldIsTätigkeit.Caption = "Tätigkeit";
            dataSourceColumnBinding28.ColumnName = "Tätigkeit";
            this.pivotGridFieldIsTätigkeit.DataBinding = dataSourceColumnBinding28;
            this.pivotGridFieldIsTätigkeit.GrandTotalText = "Summe";
            this.pivotGridFieldIsTätigkeit.MinWidth = 13;
            this.pivotGridFieldIsTätigkeit.Name = "pivotGridFieldIsTätigkeit";
            this.pivotGridFieldIsTätigkeit.Width = 67;
            // 
            // pivotGridFieldDatumWochenTag
            // 
            this.pivotGridFieldDatumWochenTag.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.pivotGridFieldDatumWochenTag.AreaIndex = 0;
            this.pivotGridFieldDatumWochenTag.Caption = "Wochentag";
            dataSourceColumnBinding29.ColumnName = "Datum";
            this.pivotGridFieldDatumWochenTag.DataBinding = dataSourceColumnBinding29;
            this.pivotGridFieldDatumWochenTag.Name = "pivotGridFieldDatumWochenTag";
            this.pivotGridFieldDatumWochenTag.Options.AllowExpand = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridFieldDatumWochenTag.ValueFormat.FormatString = "ddd";
            this.pivotGridFieldDatumWochenTag.ValueFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            // 
            // pivotGridFieldTag
            // 
            this.pivotGridFieldTag.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.pivotGridFieldTag.AreaIndex = 1;
            this.pivotGridFieldTag.Caption = "Tag";
            dataSourceColumnBinding17.ColumnName = "Datum";
            this.pivotGridFieldTag.DataBinding = dataSourceColumnBinding17;
            this.pivotGridFieldTag.Name = "pivotGridFieldTag";
            this.pivotGridFieldTag.Options.AllowExpand = DevExpress.Utils.DefaultBoolean.False;
            this.pivotGridFieldTag.ValueFormat.FormatString = "dd";
            this.pivotGridFieldTag.ValueFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1,
            this.emptySpaceItem1,
            this.splitterItem1,
            this.layoutControlGroup4,
            this.layoutControlGroup6});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1077, 632);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(343, 0);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroupÜbersicht;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(714, 612);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupÜbersicht,
            this.layoutControlGroupDetails});
            // 
            // layoutControlGroupÜbersicht
            // 
            this.layoutControlGroupÜbersicht.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6});
            this.layoutControlGroupÜbersicht.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupÜbersicht.Name = "layoutControlGroupÜbersicht";
            this.layoutControlGroupÜbersicht.Size = new System.Drawing.Size(690, 565);
            this.layoutControlGroupÜbersicht.Text = "Übersicht";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.gridControl1;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(690, 565);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlGroupDetails
            // 
            this.layoutControlGroupDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroupDetails.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupDetails.Name = "layoutControlGroupDetails";
            this.layoutControlGroupDetails.Size = new System.Drawing.Size(690, 565);
            this.layoutControlGroupDetails.Text = "Details";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.pivotGridControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(690, 565);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 234);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(333, 378);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHide = false;
            this.splitterItem1.FixedStyle = DevExpress.XtraLayout.SplitterItemFixedStyles.LeftTop;
            this.splitterItem1.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem1.Location = new System.Drawing.Point(333, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 612);
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.layoutControlGroup4.Size = new System.Drawing.Size(333, 69);
            this.layoutControlGroup4.Text = "Filter";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.dateEditMonat;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(309, 24);
            this.layoutControlItem3.Text = "Monat:";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(34, 13);
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem7,
            this.layoutControlItem5,
            this.layoutControlItemÜberstundensaldo,
            this.layoutControlItemMehrMinderBisHeute});
            this.layoutControlGroup6.Location = new System.Drawing.Point(0, 69);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.layoutControlGroup6.Size = new System.Drawing.Size(333, 165);
            this.layoutControlGroup6.Text = "Stunden";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.textEditStunden;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(309, 24);
            this.layoutControlItem4.Text = "Stunden:";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(193, 13);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.textEditSollStunden;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(309, 24);
            this.layoutControlItem7.Text = "Sollstunden:";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(193, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.textEditMehrMinderStunden;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(309, 24);
            this.layoutControlItem5.Text = "Mehr-/Minderstunden:";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(193, 13);
            // 
            // layoutControlItemÜberstundensaldo
            // 
            this.layoutControlItemÜberstundensaldo.Control = this.textEditÜberstundensaldo;
            this.layoutControlItemÜberstundensaldo.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItemÜberstundensaldo.Name = "layoutControlItemÜberstundensaldo";
            this.layoutControlItemÜberstundensaldo.Size = new System.Drawing.Size(309, 24);
            this.layoutControlItemÜberstundensaldo.Text = "Überstundensaldo (Stand: 01.01.2022):";
            this.layoutControlItemÜberstundensaldo.TextSize = new System.Drawing.Size(193, 13);
            // 
            // layoutControlItemMehrMinderBisHeute
            // 
            this.layoutControlItemMehrMinderBisHeute.Control = this.textEditMehrMinderBisHeute;
            this.layoutControlItemMehrMinderBisHeute.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItemMehrMinderBisHeute.Name = "layoutControlItemMehrMinderBisHeute";
            this.layoutControlItemMehrMinderBisHeute.Size = new System.Drawing.Size(309, 24);
            this.layoutControlItemMehrMinderBisHeute.Text = "Mehr-/Minderstunden bis heute:";
            this.layoutControlItemMehrMinderBisHeute.TextSize = new System.Drawing.Size(193, 13);
            // 
            // sharedImageCollection1
            // 
            this.sharedImageCollection1.ImageSource.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("sharedImageCollection1.ImageSource.ImageStream")));
            this.sharedImageCollection1.ImageSource.RegisterAssemblies(new string[] {
            "VELVORA.Ressource"});
            this.sharedImageCollection1.ImageSource.InsertImage(1, "Document-Add_16x16.png", "VELVORA.Ressource.Icons._16x16.Document-Add_16x16.png", 0);
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(0, "Document-Add_16x16.png");
            this.sharedImageCollection1.ImageSource.InsertImage(1, "Preview_16x16.png", "VELVORA.Ressource.Icons._16x16.Preview_16x16.png", 1);
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(1, "Preview_16x16.png");
            this.sharedImageCollection1.ParentControl = this;
            // 
            // autoGridColumnInitializer1
            // 
            this.autoGridColumnInitializer1.GridControl = this.gridControl1;
            // 
            // StundennachweisControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "StundennachweisControl";
            this.Size = new System.Drawing.Size(1077, 632);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEditMehrMinderBisHeute.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSollStunden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditÜberstundensaldo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMehrMinderStunden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStunden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditMonat.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditMonat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupÜbersicht)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemÜberstundensaldo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMehrMinderBisHeute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1.ImageSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

/*
 * Runs a dialog for checking bank statement rows from a CSV file before they are imported. The
 * injected controller owns all data: its header properties (account, document number, date) are
 * bound to editors, and its DataSource fills the grid. The constructor wires commands, the
 * filtered account lookup and the grid events, and the first Load runs Bind once, which binds
 * fields, preloads a preset account, attaches the grid data and then validates. Editing the
 * invoice column lets the controller fill the rest of that row, and a checkbox narrows the grid to
 * rows with errors. When the controller raises StartBulkImport, the dialog returns OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Eingangsrechnung.Forms;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Kontoauszüge.Forms
{
    public class CsvKontoauszügeForms : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Built in the constructor with ConfigureBuilder, and used again in Bind to reach the
        /// "GBKonto" loader, so it must exist before Load fires.
        /// </summary>
        private readonly WrapperControlEditorAttacher attacher;
        /// <summary>
        /// Source of every bound header property, the grid's rows, the import command and the row
        /// operations (copy, fill from invoice, validate).
        /// </summary>
        private readonly CsvKontoauszügeController controller;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private EditorWrapperControl editorWrapperControlKonto;
        private DevExpress.XtraEditors.TextEdit textEditBelegNr;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRechnung;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAuftrag;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAdresse;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSoll;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIst;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnText;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGegenkonto;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private GBDateTimePicker dateEditDatum;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonImport;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemlinks;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupButtons;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemImport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemrechts;
        /// <summary>
        /// Shows the Text column as HTML and hides the caret while it is read-only.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit1;
        /// <summary>
        /// Attached to gridControl1 in InitializeComponent. Its lookup editors are refreshed by
        /// name after an invoice is picked.
        /// </summary>
        private AutoGridColumnInitializer autoGridColumnInitializer2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNr;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        /// <summary>
        /// Read by GridView1_CustomRowFilter on every filter pass, so its state decides whether
        /// only error rows are shown.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDatum;
        /// <summary>
        /// Holds the checkbox at the bottom left. Together with emptySpaceItemrechts, it frames the
        /// centered button group.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEingangsrechnung;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUstSchlüssel;

        /// <summary>
        /// InitializeComponent must run first, because every later step uses the controls it
        /// creates. The lambdas and initializers below capture the controller parameter, which is
        /// the same object stored in the field.
        /// </summary>
        public CsvKontoauszügeForms(CsvKontoauszügeController controller)
        {
            InitializeComponent();
            this.controller = controller;

            // Keeps the import and cancel buttons centered between the checkbox group and the
            // right empty space when the form is resized.
            new CenterLayoutItemInitializer(this, layoutControlGroup3, emptySpaceItemrechts);

            // Ties the Import button to controller.ImportCommand, so the button does not call the
            // controller directly.
            var importInitializer = new ButtonCommandInitializer(simpleButtonImport, controller.ImportCommand, null);
            // Lets rows of gridView1 be deleted from the keyboard.
            var initialzier = new GridControlDeleteRowsByKeyInitializer(gridControl1, gridView1, null);
            // Registers the grid and layout for per-user saved settings and hooks
            // Controller_Restored, which reapplies the fixed grid options.
            InitSettings();

            // Set DialogResult before Hide so the caller sees OK and can run the bulk import. The
            // form is hidden here, not disposed.
            controller.StartBulkImport += (_, __) =>
            {
                DialogResult = DialogResult.OK;
                Hide();
            };
            // On a modal form, setting DialogResult alone closes it and returns Cancel.
            simpleButtonCancel.Click += (_, __) => DialogResult = DialogResult.Cancel;

            void ConfigureBuilder(Autofac.ContainerBuilder builder)
            {
                // The registration is named "GBKonto", matching
                // editorWrapperControlKonto.ResolveName. This is how that editor picks up the
                // bank-account-only KontoFilter and the hidden columns.
                builder.Register(c =>
                {
                    var configurator = c.Resolve<DefaultLookUpEditConfigurator>();
                    // Wraps the existing find filter rather than replacing it, and narrows the
                    // lookup to accounts of type Bank.
                    configurator.FindFilter = new KontoFilter(configurator.FindFilter, KontoTyp.Bank, true, true);
                    // These two fields stay loaded but are not shown as columns in the account
                    // lookup.
                    configurator.HiddenFields.AddRange(["NAME", "#KONTOTYP"]);
                    return configurator;

                })
                .Named<IRepositoryItemConfigurator>("GBKonto") //Filter Konten
                .Named<IRepositoryItemConfigurator>("BaseGBKonto");
            }
            // ConfigureBuilder is handed to the attacher here, so the named configurator must be
            // registered before AttachEditor resolves the editor.
            attacher = new WrapperControlEditorAttacher(this, ConfigureBuilder);
            // Resolves the configurator by the editor's ResolveName "GBKonto", which
            // ConfigureBuilder has just registered.
            attacher.AttachEditor(editorWrapperControlKonto);

            // With ActiveLoaderFilter on, lookup columns load through filtered loaders.
            // RefreshRepositoryItemFor below relies on this.
            autoGridColumnInitializer2.ActiveLoaderFilter = true;
            gridView1.CellValueChanged += FillFieldsOnCellValueChanged;
            gridView1.PopupMenuShowing += GridView1_PopupMenuShowing;
            // Works together with the checkbox handler below, which forces the grid to evaluate
            // this filter again.
            gridView1.CustomRowFilter += GridView1_CustomRowFilter;
            // RefreshData re-runs CustomRowFilter for every row, so the checkbox takes effect at
            // once in both directions.
            checkEdit1.CheckedChanged += (_, __) => gridView1.RefreshData();

            // Bind is deferred from the constructor to the first Load of the form.
            Load += CsvKontoauszügeForms_Load_Bind;
        }

        private void CsvKontoauszügeForms_Load_Bind(object sender, EventArgs e)
        {
            // Unsubscribe first so Bind runs only once, even if Load is raised again for this
            // instance.
            Load -= CsvKontoauszügeForms_Load_Bind;
            Bind();
        }

        private void GridView1_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            if (checkEdit1.Checked)
            {
                // Only the Checked case is handled. While unchecked, Handled stays false and the
                // grid's own filtering decides visibility. The cast assumes the grid is bound to a
                // DataView, which Bind sets up via controller.DataSource.
                var dv = (DataView)((GridView)sender).DataSource;
                // A row stays visible only if its DataRow carries an error, so the rows marked as
                // faulty can be reviewed on their own.
                e.Visible = dv[e.ListSourceRow].Row.HasErrors;
                // Without Handled set to true, the grid would ignore e.Visible and apply its own
                // filter instead.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Saved settings are keyed by the form GUID and GBForm.UserID, so each user restores their
        /// own grid and layout.
        /// </summary>
        private void InitSettings()
        {
            var formSettingsInitializer = new FormSettingsInitializer(this, ml.ml_string(12459, "Kontoauszüge CsvImport"), "751BBC0A-3D40-4AFA-94E8-A26D0E70FC83", GBDB.Instance, GBForm.UserID);
            // The grid and the layout are stored as separate items under their own keys, so one
            // can be restored without the other.
            formSettingsInitializer.SettingsController.SettingItemProvider.Add(gridControl1, "69FD3136-499B-422C-8996-711D8DCEF250", "Grid");
            formSettingsInitializer.SettingsController.SettingItemProvider.Add(layoutControl1, "5B9B88B1-CB72-4466-915C-8C4D8F9FE5B0", "Layout");
            formSettingsInitializer.SettingsController.Restored += Controller_Restored;
        }

        // Spezielles Problem: Nach Wiederherstellung war "EmptyValue" genau in der NewRow-Zeile, mulit select und cell merge off fixt das weil der "Typ" bekannt ist
        private void Controller_Restored(object sender, EventArgs e)
        {
            // These options come after a settings restore because the restore overwrites them.
            // Setting them here keeps them fixed whatever layout the user had saved.
            gridView1.OptionsView.AllowCellMerge = false;
            // Row multi-select is kept on, although the copy action only acts on the focused row.
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
        }

        /// <summary>
        /// Only the row context menu is replaced. Column, group and other grid menus keep their
        /// defaults.
        /// </summary>
        private void GridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Row)
            {
                // The grid's default row menu is replaced entirely, so copying is the only row
                // action offered.
                e.Menu.Items.Clear();
                // The caption comes from ml_string with id 12460, with the German text as
                // fallback.
                var item = new DevExpress.Utils.Menu.DXMenuItem(ml.ml_string(12460, "Zeile kopieren"), ZeileKopierenOnClick);
                e.Menu.Items.Add(item);
            }
        }

        private void ZeileKopierenOnClick(object sender, EventArgs e)
        {
            // This copies the focused row only. With multi-select enabled, the other selected rows
            // are ignored.
            var row = gridView1.GetDataRow(gridView1.FocusedRowHandle);
            // The copy itself is done by the controller. The form only chooses which DataRow to
            // pass.
            controller.CopyRow(row);
        }

        private void FillFieldsOnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only a change in the invoice column triggers this. The controller fills the
            // dependent fields of the row from the invoice.
            if (e.Column == gridColumnRechnung)
            {
                var row = gridView1.GetDataRow(e.RowHandle);
                // This receives the whole DataRow, not just the changed cell, so the controller
                // can set several columns at once.
                controller.SetRechnungsFieldsIn(row);
                // Order and address lookups are refreshed after the row is filled, so their
                // editors reflect the values the controller just set.
                autoGridColumnInitializer2.RefreshRepositoryItemFor("GBAuftrag");
                autoGridColumnInitializer2.RefreshRepositoryItemFor("GBAdresse");
            }

        }

        private void Bind()
        {
            // "EditValue" is the default property. The BindTo calls below also name it explicitly.
            var binder = new ControlDataBinder(controller, "EditValue");
            // With DataSourceNullValue set to null, emptying the editor writes null into KontoId
            // rather than keeping the old value.
            _ = editorWrapperControlKonto.Edit.DataBindings.Add("EditValue"
                , controller
                , nameof(CsvKontoauszügeController.KontoId)
                , true
                , DataSourceUpdateMode.OnPropertyChanged)
                .DataSourceNullValue = null;

            // When no account is preset, the lookup stays unfiltered and loads on demand.
            if (controller.KontoId.HasValue)
            {
                // Reload the Konto lookup with only the already selected id, so the editor can
                // show that account at once. The clear beforehand drops any ids left over from
                // earlier filters.
                var model = (FilterModel)attacher.RepositoryAdapter.GetLoader("GBKonto").Model;
                model.QueryBuilder.IDFilter.Clear();
                // The nullable id is turned into text for the filter, so a KontoId of 42 becomes
                // "42".
                _ = model.QueryBuilder.IDFilter.Add(controller.KontoId.ToString());
                model.Invalidate();
                // Loading runs only after Invalidate, so the loader requests data with the new ID
                // filter.
                attacher.RepositoryAdapter.LoadData();
            }

            binder.BindTo(textEditBelegNr, nameof(CsvKontoauszügeController.BelegNr), "EditValue");
            binder.BindTo(dateEditDatum, nameof(CsvKontoauszügeController.Datum), "EditValue");

            // GridView1_CustomRowFilter casts the view's DataSource to DataView, so this must
            // supply a DataView-backed source.
            gridControl1.DataSource = controller.DataSource;

            // Validation runs only after the grid has its data source, so any row errors it sets
            // can drive the error filter and the error icons.
            controller.Validate();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes components only for an explicit dispose. Finalizer calls go straight to the
            // base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The red row rule marks a row when Soll differs from a
        /// positive Ist, or when both #Rechnung and #Konto#Gegenkonto are empty. The Soll and Ist
        /// footers use "#.##", so a sum of 1234.5 shows as "∑=1234.5" and a sum of 0 shows as just
        /// "∑=". The new-item row sits at the bottom of the grid. The "Nr" count appears both in
        /// the footer and as a group summary.
        /// </summary>
        private void InitializeComponent()
        {
            var gridFormatRule1 = new DevExpress.XtraGrid.GridFormatRule();
            var formatConditionRuleExpression1 = new DevExpress.XtraEditors.FormatConditionRuleExpression();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonImport = new DevExpress.XtraEditors.SimpleButton();
            dateEditDatum = new GBDateTimePicker();
            editorWrapperControlKonto = new EditorWrapperControl();
            textEditBelegNr = new DevExpress.XtraEditors.TextEdit();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new GridView();
            gridColumnNr = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnDatum = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnRechnung = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnAuftrag = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnAdresse = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnSoll = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnIst = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnText = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemRichTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit();
            gridColumnGegenkonto = new DevExpress.XtraGrid.Columns.GridColumn();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupButtons = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItemImport = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItemrechts = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItemlinks = new DevExpress.XtraLayout.EmptySpaceItem();
            autoGridColumnInitializer2 = new AutoGridColumnInitializer();
            gridColumnEingangsrechnung = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnUstSchlüssel = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditBelegNr.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemRichTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupButtons).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemImport).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItemrechts).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItemlinks).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(checkEdit1);
            layoutControl1.Controls.Add(simpleButtonCancel);
            layoutControl1.Controls.Add(simpleButtonImport);
            layoutControl1.Controls.Add(dateEditDatum);
            layoutControl1.Controls.Add(editorWrapperControlKonto);
            layoutControl1.Controls.Add(textEditBelegNr);
            layoutControl1.Controls.Add(gridControl1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(826, 394, 379, 350);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(1430, 692);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // checkEdit1
            // 
            checkEdit1.Location = new System.Drawing.Point(12, 658);
            checkEdit1.Name = "checkEdit1";
            checkEdit1.Properties.Caption = "Nur Zeilen mit Fehlersymbol zeigen";
            checkEdit1.Size = new System.Drawing.Size(226, 19);
            checkEdit1.StyleController = layoutControl1;
            checkEdit1.TabIndex = 11;
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.Location = new System.Drawing.Point(668, 658);
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.Size = new System.Drawing.Size(123, 22);
            simpleButtonCancel.StyleController = layoutControl1;
            simpleButtonCancel.TabIndex = 9;
            simpleButtonCancel.Text = "Abbruch";
            // 
            // simpleButtonImport
            // 
            simpleButtonImport.Location = new System.Drawing.Point(538, 658);
            simpleButtonImport.Name = "simpleButtonImport";
            simpleButtonImport.Size = new System.Drawing.Size(126, 22);
            simpleButtonImport.StyleController = layoutControl1;
            simpleButtonImport.TabIndex = 8;
            simpleButtonImport.Text = "Import";
            // 
            // dateEditDatum
            // 
            dateEditDatum.Location = new System.Drawing.Point(70, 42);
            dateEditDatum.Name = "dateEditDatum";
            dateEditDatum.Size = new System.Drawing.Size(262, 20);
            dateEditDatum.StyleController = layoutControl1;
            dateEditDatum.TabIndex = 7;
            // 
            // editorWrapperControlKonto
            // 
            editorWrapperControlKonto.Location = new System.Drawing.Point(70, 66);
            editorWrapperControlKonto.Name = "editorWrapperControlKonto";
            editorWrapperControlKonto.Size = new System.Drawing.Size(262, 13);
            editorWrapperControlKonto.ResolveName = "GBKonto";
            editorWrapperControlKonto.TabIndex = 6;
            // 
            // textEditBelegNr
            // 
            textEditBelegNr.Location = new System.Drawing.Point(70, 83);
            textEditBelegNr.Name = "textEditBelegNr";
            textEditBelegNr.Size = new System.Drawing.Size(262, 20);
            textEditBelegNr.StyleController = layoutControl1;
            textEditBelegNr.TabIndex = 5;
            // 
            // gridControl1
            // 
            gridControl1.Location = new System.Drawing.Point(12, 119);
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemRichTextEdit1 });
            gridControl1.Size = new System.Drawing.Size(1406, 535);
            gridControl1.TabIndex = 4;
            gridControl1.ViewCollection.AddRange(new BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                gridColumnNr,
                gridColumnDatum,
                gridColumnRechnung,
                gridColumnAuftrag,
                gridColumnAdresse,
                gridColumnSoll,
                gridColumnIst,
                gridColumnText,
                gridColumnGegenkonto,
                gridColumnEingangsrechnung,
                gridColumnUstSchlüssel });
            gridFormatRule1.ApplyToRow = true;
            gridFormatRule1.Name = "Format0";
            formatConditionRuleExpression1.Expression = "([Soll] != [Ist] AND [Ist]>0) Or ([#Rechnung] == ? And [#Konto#Gegenkonto] == ?)";
            formatConditionRuleExpression1.PredefinedName = "Red Fill";
            gridFormatRule1.Rule = formatConditionRuleExpression1;
            gridView1.FormatRules.Add(gridFormatRule1);
            gridView1.GridControl = gridControl1;
            gridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
                new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "Nr", null, "(Anzahl {0:n0})") });
            gridView1.Name = "gridView1";
            gridView1.OptionsMenu.ShowGroupSummaryEditorItem = true;
            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            gridView1.OptionsView.RowAutoHeight = true;
            gridView1.OptionsView.ShowFooter = true;
            // 
            // gridColumnNr
            // 
            gridColumnNr.Caption = "Nr";
            gridColumnNr.FieldName = "Nr";
            gridColumnNr.Name = "gridColumnNr";
            gridColumnNr.OptionsColumn.ReadOnly = true;
            gridColumnNr.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
                new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "Nr", "{0}") });
            gridColumnNr.Visible = true;
            gridColumnNr.VisibleIndex = 0;
            gridColumnNr.Width = 50;
            // 
            // gridColumnDatum
            // 
            gridColumnDatum.Caption = "Datum";
            gridColumnDatum.FieldName = "Datum";
            gridColumnDatum.Name = "gridColumnDatum";
            gridColumnDatum.Visible = true;
            gridColumnDatum.VisibleIndex = 1;
            // 
            // gridColumnRechnung
            // 
            gridColumnRechnung.Caption = "Rechnung";
            gridColumnRechnung.FieldName = "#Rechnung";
            gridColumnRechnung.Name = "gridColumnRechnung";
            gridColumnRechnung.Visible = true;
            gridColumnRechnung.VisibleIndex = 2;
            gridColumnRechnung.Width = 117;
            // 
            // gridColumnAuftrag
            // 
            gridColumnAuftrag.Caption = "Auftrag";
            gridColumnAuftrag.FieldName = "#Auftrag";
            gridColumnAuftrag.Name = "gridColumnAuftrag";
            gridColumnAuftrag.Visible = true;
            gridColumnAuftrag.VisibleIndex = 3;
            gridColumnAuftrag.Width = 135;
            // 
            // gridColumnAdresse
            // 
            gridColumnAdresse.Caption = "Adresse";
            gridColumnAdresse.FieldName = "#Adresse";
            gridColumnAdresse.Name = "gridColumnAdresse";
            gridColumnAdresse.Visible = true;
            gridColumnAdresse.VisibleIndex = 4;
            gridColumnAdresse.Width = 165;
            // 
            // gridColumnSoll
            // 
            gridColumnSoll.Caption = "Soll";
            gridColumnSoll.FieldName = "Soll";
            gridColumnSoll.Name = "gridColumnSoll";
            gridColumnSoll.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
                new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Soll", "∑={0:#.##}") });
            gridColumnSoll.Visible = true;
            gridColumnSoll.VisibleIndex = 5;
            gridColumnSoll.Width = 105;
            // 
            // gridColumnIst
            // 
            gridColumnIst.Caption = "Ist";
            gridColumnIst.FieldName = "Ist";
            gridColumnIst.Name = "gridColumnIst";
            gridColumnIst.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
                new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Ist", "∑={0:#.##}") });
            gridColumnIst.Visible = true;
            gridColumnIst.VisibleIndex = 6;
            gridColumnIst.Width = 94;
            // 
            // gridColumnText
            // 
            gridColumnText.Caption = "Text";
            gridColumnText.ColumnEdit = repositoryItemRichTextEdit1;
            gridColumnText.FieldName = "Text";
            gridColumnText.Name = "gridColumnText";
            gridColumnText.Visible = true;
            gridColumnText.VisibleIndex = 7;
            gridColumnText.Width = 288;
            // 
            // repositoryItemRichTextEdit1
            // 
            repositoryItemRichTextEdit1.DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
            repositoryItemRichTextEdit1.Name = "repositoryItemRichTextEdit1";
            repositoryItemRichTextEdit1.ShowCaretInReadOnly = false;
            // 
            // gridColumnGegenkonto
            // 
            gridColumnGegenkonto.Caption = "Gegenkonto";
            gridColumnGegenkonto.FieldName = "#Konto#Gegenkonto";
            gridColumnGegenkonto.Name = "gridColumnGegenkonto";
            gridColumnGegenkonto.Visible = true;
            gridColumnGegenkonto.VisibleIndex = 8;
            gridColumnGegenkonto.Width = 184;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem1,
                layoutControlGroupButtons,
                emptySpaceItemrechts,
                layoutControlGroup2,
                layoutControlGroup3 });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(1430, 692);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = gridControl1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 107);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(1410, 539);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroupButtons
            // 
            layoutControlGroupButtons.GroupBordersVisible = false;
            layoutControlGroupButtons.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItemImport,
                layoutControlItemCancel });
            layoutControlGroupButtons.Location = new System.Drawing.Point(526, 646);
            layoutControlGroupButtons.Name = "layoutControlGroupButtons";
            layoutControlGroupButtons.Size = new System.Drawing.Size(257, 26);
            // 
            // layoutControlItemImport
            // 
            layoutControlItemImport.Control = simpleButtonImport;
            layoutControlItemImport.Location = new System.Drawing.Point(0, 0);
            layoutControlItemImport.MaxSize = new System.Drawing.Size(130, 26);
            layoutControlItemImport.MinSize = new System.Drawing.Size(130, 26);
            layoutControlItemImport.Name = "layoutControlItemImport";
            layoutControlItemImport.Size = new System.Drawing.Size(130, 26);
            layoutControlItemImport.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItemImport.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItemImport.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            layoutControlItemCancel.Control = simpleButtonCancel;
            layoutControlItemCancel.Location = new System.Drawing.Point(130, 0);
            layoutControlItemCancel.MaxSize = new System.Drawing.Size(127, 26);
            layoutControlItemCancel.MinSize = new System.Drawing.Size(127, 26);
            layoutControlItemCancel.Name = "layoutControlItemCancel";
            layoutControlItemCancel.Size = new System.Drawing.Size(127, 26);
            layoutControlItemCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItemCancel.TextVisible = false;
            // 
            // emptySpaceItemrechts
            // 
            emptySpaceItemrechts.AllowHotTrack = false;
            emptySpaceItemrechts.Location = new System.Drawing.Point(783, 646);
            emptySpaceItemrechts.Name = "emptySpaceItemrechts";
            emptySpaceItemrechts.Size = new System.Drawing.Size(627, 26);
            emptySpaceItemrechts.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.ExpandButtonVisible = true;
            layoutControlGroup2.ExpandOnDoubleClick = true;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem4,
                layoutControlItem3,
                layoutControlItem2,
                emptySpaceItem1 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(1410, 107);
            layoutControlGroup2.Text = "Bankkonto";
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = dateEditDatum;
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(312, 24);
            layoutControlItem4.Text = "Datum:";
            layoutControlItem4.TextSize = new System.Drawing.Size(43, 13);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = editorWrapperControlKonto;
            layoutControlItem3.Location = new System.Drawing.Point(0, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(312, 17);
            layoutControlItem3.Text = "Nummer:";
            layoutControlItem3.TextSize = new System.Drawing.Size(43, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = textEditBelegNr;
            layoutControlItem2.Location = new System.Drawing.Point(0, 41);
            layoutControlItem2.MaxSize = new System.Drawing.Size(312, 24);
            layoutControlItem2.MinSize = new System.Drawing.Size(312, 24);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(312, 24);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.Text = "Belegnr:";
            layoutControlItem2.TextSize = new System.Drawing.Size(43, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(312, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(1074, 65);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.GroupBordersVisible = false;
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem6,
                emptySpaceItemlinks });
            layoutControlGroup3.Location = new System.Drawing.Point(0, 646);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Size = new System.Drawing.Size(526, 26);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = checkEdit1;
            layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(230, 26);
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItemlinks
            // 
            emptySpaceItemlinks.AllowHotTrack = false;
            emptySpaceItemlinks.Location = new System.Drawing.Point(230, 0);
            emptySpaceItemlinks.Name = "emptySpaceItemlinks";
            emptySpaceItemlinks.Size = new System.Drawing.Size(296, 26);
            emptySpaceItemlinks.TextSize = new System.Drawing.Size(0, 0);
            // 
            // autoGridColumnInitializer2
            // 
            autoGridColumnInitializer2.GridControl = gridControl1;
            // 
            // gridColumnEingangsrechnung
            // 
            gridColumnEingangsrechnung.Caption = "Eingangsrechnung";
            gridColumnEingangsrechnung.FieldName = "#Eingangsrechnung";
            gridColumnEingangsrechnung.Name = "gridColumnEingangsrechnung";
            gridColumnEingangsrechnung.Visible = true;
            gridColumnEingangsrechnung.VisibleIndex = 9;
            gridColumnEingangsrechnung.Width = 164;
            // 
            // gridColumnUstSchlüssel
            // 
            gridColumnUstSchlüssel.Caption = "UstSchlüssel";
            gridColumnUstSchlüssel.FieldName = "UstSchlüssel";
            gridColumnUstSchlüssel.Name = "gridColumnUstSchlüssel";
            gridColumnUstSchlüssel.Visible = true;
            gridColumnUstSchlüssel.VisibleIndex = 10;
            // 
            // CsvKontoauszügeForms
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1430, 692);
            Controls.Add(layoutControl1);
            Name = "CsvKontoauszügeForms";
            Text = "Kontoauszüge erfassen über CSV";
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditBelegNr.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemRichTextEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupButtons).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemImport).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItemrechts).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItemlinks).EndInit();
            ResumeLayout(false);
        }
    }
}

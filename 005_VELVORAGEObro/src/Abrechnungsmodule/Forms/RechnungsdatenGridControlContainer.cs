/*
 * Hosts a grid of billing-data rows supplied by a RechnungsdatenTableHelper, where only the
 * Auswahl column is editable and rows cannot be deleted. When Init receives a helper that differs
 * from the current one, it drops the old helper's events, rebuilds the grid from the new DataTable
 * and subscribes to DatenChanged and TableRefreshed. The article loader is refreshed in either
 * case. During a row update, RowUpdating empties the list of changed rows, DatenChanged fills it,
 * and RowUpdated passes each collected row to ZuweisenBerechnung and can rebuild the billing-type
 * list. The column layout is kept through the ISettings Settings property.
 */
using Autofac;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.XtraGrid;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    public partial class RechnungsdatenGridControlContainer : DevExpress.XtraEditors.XtraUserControl, ISettings
    {
        /// <summary>
        /// Rows reported by DatenChanged since the last RowUpdating. A row changed in several
        /// columns is added once per change, so it is processed that many times.
        /// </summary>
        private List<DataRow> updatedRows = new List<DataRow>();
        /// <summary>
        /// Holds the view layout: InitGrid applies it to freshly built columns, and Settings reads
        /// and writes it.
        /// </summary>
        private GridSettingsStore settingsStore = new GridSettingsStore();

        /// <summary>
        /// Outside design mode, registers the IoC services on the column manager's container,
        /// localizes captions through the resource manager and sets the precision initializer.
        /// </summary>
        public RechnungsdatenGridControlContainer()
        {
            InitializeComponent();
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                IoC.Register(autoGridColumnManager.ContainerBuilder, true);
                autoGridColumnManager.ContainerBuilder.Register<IColumnCaption>(c =>
                            new ColumnCaptionLocalizer(GBBasisListe.ColumnNameResourceManager));
                autoGridColumnManager.InitGridColumnManager = InitGridPrecisionFields.InitGridColumnManager;
                ZeilenDürfenNichtGelöschtWerden();
            }
        }

        private void ZeilenDürfenNichtGelöschtWerden()
        {
            gridView3.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
        }

        public CustomGridControl GridControl
        {
            get { return gridControl; }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool AuswahlReadonly
        {
            // Reports false when there is no Auswahl column; the setter likewise does nothing when
            // the column is missing.
            get
            {
                var view = (GridView)GridControl.MainView;
                return view.Columns.ColumnByFieldName("Auswahl")!=null && view.Columns["Auswahl"].ReadOnly;
            }
            set
            {
                GridColumn? col = ((GridView)GridControl.MainView).Columns.ColumnByFieldName("Auswahl");
                if (col != null)
                {
                    autoGridColumnManager.Manager.SetColumnReadOnly(col, value);
                }
            }
        }

        [DefaultValue(false)]
        public bool RebuildAbrechnungsartenListeAktiv { get; set; }

        [DefaultValue(null)]
        public RechnungsdatenTableHelper? TableHelper { get; private set; }

        /// <summary>
        /// Clears the loader filter and invalidates the GBArtikelstamm model, so LoadData fetches
        /// the article lookup again. BeginUpdate and EndUpdate keep the grid from redrawing between
        /// these steps.
        /// </summary>
        public void RefreshGridLoaderFilter()
        {
            GridControl.BeginUpdate();
            autoGridColumnManager.SetLoaderFilter(null);
            autoGridColumnManager.RepositoryItemAdapter.GetLoader("GBArtikelstamm").Model.Invalidate();
            autoGridColumnManager.RepositoryItemAdapter.LoadData();
            gridControl.EndUpdate();
        }

        private void RemoveTableHelperEvents()
        {
            if (TableHelper != null)
            {
                TableHelper.DatenChanged -= new DataColumnChangeEventHandler(TableHelper_DatenChanged);
                TableHelper.TableRefreshed -= TableHelper_TableRefreshing;
            }
        }

        /// <summary>
        /// A repeated call with the same helper skips the rebuild and only refreshes the loader, so
        /// handlers are never subscribed twice to one helper.
        /// </summary>
        public void Init(RechnungsdatenTableHelper helper)
        {
            if (helper != TableHelper)
            {
                RemoveTableHelperEvents();
                TableHelper = helper;
                InitGrid();
            }

            RefreshGridLoaderFilter();
        }

        /// <summary>
        /// Order matters: SetDataSource creates the columns that HiddenFields, AdjustColumns,
        /// PrepareGridColumns and the stored settings then work on. Repository items are cleared
        /// first, which drops editors left from an earlier table. The table must contain an Auswahl
        /// column, because its check editor is assigned by direct index.
        /// </summary>
        private void InitGrid()
        {
            GridControl.RepositoryItems.Clear();
            SetDataSource(TableHelper!.DataTable);
            ((DefaultGridColumnManager)autoGridColumnManager.Manager).HiddenFields.AddRange(new string[] { "#Vorgang", "Start_Uhrzeit" });
            autoGridColumnManager.AdjustColumns();
            PrepareGridColumns();
            settingsStore.SettingsToView((GridControl.MainView) as GridView);
            var checkEdit = new RepositoryItemCheckEdit();
            checkEdit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            checkEdit.GlyphVerticalAlignment = DevExpress.Utils.VertAlignment.Top;
            GridControl.RepositoryItems.Add(checkEdit);
            gridView3.Columns["Auswahl"].ColumnEdit = checkEdit;
            TableHelper.DatenChanged += new DataColumnChangeEventHandler(TableHelper_DatenChanged);
            TableHelper.TableRefreshed += TableHelper_TableRefreshing;
        }

        /// <summary>
        /// Makes every column except Auswahl read-only. The Mitglieder memo editor is added only if
        /// none with that name exists yet. The #Vorgang and Start_Uhrzeit columns are removed from
        /// the view after InitGrid has marked them hidden.
        /// </summary>
        private void PrepareGridColumns()
        {
            var view = (GridView)GridControl.MainView;
            foreach (GridColumn col in view.Columns)
            {
                if (col.FieldName != "Auswahl")
                {
                    autoGridColumnManager.Manager.SetColumnReadOnly(col, true);
                }
                switch (col.FieldName)
                {
                    case "Mitglieder":
                        if (gridControl.RepositoryItems["Mitglieder"] == null)
                        {
                            var editor = new RepositoryItemMemoEdit {Name = "Mitglieder"};
                            gridControl.RepositoryItems.Add(editor);
                            col.ColumnEdit = editor;
                        }
                        break;
                    case("#Artikelstamm"):
                        col.Caption = ml.ml_string(482, "Leistung");
                        break;
                    case ("#Rechnungsdaten"):
                        col.Caption = "Ansatz";
                        break;
                }
            }
            RemoveColumn(view, "#Vorgang");
            RemoveColumn(view, "Start_Uhrzeit");
        }

        private void RemoveColumn(GridView view, string name)
        {
            GridColumn? col = view.Columns[name];
            if (col != null)
            {
                view.Columns.Remove(col);
            }
        }

        private void TableHelper_TableRefreshing(object? sender, System.EventArgs e)
        {
            RefreshGridLoaderFilter();
        }

        /// <summary>
        /// Collects each changed row; the rows are processed only when the grid raises RowUpdated.
        /// </summary>
        private void TableHelper_DatenChanged(object? sender, System.Data.DataColumnChangeEventArgs e)
        {
            if (e.Row != null)
            {
                this.updatedRows.Add(e.Row);
            }
        }

        /// <summary>
        /// PopulateColumns rebuilds the columns from the table schema, and ForceInitialize makes
        /// them available at once for the column setup in InitGrid.
        /// </summary>
        public void SetDataSource(DataTable table)
        {
            GridControl.BeginUpdate();
            GridControl.DataSource = table;
            GridControl.MainView.PopulateColumns();
            GridControl.ForceInitialize();
            GridControl.EndUpdate();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object? Settings
        {
            // Copies the current view layout into the store before returning it; in design mode it
            // returns null, so no layout is serialized.
            get
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return null;
                }
                settingsStore.ViewToSettings((GridView)GridControl.MainView);
                return settingsStore.Settings;
            }
            set
            {
                // Values of any other type are ignored. Begin and End bracket both the assignment
                // and its transfer to the view.
                if (value is CustomGridControl.GridSettings)
                {
                    settingsStore.Begin();
                    settingsStore.Settings = (CustomGridControl.GridSettings)value;
                    settingsStore.SettingsToView((GridView)GridControl.MainView);
                    settingsStore.End();
                }
            }
        }

        /// <summary>
        /// Starts each row update with an empty change list.
        /// </summary>
        private void gridControl_RowUpdating(object sender, System.EventArgs e)
        {
            updatedRows.Clear();
        }

        /// <summary>
        /// Assigning calculations between BeginDataUpdate and EndDataUpdate refreshes the view once
        /// after all rows instead of once per row. The billing-type list is rebuilt only when
        /// RebuildAbrechnungsartenListeAktiv is set.
        /// </summary>
        private void gridControl_RowUpdated(object sender, System.EventArgs e)
        {
            this.gridView3.BeginDataUpdate();

            foreach (DataRow row in updatedRows)
            {
                TableHelper!.ZuweisenBerechnung(row);
            }

            this.gridView3.EndDataUpdate();

            if (RebuildAbrechnungsartenListeAktiv)
            {
                GBAbrechnungsmodule.Instance.AbrechnungsartenListe.AbrechnungsHelper.Rebuild();
            }
        }

        /// <summary>
        /// Removes the helper's events, so the helper no longer holds this control through its
        /// handlers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (autoGridColumnManager != null)
                {
                    autoGridColumnManager.Dispose();
                }
                RemoveTableHelperEvents();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Hosts a read-only DevExpress grid of document monitor rows whose data comes from a
 * DokumentMonitorController built in CreateController. InitDataBinding sets the grid's DataSource
 * from the controller each time it raises Loaded. The constructor builds the designer layout and
 * stops there in the designer. Otherwise it wires the toolbar, the settings, the grid and a row
 * context menu. The menu's accept, cancel and open commands act on the selected rows, and accept
 * and cancel reload the view afterwards. As IExecutor, the control opens "GBDokument" links
 * through the controller and passes every other table to the main form.
 */
using Autofac;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Dokumente.Controller;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.XtraGrid;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Controller;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBDokumentenMonitor : GBControlController, IExecutor
    {
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
        private GridControlBarSettingsInitializer barSettingsInitializer;
        private DokumentMonitorController controller;
        private ContextMenu contextMenu;
        private IDokumentBearbeitungsEndeViewModel model;

        public GBDokumentenMonitor()
        {
            InitializeComponent();

            // In the designer only the designed layout is built, because the toolbar, settings,
            // grid hooks and context menu need the running application.
            if (Designer.DesignMode)
                return;

            ConfigureStandAloneBar();

            // The toolbar layout is applied again whenever the column initializer raises
            // SetSettings, not only once here.
            autoGridColumnInitializer1.SetSettings += ConfigureStandAloneBar;
            new SettingsControlManager(this, null, "2F50EFC5-84C1-4006-AA95-7237D55471D8").QueryItems += (provider) =>
            {
                InitSettings(provider);
            };

            InitGrid();
            // Users cannot edit cells in the grid; changes go through the context menu commands.
            gridView1.OptionsBehavior.ReadOnly = true;
            AddContextMenu();
        }

        private void ConfigureStandAloneBar()
            => ConfigureStandaloneBarDockControl.Configure(standaloneBarDockControl1);

        private void AddContextMenu()
        {
            contextMenu = new ContextMenu();

            var controller = DokumentBearbeitungsEndeControllerFactory.Create();
            // The view model starts without a document, with DocId -1 and an empty name and path.
            model = new DokumentBearbeitungsEndeViewModel(controller)
            {
                DocId = -1,
                DocName = "",
                FilePath = "",
            };
            // The argument is ignored. Each selected row handle is read as a DataRowView and
            // wrapped in a DokumentMonitorItem, so the grid's data source must produce DataRowView
            // rows. With no selection the commands get an empty array.
            Func<object, IDokumentMonitorItem[]> getValueForMultipleRowsFunc = o =>
            {
                var rows = gridView1.GetSelectedRows();
                var monitorItems = new List<IDokumentMonitorItem>();

                foreach (var row in rows)
                {
                    var drv = (DataRowView)gridView1.GetRow(row);
                    monitorItems.Add(new DokumentMonitorItem(drv.Row));
                }

                return monitorItems.ToArray();
            };

            contextMenu.AddSeparator("Dokument");
            contextMenu.AddCommand("Übernehmen", null, model.AcceptChangesCommand, getValueForMultipleRowsFunc);
            contextMenu.AddCommand("Verwerfen", null, model.CancelChangesCommand, getValueForMultipleRowsFunc);
            contextMenu.AddCommand("Öffnen", null, model.OpenDocumentCommand, getValueForMultipleRowsFunc);

            // CanExecute is raised again on every popup, so the enabled state matches the
            // selection at the moment the menu opens.
            contextMenu.Popup += (_, __) =>
            {
                model.AcceptChangesCommand.RaiseCanExecuteChanged();
                model.CancelChangesCommand.RaiseCanExecuteChanged();
                model.OpenDocumentCommand.RaiseCanExecuteChanged();
            };

            // After accept or cancel the view is reloaded, so the grid shows the changed document
            // state.
            model.AcceptChangesCommand.Executed += (_, __) => OnAktualisieren();
            model.CancelChangesCommand.Executed += (_, __) => OnAktualisieren();

            gridView1.PopupMenuShowing += GridView1_PopupMenuShowing;

            // this.controller is only assigned in CreateController, so that method must have run
            // before this line.
            this.controller.Loaded += (_, __) =>
            {
                autoGridColumnInitializer1.LoadData(false);
            };
        }

        /// <summary>
        /// Only row menus open the document menu, shown at the click point; other grid menu types
        /// are not handled here.
        /// </summary>
        private void GridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Row)
            {
                contextMenu.Show(this, e.Point);
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 23);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(640, 377);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // autoGridColumnInitializer1
            // 
            this.autoGridColumnInitializer1.ActiveLoaderFilter = true;
            this.autoGridColumnInitializer1.ColumnNamesToRemove = new string[] {
        "#Status",
        "#DokumentInfo",
        "Name"};
            this.autoGridColumnInitializer1.GridControl = this.gridControl1;
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.CausesValidation = false;
            this.standaloneBarDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(0, 0);
            this.standaloneBarDockControl1.Manager = this.barManager1;
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(640, 23);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager1.Form = this;
            // 
            // bar1
            // 
            this.bar1.BarName = "Befehle";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.FloatLocation = new System.Drawing.Point(569, 183);
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.bar1.Text = "Befehle";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(640, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 400);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(640, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 400);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(640, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 400);
            // 
            // GBDokumentenMonitor
            // 
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.standaloneBarDockControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "GBDokumentenMonitor";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Stores the settings initializer that links bar1 and the grid under their own settings
        /// key.
        /// </summary>
        protected void InitSettings(ISettingItemProvider provider)
        {
            barSettingsInitializer = provider.Add(bar1, gridControl1, "D38B4665-11FA-4EEA-83B9-ED26EBF71929");
        }

        /// <summary>
        /// The rights lambda reads meineRechte each time the query calls it, not once at
        /// construction. The concrete controller is kept in a field because AddContextMenu and
        /// Execute need its Loaded event and OpenDokument.
        /// </summary>
        protected override IDefaultController CreateController()
        {
            DokumentMonitorQuery query = new(GBForm.GEObüroParameter, false, () => GEObüroMain.meineRechte, false);
            DokumentMonitorRepository repository = new(Data.OleDb.GBDB.Instance, query);

            ReportInfo reportInfo = new(this);
            ReportGenerator reportGenerator = new(this, reportInfo);

            this.controller = new DokumentMonitorController(reportGenerator,
                                                            repository,
                                                            CoreFactory.CreateUserCommunicator(this),
                                                            Dokumente.DokumentenManagement.Instance);

            return controller;
        }

        public bool ExecuteOnDoubleClick => GEObüroMain.gbform.ExecuteOnDoubleClick;

        protected override void InitDataBinding()
        {
            // The DataSource is reassigned on every Loaded, so each reload rebinds the grid.
            Controller.Loaded += (_, __) => gridControl1.DataSource = Controller.DataSource;
        }

        private void InitGrid()
        {
            _ = new GridControlDeleteRowsByKeyInitializer(gridControl1);

            // The control registers itself as the single IExecutor in the column manager's Autofac
            // container. ExternallyOwned keeps the container from disposing it.
            autoGridColumnInitializer1.AutoGridColumnManager.ContainerBuilder.Register<IExecutor>(c => this).ExternallyOwned().SingleInstance();
        }

        public bool CanExecute(string fieldName) => GEObüroMain.gbform.CanExecute(fieldName);

        /// <summary>
        /// The id is unboxed to int, so a "GBDokument" link must carry a boxed int. For example,
        /// ("GBDokument", 42) opens document 42 through the controller.
        /// </summary>
        public void Execute(string tableName, object id)
        {
            if (tableName == "GBDokument")
                controller.OpenDokument((int)id);
            else
                GEObüroMain.gbform.Execute(tableName, id);
        }
    }
}

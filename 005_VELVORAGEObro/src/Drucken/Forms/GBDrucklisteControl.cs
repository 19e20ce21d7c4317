/*
 * Builds the print list view: a layout control stacks a standalone toolbar, a multi-select grid
 * and the archive button. The control handles none of their events and only exposes them. It
 * forwards column removal and foreign key names to its column initializer.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Drucken.Forms
{
    /// <summary>
    /// The print list: the grid of the print jobs and the button that moves the chosen documents to
    /// the archive.
    /// </summary>
    public class GBDrucklisteControl : XtraUserControl
    {
        public GBDrucklisteControl()
        {
            InitializeComponent();
            Core.Forms.Configure.ConfigureStandaloneBarDockControl.Configure(standaloneBarDockControl1);
        }

        public GridControl GridControl => gridControl1;
        public GridView GridView => gridView1;
        public AutoGridColumnInitializer AutoGridColumnInitializer => autoGridColumnInitializer1;
        public Bar Bar => bar1;
        public SimpleButton SimpleButtonMoveToAblage => simpleButtonMoveToAblage;

        /// <summary>The columns that the grid does not show.</summary>
        public string[] ColumnNamesToRemove
        {
            // Passes straight through to the initializer, which holds the names; this control
            // keeps no copy.
            get => autoGridColumnInitializer1.ColumnNamesToRemove;
            set => autoGridColumnInitializer1.ColumnNamesToRemove = value;
        }

        /// <summary>
        /// Names the foreign key behind a grid field, so the field gets the lookup editor of that key.
        /// </summary>
        public void AddForeignKey(string fieldName, string foreignKeyColumnName)
        {
            // Each grid field name is mapped to one key column name in the manager's
            // ForeignKeyColumnNames.
            autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add(fieldName, foreignKeyColumnName);
        }

        /// <summary>
        /// The grid's view allows multiple selection, so several print jobs can be chosen at once.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            layoutControl1 = new LayoutControl();
            simpleButtonMoveToAblage = new SimpleButton();
            barManager1 = new BarManager(components);
            bar1 = new Bar();
            standaloneBarDockControl1 = new StandaloneBarDockControl();
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            autoGridColumnInitializer1 = new AutoGridColumnInitializer();
            SuspendLayout();
            simpleButtonMoveToAblage.Name = "simpleButtonMoveToAblage";
            simpleButtonMoveToAblage.Text = "In Ablage verschieben";
            // 
            // barManager1, bar1, standaloneBarDockControl1
            // 
            barManager1.Bars.Add(bar1);
            barManager1.Form = this;
            bar1.BarName = "Tools";
            bar1.DockStyle = BarDockStyle.Standalone;
            bar1.OptionsBar.UseWholeRow = true;
            bar1.StandaloneBarDockControl = standaloneBarDockControl1;
            bar1.Text = "Tools";
            standaloneBarDockControl1.Manager = barManager1;
            standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            standaloneBarDockControl1.Height = 24;
            // 
            // gridControl1, gridView1
            // 
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.Height = 400;
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsSelection.MultiSelect = true;
            autoGridColumnInitializer1.GridControl = gridControl1;
            // 
            // layoutControl1
            // 
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Name = "layoutControl1";
            new LayoutControlItem(layoutControl1, standaloneBarDockControl1) { TextVisible = false };
            new LayoutControlItem(layoutControl1, gridControl1) { TextVisible = false };
            new LayoutControlItem(layoutControl1, simpleButtonMoveToAblage) { TextVisible = false };
            // 
            // GBDrucklisteControl
            // 
            Controls.Add(layoutControl1);
            Name = "GBDrucklisteControl";
            Size = new System.Drawing.Size(900, 600);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private LayoutControl layoutControl1;
        private SimpleButton simpleButtonMoveToAblage;
        private BarManager barManager1;
        private Bar bar1;
        private StandaloneBarDockControl standaloneBarDockControl1;
        private GridControl gridControl1;
        private GridView gridView1;
        private AutoGridColumnInitializer autoGridColumnInitializer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // Disposed separately because the initializer was created outside the components
                // container, so disposing the container does not reach it.
                autoGridColumnInitializer1?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * A layout control stacks a standalone toolbar above the grid of a document's change history. The
 * grid, its view, its column initializer and the bar are handed out through read-only properties
 * for IGridControlProvider.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Dokumente.Forms
{
    /// <summary>
    /// The grid of a document's change history.
    /// </summary>
    public class GBDokumentÄnderungsVerlaufGridControl : XtraUserControl, IGridControlProvider
    {
        public GBDokumentÄnderungsVerlaufGridControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because the standalone dock control that it
            // configures exists only from then on.
            Core.Forms.Configure.ConfigureStandaloneBarDockControl.Configure(standaloneBarDockControl1);
        }

        public GridControl GridControl => gridControl1;
        public GridView GridView => gridView1;
        public AutoGridColumnInitializer AutoGridColumnInitializer => autoGridColumnInitializer1;
        public AutoGridColumnManager AutoGridColumnManager => autoGridColumnInitializer1.AutoGridColumnManager;
        public Bar Bar => bar1;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            layoutControl1 = new LayoutControl();
            barManager1 = new BarManager(components);
            bar1 = new Bar();
            standaloneBarDockControl1 = new StandaloneBarDockControl();
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            autoGridColumnInitializer1 = new AutoGridColumnInitializer();
            SuspendLayout();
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
            autoGridColumnInitializer1.GridControl = gridControl1;
            // 
            // layoutControl1
            // 
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Name = "layoutControl1";
            new LayoutControlItem(layoutControl1, standaloneBarDockControl1) { TextVisible = false };
            new LayoutControlItem(layoutControl1, gridControl1) { TextVisible = false };
            // 
            // GBDokumentÄnderungsVerlaufGridControl
            // 
            Controls.Add(layoutControl1);
            Name = "GBDokumentÄnderungsVerlaufGridControl";
            Size = new System.Drawing.Size(900, 600);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private LayoutControl layoutControl1;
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
                // The column initializer is disposed separately because it was created without the
                // components container, so disposing the container does not reach it.
                autoGridColumnInitializer1?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

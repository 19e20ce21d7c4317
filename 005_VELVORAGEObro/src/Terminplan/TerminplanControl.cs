/*
 * Builds a search panel for due process steps entirely in code. A layout control fills the panel
 * and holds the process-type editor, the from and to date pickers, the search button, a standalone
 * toolbar and the grid, each as a layout item. The control itself runs no search. It only exposes
 * its editors, button, toolbar, grid, view and column manager through read-only properties, so
 * that other code can wire up the search and fill the grid.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Terminplan
{
    /// <summary>
    /// Schedule of due process steps: process type and date range above the result grid, with the
    /// search button.
    /// </summary>
    public class TerminplanControl : XtraUserControl, IGridControlProvider
    {
        public TerminplanControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which is where standaloneBarDockControl1 is
            // created; any earlier and the field would still be null.
            Core.Forms.Configure.ConfigureStandaloneBarDockControl.Configure(standaloneBarDockControl1);
        }

        public GridControl GridControl => gridControl1;
        public GridView GridView => gridView1;
        /// <summary>
        /// Read from the initializer on each access; InitializeComponent attaches that initializer
        /// to gridControl1.
        /// </summary>
        public AutoGridColumnManager AutoGridColumnManager => autoGridColumnInitializer1.AutoGridColumnManager;
        public Bar Bar => bar1;
        public EditorWrapperControl VorgangsArt => editorWrapperControlVorgangsart;
        public GBDateTimePicker DatumVon => dateEditVon;
        public GBDateTimePicker DatumBis => dateEditBis;
        public SimpleButton ButtonSearch => simpleButtonSuchen;

        /// <summary>
        /// SuspendLayout and ResumeLayout(false) hold back layout until every control and layout
        /// item is set up. Each layout item gets layoutControl1 in its constructor, so no field
        /// keeps a reference to it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            layoutControl1 = new LayoutControl();
            editorWrapperControlVorgangsart = new EditorWrapperControl();
            dateEditVon = new GBDateTimePicker();
            dateEditBis = new GBDateTimePicker();
            simpleButtonSuchen = new SimpleButton();
            barManager1 = new BarManager(components);
            bar1 = new Bar();
            standaloneBarDockControl1 = new StandaloneBarDockControl();
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            autoGridColumnInitializer1 = new AutoGridColumnInitializer();
            SuspendLayout();
            // 
            // criteria
            // 
            editorWrapperControlVorgangsart.Name = "editorWrapperControlVorgangsart";
            editorWrapperControlVorgangsart.ResolveName = "GBVorgangsart";
            dateEditVon.Name = "dateEditVon";
            dateEditBis.Name = "dateEditBis";
            simpleButtonSuchen.Name = "simpleButtonSuchen";
            simpleButtonSuchen.Text = "Suchen";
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
            new LayoutControlItem(layoutControl1, editorWrapperControlVorgangsart) { Text = "Vorgangsart" };
            new LayoutControlItem(layoutControl1, dateEditVon) { Text = "Von" };
            new LayoutControlItem(layoutControl1, dateEditBis) { Text = "Bis" };
            new LayoutControlItem(layoutControl1, simpleButtonSuchen) { TextVisible = false };
            new LayoutControlItem(layoutControl1, standaloneBarDockControl1) { TextVisible = false };
            new LayoutControlItem(layoutControl1, gridControl1) { TextVisible = false };
            // 
            // TerminplanControl
            // 
            Controls.Add(layoutControl1);
            Name = "TerminplanControl";
            Size = new System.Drawing.Size(900, 600);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private LayoutControl layoutControl1;
        private EditorWrapperControl editorWrapperControlVorgangsart;
        private GBDateTimePicker dateEditVon;
        private GBDateTimePicker dateEditBis;
        private SimpleButton simpleButtonSuchen;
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
                // The container disposes barManager1, because barManager1 was created with
                // components.
                components?.Dispose();
                // Disposed on its own because it was created without the container.
                autoGridColumnInitializer1?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

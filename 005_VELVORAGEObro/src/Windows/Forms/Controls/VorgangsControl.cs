/*
 * Builds the process list in code: a grid, a header with a switch for printed documents only and a
 * load button, and a bar docked at the top. The parts are created once and exposed through
 * get-only properties. Two of these properties have lower-case names, checkEditDruckergebnisse and
 * simpleButtonItemLoad.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The process list: its grid, the bar of saved views, the switch that shows only printed
    /// documents and the button that loads further processes.
    /// </summary>
    public class VorgangsControl : XtraUserControl, IGridControlProvider
    {
        private readonly BarManager barManager;

        public VorgangsControl()
        {
            Name = "VorgangsControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            // Added before the header, so the header docks first and the grid fills the rest.
            Controls.Add(GridControl);
            checkEditDruckergebnisse = new CheckEdit { Name = "checkEditDruckergebnisse", Text = "Nur Druckergebnisse" };
            // The text keeps a {0} placeholder. Nothing here formats it, so the button shows it as
            // written until its Text is set with a count.
            simpleButtonItemLoad = new SimpleButton { Name = "simpleButtonItemLoad", Text = "Weitere {0} Vorgänge laden" };
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            kopf.Controls.Add(checkEditDruckergebnisse);
            kopf.Controls.Add(simpleButtonItemLoad);
            Controls.Add(kopf);
            barManager = new BarManager { Form = this };
            Bar = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        public Bar Bar { get; }
        public GridControl GridControl { get; }
        public GridView GridView { get; }
        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;
        public CheckEdit checkEditDruckergebnisse { get; }
        public SimpleButton simpleButtonItemLoad { get; }
    }
}

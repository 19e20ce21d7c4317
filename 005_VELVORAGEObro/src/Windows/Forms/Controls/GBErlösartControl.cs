/*
 * Builds the revenue-type view in code: a GridView as the main view of a grid that fills the
 * control, an AutoGridColumnInitializer bound to that grid, and a bar manager with one top bar for
 * views. All of these are exposed through get-only properties.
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
    /// The revenue types: their grid and the bar of saved views.
    /// </summary>
    public class GBErlösartControl : XtraUserControl, IGridControlProvider
    {
        private readonly BarManager barManager;

        public GBErlösartControl()
        {
            Name = "GBErlösartControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            Controls.Add(GridControl);
            // Form = this places the manager's bars on this control, so Bar docks at its top above
            // the grid.
            barManager = new BarManager { Form = this };
            Bar = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        public Bar Bar { get; }
        public GridControl GridControl { get; }
        public GridView GridView { get; }
        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }
        /// <summary>
        /// This is read through the initializer each time, so it reflects the manager the
        /// initializer currently holds.
        /// </summary>
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;
    }
}

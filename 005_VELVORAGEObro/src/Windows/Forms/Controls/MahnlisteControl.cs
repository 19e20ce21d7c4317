/*
 * Builds the dunning list in code: a grid whose main view is the exposed GridView, a top panel
 * with the reminder switch, and a bar docked at the top by a bar manager. Every part is created
 * once in the constructor and handed out through get-only properties, so any code that wires data
 * or events to this control works on these same instances.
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
    /// The dunning list: its grid, the bar of saved views and the switch that writes the
    /// reminders when the list is printed.
    /// </summary>
    public class MahnlisteControl : XtraUserControl, IGridControlProvider
    {
        private readonly BarManager barManager;

        public MahnlisteControl()
        {
            Name = "MahnlisteControl";
            GridView = new GridView { Name = "gridView" };
            // The grid is added before the top panel. WinForms docks controls from the last one
            // added back to the first, so the panel takes the top edge first and the grid fills
            // what is left.
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            Controls.Add(GridControl);
            CheckEditReminder = new CheckEdit { Name = "checkEditReminder", Text = "Mahnungen schreiben" };
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            kopf.Controls.Add(CheckEditReminder);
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
        public CheckEdit CheckEditReminder { get; }
    }
}

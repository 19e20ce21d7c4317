/*
 * Builds the time recording view in code: a grid and a header with one date editor. Unlike the
 * lists with saved views, it creates no bar manager and no bar.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The time recording of a day: the day shown and its grid.
    /// </summary>
    public class ZeiterfassungControl : XtraUserControl, IGridControlProvider
    {
        public ZeiterfassungControl()
        {
            Name = "ZeiterfassungControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            // Added before the header, so the header docks first and the grid fills the area below
            // it.
            Controls.Add(GridControl);
            // No date is set here, so the editor starts empty until other code sets a value on
            // Datum.
            Datum = new DateEdit { Name = "datum" };
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            kopf.Controls.Add(Datum);
            Controls.Add(kopf);
        }

        public GridControl GridControl { get; }
        public GridView GridView { get; }
        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;
        public DateEdit Datum { get; }
    }
}

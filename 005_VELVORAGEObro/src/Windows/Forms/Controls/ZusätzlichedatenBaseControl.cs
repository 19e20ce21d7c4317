/*
 * Builds a control holding a single grid docked to fill it, with its main view and column
 * initializer exposed. One method turns off dropping onto the grid.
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
    /// The additional data of a wizard step: their grid.
    /// </summary>
    public class ZusätzlichedatenBaseControl : XtraUserControl, IGridControlProvider
    {
        public ZusätzlichedatenBaseControl()
        {
            Name = "ZusätzlichedatenBaseControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            Controls.Add(GridControl);
        }

        public GridControl GridControl { get; }
        public GridView GridView { get; }
        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;

        /// <summary>
        /// Rows of this grid cannot be dragged or dropped.
        /// </summary>
        public void DisableDragDrop()
        {
            // Only AllowDrop on the grid control is cleared. After this call the grid refuses
            // drops, but nothing here stops a drag from starting in the grid. Calling the method
            // again has no further effect.
            GridControl.AllowDrop = false;
        }
    }
}

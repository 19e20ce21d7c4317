/*
 * Builds a control that holds only a grid, docked to fill it. The grid's main view is the exposed
 * GridView, and its column initializer is exposed as AutoGridColumnManagerInitializer.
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
    /// The incidental costs to enter: their grid.
    /// </summary>
    public class NebenkostenEingebenControl : XtraUserControl, IGridControlProvider
    {
        public NebenkostenEingebenControl()
        {
            Name = "NebenkostenEingebenControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnManagerInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            Controls.Add(GridControl);
        }

        public GridControl GridControl { get; }
        public GridView GridView { get; }
        public AutoGridColumnInitializer AutoGridColumnManagerInitializer { get; }
        /// <summary>
        /// Read through the initializer on every access, so it returns whichever manager the
        /// initializer holds at that moment.
        /// </summary>
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnManagerInitializer.AutoGridColumnManager;
    }
}

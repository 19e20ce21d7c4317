using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.AuftragAdresse
{
    /// <summary>
    /// The addresses of the orders: one row per order and address, each with its details (the
    /// address types and infos of the pair) on a detail level, and the bar of saved views.
    /// </summary>
    public class AuftragAdresseControl : XtraUserControl, IGridControlProvider
    {
        private readonly BarManager barManager;

        public AuftragAdresseControl()
        {
            Name = "AuftragAdresseControl";
            GridView = new GridView { Name = "gridView" };
            GridDetailsView = new GridView { Name = "gridDetailsView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            GridControl.ViewCollection.Add(GridDetailsView);
            GridControl.LevelTree.Nodes.Add(new GridLevelNode { RelationName = "Details", LevelTemplate = GridDetailsView });
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            Controls.Add(GridControl);
            barManager = new BarManager { Form = this };
            Bar = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        public Bar Bar { get; }

        public GridControl GridControl { get; }

        /// <summary>
        /// The view of the order and address rows.
        /// </summary>
        public GridView GridView { get; }

        /// <summary>
        /// The view of the detail rows of a pair; its Tag holds the details table.
        /// </summary>
        public GridView GridDetailsView { get; }

        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }

        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;
    }
}

/*
 * Builds the settlement list in code: a split area with the settlement grid above the detail grid,
 * a header with a from date and a to date, and a bar docked at the top. Each grid has its own main
 * view and its own column initializer, and the control exposes the two separately through get-only
 * properties.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The settlement list: the date range, the grid of settlements above the grid of their details,
    /// and the bar of saved views.
    /// </summary>
    public class VerrechnungslisteControl : XtraUserControl
    {
        /// <summary>
        /// Owns the bar of saved views; the bar is docked to this control through Form.
        /// </summary>
        private readonly BarManager barManager;

        public VerrechnungslisteControl()
        {
            Name = "VerrechnungslisteControl";
            GridViewVerrechnungsliste = new GridView { Name = "gridViewVerrechnungsliste" };
            GridControlVerrechnungsliste = new GridControl { Name = "gridControlVerrechnungsliste", Dock = DockStyle.Fill };
            GridControlVerrechnungsliste.MainView = GridViewVerrechnungsliste;
            AutoGridColumnManagerInitializerVerrechnungsliste = new AutoGridColumnInitializer { GridControl = GridControlVerrechnungsliste };

            GridViewDetails = new GridView { Name = "gridViewDetails" };
            GridControlDetails = new GridControl { Name = "gridControlDetails", Dock = DockStyle.Fill };
            GridControlDetails.MainView = GridViewDetails;
            AutoGridColumnManagerInitializerDetails = new AutoGridColumnInitializer { GridControl = GridControlDetails };

            // Horizontal orientation stacks the two panels. Panel1, holding the settlement grid,
            // sits on top, and Panel2, holding the details, sits below.
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(GridControlVerrechnungsliste);
            split.Panel2.Controls.Add(GridControlDetails);
            // The split container is added before the header, so the header is docked to the top
            // first and the split fills the remaining area.
            Controls.Add(split);

            DateEditVon = new DateEdit { Name = "dateEditVon" };
            DateEditBis = new DateEdit { Name = "dateEditBis" };
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            kopf.Controls.Add(DateEditVon);
            kopf.Controls.Add(DateEditBis);
            Controls.Add(kopf);

            barManager = new BarManager { Form = this };
            Bar = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        public Bar Bar { get; }
        public DateEdit DateEditVon { get; }
        public DateEdit DateEditBis { get; }
        public GridControl GridControlVerrechnungsliste { get; }
        public GridView GridViewVerrechnungsliste { get; }
        public AutoGridColumnInitializer AutoGridColumnManagerInitializerVerrechnungsliste { get; }
        public GridControl GridControlDetails { get; }
        public GridView GridViewDetails { get; }
        /// <summary>
        /// The detail grid's column manager is reached only through this initializer, because the
        /// AutoGridColumnManager property below returns the settlement grid's manager.
        /// </summary>
        public AutoGridColumnInitializer AutoGridColumnManagerInitializerDetails { get; }

        /// <summary>
        /// The column manager of the settlement grid.
        /// </summary>
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnManagerInitializerVerrechnungsliste.AutoGridColumnManager;
    }
}

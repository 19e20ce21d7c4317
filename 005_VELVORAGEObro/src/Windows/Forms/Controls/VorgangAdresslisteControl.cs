/*
 * Builds the process address list in code: a grid, a header with two combo boxes and a search
 * button, and a bar docked at the top. The combo boxes come from GBComboBox.CreateComboBox. All
 * parts are created once in the constructor and exposed through get-only properties, and no
 * handlers are attached here.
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
    /// The addresses of the processes: the order and process type to search, the grid and the bar
    /// of saved views.
    /// </summary>
    public class VorgangAdresslisteControl : XtraUserControl, IGridControlProvider
    {
        private readonly BarManager barManager;

        public VorgangAdresslisteControl()
        {
            Name = "VorgangAdresslisteControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            // Added first, so it fills the area left after the header and the bar are docked.
            Controls.Add(GridControl);
            // Both boxes come from the factory with only a name; no items or selection are set
            // here.
            ComboBoxAuftrag = GBComboBox.CreateComboBox("Auftrag");
            ComboBoxVorgangsart = GBComboBox.CreateComboBox("Vorgangsart");
            ButtonSearch = new SimpleButton { Name = "buttonSearch", Text = "Suchen" };
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            kopf.Controls.Add(ComboBoxAuftrag);
            kopf.Controls.Add(ComboBoxVorgangsart);
            kopf.Controls.Add(ButtonSearch);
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
        public GBComboBox ComboBoxAuftrag { get; }
        public GBComboBox ComboBoxVorgangsart { get; }
        public SimpleButton ButtonSearch { get; }
    }
}

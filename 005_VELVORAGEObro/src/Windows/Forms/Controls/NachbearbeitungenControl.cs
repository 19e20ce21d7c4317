/*
 * Builds the follow-up work list in code: a grid, a header with two date editors, two tolerance
 * text boxes and a run button, and a bar docked at the top. All parts are created once in the
 * constructor and exposed through get-only properties. No handlers are attached here, so any code
 * that reads the inputs or handles the button works on these same instances.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The follow-up work list: the date range and the tolerances of hours and costs, the button that
    /// runs the search, the grid and the bar of saved views.
    /// </summary>
    public class NachbearbeitungenControl : XtraUserControl, IGridControlProvider
    {
        private readonly BarManager barManager;

        public NachbearbeitungenControl()
        {
            Name = "NachbearbeitungenControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            // Added first, so it is docked last and fills the space that the header and the bar
            // leave.
            Controls.Add(GridControl);

            VonDateEdit = new DateEdit { Name = "vonDateEdit" };
            BisDateEdit = new DateEdit { Name = "bisDateEdit" };
            // The tolerances are plain TextEdits with no mask or numeric type set here, so they
            // hold free text until whatever reads them converts it.
            ToleranzStundenTextEdit = new TextEdit { Name = "toleranzStundenTextEdit" };
            ToleranzKostenTextEdit = new TextEdit { Name = "toleranzKostenTextEdit" };
            AusführenButton = new SimpleButton { Name = "ausführenButton", Text = "Ausführen" };
            // The header has a fixed height of 60 pixels rather than sizing itself. The flow panel
            // inside is docked to fill exactly that area.
            LayoutControl = new LayoutControl { Name = "layoutControl", Dock = DockStyle.Top, Height = 60 };
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Fill };
            kopf.Controls.AddRange(new Control[] { VonDateEdit, BisDateEdit, ToleranzStundenTextEdit, ToleranzKostenTextEdit, AusführenButton });
            LayoutControl.Controls.Add(kopf);
            Controls.Add(LayoutControl);

            barManager = new BarManager { Form = this };
            Bar = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        public Bar Bar { get; }
        public GridControl GridControl { get; }
        public GridView GridView { get; }
        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;
        public LayoutControl LayoutControl { get; }
        public DateEdit VonDateEdit { get; }
        public DateEdit BisDateEdit { get; }
        public TextEdit ToleranzStundenTextEdit { get; }
        public TextEdit ToleranzKostenTextEdit { get; }
        public SimpleButton AusführenButton { get; }
    }
}

/*
 * Builds the receivables view in code and hands every part out through get-only properties, so the
 * owning code binds the grid, reads the filter editors and wires the button; the constructor wires
 * no events itself. A grid fills the control. A header of fixed height above it holds the
 * addressee wrapper, the GBDateTimePicker, six check boxes and the filter button in one flow
 * panel. A bar manager on the control carries one top bar for views.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The list of receivables: the addressee, the key date, the dunning levels to show, the button
    /// that applies the filter, the grid and the bar of saved views.
    /// </summary>
    public class ForderungslisteControl : XtraUserControl, IGridControlProvider
    {
        private readonly BarManager barManager;

        public ForderungslisteControl()
        {
            Name = "ForderungslisteControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            // The grid is added before the header because WinForms docks the last-added control
            // first, so the top header takes its 60 pixels and the filling grid gets the rest.
            Controls.Add(GridControl);

            EditorWrapperAdressat = new EditorWrapperControl { Name = "editorWrapperAdressat" };
            GBDateTimePickerDatum = new GBDateTimePicker("gbDateTimePickerDatum");
            Ungemahnt = new CheckEdit { Name = "ungemahnt", Text = "Ungemahnt" };
            Mahnstufe1 = new CheckEdit { Name = "mahnstufe1", Text = "1. Mahnstufe" };
            Mahnstufe2 = new CheckEdit { Name = "mahnstufe2", Text = "2. Mahnstufe" };
            Mahnstufe3 = new CheckEdit { Name = "mahnstufe3", Text = "3. Mahnstufe" };
            Mahnstufe4 = new CheckEdit { Name = "mahnstufe4", Text = "4. Mahnstufe" };
            AuchUnteradressen = new CheckEdit { Name = "auchUnteradressen", Text = "Auch Unteradressen" };
            SimpleButtonApplyFilter = new SimpleButton { Name = "simpleButtonApplyFilter", Text = "Filtern" };
            // The height is fixed at 60 rather than following the contents, and the
            // FlowLayoutPanel placed inside fills it.
            LayoutControl = new LayoutControl { Name = "layoutControl", Dock = DockStyle.Top, Height = 60 };
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Fill };
            kopf.Controls.AddRange(new Control[] { EditorWrapperAdressat, GBDateTimePickerDatum, Ungemahnt, Mahnstufe1, Mahnstufe2, Mahnstufe3, Mahnstufe4, AuchUnteradressen, SimpleButtonApplyFilter });
            LayoutControl.Controls.Add(kopf);
            Controls.Add(LayoutControl);

            // Form = this places the manager's bars on this control; the field keeps the manager
            // that owns BarAnsichten.
            barManager = new BarManager { Form = this };
            BarAnsichten = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        public Bar BarAnsichten { get; }
        public GridControl GridControl { get; }
        public GridView GridView { get; }
        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }
        /// <summary>
        /// Not stored: each read goes through AutoGridColumnInitializer, so it returns whatever
        /// manager the initializer holds at that moment.
        /// </summary>
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;
        public LayoutControl LayoutControl { get; }
        public EditorWrapperControl EditorWrapperAdressat { get; }
        public GBDateTimePicker GBDateTimePickerDatum { get; }
        public CheckEdit Ungemahnt { get; }
        public CheckEdit Mahnstufe1 { get; }
        public CheckEdit Mahnstufe2 { get; }
        public CheckEdit Mahnstufe3 { get; }
        public CheckEdit Mahnstufe4 { get; }
        public CheckEdit AuchUnteradressen { get; }
        /// <summary>
        /// Every control is created once in the constructor, and these get-only properties return
        /// those same instances.
        /// </summary>
        public SimpleButton SimpleButtonApplyFilter { get; }
    }
}

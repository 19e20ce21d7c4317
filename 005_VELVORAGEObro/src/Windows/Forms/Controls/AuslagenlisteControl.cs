using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.XtraGrid;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The expense list: the address and date range to search, the grid and the bar of saved views.
    /// </summary>
    public class AuslagenlisteControl : XtraUserControl, IGridControlProvider
    {
        private readonly BarManager barManager;

        public AuslagenlisteControl()
        {
            Name = "AuslagenlisteControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            // The grid is added before the header because WinForms docks the last-added control
            // first. The Fill grid then takes only the space left.
            Controls.Add(GridControl);
            Adresse = new EditorWrapperControl { Name = "adresse" };
            DatumVon = new DateEdit { Name = "datumVon" };
            DatumBis = new DateEdit { Name = "datumBis" };
            ButtonSearch = new SimpleButton { Name = "buttonSearch", Text = "Suchen" };
            // AutoSize with wrapping lets the header grow taller when the fields no longer fit in
            // one row.
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            kopf.Controls.Add(Adresse);
            kopf.Controls.Add(DatumVon);
            kopf.Controls.Add(DatumBis);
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
        /// <summary>
        /// This is read through the initializer on each access, not held here.
        /// </summary>
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;
        public EditorWrapperControl Adresse { get; }
        public DateEdit DatumVon { get; }
        public DateEdit DatumBis { get; }
        public SimpleButton ButtonSearch { get; }
    }
}

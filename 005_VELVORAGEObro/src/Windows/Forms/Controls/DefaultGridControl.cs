using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using VELVORA.Core.Forms;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The grid of a table view: one grid that fills the control, its columns set up by an
    /// AutoGridColumnInitializer.
    /// </summary>
    public class DefaultGridControl : XtraUserControl, IGridControlProvider
    {
        public DefaultGridControl() : this(null)
        {
        }

        /// <summary>
        /// The table name names the table whose write protection (GBSchreibschutz) the view
        /// applies; null for none.
        /// </summary>
        public DefaultGridControl(string schreibschutzTabellenName)
        {
            Name = "DefaultGridControl";
            SchreibschutzTabellenName = schreibschutzTabellenName;
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            Controls.Add(GridControl);
        }

        public string SchreibschutzTabellenName { get; }

        public GridControl GridControl { get; }

        public GridView GridView { get; }

        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }

        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;
    }
}

/*
 * Builds the turnaround-time view in code. A fill-docked grid has its own column initializer, and
 * a top flow panel holds two editor wrappers, an enum combo box and the search button. Every part
 * is exposed as a get-only property for outside code to bind and wire.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Laufzeiten
{
    /// <summary>
    /// The turnaround times: the order type, the process type and the grouping to search by, the
    /// button that searches and the grid of results.
    /// </summary>
    public class LaufzeitenControl : XtraUserControl, IGridControlProvider
    {
        public LaufzeitenControl()
        {
            Name = "LaufzeitenControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            // The grid is added before the header panel. WinForms docks the controls added later
            // first, so the Top panel takes its height and the Fill grid takes the rest.
            Controls.Add(GridControl);

            AuftragsartControl = new EditorWrapperControl { Name = "auftragsartControl" };
            VorgangsartControl = new EditorWrapperControl { Name = "vorgangsartControl" };
            ComboBoxGruppierung = new EnumComboBox { Name = "comboBoxGruppierung" };
            ButtonSearch = new SimpleButton { Name = "buttonSearch", Text = "Suchen" };
            // AutoSize lets the panel's height follow the height of its controls.
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            kopf.Controls.AddRange(new Control[] { AuftragsartControl, VorgangsartControl, ComboBoxGruppierung, ButtonSearch });
            Controls.Add(kopf);
        }

        public GridControl GridControl { get; }
        public GridView GridView { get; }
        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }
        /// <summary>
        /// Forwards to the initializer, so the manager is the one bound to this grid.
        /// </summary>
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;
        public EditorWrapperControl AuftragsartControl { get; }
        public EditorWrapperControl VorgangsartControl { get; }
        public EnumComboBox ComboBoxGruppierung { get; }
        public SimpleButton ButtonSearch { get; }
    }
}

/*
 * Wires the context menu of the location grid. Opening the menu enables its two items by row
 * counts. The remove item deletes the selected grid rows, and the relate item makes the focused
 * explorer row the current location before asking the controller to show addresses.
 */
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Gemarkungen.Forms;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    internal class GemarkungsGridViewAssignmentInitializer
    {
        private readonly IGemarkungController gemarkungController;
        private readonly GridView gridView;
        private readonly ToolStripMenuItem toolStripMenuItemRemove;
        private readonly ToolStripMenuItem toolStripMenuItemRelateAdress;
        private readonly ContextMenuStrip contextMenuStrip;
        private readonly IGemarkungsExplorer gemarkungsExplorer;

        public GemarkungsGridViewAssignmentInitializer(IGemarkungsExplorer gemarkungsExplorer, ToolStripMenuItem tSMIRemove, ToolStripMenuItem tsMIRelateAdress, ContextMenuStrip cMStrip, GridView gridView, IGemarkungController gemarkungController)
        {
            this.gemarkungsExplorer = gemarkungsExplorer;
            this.gemarkungController = gemarkungController;
            this.gridView = gridView;
            this.toolStripMenuItemRemove = tSMIRemove;
            this.toolStripMenuItemRelateAdress = tsMIRelateAdress;
            this.contextMenuStrip = cMStrip;
            contextMenuStrip.Opening += contextMenuStrip1_Opening;
            toolStripMenuItemRemove.Click += löschenToolStripMenuItem_Click;
            toolStripMenuItemRelateAdress.Click += adressenZuordnenToolStripMenuItem_Click;
        }

        private void löschenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            gridView.DeleteSelectedRows();
        }

        private void adressenZuordnenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // CurrentLocation is set first, so ShowAdresses works on the row focused in the
            // explorer and not on the previous location.
            gemarkungController.CurrentLocation = gemarkungsExplorer.GetFocusedDataRow();
            gemarkungController.ShowAdresses();
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // The enabled states are recomputed each time the menu opens, from the rows selected
            // at that moment.
            toolStripMenuItemRemove.Enabled = gridView.SelectedRowsCount > 0;
            // Requires more than one row, so a grid with a single row disables address assignment
            // just as an empty one does.
            toolStripMenuItemRelateAdress.Enabled = gridView.RowCount > 1;
        }
    }
}

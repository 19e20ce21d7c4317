/*
 * Configures the main location grid in the constructor. Four location columns become read-only
 * through the auto column manager, deleting rows needs a Yes in a confirmation dialog, and drops
 * onto the grid control are refused. The grid control must be a CustomGridControl, because its
 * DeletingRow event is used.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    internal class GemarkungsGridInitializer
    {
        private readonly VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer;
        private readonly GridColumn gridColumnLand;
        private readonly GridColumn gridColumnBezirk;
        private readonly GridColumn gridColumnKreis;
        private readonly GridColumn gridColumnGemeinde;

        public GemarkungsGridInitializer(XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer, GridColumn colLand, GridColumn colBezirk, GridColumn colKreis, GridColumn colGemeinde)
        {
            this.autoGridColumnInitializer = autoGridColumnInitializer;
            this.gridColumnLand = colLand;
            this.gridColumnBezirk = colBezirk;
            this.gridColumnKreis = colKreis;
            this.gridColumnGemeinde = colGemeinde;
            SetColumnsReadOnly();
            ((CustomGridControl)this.autoGridColumnInitializer.GridControl).DeletingRow += gustomGridControl_DeletingRow;
            this.autoGridColumnInitializer.GridControl.DragOver += gridControl1_DragOver;
        }

        private void SetColumnsReadOnly()
        {
            var controller = autoGridColumnInitializer.AutoGridColumnManager.Manager;
            controller.SetColumnReadOnly(gridColumnLand, true);
            controller.SetColumnReadOnly(gridColumnBezirk, true);
            controller.SetColumnReadOnly(gridColumnKreis, true);
            controller.SetColumnReadOnly(gridColumnGemeinde, true);
        }

        private void gustomGridControl_DeletingRow(object sender, CancelEventArgs e)
        {
            // Cancel is set unless the user answers Yes, so a No answer keeps the rows.
            e.Cancel = !AllowDeletingSelectedGemarkungen();
        }

        private bool AllowDeletingSelectedGemarkungen()
        {
            // Button2, the No button, is the default, so pressing Enter keeps the rows. Both texts
            // come from ml.ml_string with German fallback texts.
            return MessageBox.Show(
                ml.ml_string(4877, "Soll die Gemarkung(en) gelöscht werden?"),
                ml.ml_string(4878, "Gemarkungen löschen"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        private void gridControl1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Effect is set to None on every DragOver, so the cursor shows no-drop and nothing can
            // be dropped onto this grid control.
            e.Effect = System.Windows.Forms.DragDropEffects.None;
        }
    }
}

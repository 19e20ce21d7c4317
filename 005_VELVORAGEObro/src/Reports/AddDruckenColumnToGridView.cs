/*
 * Turns a grid view's checkbox selector into a print-selection column bound to the field named by
 * Constants.DruckAuswahlSpaltenName. The constructor wires every handler at once. The checkbox
 * options themselves are applied only after the hosting control has loaded, and then again each
 * time the settings controller raises Restored. The other handlers adjust mouse clicks, header
 * text and row colouring so that checked rows look and act as the grid's selection.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Settings;

namespace VELVORA.GEObüro.Reports
{
    class AddDruckenColumnToGridView
    {
        /// <summary>
        /// Only read by SettingsController_Restored, so the options it sets land on the view given
        /// to the constructor.
        /// </summary>
        private readonly GridView gridView;
        private readonly SettingsControlManager settingsControlManager;

        public AddDruckenColumnToGridView(XtraUserControl control, GridView gridView, SettingsControlManager settingsControlManager)
        {
            this.gridView = gridView;
            this.settingsControlManager = settingsControlManager;
            gridView.CustomDrawColumnHeader += gridView1_CustomDrawColumnHeader;
            control.Load += Control_Load;
            // Clicking outside the checkbox selector then clears the current selection instead of
            // extending it.
            gridView.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;
            gridView.MouseDown += GridView1_MouseDown_IgnoreCtrlShiftInCheckboxColumn;
            gridView.RowStyle += GridView1_RowStyle_PaintBackgroundSelected;
        }

        /// <summary>
        /// Control.ModifierKeys is compared with equality, so only a lone Ctrl or a lone Shift
        /// counts; Ctrl+Shift together passes through unchanged.
        /// </summary>
        private void GridView1_MouseDown_IgnoreCtrlShiftInCheckboxColumn(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            if ((Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift))
            {
                GridHitInfo hi = view.CalcHitInfo(e.Location);
                // Marking the event handled stops the grid from treating a Ctrl or Shift click on
                // an ordinary cell as a multi-select. Clicks in the print column are left alone,
                // and so are hits with no column, such as the row indicator or empty space.
                if (hi.Column != null && hi.Column.FieldName != Constants.DruckAuswahlSpaltenName)
                {
                    ((DXMouseEventArgs)e).Handled = true;
                }
            }
        }

        /// <summary>
        /// Gives every row in GetSelectedRows the view's selected-row appearance, so checked rows
        /// stay highlighted. Each row paint scans the selected handles linearly and stops at the
        /// first match.
        /// </summary>
        private void GridView1_RowStyle_PaintBackgroundSelected(object sender, RowStyleEventArgs e)
        {
            GridView view = sender as GridView;
            int[] selectedRows = view.GetSelectedRows();
            foreach (int rowHandle in selectedRows)
            {
                if (rowHandle == e.RowHandle)
                {
                    e.Appearance.Assign(view.PaintAppearance.SelectedRow);
                    return;
                }
            }
        }

        /// <summary>
        /// Unsubscribes itself so the Restored hookup happens only once, on the first Load.
        /// </summary>
        private void Control_Load(object sender, EventArgs e)
        {
            XtraUserControl control = (XtraUserControl)sender;
            control.Load -= Control_Load;
            // Removing before adding keeps exactly one Restored subscription, even if this runs
            // again for the same settings controller.
            settingsControlManager.SettingsController.Restored -= SettingsController_Restored;
            settingsControlManager.SettingsController.Restored += SettingsController_Restored;
        }

        /// <summary>
        /// Runs after settings are restored, so these selection options are the ones in effect
        /// afterwards. CheckBoxRowSelect ties each row's checkbox to the bool field, and the
        /// selector column is 20 pixels wide.
        /// </summary>
        private void SettingsController_Restored(object sender, EventArgs e)
        {
            gridView.OptionsSelection.CheckBoxSelectorField = Constants.DruckAuswahlSpaltenName;
            gridView.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DefaultBoolean.False;
            gridView.OptionsSelection.ShowCheckBoxSelectorInPrintExport = DefaultBoolean.False;
            gridView.OptionsSelection.MultiSelect = true;
            gridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            gridView.OptionsSelection.CheckBoxSelectorColumnWidth = 20;
        }


        private void gridView1_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            GridColumn col = e.Column;
            if (col == null) { return; }
            if (e.Column.FieldName == Constants.DruckAuswahlSpaltenName)
            {
                e.Info.Caption = "Drucken";
                // The caption is also written to the column itself, so places that read
                // Column.Caption rather than the painted header show the same text.
                e.Column.Caption = e.Info.Caption;
                return;
            }
        }
    }
}

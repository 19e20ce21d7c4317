/*
 * Makes a grid view's checkbox row selector act as a print-selection column, the one named by
 * Constants.DruckAuswahlSpaltenName. The constructor hooks the grid events at once. The selector
 * options wait until the host control has loaded, and are then reapplied every time the settings
 * controller restores settings. Mouse handling stops Ctrl and Shift clicks in other columns from
 * reaching the grid, row styling paints ticked rows with the selected appearance, and header
 * drawing gives the column its caption.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Settings;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Reports
{
    internal class AddDruckenColumnToGridView
    {
        private readonly GridView gridView;
        private readonly SettingsControlManager settingsControlManager;

        public AddDruckenColumnToGridView(XtraUserControl control, GridView gridView, SettingsControlManager settingsControlManager)
        {
            this.gridView = gridView;
            this.settingsControlManager = settingsControlManager;

            gridView.CustomDrawColumnHeader += gridView1_CustomDrawColumnHeader;
            control.Load += Control_Load;

            // A click on a row outside the checkbox selector resets the selection to that row, so
            // plain clicks elsewhere do not add to the ticked set.
            gridView.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;
            gridView.MouseDown += GridView1_MouseDown_IgnoreCtrlShiftInCheckboxColumn;
            gridView.RowStyle += GridView1_RowStyle_PaintBackgroundSelected;
        }

        private void GridView1_MouseDown_IgnoreCtrlShiftInCheckboxColumn(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;

            // Only a lone Ctrl or a lone Shift matches; Ctrl+Shift together, or no modifier at
            // all, falls through to the grid's default handling.
            if (Control.ModifierKeys == (Keys.Control) || Control.ModifierKeys == Keys.Shift)
            {
                GridHitInfo hitInfo = view.CalcHitInfo(e.Location);
                // Clicks that hit no column, or that hit the selector column itself, are left
                // alone; a click in any other column is marked handled, so the grid skips its
                // default processing of it.
                if (hitInfo.Column != null && hitInfo.Column.FieldName != Constants.DruckAuswahlSpaltenName)
                {
                    ((DXMouseEventArgs)e).Handled = true;
                }
            }
        }

        private void GridView1_RowStyle_PaintBackgroundSelected(object sender, RowStyleEventArgs e)
        {
            GridView view = sender as GridView;

            // Scans the selected handles for each row being styled; on a match it copies the
            // selected-row paint appearance and stops.
            foreach (int selectedRow in view.GetSelectedRows())
            {
                if (selectedRow == e.RowHandle)
                {
                    e.Appearance.Assign(view.PaintAppearance.SelectedRow);
                    return;
                }
            }
        }

        private void Control_Load(object sender, EventArgs e)
        {
            ((XtraUserControl)sender).Load -= Control_Load;
            settingsControlManager.SettingsController.Restored -= SettingsController_Restored;
            settingsControlManager.SettingsController.Restored += SettingsController_Restored;
        }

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
            if (e.Column is null)
            {
                return;
            }

            if (e.Column.FieldName == Constants.DruckAuswahlSpaltenName)
            {
                e.Info.Caption = "Drucken";
                e.Column.Caption = e.Info.Caption;
            }
        }
    }
}

/*
 * Builds the popup for a multi-select editor: a PopupContainerControl holding a docked GridControl
 * with one read-only Name column and check-box row selection. The constructor writes into the
 * given repository item by assigning its PopupControl, so this object must be created before
 * MultiSelectLoader binds data or MultiSelectConfigurator reads the grid. The handlers add
 * keyboard and mouse behaviour. A click on a data row toggles its check, Space toggles the focused
 * row, and Tab closes the popup. Focus moves into the grid whenever the popup opens.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Windows.Forms;


namespace VELVORA.GEObüro.Editors
{
    public class MultiSelectEdit
    {
        /// <summary>
        /// Kept so that the handlers can reach the grid and the owning editor after the constructor
        /// returns.
        /// </summary>
        PopupContainerControl popupContainer;
        RepositoryItemPopupContainerEdit popupEdit;

        public MultiSelectEdit(RepositoryItemPopupContainerEdit popupEdit)
        {
            this.popupEdit = popupEdit;
            this.popupContainer = new PopupContainerControl();
            // Assign it to the edit's popup
            popupEdit.PopupControl = popupContainer;
            // Sets the popup's height in pixels; the grid fills it.
            popupEdit.PopupControl.Height = 300;

            GridControl grid = new GridControl
            {
                Dock = DockStyle.Fill // Fill the popup container fully
            };

            // Add the grid to the container's control collection
            popupContainer.Controls.Add(grid);

            DevExpress.XtraGrid.Views.Grid.GridView gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            // Assign view to the grid's MainView
            grid.MainView = gridView;
            // The view is set both as MainView and in ViewCollection so the grid owns it.
            grid.ViewCollection.Add(gridView);

            GridColumn colName = new GridColumn()
            {
                FieldName = "Name",
                Name = "colName",
                Width =150,
                Visible = true,
                OptionsColumn = { AllowEdit = false },

            };
            gridView.Columns.Add(colName);
            gridView.GridControl = grid;
            gridView.Name= "gridViewAdresstypenAuswahl";
            // With auto-populate off, only the Name column is shown, even though the bound data
            // also carries ID.
            gridView.OptionsBehavior.AutoPopulateColumns = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.EnableAppearanceHideSelection = false;
            gridView.OptionsSelection.MultiSelect = true;
            // In this mode the check state is the row selection, which is exactly what
            // MultiSelectConfigurator reads with GetSelectedRows.
            gridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            gridView.OptionsSelection.CheckBoxSelectorColumnWidth = 20;
            gridView.OptionsView.ShowGroupPanel=false;
            gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            grid.ProcessGridKey += GridControl_ProcessGridKey;
            this.popupEdit.Popup += PopupEdit_Popup;
            gridView.MouseDown += GridView_MouseDown;
            
        }

        /// <summary>
        /// A hit with no column makes the null-conditional comparison false, so only clicks on a
        /// column cell of a data row toggle.
        /// </summary>
        private void GridView_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = (GridView)sender;

            // Calculate which row and column the mouse was clicked on
            GridHitInfo hitInfo = view.CalcHitInfo(e.Location);

            if (hitInfo.InDataRow)
            {
                if (hitInfo.Column?.AbsoluteIndex >= 0)
                {
                    ToggleCheckState(view, hitInfo.RowHandle);
                }
            }
        }

        /// <summary>
        /// BeginInvoke defers the Focus call until the popup has finished opening; a direct call at
        /// this point could be overridden.
        /// </summary>
        private void PopupEdit_Popup(object? sender, EventArgs e)
        {
            GridControl? gridControl = (GridControl)popupContainer.Controls[0];
            var mainView = (DevExpress.XtraGrid.Views.Grid.GridView?)gridControl.MainView;
            popupContainer.BeginInvoke(new MethodInvoker(() =>
            {
               gridControl.Focus(); // Ensure grid gets focus
            }));
        }

        /// <summary>
        /// Tab is not marked handled, so focus can move on after the popup closes. Space is marked
        /// handled so the grid does not also act on the key.
        /// </summary>
        private void GridControl_ProcessGridKey(object sender, KeyEventArgs e)
        {
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)((GridControl)sender)!.MainView;
            if (e.KeyCode == Keys.Tab)
            {
                // Close the popup and let the focus move naturally
                popupContainer.OwnerEdit.ClosePopup();
                return;
            }

            if (e.KeyCode == Keys.Space)
            {
                int focusedRow = view.FocusedRowHandle;
                ToggleCheckState(view, focusedRow);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Toggling through selection keeps the check box, the highlighted row and the value read
        /// at close in step.
        /// </summary>
        private void ToggleCheckState(DevExpress.XtraGrid.Views.Grid.GridView view, int handle)
        {
            if (view.IsRowSelected(handle))
            {
                view.UnselectRow(handle);
            }
            else
            {
                view.SelectRow(handle);
            }
        }
    }
}

/*
 * Keeps the Grenztermine grid and its view model in step. Focus changes and new rows in the grid
 * set the view model's current row. A change of that current row, or a SelectRow request, moves
 * the grid's focus back, deferred to the grid's message loop. Clicking a collapsed master row
 * expands it. Just before the Ladungen command runs, the selected rows of the remembered row's
 * detail view are copied into the view model.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.GEObüro.VorOrtTermin.Contracts
{
    public class GrenztermineSelectionBehavior
    {
        private readonly GridView gridView;
        private readonly GrenztermineViewModel viewModel;

        /// <summary>
        /// The handle last passed to SetMainRowToViewModel; it chooses whose detail view supplies
        /// the selected rows for the Ladungen command.
        /// </summary>
        private int MainViewRowHandle { get; set; }

        public GrenztermineSelectionBehavior(GridView gridView, GrenztermineViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.gridView = gridView;

            this.gridView.FocusedRowChanged += (_, e) => SetMainRowToViewModel(e.FocusedRowHandle);
            this.gridView.InitNewRow += (_, e) => SetMainRowToViewModel(e.RowHandle);
            this.gridView.RowClick += GridView_RowClick_ExpandRow;
            // Runs on the command's Executing event, so the view model holds the current detail
            // selection before the command itself reads it.
            this.viewModel.OpenLadungenCommand.Executing += (_, __) => SetSelectedDetailsRowsToViewModel();
            this.viewModel.SelectRow += ViewModel_SelectRow;
            this.viewModel.PropertyChanged += Notify_PropertyChanged;
        }

        private void Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName != nameof(GrenztermineViewModel.CurrentRow)) { return; }
            // BeginInvoke queues the focus update to run after the current handler has returned,
            // instead of changing focus while the property change is still being raised.
            gridView.GridControl.BeginInvoke(new Action(SetFocusedRowByCurrentRow));
        }

        /// <summary>
        /// Sets the focused row to current row
        /// </summary>
        /// <remarks>
        /// Current Row from ViewModel determines position in gridView / GridControl
        /// ViewModel will not take heed of potential InitNewRow from gridView
        /// Resets Focused Row to current Row, unless both are new Rows or the focused row already is the current row
        /// </remarks>
        private void SetFocusedRowByCurrentRow()
        {
            if (viewModel.CurrentRow is null) { return; }

            // Finds the grid handle of the current row by its ID; a handle below zero, as for a
            // row not in the grid data, counts as new in the check below.
            int index = gridView.LocateByValue("ID", viewModel.CurrentRow.ID);
            int focusedRowHandle = gridView.FocusedRowHandle;
            bool focusedRowIsNewRow = IsNewRow(focusedRowHandle);
            bool selectRowIsANewRow = IsNewRow(index);

            bool focusedEqualsIndex = (focusedRowHandle == index);

            // Focus moves only if the handles differ and not both are new: focused 3 and index 5
            // moves focus to 5, while a focused new row and a current row that is also new keep
            // the user's new row.
            if (!(focusedRowIsNewRow && selectRowIsANewRow) && !focusedEqualsIndex)
            {
                gridView.FocusedRowHandle = index;
                gridView.MakeRowVisible(gridView.FocusedRowHandle);
                gridView.SelectRow(gridView.FocusedRowHandle);
            }
        }

        private bool IsNewRow(int rowHandle) => rowHandle < 0;

        private void ViewModel_SelectRow(string id) => SetFocusedRowByCurrentRow();

        private void GridView_RowClick_ExpandRow(object sender, RowClickEventArgs e)
        {
            // Only collapsed master rows are expanded; clicking an expanded row leaves it open.
            if (gridView.IsMasterRow(e.RowHandle) && !IsMasterRowExpanded(e.RowHandle))
            {
                gridView.ExpandMasterRow(e.RowHandle);
            }
        }

        private void SetMainRowToViewModel(int rowHandle)
        {
            MainViewRowHandle = rowHandle;
            // The as cast gives null for a handle without an IGrenztermineItem, so the view
            // model's current row is then cleared.
            viewModel.CurrentRow = gridView.GetRow(rowHandle) as IGrenztermineItem;
        }

        private bool IsMasterRowExpanded(int rowHandle) => gridView.IsMasterRow(rowHandle) && gridView.GetMasterRowExpanded(rowHandle);

        private void SetSelectedDetailsRowsToViewModel()
        {
            // Takes relation 0 of the remembered main row; when that detail view is not present,
            // details and selectedRows are null and an empty list reaches the view model.
            var details = (GridView)gridView.GetDetailView(MainViewRowHandle, 0);
            var selectedRows = details?.GetSelectedRows();

            SetSelectedRowsToViewModel(details, selectedRows);
        }

        private void SetSelectedRowsToViewModel(GridView view, int[] selectedRows)
        {
            var items = new List<IGrenztermineDetailsItem>();
            ConvertSelectedRowsToIGrenztermineDetailsItemList(view, selectedRows, items);

            viewModel.SelectedBeteiligteRows = items;
        }

        private void ConvertSelectedRowsToIGrenztermineDetailsItemList(GridView view, int[] selectedRows, List<IGrenztermineDetailsItem> items)
        {
            if (selectedRows == null) { return; }

            foreach (int rowIndex in selectedRows)
            {
                // Each selected handle is resolved in the detail view it came from, not in the
                // main grid.
                var item = (IGrenztermineDetailsItem)view.GetRow(rowIndex);
                items.Add(item);
            }
        }
    }
}

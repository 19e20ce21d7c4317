/*
 * Reads selection, rows, expansion state and sort order from DevExpress grid views.
 * GetFullSelectedRows and GetFullSelectedRowCount count only rows whose visible columns are all
 * selected. GetSortedItems and GetSortedDataRows clear the active filter for a moment so that
 * every source row is read in sorted order, then put the filter string back.
 * ApplySortingToDataSource uses GetSortedItems to rewrite the bound list in that order.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace VELVORA.Core.Forms.Extensions; 

public static class GridViewExtensions {

    /// <summary>
    /// With cell selection, a row counts only when every visible column in it is selected.
    /// </summary>
    public static int[] GetFullSelectedRows(this GridView view) {

        int[] selectedRows = view.GetSelectedRows();

        GridCell[] selectedCells = view.GetSelectedCells();
        if (selectedCells.Length == 0) {
            //when selected cell is the new data row (=NullItemRow) then GetSeletedCells() is empty,  
            return selectedRows;
        }

        return GetFullSelectedRows(view, selectedRows, selectedCells);
    }

    public static int GetFullSelectedRowCount(this GridView view) {
        int[] selectedRows = view.GetSelectedRows();

        GridCell[] selectedCells = view.GetSelectedCells();
        if (selectedCells.Length == 0) {
            //when selected cell is the new data row (=NullItemRow)  then GetSeletedCells() is empty,  
            return selectedRows.Length;
        }

        return GetFullSelectedRowsCount(view, selectedRows, selectedCells);
    }

    private static int GetFullSelectedRowsCount(GridView view, int[] selectedRows, GridCell[] selectedCells) {
        return GetFullSelectedRows(view, selectedRows, selectedCells).Length;
    }

    /// <summary>
    /// Example: with four visible columns, a row with four selected cells is kept and a row with
    /// two is dropped.
    /// </summary>
    private static int[] GetFullSelectedRows(GridView view, int[] selectedRows, GridCell[] selectedCells) {
        var fullSelectedRows = new List<int>();
        foreach (var selectedRow in selectedRows) {
            var selectedCellsForRow = selectedCells.Where(c => c.RowHandle == selectedRow);
            var countSelectedCellsForRow = selectedCellsForRow.Count();
            if (countSelectedCellsForRow == view.VisibleColumns.Count) {
                fullSelectedRows.Add(selectedRow);
            }
        }
        return fullSelectedRows.ToArray();
    }

    public static bool IsCellFocused(this GridView view) {
        // int.MinValue is the grid's invalid row handle, so this needs both a focused column and a
        // real row.
        return view.FocusedColumn != null && view.FocusedRowHandle != int.MinValue;
    }

    public static List<T> GetFilteredData<T>(this GridView view) {
        var rows = new List<T>();
        // Handles from 0 to DataRowCount - 1 walk the data rows that pass the filter, in display
        // order; each row object must be castable to T.
        for (var rowHandle = 0; rowHandle < view.DataRowCount; rowHandle++) {
            var item = (T)view.GetRow(rowHandle);
            rows.Add(item);
        }
        return rows;
    }

    public static List<T> GetExpandedRows<T>(this GridView view) {
        var rows = new List<T>();
        for (var rowHandle = 0; rowHandle < view.DataRowCount; rowHandle++) {
            if (view.GetMasterRowExpanded(rowHandle)) {
                var item = (T)view.GetRow(rowHandle);
                rows.Add(item);
            }
        }
        return rows;
    }

    /// <summary>
    /// Walks the visible rows from the first one, so expanded rows above the scroll position are
    /// collected too.
    /// </summary>
    public static List<int> GetExpandedRowHandles(this GridView view) {
        List<int> RowHandles = new List<int>();
        int currentRowHandle = 0;
        // i is a visible index, and GetNextVisibleRow returns InvalidRowHandle after the last one,
        // which ends the loop.
        for (int i = currentRowHandle; i != DevExpress.XtraGrid.GridControl.InvalidRowHandle; i = view.GetNextVisibleRow(i)) {
            int masterRowHandle = view.GetVisibleRowHandle(i);
            DataRow masterRow = view.GetDataRow(masterRowHandle);
            // Group rows report expansion through GetRowExpanded and master rows through
            // GetMasterRowExpanded, so both are checked.
            bool isExpanded = view.GetRowExpanded(masterRowHandle);
            bool isMasterRowExpanded = view.GetMasterRowExpanded(masterRowHandle);
            if (isExpanded || isMasterRowExpanded) {
                RowHandles.Add(masterRowHandle);
            }
        }
        return RowHandles;
    }

    public static void SetExpandedRowHandles(this GridView view, List<int> dictRowHandlExpansions) {
        // Collapsing first leaves only the listed handles expanded. The handles must come from the
        // same grouping and data that existed when they were saved.
        view.CollapseAllDetails();
        view.CollapseAllGroups();
        foreach (var expansions in dictRowHandlExpansions) {
            // Each handle gets both calls because the saved list mixes group and master row
            // handles.
            view.SetRowExpanded(expansions, true);
            view.SetMasterRowExpanded(expansions, true);
        }
    }

    public static List<T> GetSortedItems<T>(this GridView view) {
        var listSourceRowCount = view.DataController.ListSourceRowCount;
        var rows = new List<T>();
        var currentFilterString = view.ActiveFilterString;
        try {
            // With the filter cleared, handles up to ListSourceRowCount cover all rows; the
            // finally restores the filter string even if a cast throws.
            view.ActiveFilter.Clear();
            view.BeginSort();
            for (int i = 0; i < listSourceRowCount; i++) {
                // Skips any handle that is not a data row.
                if (!view.IsDataRow(i)) {
                    continue;
                }
                var item = (T)view.GetRow(i);
                rows.Add(item);
            }
        }
        finally {
            view.EndSort();
            view.ActiveFilterString = currentFilterString;
        }
        return rows;
    }

    public static void ApplySortingToDataSource<T>(this GridView view) {
        var items = GetSortedItems<T>(view);
        var listSource = view.DataController.ListSource;
        // The list is rewritten only when every source row was read. It is then cleared and
        // refilled with the same objects in sorted order; otherwise the method throws and the list
        // stays as it was.
        if (items.Count == listSource.Count) {
            listSource.Clear();
            foreach (var item in items) {
                listSource.Add(item);
            }
        }
        else {
            throw new Exception("Die Sortierung konnte nicht auf die Datenquelle angewendet werden.");
        }
    }

    /// <summary>
    /// Same walk as GetSortedItems, but returns the underlying DataRows.
    /// </summary>
    public static IEnumerable<DataRow> GetSortedDataRows(this GridView view) {
        var listSourceRowCount = view.DataController.ListSourceRowCount;
        var rows = new List<DataRow>();
        var currentFilterString = view.ActiveFilterString;
        try {
            view.ActiveFilter.Clear();
            view.BeginSort();
            for (int i = 0; i < listSourceRowCount; i++) {
                if (!view.IsDataRow(i)) {
                    continue;
                }
                var row = view.GetDataRow(i);
                rows.Add(row);
            }
        }
        finally {
            view.EndSort();
            view.ActiveFilterString = currentFilterString;
        }
        return rows;
    }
}

/*
 * Filters a grid view's rows through a DistinctDataSource. CustomRowFilter asks it whether each
 * row is visible, and it recomputes lazily after being invalidated. Invalidation happens on
 * Register, on every data source change, and when the set of visible or grouped fields differs
 * after a filter, layout or column change. An optional CheckEdit switches the behavior on or off
 * and refreshes the view. Nothing happens until Register is called.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.Core.Forms.Initializer;

public class GridViewDistinctDataInitializer
{
    private readonly GridView gridView;
    /// <summary>
    /// True when no CheckEdit was given; otherwise it follows the CheckEdit's Checked state.
    /// </summary>
    private readonly Func<bool> gridViewVisible;
    private DistinctDataSource distinctDataSource;
    /// <summary>
    /// Raised only after the CheckEdit changes, once the view has refreshed.
    /// </summary>
    public event Action DistinctChanged;

    /// <summary>
    /// Initializes a new instance of the <see cref="GridViewDistinctDataInitializer"/> class.
    /// Shows unique rows, and rows that have a non-unique value in a field in the <paramref name="editFields"/> array.
    /// This initializer needs to be registered using the <see cref="Register"/> method.
    /// This initializer can be unregistered using the <see cref="Unregister"/> method.
    /// </summary>
    /// <param name="gridView">The <see cref="GridView"/> to apply the behavior to.</param>
    /// <param name="checkEdit">Optional <see cref="CheckEdit"/> to toggle the visibility of the grid.</param>
    /// <param name="editFields">The fields considered as edit fields.</param>
    public GridViewDistinctDataInitializer(GridView gridView, CheckEdit checkEdit = null, params string[] editFields)
    {
        gridViewVisible = () => checkEdit?.Checked ?? true;
        this.gridView = gridView;

        if (checkEdit is not null)
        {
            checkEdit.EditValueChanged += (_, __) =>
            {
                gridView.RefreshData();
                DistinctChanged?.Invoke();
            };
        }

        // Delegates are passed so that field names and data source are read when
        // DistinctDataSource needs them, not at construction.
        distinctDataSource = new DistinctDataSource(() => GetVisibleFieldNames(gridView), GetDataSourceFromGridView, editFields);
    }

    /// <summary>
    /// Registers the behavior.
    /// This method is required to make the behavior work.
    /// </summary>
    public void Register()
    {
        // Invalidating here makes the first CustomRowFilter call recompute.
        distinctDataSource.Invalidate();

        gridView.CustomRowFilter += GridViewOnCustomRowFilter;
        gridView.ColumnPositionChanged += GridView_ColumnPositionChanged;
        gridView.DataSourceChanged += GridViewOnDataSourceChanged;
        gridView.BeforeLoadLayout += GridViewOnBeforeLoadLayout;
        gridView.ColumnFilterChanged += GridViewOnColumnFilterChanged;
        gridView.SubstituteFilter += GridViewOnSubstituteFilter;
    }

    /// <summary>
    /// Unregisters the behavior.
    /// </summary>
    public void Unregister()
    {
        gridView.CustomRowFilter -= GridViewOnCustomRowFilter;
        gridView.ColumnPositionChanged -= GridView_ColumnPositionChanged;
        gridView.DataSourceChanged -= GridViewOnDataSourceChanged;
        gridView.BeforeLoadLayout -= GridViewOnBeforeLoadLayout;
        gridView.ColumnFilterChanged -= GridViewOnColumnFilterChanged;
        gridView.SubstituteFilter -= GridViewOnSubstituteFilter;
    }

    private void GridViewOnSubstituteFilter(object sender, SubstituteFilterEventArgs e)
    {
        RefreshDistinctFilterIfNeeded();
    }

    private void GridViewOnColumnFilterChanged(object sender, EventArgs e)
    {
        RefreshDistinctFilterIfNeeded();
    }

    private void GridViewOnBeforeLoadLayout(object sender, LayoutAllowEventArgs e)
    {
        RefreshDistinctFilterIfNeeded();
    }

    private void GridViewOnDataSourceChanged(object sender, EventArgs e)
    {
        // The refresh is forced because the same columns may now show different rows.
        RefreshDistinctFilterIfNeeded(true);
    }

    private void GridView_ColumnPositionChanged(object sender, EventArgs e)
    {
        // Moving a column can change the visible field set. The view is then refiltered, but only
        // while the behavior is enabled.
        RefreshDistinctFilterIfNeeded();
        RefilterGridView();
    }

    private void RefilterGridView()
    {
        if (!gridViewVisible())
        {
            return;
        }

        gridView.RefreshData();
    }

    private void GridViewOnCustomRowFilter(object sender, RowFilterEventArgs e)
    {
        // While disabled, the event args are left untouched and the grid filters normally.
        if (!gridViewVisible())
        {
            return;
        }

        FindMultipleValues();
        HideMultipleValues(sender, e);
    }

    private void FindMultipleValues()
    {
        // Distinct runs once per invalidation, not once per row.
        if (!distinctDataSource.IsInvalid)
        {
            return;
        }

        distinctDataSource.Distinct();
    }

    private void HideMultipleValues(object sender, RowFilterEventArgs e)
    {
        // With no distinct result, the row is left to the grid's default filtering.
        if (!distinctDataSource.WasDistinctProcessed())
        {
            return;
        }

        var view = (GridView)sender;
        var row    = view.DataController.GetListSourceRow(e.ListSourceRow);

        // DataRowView is unwrapped so that IsVisibleRow receives the DataRow.
        if (row is DataRowView dataRowView)
        {
            row = dataRowView.Row;
        }

        e.Visible = distinctDataSource.IsVisibleRow(row);

        // Only hidden rows are marked handled. Rows kept visible are still subject to the grid's
        // own filter.
        if (!e.Visible)
        {
            e.Handled = true;
        }
    }

    private void RefreshDistinctFilterIfNeeded(bool forceRefresh = false)
    {
        if (forceRefresh || distinctDataSource.IsVisibleFieldsChanged())
        {
            distinctDataSource.Invalidate();
        }
    }

    private IEnumerable<string> GetVisibleFieldNames(GridView view)
    {
        var visibleFieldNames = view.VisibleColumns.Select(c => c.FieldName);
        var groupedFieldNames = view.GroupedColumns.Select(c => c.FieldName);
        // Union removes duplicates, and grouped columns count even when hidden. Visible A and B
        // plus grouped C gives A, B, C.
        return visibleFieldNames.Union(groupedFieldNames);
    }

    private object GetDataSourceFromGridView()
    {
        return DataSourceManager.GetDataViewOrSource(gridView.GridControl.DataSource);
    }
}

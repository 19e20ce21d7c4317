/*
 * Intercepts Tab on a DevExpress grid so that Tab or Shift+Tab past the last editable cell of the
 * new-item row moves focus, either out of the grid or between master and detail views. The
 * constructor hooks ProcessGridKey, and the handler sends the key to main-view or detail-view
 * handling depending on which view has focus. Editability comes from an IPolicy obtained through
 * getPolicyManager, falling back to each column's ReadOnly flag. In the main view, the open editor
 * is closed and the row committed. Focus leaves the grid only if that commit did not change the
 * row count.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer;

public class GridControlSetFocusByTabKeyInitializer
{
    private readonly GridControl gridControl;
    /// <summary>
    /// May be null. When it, or the manager or policy it yields, is null, IsCellEditable falls back
    /// to the column's ReadOnly flag.
    /// </summary>
    private readonly Func<GridView, Contracts.IPolicyManager> getPolicyManager;

    public GridControlSetFocusByTabKeyInitializer(GridControl gridControl, Func<GridView, Contracts.IPolicyManager> getPolicyManager)
    {
        this.getPolicyManager = getPolicyManager;
        this.gridControl = gridControl;
        // The grid holds this delegate, so the initializer lives as long as the grid does.
        gridControl.ProcessGridKey += GridControl_ProcessGridKey;
    }

    private void GridControl_ProcessGridKey(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Tab)
        {
            return;
        }

        // The two are the same object unless a detail view has focus.
        if (gridControl.MainView == gridControl.FocusedView)
        {
            HandleMainViewTabs(gridControl.MainView, e);
        }
        else
        {
            HandleDetailViewTabs(gridControl.FocusedView, e);
        }
    }

    private void HandleMainViewTabs(BaseView view, KeyEventArgs e)
    {
        if (view is null)
        {
            return;
        }

        if (gridControl.MainView is not GridView gridView)
        {
            return;
        }

        // Only the new-item row with plain Tab or Shift+Tab is handled. Ctrl or Alt combinations
        // fall through to the grid's default handling.
        if (!IsNewRow(gridView) || !IsModifierNoneOrShift(e))
        {
            return;
        }

        if (IsLastCellTab(gridView, e) || IsFirstCellShiftTab(gridView, e))
        {
            if (gridView.IsEditing)
            {
                gridView.CloseEditor();
            }

            // The row count is taken before the commit so the two can be compared. For example, 5
            // before and 5 after means no row was added, so focus leaves the grid. If a row was
            // added, the key is left to the grid.
            var rows = gridView.RowCount;
            gridView.UpdateCurrentRow();

            if (rows == gridView.RowCount)
            {
                // BeginInvoke posts the focus change so it runs after the grid has finished
                // processing the key. Handled stops the grid from moving focus itself.
                gridControl.BeginInvoke(new MethodInvoker(() => LeaveGridControl(e)));
                e.Handled = true;
            }
        }
    }

    private void LeaveGridControl(KeyEventArgs e)
    {
        // The caller only lets through no modifiers or Shift, so Shift here means backward.
        var forward = e.Modifiers == Keys.None;
        gridControl.Parent.SelectNextControl(gridControl, forward, true, true, true);
    }

    private void HandleDetailViewTabs(BaseView view, KeyEventArgs e)
    {
        if (view is not GridView gridView)
        {
            return;
        }

        // This branch needs an unmodified new-item row, plain Tab, and focus in the last visible
        // column.
        if (!gridView.FocusedRowModified && e.Modifiers == Keys.None && IsNewRow(gridView) && IsLastVisibleColumn(gridView))
        {
            if (gridView.IsEditing)
            {
                gridView.CloseEditor();
            }

            // A detail view moves to its next sibling detail. Otherwise a Ctrl+Tab keystroke is
            // queued for the active window.
            if (gridView.IsDetailView)
            {
                SetTabtoNextView(gridView, e);
            }
            else
            {
                SendKeys.Send("^{TAB}");
            }

            return;
        }

        // Any other Tab in the last visible column expands the focused row's first relation and
        // moves focus into that detail.
        if (IsLastVisibleColumn(gridView))
        {
            SetDetailViewColumnAndRow(gridView);
        }
    }

    private void SetTabtoNextView(GridView view, KeyEventArgs e)
    {
        view = FindNextView(view);
        gridControl.FocusedView = view;
        // Columns[0] requires the target view to have at least one column.
        view.FocusedColumn = view.Columns[0];

        if (IsLastCellTab(view, e) || IsFirstCellShiftTab(view, e))
        {
            if (view.IsEditing)
            {
                view.CloseEditor();
            }

            // Focus leaves the grid when the first column of the newly focused view is already the
            // last editable cell in the Tab direction.
            gridControl.FindForm().SelectNextControl(gridControl, e.Modifiers == Keys.None, true, true, true);
        }
    }

    private void SetDetailViewColumnAndRow(GridView view)
    {
        // The master row is expanded before the detail view is fetched, so the detail view exists
        // and is shown.
        view.SetMasterRowExpandedEx(view.FocusedRowHandle, 0, true);
        if (view.GetDetailView(view.FocusedRowHandle, 0) is GridView detailView)
        {
            gridControl.FocusedView = detailView;
            detailView.FocusedColumn = detailView.Columns[0];
            detailView.FocusedRowHandle = 0;
        }
    }

    /// <summary>
    /// Walks the parent's later relations for its focused row, expanding each, until one yields a
    /// GridView. With 3 relations and the current view at index 0, it tries 1, then 2. At index 2,
    /// or when GetRelationIndex returns a negative value, the loop is skipped and the parent view
    /// is returned. The cast requires ParentView to be a GridView.
    /// </summary>
    private GridView FindNextView(GridView view)
    {
        var previousView = (GridView)view.ParentView;
        int relationIndex = previousView.GetRelationIndex(previousView.FocusedRowHandle, view.LevelName);

        GridView searchView = null;
        while (relationIndex >= 0 && relationIndex < previousView.GetRelationCount(previousView.FocusedRowHandle) - 1 && searchView is null)
        {
            relationIndex++;
            previousView.SetMasterRowExpandedEx(previousView.FocusedRowHandle, relationIndex, true);
            searchView = previousView.GetDetailView(previousView.FocusedRowHandle, relationIndex) as GridView;
        }

        if (searchView is null)
        {
            searchView = previousView;
        }

        return searchView;
    }

    /// <summary>
    /// Returns false when there is no focused column, when the row handle is int.MinValue, or when
    /// the focused cell is not editable. Otherwise it returns true only if no remaining column in
    /// the given direction is editable. Example: visible columns A, B, C with focus on B, going
    /// forward, and C read-only gives true.
    /// </summary>
    private bool IsLastEditableCell(GridView view, bool forward)
    {
        if (IsValidRowColumn(view))
        {
            return false;
        }

        var policyManager = getPolicyManager?.Invoke(view);
        var row = view.GetFocusedRow();
        var policy = policyManager?.GetPolicyBy(row);
        var isNewRow = IsNewRow(view);

        if (!IsCellEditable(row, view.FocusedColumn, policy, isNewRow))
        {
            return false;
        }

        var remainderColumns = GetRemainderColumns(view, forward);
        return !IsAnyColumnEditable(row, policy, isNewRow, remainderColumns);
    }

    private bool IsAnyColumnEditable(object row, IPolicy policy, bool isNewRow, IEnumerable<GridColumn> columns)
    {
        foreach (var column in columns)
        {
            if (IsCellEditable(row, column, policy, isNewRow))
            {
                return true;
            }
        }

        return false;
    }

    private IEnumerable<GridColumn> GetRemainderColumns(GridView view, bool forward)
    {
        // Going backward, the columns are reversed to nearest-first order.
        var columns = view.VisibleColumns
            .Where(column => forward
                ? column.VisibleIndex > view.FocusedColumn.VisibleIndex
                : column.VisibleIndex < view.FocusedColumn.VisibleIndex);

        return forward ? columns : columns.Reverse();
    }

    /// <summary>
    /// When a policy exists it alone decides, by field name and new-row flag, and the column's
    /// ReadOnly flag is ignored.
    /// </summary>
    private bool IsCellEditable(object row, GridColumn column, IPolicy policy, bool isNewRow)
    {
        if (policy is null)
        {
            return !column.ReadOnly;
        }

        return policy.IsEditable(row, column.FieldName, isNewRow);
    }

    private bool IsValidRowColumn(GridView view)
    {
        return view.FocusedColumn is null || view.FocusedRowHandle == int.MinValue;
    }
    
    private bool IsNewRow(GridView view)
    {
        return view.IsNewItemRow(view.FocusedRowHandle);
    }

    private bool IsModifierNoneOrShift(KeyEventArgs e)
    {
        return e.Modifiers == Keys.None || e.Modifiers == Keys.Shift;
    }

    private bool IsLastVisibleColumn(GridView view)
    {
        // With 4 visible columns, only VisibleIndex 3 matches.
        return view.FocusedColumn != null && view.FocusedColumn.VisibleIndex == view.VisibleColumns.Count - 1;
    }

    private bool IsFirstCellShiftTab(GridView view, KeyEventArgs e)
    {
        return e.Modifiers == Keys.Shift && IsLastEditableCell(view, false);
    }

    private bool IsLastCellTab(GridView view, KeyEventArgs e)
    {
        return e.Modifiers == Keys.None && IsLastEditableCell(view, true);
    }
}

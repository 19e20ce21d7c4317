/*
 * Colors the background of the "Farbe" column in the grid views of one grid control, using the
 * value stored in each row. The constructor attaches a row-cell-style handler to each view present
 * at that moment, and Dispose detaches it from the views present when it runs. For each styled
 * cell in that column, the row object is read through the data source value helper and an integer
 * value is used as an ARGB color.
 */
namespace VELVORA.Core.Forms.XtraGrid;

using System;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Data;

/// <summary>
/// Style cells based on their color value
/// </summary>
public class GridViewColoredCells : IDisposable
{
    #region Fields

    private const string columnNameColor = "Farbe";

    /// <summary>
    /// Reads a named property from whatever row object the view returns.
    /// </summary>
    private readonly DataSourceValue dataSourceValue = new();
    private GridControl gridControl;
    private bool disposed;

    #endregion

    #region Constructors

    public GridViewColoredCells(GridControl gridControl)
    {
        this.gridControl = gridControl;

        SubscribeEvents();
    }

    #endregion

    #region Event Handlers

    private void SubscribeEvents()
    {
        // Only the views in the collection at construction are subscribed; each is cast to
        // GridView.
        foreach (object baseView in gridControl.Views)
        {
            GridView view = (GridView)baseView;

            view.RowCellStyle += View_RowCellStyle_Color;
        }
    }

    private void UnsubscribeEvents()
    {
        foreach (object baseView in gridControl.Views)
        {
            GridView view = (GridView)baseView;

            view.RowCellStyle -= View_RowCellStyle_Color;
        }
    }

    private void View_RowCellStyle_Color(object sender, RowCellStyleEventArgs e)
    {
        // Compared by field name, so columns bound to other fields keep their default style.
        if (e.Column.FieldName == columnNameColor)
        {
            object row = ((GridView)sender).GetRow(e.RowHandle);
            object value = dataSourceValue.GetValue(row, columnNameColor);
            SetAppearanceColor(e.Appearance, value);
        }
    }

    private void SetAppearanceColor(AppearanceObject appearance, object value)
    {
        // Non-int values, including null, leave the appearance untouched.
        if (value is int argb)
        {
            appearance.BackColor = System.Drawing.Color.FromArgb(argb);
        }
    }

    #endregion

    #region Dispose Pattern

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposed)
        {
            // Handlers and the grid reference are released only on an explicit Dispose; the
            // finalizer passes false and skips them.
            if (disposing)
            {
                UnsubscribeEvents();
                gridControl = null;
            }
        }
        // Set on every call, so later Dispose calls do nothing.
        disposed = true;
    }

    ~GridViewColoredCells()
    {
        Dispose(false);
    }

    #endregion
}

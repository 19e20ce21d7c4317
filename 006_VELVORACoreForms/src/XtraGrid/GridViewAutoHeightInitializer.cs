/*
 * Turns on editor auto-height for grid cells whose row is taller than the view's default row
 * height. Subscribe records that default height once, then hooks editor display and cell drawing.
 * Both handlers ask IsAutoHeightNecessary, which recalculates the row's height and compares it
 * with the stored value. A shown editor gets AutoHeight set, while a drawn button-edit cell has
 * its bounds stretched to its best-fit height.
 */
namespace VELVORA.Core.Forms.XtraGrid;

using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

/// <devdoc>
/// somehow row height isn't recalculated when opening editors
/// (<see cref="CheckEdit">CheckEdit</see> is excluded)
/// </devdoc>
internal class GridViewAutoHeightInitializer
{
    private readonly AutoGridColumnManager autoGridColumnManager;

    /// <summary>
    /// Created lazily from the grid control the first time the editor handler needs it, then
    /// reused; the draw handler uses the Graphics from its event instead.
    /// </summary>
    private Graphics graphics;
    private Graphics Graphics {
        get
        {
            if (graphics == null)
            {
                graphics = autoGridColumnManager.GridControl.CreateGraphics();
            }

            return graphics;
        }
    }

    /// <devdoc>
    /// Excluding fixed rows, row height may change from one row to another (due to the editors), that's
    /// why default row height is stored when initialized. All other heights are compared against this one. 
    /// </devdoc>
    private int defaultRowHeight = -1;

    public GridViewAutoHeightInitializer(AutoGridColumnManager autoGridColumnManager)
    {
        this.autoGridColumnManager = autoGridColumnManager;
    }

    public void Subscribe(GridView view) 
    {
        // Runs before the handlers are attached so that defaultRowHeight no longer holds -1 when
        // they first compare against it; with -1, every row would count as taller.
        InitDefaultRowHeight(view);

        view.ShownEditor -= GridView_ShownEditor_AutoHeight;
        view.ShownEditor += GridView_ShownEditor_AutoHeight;

        view.CustomDrawCell -= GridView_CustomDrawCellAutoPosition;
        view.CustomDrawCell += GridView_CustomDrawCellAutoPosition;
    }

    private void GridView_ShownEditor_AutoHeight(object sender, System.EventArgs e)
    {
        GridView view = (GridView)sender;
        
        // The focused row is measured, since the editor being shown belongs to it.
        if (IsAutoHeightNecessary(view, view.FocusedRowHandle, Graphics))
        {
            view.ActiveEditor.Properties.AutoHeight = true;
        }
    }

    private void GridView_CustomDrawCellAutoPosition(object sender, RowCellCustomDrawEventArgs e)
    {
        GridView view = (GridView)sender;
        
        if (IsAutoHeightNecessary(view, e.RowHandle, e.Graphics))
        {
            // Only button-edit view infos are resized; other cell types keep their computed
            // bounds.
            BaseEditViewInfo viewInfo = ((GridCellInfo)e.Cell).ViewInfo;
            if (viewInfo is ButtonEditViewInfo)
            {
                Rectangle bounds = viewInfo.Bounds;
                // Keeps the cell's position and width and replaces only the height, e.g. bounds
                // 0,0,80x20 with a best fit of 34 become 0,0,80x34.
                bounds.Height = viewInfo.CalcBestFit(e.Graphics).Height;
                viewInfo.Bounds = bounds;

                // Recalculates the view info so its inner layout follows the new bounds.
                viewInfo.CalcViewInfo(e.Graphics);
            }
        }
    }

    private void InitDefaultRowHeight(GridView view)
    {
        GridViewInfo viewInfo = (GridViewInfo)view.GetViewInfo();

        // The minimum row height obtained with false becomes the baseline for all later
        // comparisons.
        defaultRowHeight = viewInfo.GetActualMinRowHeight(false);
    }

    private bool IsAutoHeightNecessary(GridView view, int rowHandle, Graphics graphics)
    {
        // exception: CheckEdit
        if (view.ActiveEditor is CheckEdit)
        {
            return false;
        }
        
        // The handle is turned into a visible index and nesting level, both of which CalcRowHeight
        // needs.
        int visibleIndex = view.GetVisibleIndex(rowHandle);
        int visibleRowLevel = view.GetVisibleRowLevel(visibleIndex);
        int rowHeight = ((GridViewInfo)view.GetViewInfo()).CalcRowHeight(graphics, rowHandle, visibleIndex, visibleRowLevel);
        // Strictly greater, so a row of exactly the default height, e.g. 20 against 20, is left
        // unchanged.
        return rowHeight > defaultRowHeight;
    }
}

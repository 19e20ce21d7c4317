/*
 * Applies base GridView options and offers a chainable method that attaches default values to new
 * rows.
 */
using System;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Behaviors;

namespace VELVORA.Core.Forms.Initializer;

public class GridViewFeatureInitializer
{
    public void InitGridView(GridView gridView)
    {
        gridView.OptionsBehavior.FocusLeaveOnTab = true;
        // Columns keep their own widths instead of being stretched to fit the view.
        gridView.OptionsView.ColumnAutoWidth = false;
    }

    public GridViewFeatureInitializer ShowDefaultValuesInNewRows(GridView gridView, Action beforeAddNewRow = null, Action afterAddNewRow = null, AutoGridColumnManager autoGridColumnManager = null)
    {
        // The behavior object is not stored here. Returning this allows calls to be chained.
        new GridViewShowDefaultValuesInNewRows(gridView, beforeAddNewRow, afterAddNewRow, autoGridColumnManager);
        return this;
    }
}

/*
 * Two grid behaviors hook a GridView's styling events and recolor cells in the named columns. The
 * first paints the background of every cell in those columns with one fixed color. The second
 * colors the text of cells and footer summaries by sign, using one color for negative values and
 * another for zero or positive values. Each behavior subscribes in its constructor and keeps no
 * state beyond its settings, so it acts for as long as the view exists.
 */
using System;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Behaviors
{
    public class GridViewColorColumnBackgrounds
    {
        private readonly GridView gridView;
        private readonly string[] columnNames;
        private readonly Color columnColor;

        /// <summary>
        /// The handler is attached here, so styling starts as soon as the object is constructed;
        /// nothing unsubscribes it.
        /// </summary>
        public GridViewColorColumnBackgrounds(GridView gridView, string[] columnNames, Color columnColor)
        {
            this.columnColor = columnColor;
            this.columnNames = columnNames;
            this.gridView = gridView;
            this.gridView.RowCellStyle += GridView_RowCellStyle;
        }

        private void GridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (ColumnShouldBeColorized(e))
            {
                ColorizeColumn(e);
            }
        }

        private bool ColumnShouldBeColorized(RowCellStyleEventArgs e)
        {
            // Matching goes by FieldName using default string equality, which is case-sensitive; a
            // column whose FieldName is not listed keeps its normal appearance.
            return columnNames.Contains(e.Column.FieldName);
        }

        private void ColorizeColumn(RowCellStyleEventArgs e)
        {
            e.Appearance.BackColor = columnColor;
        }
    }

    public class GridViewColorPositiveNegativeColumnValues
    {
        private readonly GridView gridView;
        private readonly string[] columnNames;
        /// <summary>
        /// Defaults apply unless the constructor receives a non-null override.
        /// </summary>
        private Color PositiveColor { get; set; } = Color.Green;
        private Color NegativeColor { get; set; } = Color.Red;

        public GridViewColorPositiveNegativeColumnValues(GridView gridView, string[] columnNames, Color? positiveColor = null, Color? negativeColor = null)
        {
            this.columnNames = columnNames;
            this.gridView = gridView;
            if (positiveColor.HasValue)
            {
                PositiveColor = positiveColor.Value;
            }
            if (negativeColor.HasValue)
            {
                NegativeColor = negativeColor.Value;
            }
            // Cells are handled through RowCellStyle and footer summaries through
            // CustomDrawFooterCell, so both go through the same sign rule.
            this.gridView.RowCellStyle += GridView_RowCellStyle;
            this.gridView.CustomDrawFooterCell += GridView_CustomDrawFooterCell;
        }

        private void GridView_CustomDrawFooterCell(object sender, FooterCellCustomDrawEventArgs e)
        {
            if (ColumnShouldBeColorized(e.Column))
            {
                // The footer is colored by its summary value, not by the cells above it.
                ColorizeColumnText(e.Info.SummaryItem.SummaryValue, e.Appearance);
            }
        }

        private void GridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (ColumnShouldBeColorized(e.Column))
            {
                ColorizeColumnText(e.CellValue, e.Appearance);
            }
        }

        private bool ColumnShouldBeColorized(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            return columnNames.Contains(column.FieldName);
        }

        private void ColorizeColumnText(object value, AppearanceObject appearance)
        {
            // DBNull counts as 0, so an empty cell gets PositiveColor; other values must be
            // convertible to double.
            double val = value is DBNull ? 0 : Convert.ToDouble(value);
            // Zero is not negative: -3.5 gets NegativeColor, while 0 and 12 get PositiveColor.
            appearance.ForeColor = val < 0 ? NegativeColor : PositiveColor;
        }
    }
}

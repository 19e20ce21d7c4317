using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace VELVORA.Core.Forms.Initializer
{
    public partial class GridViewPaintDiabledCheckBoxInitializer
    {
        /// <summary>
        /// Draws the check box of a bool cell greyed out when a PaintBoolCellEditable subscriber
        /// cancels; other cells are drawn as usual.
        /// </summary>
        private void CustomGridControl_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column?.ColumnType != typeof(bool) || OnPaintBoolCellEditable(e))
            {
                return;
            }
            var size = 13;
            var box = new Rectangle(e.Bounds.X + (e.Bounds.Width - size) / 2, e.Bounds.Y + (e.Bounds.Height - size) / 2, size, size);
            var state = ButtonState.Inactive | (e.CellValue is true ? ButtonState.Checked : ButtonState.Normal);
            ControlPaint.DrawCheckBox(e.Graphics, box, state);
            e.Handled = true;
        }
    }
}

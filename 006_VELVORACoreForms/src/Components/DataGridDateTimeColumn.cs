/*
 * Edits date cells with a hosted GBDateTimePicker, shown in the "d" short date format with empty
 * text for null and an 80 pixel default width. Edit widens narrow cells to 80 pixels, and tooltips
 * show the cell value as a plain string.
 */
using System.Windows.Forms;
using System.Drawing;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridDateTimeColumn : CustomDataGridColumnStyle
    {
        public DataGridDateTimeColumn(GBDateTimePicker dtp):base(dtp)
        {
            NullText = "";
            Format = "d";
            Width = 80;
        }

        protected override void Edit(CurrencyManager source,
        int rowNum,
        Rectangle bounds,
        bool readOnly,
        string instantText,
        bool visible)
        {
            // Mindestbreite
            if (bounds.Width < 80) bounds.Width = 80;
            // Worked example: a 60 pixel cell opens an 80 pixel picker.
            base.Edit(source, rowNum, bounds, readOnly, instantText, visible);
        }

        public override string GetCellToolTipText(Point pt, int row)
        {
            // A null value gives no tooltip. Other values use ToString, not the column's "d"
            // format.
            object v = GetValue(row);
            if (v == null) return null;
            return v.ToString();
        }
    }
}

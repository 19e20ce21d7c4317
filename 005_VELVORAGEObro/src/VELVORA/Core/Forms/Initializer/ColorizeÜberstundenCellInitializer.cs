/*
 * Colors the Überstunden column of a grid view: negative values red, everything else green.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;

namespace VELVORA.Core.Forms.Initializer
{
    public class ColorizeÜberstundenCellInitializer
    {
        public ColorizeÜberstundenCellInitializer(GridView gridview)
        {
            gridview.CustomDrawCell += Gridview_CustomDrawCell;
        }

        private void Gridview_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "Überstunden")
            {
                // Only a boxed float counts as negative; a negative double, null or DBNull falls
                // through to green.
                if (e.CellValue is float val)
                {
                    if (val < 0)
                    {
                        e.Appearance.ForeColor = Color.Red;
                        return;
                    }
                }
                e.Appearance.ForeColor = Color.Green;
            }
        }
    }
}

/*
 * Selects all rows when the user presses the mouse on a column header.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridViewSelectAllByClickInitializer
    {
        public GridViewSelectAllByClickInitializer(GridView gridView)
        {
            gridView.MouseDown += (object sender, MouseEventArgs e) =>
            {
                GridView view = sender as GridView;
                GridHitInfo info = view.CalcHitInfo(e.Location);
                // GridHitTest.Column is the header itself; clicks on cells, on the column button
                // or on other areas do nothing.
                if (info.HitTest == GridHitTest.Column)
                {
                    view.SelectAll();
                }
            };
        }
    }
}

/*
 * While headers are drawn, coloring is enabled for columns whose AppearanceHeader.BackColor is
 * set, so that color is shown. Other headers keep the default painting.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;

namespace VELVORA.Core.Forms.Initializer;
public class GridViewHeaderColorInitializer
{
    public GridViewHeaderColorInitializer(GridView gridView)
    {
        gridView.CustomDrawColumnHeader += GridView1_CustomDrawColumnHeader;
    }

    private void GridView1_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
    {
        if (e.Column is not null && e.Column.AppearanceHeader.BackColor != Color.Empty)
        {
            e.Info.AllowColoring = true;
        }
    }
}

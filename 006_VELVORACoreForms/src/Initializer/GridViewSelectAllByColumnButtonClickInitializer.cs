using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace VELVORA.Core.Forms.Initializer
{
    /// <summary>
    /// This initializer selects all rows of a grid when the column button is clicked. Used for grids with MultiSelect.
    /// </summary>
    public class GridViewSelectAllByColumnButtonClickInitializer
    {
        /// <summary>
        /// Turns MultiSelect on itself, because SelectAll needs it.
        /// </summary>
        public GridViewSelectAllByColumnButtonClickInitializer(GridView gridView)
        {
            gridView.MouseDown += GridView_MouseDown;
            gridView.OptionsSelection.MultiSelect = true;
        }

        private void GridView_MouseDown(object sender, MouseEventArgs e)
        {
            var view = (GridView)sender;
            // Checked again at click time, since MultiSelect can be switched off after
            // construction.
            if (view.OptionsSelection.MultiSelect)
            {
                GridHitInfo info = view.CalcHitInfo(e.Location);
                if (info.HitTest == GridHitTest.ColumnButton)
                {
                    view.SelectAll();
                }
            }
        }
    }
}

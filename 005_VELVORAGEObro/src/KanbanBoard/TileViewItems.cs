/*
 * Returns the data object behind a tile or a row handle, cast to T with "as", so the result is
 * null when the row is of another type.
 */
using DevExpress.XtraGrid.Views.Tile;

namespace VELVORA.GEObüro.KanbanBoard
{
    public class TileViewItems
    {
        #region Public Methods

        public static T GetAufgabeItem<T>(TileView tileView, TileViewItem item) where T : class
        {
            return GetAufgabeItem<T>(tileView, item.RowHandle);
        }

        public static T GetAufgabeItem<T>(TileView tileView, int rowHandle) where T : class
        {
            return tileView.GetRow(rowHandle) as T;
        }

        #endregion Public Methods
    }
}

/*
 * Gives a TileView's group headers a bold 9.75-point Tahoma font; setting UseFont makes the
 * appearance use this font instead of the default one.
 */
using DevExpress.XtraGrid.Views.Tile;
using System.Drawing;

namespace VELVORA.GEObüro.KanbanBoard
{
    public class TileViewConfigurator
    {
        #region Public Methods

        public static void ConfigureFont(TileView tileView)
        {
            tileView.Appearance.Group.Font = new System.Drawing.Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            tileView.Appearance.Group.Options.UseFont = true;
        }

        #endregion Public Methods
    }
}

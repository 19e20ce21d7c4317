/*
 * Gives a TileView's context-button bottom panel a semi-transparent fill in the active skin's
 * window colour, so the buttons stay visible over dark tiles. All the work happens once, in the
 * constructor.
 */
using System.Drawing;
using DevExpress.Skins;
using DevExpress.XtraGrid.Views.Tile;

namespace VELVORA.GEObüro.Aufgaben.Initializer
{
    internal class TileViewContextButtonSetBackColor
    {
        public TileViewContextButtonSetBackColor(TileView tileView)
        {
            MakeContextButtonVisibleOnDarkBackground(tileView);
        }

        private void MakeContextButtonVisibleOnDarkBackground(TileView tileView1)
        {
            var windowColor = GridSkins.GetSkin(tileView1).GetSystemColor(SystemColors.Window);
            // Alpha 200 of 255 makes the panel about 78 percent opaque.
            tileView1.ContextButtonOptions.BottomPanelColor = Color.FromArgb(200, windowColor);
        }
    }
}

/*
 * Gives a tile view's context button bottom panel the skin's window color at alpha 200 of 255, so
 * the panel stays mostly opaque behind the buttons; the constructor applies this once.
 */
using DevExpress.Skins;
using DevExpress.XtraGrid.Views.Tile;
using System.Drawing;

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
            Color TileBackColor = GridSkins.GetSkin(tileView1).GetSystemColor(SystemColors.Window);
            tileView1.ContextButtonOptions.BottomPanelColor = Color.FromArgb(200, TileBackColor);
        }
    }
}

/*
 * Makes a shared ToolTipController show, over a tile grid, the text of the tile element under the
 * mouse. The constructor hooks GetActiveObjectInfo; each query is limited to this grid, hit-tested
 * against the tile view, and answered with the first element whose text bounds contain the mouse
 * position, or left unchanged.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraGrid.Views.Tile.ViewInfo;

namespace VELVORA.Core.Forms.Behaviors
{
    /// <summary>
    /// Helper class kümmert sich darum,dass wenn man im TileView einer Item drüberfährt, die Hilfe des Elementes anzeigt statt die allgemeine Hilfe
    /// </summary>
    public class TileViewShowTooltipForItemElement
    {
        private readonly GridControl gridControl;
        private readonly TileView tileView;
        
        public TileViewShowTooltipForItemElement(ToolTipController toolTipController, GridControl gridControl, TileView tileView)
        {
            this.tileView = tileView;
            this.gridControl = gridControl;

            toolTipController.GetActiveObjectInfo += ToolTipController1_GetActiveObjectInfo;
        }

        private void ToolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Other controls that share the controller keep whatever info they already have.
            if( e.SelectedControl != gridControl)
                return;

            TileViewHitInfo hi = tileView.CalcHitInfo(e.ControlMousePosition);

            ShowTooltipForElement(e, hi); // Ergänzt für TileView

        }

        private void ShowTooltipForElement(ToolTipControllerGetActiveObjectInfoEventArgs e, TileViewHitInfo hi)
        {
            if (hi.HitTest != TileControlHitTest.TileElement)
                return;

            foreach(TileViewElementInfo item in hi.ItemInfo.Elements)
            {
                if(item.TextBounds.Contains(e.ControlMousePosition))
                {
                    // Passing the element as the tooltip object tells the controller which element
                    // the text belongs to, so moving to another element is seen as a new object;
                    // break keeps the first match.
                    e.Info = new ToolTipControlInfo(item, item.Text);
                    break;
                }
            }
        }
    }
}

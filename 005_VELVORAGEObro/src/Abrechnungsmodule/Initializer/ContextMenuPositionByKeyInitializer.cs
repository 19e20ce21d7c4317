/*
 * When the context menu is opened with the Apps key, this moves it to the top-left corner of the
 * current row's first cell.
 */
using System.Drawing;
using System.Windows.Forms;

using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class ContextMenuPositionByKeyInitializer
{
    private bool contextMenuKeyboardActivated;

    public ContextMenuPositionByKeyInitializer(ContextMenuStrip contextMenuStrip, CustomDataGrid grid)
    {
        grid.KeyUp += (sender, e) => { if (e.KeyCode == Keys.Apps) contextMenuKeyboardActivated = true; };

        contextMenuStrip.VisibleChanged += (sender, e) =>
        {
            // KeyUp only sets the flag, and the next time the menu becomes visible it is
            // repositioned. The flag is cleared on every visibility change, so a menu opened by
            // mouse stays where it was clicked.
            if (contextMenuKeyboardActivated && contextMenuStrip.Visible)
            {
                Rectangle r = grid.GetCellBounds(grid.CurrencyManager.Position, 0);
                contextMenuStrip.Location = grid.PointToScreen(new Point(r.Left, r.Top));
            }
            contextMenuKeyboardActivated = false;
        };
    }
}

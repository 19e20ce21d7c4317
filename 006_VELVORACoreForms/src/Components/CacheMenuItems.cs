/*
 * Saves a context menu's items in a list and later adds them back to a context menu.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace VELVORA.Core.Forms.Components
{
    public class CacheMenuItems
    {
        public void Cache(ContextMenu contextMenu)
        {
            // Clearing first makes each call replace, not extend, the earlier snapshot.
            listItems.Clear();
            listItems.AddRange(contextMenu.MenuItems.OfType<MenuItem>());
        }

        public void RestoreTo(ContextMenu contextMenu)
        {
            contextMenu.MenuItems.AddRange(listItems.ToArray());
        }

        List<MenuItem> listItems = new List<MenuItem>();
    }
}

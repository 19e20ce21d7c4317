/*
 * Menu item created from its display name, adding nothing to MenuItem.
 */
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components
{
    public class PlugInMenuItem : MenuItem
    {
        public PlugInMenuItem(string name)
            : base(name)
        {
        }
    }
}

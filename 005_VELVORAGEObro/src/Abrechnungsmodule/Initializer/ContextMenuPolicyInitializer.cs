/*
 * Each time the context menu opens, this enables or disables each policy's menu item (its Tag)
 * according to Allowed.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using VELVORA.Core.Security;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class ContextMenuPolicyInitializer
{
    public ContextMenuPolicyInitializer(ContextMenuStrip contextMenuStrip, IEnumerable<IPolicy<ToolStripMenuItem>> policies)
    {
        contextMenuStrip.Opening += (sender, e) =>
        {
            // If an earlier Opening handler has already cancelled, the policies are not evaluated
            // for a menu that will not show.
            if (!e.Cancel)
            {
                foreach (var policy in policies)
                {
                    policy.Tag.Enabled = policy.Allowed;
                }
            }
        };
    }
}

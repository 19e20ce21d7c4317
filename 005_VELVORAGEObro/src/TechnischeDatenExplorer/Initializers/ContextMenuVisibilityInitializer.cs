/*
 * Each time the context menu opens, every item's visibility predicate is re-evaluated and the item
 * is shown or hidden to match.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.TechnischeDatenExplorer.Initializers
{
    public class ContextMenuVisibilityInitializer
    {
        public ContextMenuVisibilityInitializer(ContextMenuStrip contextMenuStrip,
            params ToolStripVisibilityDefinition[] visibilityDefinitions)
        {
            contextMenuStrip.Opening += (sender, e) =>
            {
                var anyVisible = false;

                foreach (var definition in visibilityDefinitions)
                {
                    var shouldBeVisible = definition.ShouldBeVisible();
                    anyVisible |= shouldBeVisible;
                    definition.ToolStripMenuItem.Visible = shouldBeVisible;
                }

                // If every predicate returned false the menu would open empty, so the opening is
                // cancelled instead.
                e.Cancel = !anyVisible;
            };
        }
    }
}

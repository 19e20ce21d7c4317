/*
 * Pairs a menu item with a predicate that is run on every call to ShouldBeVisible, so visibility
 * is worked out when asked instead of being stored.
 */
namespace VELVORA.GEObüro.TechnischeDatenExplorer.Initializers
{
    using System;
    using System.Windows.Forms;

    public class ToolStripVisibilityDefinition
    {
        private readonly Func<bool> shouldBeVisible;

        public ToolStripMenuItem ToolStripMenuItem { get; }

        public ToolStripVisibilityDefinition(ToolStripMenuItem toolStripMenuItem, Func<bool> shouldBeVisible)
        {
            this.shouldBeVisible = shouldBeVisible;
            ToolStripMenuItem = toolStripMenuItem;
        }

        public bool ShouldBeVisible()
        {
            return shouldBeVisible();
        }
    }
}

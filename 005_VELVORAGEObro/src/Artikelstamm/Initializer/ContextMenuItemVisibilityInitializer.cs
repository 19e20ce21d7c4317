/*
 * Rebuilds the module context menu every time it opens, using the tree item that is selected at
 * that moment. The handler builds a ContextMenuItemDefinition for the item. It points the shared
 * resources object at the item's type name, then fills in the five entries' captions from it and
 * shows or hides each entry according to the definition's flags.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class ContextMenuItemVisibilityInitializer
    {
        public ContextMenuItemVisibilityInitializer(
            ContextMenuStrip contextMenuStripModule,
            Func<Data.ITreeItem> getSelectedItem,
            ToolStripMenuItem neuesLeistungsverzeichnisToolStripMenuItem,
            ToolStripMenuItem umbenennenToolStripMenuItem,
            ToolStripMenuItem löschenToolStripMenuItem,
            ToolStripMenuItem importierenToolStripMenuItem,
            ToolStripMenuItem exportierenToolStripMenuItem,
            IResources resources,
            VELVORA.GEObüro.Data.ILizenzModul koMaster)
        {
            contextMenuStripModule.Opening += (sender, e) =>
            {
                Data.ITreeItem item = getSelectedItem();
                var context = new ContextMenuItemDefinition(item, koMaster);

                // ResourceName must be set before the captions are read, since every caption comes
                // from it. The same menu entry can therefore read differently for a
                // LeistungsverzeichnisItem than for an ArtikelgruppeItem.
                resources.ResourceName = item.GetType().Name;
                neuesLeistungsverzeichnisToolStripMenuItem.Text = resources.AddCaption;
                umbenennenToolStripMenuItem.Text = resources.RenameCaption;
                löschenToolStripMenuItem.Text = resources.DeleteCaption;
                importierenToolStripMenuItem.Text = resources.ImportCaption;
                exportierenToolStripMenuItem.Text = resources.ExportCaption;

                // Visibility is recomputed on every opening, so entries hidden for one item
                // reappear when an item that allows them is selected.
                neuesLeistungsverzeichnisToolStripMenuItem.Visible = context.CouldAdd;
                umbenennenToolStripMenuItem.Visible = context.CouldRename;
                löschenToolStripMenuItem.Visible = context.CouldDelete;
                importierenToolStripMenuItem.Visible = context.CouldImport;
                exportierenToolStripMenuItem.Visible = context.CouldExport;
            };
        }
    }
}

/*
 * A context-menu item that mirrors a DevExpress BarSubItem. Caption, image index and a copy of the
 * glyph are taken at construction. The submenu is rebuilt from the sub item's link list each time
 * the item is selected. Only BarButtonItem links become entries. Clicking an entry performs a
 * click on the original button, wrapped between the overridable BeforeClick and AfterClick hooks.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using VELVORA.Core.Forms.Components;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms.Components
{
    /// <summary>
    /// Ein ContextMenuItem, auf das erst bei Öffnen eines Popups die Submenus gefüllt werden - damit man ein BarSubItemDyn übergeben kann!
    /// </summary>
    public class BarSubItemWrapperMenuItem : ContextMenuItem
    {
        protected BarSubItem item;

        public BarSubItemWrapperMenuItem(BarSubItem item)
        {
            this.item = item;

            // Menüeigenschaften setzen
            this.Text = this.item.Caption;
            this.ImageIndex = this.item.ImageIndex;
            if (this.item.Glyph != null)
            {
                // The glyph is copied into a new Bitmap rather than shared with the bar item.
                this.Icon = new Bitmap(this.item.Glyph);
            }

            this.Select += new EventHandler(BarSubItemWrapperMenuItem_Select);
        }

        /// <summary>
        /// Clearing first means each opening rebuilds the list from the current links, so entries
        /// are never duplicated and links changed since the last opening show up.
        /// </summary>
        protected virtual void BarSubItemWrapperMenuItem_Select(object? sender, EventArgs e)
        {
            // Vorher angelegt Menüelement löschen
            this.MenuItems.Clear();

            // Submenüs über BarSubItems füllen

            for (int i = 0; i < this.item.LinksPersistInfo.Count; i++)
            {
                var linkPersistInfo = this.item.LinksPersistInfo[i];

                // Links to any other item type are skipped.
                if (linkPersistInfo.Item is BarButtonItem)
                {
                    var menuItem = new ContextMenuItem(linkPersistInfo.Item.Caption, new EventHandler(menuItem_Click));
                    menuItem.Tag = linkPersistInfo.Item;
                    if (linkPersistInfo.Item.Glyph != null)
                    {
                        menuItem.Icon = new Bitmap(linkPersistInfo.Item.Glyph);
                    }

                    this.MenuItems.Add(menuItem);
                }
            }
        }

        private void menuItem_Click(object? sender, EventArgs e)
        {
            // The Tag set in the select handler carries the button back to this handler. If the
            // Tag is not a button, the as-cast gives null and only the two hooks run.
            var barButtonItem = ((ContextMenuItem)sender).Tag as BarButtonItem;

            BeforeClick(barButtonItem);

            if (barButtonItem is not null)
            {
                barButtonItem.PerformClick();
            }

            AfterClick(barButtonItem);
        }

        protected virtual void BeforeClick(BarButtonItem? barItem)
        {
        }

        protected virtual void AfterClick(BarButtonItem? barItem)
        {
        }
    }
}

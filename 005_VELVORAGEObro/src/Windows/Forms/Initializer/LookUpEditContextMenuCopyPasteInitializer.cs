/*
 * Adds Copy and Paste entries to the context menu of a lookup repository item, so that an edit
 * value can move between lookup editors whose repository items share a name. Each popup stores the
 * editor that opened the menu in the menu's Tag, and the click handlers read the editor back from
 * that Tag, so Popup must run before any click. Copy puts a CellObject holding the item name and
 * EditValue, plus the editor's text as a string, on the injected clipboard. Paste reads the
 * CellObject back and applies its value only when the stored name matches.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.ML;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    class LookUpEditContextMenuCopyPasteInitializer
    {
        /// <summary>
        /// Only the copy item passes through the optional factory; the paste item is always a plain
        /// ContextMenuItem.
        /// </summary>
        readonly MenuItem menuItemCopy;
        readonly MenuItem menuItemPaste;
        readonly RepositoryItem repositoryItem;

        readonly Core.Contracts.IClipboard clipboard;

        public LookUpEditContextMenuCopyPasteInitializer(RepositoryItem repositoryItem, Core.Contracts.IClipboard clipboard, Func<MenuItem, MenuItem> menuItemFactory = null)
        {
            this.clipboard = clipboard;
            this.repositoryItem = repositoryItem;
            // The initializer is created only for what its constructor does to repositoryItem; the
            // instance itself is discarded.
            var _ = new ContextMenuInitializer(repositoryItem);
            this.repositoryItem.ContextMenu.Popup += ContextMenu_Popup;

            var copyItem = new ContextMenuItem(ml.ml_string(934, "Kopieren"), menuItemCopy_Click) { Icon = Ressource.Icons16.Copy_16x16 };
            // A missing factory, or one that returns null, falls back to copyItem.
            menuItemCopy = menuItemFactory?.Invoke(copyItem) ?? copyItem;
            this.repositoryItem.ContextMenu.MenuItems.Add(menuItemCopy);

            menuItemPaste = new ContextMenuItem(ml.ml_string(935, "Einfügen"), menuItemPaste_Click) { Icon = Ressource.Icons16.Paste_16x16 };
            this.repositoryItem.ContextMenu.MenuItems.Add(menuItemPaste);
        }

        /// <summary>
        /// Relies on ContextMenu_Popup having stored the source control in the menu's Tag. It
        /// returns null when that control is not a LookUpEditBase, and copy and paste then do
        /// nothing.
        /// </summary>
        public static LookUpEditBase GetEditFrom(MenuItem item)
        {
            return item.GetContextMenu().Tag as LookUpEditBase;
        }

        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            var contextmenu = ((ContextMenu)sender);
            var lookupedit = contextmenu.SourceControl;
            contextmenu.Tag = lookupedit;

            // Paste is hidden for read-only items. Otherwise it is enabled only when the Windows
            // clipboard holds text, such as the string that copy stores next to the CellObject.
            menuItemPaste.Visible = !IsItemReadOnly();
            menuItemPaste.Enabled = Clipboard.ContainsText();

            // Copy is greyed out while the editor shows no text.
            menuItemCopy.Enabled = !string.IsNullOrEmpty(lookupedit.Text);
        }

        private bool IsItemReadOnly()
        {
            return repositoryItem.ReadOnly;
        }

        private void menuItemPaste_Click(object sender, EventArgs e)
        {
            // An unnamed repository item is skipped, because the name is the key that pairs a copy
            // with a paste.
            if (string.IsNullOrEmpty(repositoryItem.Name))
            {
                return;
            }
            var editFrom = GetEditFrom((MenuItem)sender);
            PasteFromClipboard(editFrom);
        }

        private void CopyToClipboard(LookUpEditBase lookUpEdit)
        {
            if (lookUpEdit is null)
            {
                return;
            }
            DataObject dataObject = CreateDataObject(lookUpEdit);
            // The displayed text goes in alongside the CellObject, so targets that accept only
            // text can still paste something.
            dataObject.SetData(typeof(string), lookUpEdit.Text);
            clipboard.SetDataObject(dataObject, true);
        }

        public static DataObject CreateDataObject(LookUpEditBase lookUpEdit)
        {
            DataObject dataObject = new DataObject();
            var cellObject = new CellObject(lookUpEdit.Properties.Name, lookUpEdit.EditValue);
            dataObject.SetData(cellObject.GetType(), cellObject);
            return dataObject;
        }

        private void PasteFromClipboard(LookUpEditBase lookUpEdit)
        {
            if (lookUpEdit is null)
            {
                return;
            }
            // The value is applied only if the clipboard holds a CellObject whose ColumnEditName
            // equals this item's Name. For example, a value copied from an item named "A" is
            // ignored by an item named "B".
            CellObject cellObject = ((IDataObject)clipboard.GetData()).GetData(typeof(CellObject)) as CellObject;
            if (cellObject is not null && cellObject.ColumnEditName == repositoryItem.Name)
            {
                lookUpEdit.EditValue = cellObject.CellValue;
            }
        }

        private void menuItemCopy_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(repositoryItem.Name))
            {
                return;
            }
            LookUpEditBase lookup_edit = GetEditFrom((MenuItem)sender);

            CopyToClipboard(lookup_edit);
        }
    }
}

/*
 * Adds Kopieren and Einfügen entries to a lookup repository item's context menu. Copy puts a
 * CellObject, holding the repository item's name and the edit value, on the clipboard along with
 * the display text. Paste reads that CellObject back and applies the value only when it came from
 * a repository item with the same name. When the menu opens, Popup saves the source control in the
 * menu's Tag. The click handlers use that Tag to find which of the editors sharing this repository
 * item the menu belongs to. A repository item without a Name makes both entries do nothing.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DataObject = System.Windows.Forms.DataObject;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Initializer;
using ML = VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    /// <summary> 
    /// Initialisiert einen Lookup-Edit Komponente mit mit Copy und Paste Kontextmenu. 
    /// </summary>
    internal class LookUpEditContextMenuCopyPasteInitializer
    {
        private readonly MenuItem menuItemCopy;
        private readonly MenuItem menuItemPaste;
        private readonly RepositoryItem repositoryItem;
        /// <summary>
        /// All copying and reading goes through this injected clipboard.
        /// </summary>
        private readonly IClipboard clipboard;

        /// <param name="repositoryItem">LookUpEdit-Repository-Item, in welchem das Kontextmenu hinzugefügt wird.</param>
        public LookUpEditContextMenuCopyPasteInitializer(RepositoryItem repositoryItem, IClipboard clipboard)
        {
            this.clipboard = clipboard;
            this.repositoryItem = repositoryItem;
            new ContextMenuInitializer(repositoryItem);
            this.repositoryItem.ContextMenu.Popup += ContextMenu_Popup;
            this.menuItemCopy = this.repositoryItem.ContextMenu.MenuItems.Add(ML.ml.ml_string(934, "Kopieren"), menuItemCopy_Click);
            this.menuItemPaste = this.repositoryItem.ContextMenu.MenuItems.Add(ML.ml.ml_string(306, "Einfügen"), menuItemPaste_Click);
        }

        private void ContextMenu_Popup(object sender, System.EventArgs e)
        {
            var contextMenu = ((ContextMenu)sender);
            var control = contextMenu.SourceControl;
            // Must happen on popup, because the click handlers only get the MenuItem and find the
            // editor through this Tag.
            contextMenu.Tag = control;
            // Paste is hidden when the repository item is read-only.
            menuItemPaste.Visible = !IsItemReadOnly();
            // Enabling checks the system Clipboard for text, while the paste itself reads a
            // CellObject through the injected clipboard and does nothing without one.
            menuItemPaste.Enabled = Clipboard.ContainsText();
            // Copy is enabled only when the source control shows text.
            menuItemCopy.Enabled = !string.IsNullOrEmpty(control.Text);
        }

        private bool IsItemReadOnly()
        {
            return repositoryItem.ReadOnly;
        }

        private LookUpEditBase GetEditFrom(MenuItem item)
        {
            item.GetContextMenu();
            // A source control that is not a LookUpEditBase yields null, and copy and paste then
            // return early.
            return repositoryItem.ContextMenu.Tag as LookUpEditBase;
        }

        private void menuItemPaste_Click(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(repositoryItem.Name)) return;
            var mi = (MenuItem)sender;
            var lke = GetEditFrom(mi);
            PasteFromClipboard(lke);
        }

        private void CopyToClipboard(LookUpEditBase lookUpEdit)
        {
            if (lookUpEdit == null)
            {
                return;
            }
            var copyObj = new CellObject(repositoryItem.Name, lookUpEdit.EditValue);
            var dataObj = new DataObject();
            // Two formats are stored: the CellObject, for pasting into a matching editor, and the
            // plain text for other targets.
            dataObj.SetData(copyObj.GetType(), copyObj);
            dataObj.SetData(typeof(string), lookUpEdit.Text);
            clipboard.SetDataObject(dataObj, true);
        }

        private void PasteFromClipboard(LookUpEditBase lookUpEdit)
        {
            if (lookUpEdit == null) return;
            // The clipboard's GetData result must be an IDataObject; a missing CellObject yields
            // null.
            var obj = ((System.Windows.Forms.IDataObject)clipboard.GetData()).GetData(typeof(CellObject)) as CellObject;
            // For example, a value copied from an item named "A" is not pasted into an item named
            // "B", which keeps ids from being put into the wrong lookup.
            if (obj == null || obj.ColumnEditName != repositoryItem.Name) return;
            lookUpEdit.EditValue = obj.CellValue;
        }

        private void menuItemCopy_Click(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(repositoryItem.Name)) return;
            var mi = (MenuItem)sender;
            var lke = GetEditFrom(mi);
            CopyToClipboard(lke);
        }
    }
}

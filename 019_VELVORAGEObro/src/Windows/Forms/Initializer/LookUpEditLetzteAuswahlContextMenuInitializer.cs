/*
 * Adds a "Letzte" submenu to a repository item's context menu that lists recent choices, kept in
 * GEObüroMain.History under a table name. When an editor loses focus, its current value is
 * recorded there with its display text, but only when the value is an int. Each time the menu
 * opens, the submenu is rebuilt from the history. Choosing an entry writes its stored value,
 * passed through filterEditValue if one was given, into the editor that showed the menu.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.ML;
using ComboItem = VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem;
using MenuItem = System.Windows.Forms.MenuItem;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    /// <summary> 
    /// Initialisiert einen Lookup-Edit Komponente mit History mit Letzte Auswahl Kontextmenu. 
    /// </summary>
    internal class LookUpEditLetzteAuswahlContextMenuInitializer
    {
        private MenuItem menuItem;
        private readonly RepositoryItem edit;
        private readonly string tabellenName;
        /// <summary>
        /// May be null; otherwise it maps the stored value before it is written back into the
        /// editor.
        /// </summary>
        private readonly Func<object, object> filterEditValue;

        /// <param name="edit">LookUpEdit-Repository-Item, in welchem das Kontextmenu hinzugefügt wird.</param>
        /// <param name="tabellenName">Tabellenname, von dem die Temp-Einstellungen gelesen werden </param>
        public LookUpEditLetzteAuswahlContextMenuInitializer(RepositoryItem edit, string tabellenName, Func<object, object> filterEditValue )
        {
            // A leading "GB" is dropped whatever its case, so "GBAuftrag" and "gbAuftrag" both
            // store under "Auftrag".
            if (tabellenName.ToUpper().StartsWith("GB"))
            {
                tabellenName = tabellenName.Substring(2);
            }
            this.edit = edit;
            this.tabellenName = tabellenName;
            this.filterEditValue = filterEditValue;
            new ContextMenuInitializer(edit);
            edit.ContextMenu.Popup += ContextMenu_Popup;
            this.menuItem = edit.ContextMenu.MenuItems.Add(ml.ml_string(5040, "Letzte"));
            edit.Leave += edit_Leave;
        }

        void edit_Leave(object sender, EventArgs e)
        {
            // The two checks run independently; leaving any other kind of editor records nothing.
            if (sender is LookUpEditBase)
                SaveLetzteAuswahlFor((LookUpEditBase)sender);
            if (sender is ImageComboBoxEdit)
                SaveLetzteAuswahlFor((ImageComboBoxEdit)sender);
        }

        private void SaveLetzteAuswahlFor(LookUpEditBase lookUpEditBase)
        {
            var value = lookUpEditBase.EditValue;
            // Only int values are recorded; null, text or other types leave the history unchanged.
            if (value is int)
                GEObüroMain.History.Add(tabellenName, new ComboItem(lookUpEditBase.Text, value));
        }

        private void SaveLetzteAuswahlFor(ImageComboBoxEdit imageComboBoxEdit)
        {
            var value = imageComboBoxEdit.EditValue;
            if (value is int)
                GEObüroMain.History.Add(tabellenName, new ComboItem(imageComboBoxEdit.Text, value));
        }

        private void ContextMenu_Popup(object sender, System.EventArgs e)
        {
            // Cleared first so entries from earlier popups do not pile up.
            menuItem.MenuItems.Clear();
            var items = GEObüroMain.History.GetAll(tabellenName);
            // Hidden when the history returns null or the item is read-only; an empty array still
            // shows the submenu with no entries.
            menuItem.Visible = CanDisplayMenuItem(items);
            if (menuItem.Visible)
            {
                // Entries are listed in the reverse of the order GetAll returns them.
                foreach (ComboItem item in items.Reverse())
                {
                    var it = menuItem.MenuItems.Add(item.Name);
                    // The caption shows the stored text, and Tag keeps the value to write back.
                    it.Tag = item.Wert;
                    it.Click += it_Click;
                }
            }
        }

        private bool CanDisplayMenuItem(object[] items)
        {
            return CheckItemsExists(items) && !IsFieldReadOnly();
        }

        private bool IsFieldReadOnly()
        {
            return edit.ReadOnly;
        }

        private static bool CheckItemsExists(object[] items)
        {
            return items != null;
        }

        private BaseEdit GetEditFrom(MenuItem item)
        {
            // The edit that showed the menu, a lookup or an image combo box edit alike.
            return (BaseEdit)item.GetContextMenu().SourceControl;
        }

        private void it_Click(object sender, System.EventArgs e)
        {
            var mi = (MenuItem)sender;
            var lke = GetEditFrom(mi);
            var value = mi.Tag;
            if (this.filterEditValue != null)
            {
                // Without a mapping function, the raw stored value is assigned.
                value = this.filterEditValue(value);
            }
            lke.EditValue = value;
        }
    }
}

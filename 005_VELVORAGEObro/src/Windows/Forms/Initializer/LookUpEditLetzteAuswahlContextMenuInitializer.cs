/*
 * Adds a "Zuletzt verwendet" submenu to an editor's context menu that lists values recently chosen
 * for one table and lets the user pick one again. When focus leaves an editor, its current integer
 * value and text are recorded in GEObüroMain.History under the table name. Each popup rebuilds the
 * submenu from that history. Picking an entry writes its stored value back into the editor that
 * opened the menu, passed through filterEditValue first when one is given. Lookup editors and
 * image combo boxes are each handled by their own save overload.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using static VELVORA.Core.Forms.Controls.BaseComboBox;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Ressource;
using ContextMenuItem = VELVORA.Core.Forms.Components.ContextMenuItem;
using ContextMenuInitializer = VELVORA.Core.Forms.Initializer.ContextMenuInitializer;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    class LookUpEditLetzteAuswahlContextMenuInitializer
    {
        /// <summary>
        /// Parent item only; its children are rebuilt on every popup.
        /// </summary>
        MenuItem menuItemZuletztVerwendet;
        private readonly RepositoryItem edit;
        private readonly string tabellenName;
        /// <summary>
        /// Optional mapping applied to a stored value before it is assigned; when null, the value
        /// is assigned unchanged.
        /// </summary>
        private readonly Func<object,object> filterEditValue;

        public LookUpEditLetzteAuswahlContextMenuInitializer(RepositoryItem edit, string tabellenName,Func<object,object> filterEditValue)
        {
            // A leading "GB" is stripped case-insensitively, so "GBAuftrag" and "Auftrag" share
            // one history key.
            if (tabellenName.ToUpper().StartsWith("GB") == true)
            {
                tabellenName = tabellenName.Substring(2);
            }
            this.edit = edit;
            this.tabellenName = tabellenName;
            this.filterEditValue = filterEditValue;
            var _ = new ContextMenuInitializer(edit);
            edit.ContextMenu.Popup += ContextMenu_Popup;

            menuItemZuletztVerwendet = new ContextMenuItem("Zuletzt verwendet") { Icon = Icons16.Recent_16x16 };
            edit.ContextMenu.MenuItems.Add(menuItemZuletztVerwendet);

            // Values are recorded when focus leaves, not on each change, so only the value left in
            // the field enters the history.
            edit.Leave += edit_Leave;
        }

        void edit_Leave(object sender, EventArgs e)
        {
            if (sender is LookUpEditBase)
            {
                SaveLetzteAuswahlFor((LookUpEditBase)sender);
            }
            else if (sender is ImageComboBoxEdit)
            {
                SaveLetzteAuswahlFor((ImageComboBoxEdit)sender);
            }
        }

        void SaveLetzteAuswahlFor(LookUpEditBase lookUpEditBase)
        {
            // Only integer edit values are stored. Null values, values of other types and negative
            // numbers such as -1 are skipped.
            int? wert = lookUpEditBase.EditValue as int?;
            if (wert is null)
            {
                return;
            }

            if (wert < 0)
            {
                return;
            }
            GEObüroMain.History.Add(tabellenName, new ComboItem(lookUpEditBase.Text, wert.Value));

        }

        void SaveLetzteAuswahlFor(ImageComboBoxEdit imageComboBoxEdit)
        {
            // Unlike the lookup overload, there is no range check here: any int, negative ones
            // included, is recorded.
            if (imageComboBoxEdit.EditValue is int)
            {
                GEObüroMain.History.Add(tabellenName, new ComboItem(imageComboBoxEdit.Text, imageComboBoxEdit.EditValue));
            }
        }

        void ContextMenu_Popup(object sender, EventArgs e)
        {
            // Cleared first so that repeated popups do not stack duplicate entries.
            menuItemZuletztVerwendet.MenuItems.Clear();
            var items = GEObüroMain.History.GetAll(tabellenName);
            // The submenu is hidden when GetAll returns null for the table or when the item is
            // read-only. An empty array still shows it, with no children.
            menuItemZuletztVerwendet.Visible = CanDisplayMenuItem(items);
            if (menuItemZuletztVerwendet.Visible == true)
            {
                var icon = GetIconFromForm();
                // Entries are listed in reverse of the order GetAll returns. Each entry carries
                // its value in Tag for it_Click.
                foreach (ComboItem item in System.Linq.Enumerable.Reverse(items))
                {
                    var newElement = new ContextMenuItem(item.Name) { Icon = icon, Tag = item.Wert };
                    newElement.Click += it_Click;
                    menuItemZuletztVerwendet.MenuItems.Add(newElement);
                }

            }
        }

        private System.Drawing.Bitmap GetIconFromForm()
        {
            // The menu's source control must sit on a form that has an icon, because that icon
            // becomes the image of every entry.
            var control = menuItemZuletztVerwendet.GetContextMenu().SourceControl;
            var form = control.FindForm();
            return form.Icon.ToBitmap();
        }

        private bool CanDisplayMenuItem(object[] items)
        {
            return CheckItemsExists(items) && !IsFieldReadOnly();
        }

        private bool IsFieldReadOnly()
        {
            return edit.ReadOnly;
        }

        static bool CheckItemsExists(object[] items)
        {
            return items != null;
        }

        BaseEdit GetEditFrom(MenuItem item)
        {
            // The edit that showed the menu, a lookup or an image combo box edit alike.
            return (BaseEdit)item.GetContextMenu().SourceControl;
        }


        void it_Click(object sender, EventArgs e)
        {
            var menuitem = (MenuItem)sender;
            var lookup_edit = GetEditFrom(menuitem);
            var wert = menuitem.Tag;

            if (filterEditValue != null)
            {
                wert = filterEditValue(wert);
            }

            // The value is assigned through BaseEdit, so the same path serves both editor kinds.
            lookup_edit.EditValue = wert;
        }
    }
}

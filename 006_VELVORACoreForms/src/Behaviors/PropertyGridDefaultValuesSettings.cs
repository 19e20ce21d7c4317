/*
 * Adds a context menu to a property grid that stores the value of the clicked editor row into a
 * name-to-value dictionary, or removes it again. When the menu is about to show, the row under the
 * cursor is checked and kept in a field. The add and delete menu items then read that row's field
 * name and value. Callers can intercept both operations through the two callback delegates, and an
 * optional predicate decides which field names may be saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace VELVORA.Core.Forms.Behaviors
{
    public class PropertyGridDefaultValuesSettings
    {
        private readonly PropertyGridControl propertyGridControl;
        /// <summary>
        /// Receives a field name and returns whether it may be saved; when null, every editor row
        /// is allowed.
        /// </summary>
        private readonly Func<string, bool> namesToSave;
        /// <summary>
        /// Set when the menu opens and read by the menu item clicks, so those clicks depend on this
        /// order.
        /// </summary>
        private BaseRow currentRow;
        /// <summary>
        /// Returning true means removal was handled by the caller and the dictionary is left
        /// untouched.
        /// </summary>
        public Func<string, bool> OnRemoveStandardwert;

        public PropertyGridDefaultValuesSettings(PropertyGridControl propertyGridControl, Func<string, bool> namesToSave = null, Dictionary<string, object> settings = null)
        {
            // The Settings setter also replaces null with an empty dictionary.
            Settings = settings ?? new Dictionary<string, object>();
            this.namesToSave = namesToSave;
            this.propertyGridControl = propertyGridControl;
            AddContextMenu();
        }

        private void AddContextMenu()
        {
            propertyGridControl.OptionsMenu.EnableContextMenu = true;
            propertyGridControl.PopupMenuShowing += PropertyGridControl_PopupMenuShowing;
        }

        private void PropertyGridControl_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // The menu event gives no hit point, so the cursor position is converted to grid
            // coordinates.
            var hitInfo = propertyGridControl.CalcHitInfo(propertyGridControl.PointToClient(Cursor.Position));
            var row = hitInfo.Row;
            // Setting Allow to false suppresses the menu for category rows and for names the
            // predicate rejects.
            e.Allow = row is PGridEditorRow && IsAllowedToSave(row);
            currentRow = e.Allow ? row : null;
            AddPopUpMenuItems(e);
        }

        private void AddPopUpMenuItems(PopupMenuShowingEventArgs e)
        {
            if (!e.Allow)
            {
                return;
            }

            // The first item adds the current value and the second removes the stored one.
            var addDefaultItem = new DevExpress.Utils.Menu.DXMenuItem("Als Standardwert hinzufügen", toolStripMenuItemStandardwertHinzufügen_Click);
            e.Menu.Items.Add(addDefaultItem);

            var deleteDefaultItem = new DevExpress.Utils.Menu.DXMenuItem("Standardwert löschen", toolStripMenuItemStandardwertEntfernen_Click);
            e.Menu.Items.Add(deleteDefaultItem);
        }

        private bool IsAllowedToSave(BaseRow row)
        {
            return namesToSave?.Invoke(row.Properties.FieldName) ?? true;
        }

        private string GetFieldName()
        {
            return currentRow.Properties.FieldName;
        }

        private void toolStripMenuItemStandardwertEntfernen_Click(object sender, EventArgs e)
        {
            var name = GetFieldName();
            RemoveFromSettingsTable(name);
        }

        private object GetValue()
        {
            // Reads the row's cell for record index 0.
            return propertyGridControl.GetCellValue(currentRow, 0);
        }

        /// <summary>
        /// Returning true means the caller handled the value and AddToSettings is skipped.
        /// </summary>
        public Func<string, object, bool> OnAddStandardwert { get; set; }

        private void AddToDefaultValues(string name, object wert)
        {
            if (OnAddStandardwert?.Invoke(name, wert) ?? false)
            {
                return;
            }
            AddToSettings(name, wert);
        }

        public void AddToSettings(string name, object wert)
        {
            // The indexer overwrites an existing entry for the same name.
            Settings[name] = wert;
        }

        private void RemoveFromSettingsTable(string name)
        {
            if (OnRemoveStandardwert?.Invoke(name) ?? false)
            {
                return;
            }
            RemoveFromSettings(name);
        }

        public void RemoveFromSettings(string name)
        {
            // Removing a name that was never stored does nothing.
            if (!Settings.ContainsKey(name))
            {
                return;
            }
            Settings.Remove(name);
        }

        private void toolStripMenuItemStandardwertHinzufügen_Click(object sender, EventArgs e)
        {
            var name = GetFieldName();
            var wert = GetValue();
            AddToDefaultValues(name, wert);
        }

        /// <summary>
        /// Never null after construction, because the setter falls back to a new empty dictionary.
        /// </summary>
        public Dictionary<string, object> Settings
        {
            get { return settings; }
            set { settings = value ?? new Dictionary<string, object>(); }
        }

        private Dictionary<string, object> settings;
    }
}

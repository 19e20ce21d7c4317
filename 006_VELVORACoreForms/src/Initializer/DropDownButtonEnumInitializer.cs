/*
 * Turns a DropDownButton into a picker for the values of an enum type. The constructor builds a
 * popup menu with one item per value, captioned by the value's TypeConverter and tagged with the
 * value itself. The first item initialises the button without calling the callback. Choosing an
 * item updates the button, and afterwards the callback receives the chosen value.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer {
    public class DropDownButtonEnumInitializer {
        private readonly Action<object> clickAuswahl;
        private readonly DropDownButton dropDownButton;

        public DropDownButtonEnumInitializer(DropDownButton dropDownButton, Type enumType, Action<object> clickAuswahl) {
            this.clickAuswahl = clickAuswahl;
            this.dropDownButton = dropDownButton;
            DXPopupMenu menu = new DXPopupMenu();
            foreach (var e in Enum.GetValues(enumType)) {
                AddItemToMenu(menu, e);
            }
            // enumType must have at least one value, because the first menu item is read by index.
            InitDropDownButtonBy(menu.Items[0]);
            dropDownButton.DropDownControl = menu;
        }

        private DXMenuItem AddItemToMenu(DXPopupMenu menu, object value) {
            // For a plain enum the converter returns the value's name. A type with its own
            // TypeConverter can supply different captions.
            DXMenuItem menuItem = new DXMenuItem(TypeDescriptor.GetConverter(value).ConvertToString(value), menu_Click) {
                Tag = value
            };
            menu.Items.Add(menuItem);
            return menuItem;
        }

        private void menu_Click(object sender, EventArgs e) {
            var m = (DXMenuItem)sender;
            InitDropDownButtonBy(m);
            // The button is updated before the callback runs, so the callback sees the new Tag on
            // dropDownButton.
            clickAuswahl(m.Tag);
        }

        private void InitDropDownButtonBy(DXMenuItem item) {
            // The caption is replaced only with the Default arrow style. With other arrow styles
            // the button keeps its own text, but Tag is still updated.
            if (dropDownButton.DropDownArrowStyle == DevExpress.XtraEditors.DropDownArrowStyle.Default) {
                dropDownButton.Text = item.Caption;
            }
            dropDownButton.Tag = item.Tag;
        }
    }
}

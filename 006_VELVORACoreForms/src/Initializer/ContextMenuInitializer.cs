/*
 * Gives a control or repository item a ContextMenu, creating an empty one if none exists. An
 * existing menu gets a trailing separator and a Popup handler. Before each display, that handler
 * closes the source control's popup and shows the separator only if some item before it is
 * visible.
 */
using System.Windows.Forms;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Initializer {
    public class ContextMenuInitializer {
        /// <summary>
        /// Holds the separator added by the last Init() call. It stays null when Init() had to
        /// create a new menu, and in that case no Popup handler is attached.
        /// </summary>
        private MenuItem menuItemSeparator;

        public ContextMenuInitializer(RepositoryItem control) {
            control.ContextMenu = Init(control.ContextMenu);
        }

        public ContextMenuInitializer(Control control) {
            control.ContextMenu = Init(control.ContextMenu);
        }

        private ContextMenu Init(ContextMenu menu) {
            if (menu == null) {
                menu = new ContextMenu();
            } else {
                menuItemSeparator = menu.MenuItems.Add("-");
                menu.Popup += ContextMenu_Popup;
            }
            return menu;
        }

        private void ContextMenu_Popup(object sender, System.EventArgs e) {
            var c = (ContextMenu)sender;
            ClosePopupControl(c);
            bool hasVisibleItems = false;
            // The scan stops at the separator, so only items above it count. For example, a hidden
            // item followed by a visible one, then the separator, keeps the separator shown.
            foreach (MenuItem item in c.MenuItems) {
                if (item == menuItemSeparator) {
                    break;
                }
                if (item.Visible) {
                    hasVisibleItems = true;
                    break;
                }
            }
            menuItemSeparator.Visible = hasVisibleItems;
        }

        private void ClosePopupControl(ContextMenu menu) {
            // If the menu opens over an editor with an open popup, that popup is closed before the
            // menu appears.
            if (menu.SourceControl is IPopupControl popupControl) {
                popupControl.ClosePopup();
            }
        }
    }
}

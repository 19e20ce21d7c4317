/*
 * Gives a group of check editors one shared context menu with an entry per editor, captioned with
 * that editor's text. Choosing an entry checks its editor and passes it to the supplied settings
 * action.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms.Initializer
{
    public class RadioButtonGroupSettingsInitializer
    {
        private readonly Action<CheckEdit> setSettingsForRadioButton;

        public RadioButtonGroupSettingsInitializer(Action<CheckEdit> setSettingsForRadioButton, params CheckEdit[] radioButtons)
        {
            this.setSettingsForRadioButton = setSettingsForRadioButton;
            var contextMenu = CreatContextMenuFor(radioButtons);
            InitContextMenuFor(radioButtons, contextMenu);
        }

        private void InitContextMenuFor(CheckEdit[] radioButtons, ContextMenu contextMenu)
        {
            foreach (var radioButton in radioButtons)
            {
                radioButton.ContextMenu = contextMenu;
            }
        }

        private ContextMenu CreatContextMenuFor(CheckEdit[] radioButtons)
        {
            // Captions are taken from each editor's Text at construction, so later text changes do
            // not update the menu.
            var contextMenu = new ContextMenu();
            foreach (var radioButton in radioButtons)
            {
                var menuitem = new MenuItem(radioButton.Text,
                    (sender, args) =>
                    {
                        // The loop variable is captured per iteration, so each entry acts on its
                        // own editor.
                        ContextMenuClick(radioButton);
                    });
                contextMenu.MenuItems.Add(menuitem);
            }
            return contextMenu;
        }

        private void ContextMenuClick(CheckEdit radioButton)
        {
            radioButton.Checked = true;
            setSettingsForRadioButton(radioButton);
        }
    }
}

/*
 * Links one editor button of a ButtonEdit repository item to a DefaultCommand. The button's
 * Enabled follows command.Enabled at construction and on every EnabledChanged. A click on a button
 * matching the given one executes the command with either the sender or getCommandObject(sender).
 * When a bar item is given, enabled changes also end the active editors on its links.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Commands;
using System;

namespace VELVORA.Core.Forms.Initializer {
    public class EditorButtonCommandInitializer {
        private readonly Func<object, object> getCommandObject;

        public EditorButtonCommandInitializer(RepositoryItemButtonEdit edit, EditorButton button, DefaultCommand command, Func<object, object> getCommandObject = null, Func<EditorButton, EditorButton, bool> equalsButtons = null, BarItem barItem = null) {
            this.getCommandObject = getCommandObject;
            button.Enabled = command.Enabled;
            command.EnabledChanged += (sender, e) => {
                button.Enabled = command.Enabled;
                if (barItem != null) {
                    // The bar item's in-place editors are ended so that the button is shown again
                    // with its new enabled state.
                    Repaint(barItem);
                }
            };
            if (equalsButtons == null) {
                // The default comparison matches only the very same EditorButton instance. A
                // custom comparer can match buttons by other properties.
                equalsButtons = (button1, button2) => button1 == button2;
            }
            edit.ButtonClick += (sender, e) => {
                var buttonEdit = (ButtonEdit)sender;
                if (equalsButtons(e.Button, button)) {
                    command.Execute(GetExecutionObject(sender));
                }
            };
        }

        private object GetExecutionObject(object source) {
            // Without a selector, the command receives the clicked editor itself.
            if (getCommandObject != null) {
                return getCommandObject(source);
            }
            return source;
        }

        private void Repaint(BarItem barItem) {
            foreach (BarEditItemLink link in barItem.Links) {
                link.CancelEditor();
            }
        }
    }
}

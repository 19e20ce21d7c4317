/*
 * Adds a subclass's commands to a WinForms context menu lazily. To only subscribes to Popup. The
 * first popup appends a separator, calls CreateItems once and rewires Popup, so every later popup
 * only refreshes the existing commands.
 */
using System;
using System.Windows.Forms;
using System.Windows.Input;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Extensions;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public abstract class BaseAddMenuItems
    {
        /// <summary>
        /// Wird unmittelbar vor dem Aktualisieren der Kontextmenü-Einträge aufgerufen.
        /// </summary>
        public event Action BeforeInitItems;

        /// <summary>
        /// Erstellt die Elemente für das gegebene Kontextmenü und gibt die verwendeten Befehle zurück.
        /// </summary>
        protected abstract ICommand[] CreateItems(ContextMenu contextMenu);

        public void To(ContextMenu contextMenu)
        {
            contextMenu.Popup += ContextMenu_Popup;
        }

        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            var contextMenu = (ContextMenu)sender;
            // The one-shot handler is detached so the separator and the items are created only
            // once; otherwise each popup would add them again.
            contextMenu.Popup -= ContextMenu_Popup;
            var separator = contextMenu.AddSeparator("");
            var commands = CreateItems(contextMenu);
            contextMenu.Popup += (_, __) => InitItems(separator, commands);
            // Called directly because the popup that triggered this handler has already fired, so
            // the new handler only catches the next one.
            InitItems(separator, commands);
        }

        protected void InitItems(ContextMenuItem separator, ICommand[] commands)
        {
            // Subscribers run before any command's enabled state is refreshed; with an empty
            // command array, only this event fires.
            BeforeInitItems?.Invoke();
            foreach (var command in commands)
            {
                InitItems(separator, command);
            }
        }

        protected void InitItems(ContextMenuItem separator, ICommand command)
        {
            if (command is IDefaultCommand defaultCommand)
            {
                // Refreshes the enabled state only for commands that implement IDefaultCommand;
                // other ICommand types are left as they are.
                defaultCommand.RaiseCanExecuteChanged();
            }
            // Runs once per command on the menu that owns the separator, so with no commands it is
            // not called at all.
            separator.GetContextMenu().MenuItems.RemoveMultiSeparator();
        }
    }
}

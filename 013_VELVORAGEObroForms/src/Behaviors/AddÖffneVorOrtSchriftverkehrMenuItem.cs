/*
 * Adds a single entry for opening the Vor-Ort correspondence of the selected rows. The command
 * comes from SchließeVorgänge.CreateCommand with the open action. The entry shows the
 * OpenVorOrtTerminSchriftverkehr text and icon, and getDataSource supplies its parameter.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Extensions;
using System;
using System.Windows.Forms;
using System.Windows.Input;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddÖffneVorOrtSchriftverkehrMenuItem : BaseAddMenuItems
    {
        private readonly Func<bool> canExecute;
        private readonly Func<object, ISelectableRows> getSelection;
        private readonly Func<object, object> getDataSource;
        private readonly Action<object[]> öffneVorOrtSchriftverkehr;

        public AddÖffneVorOrtSchriftverkehrMenuItem(Func<bool> canExecute, Func<object, ISelectableRows> getSelection, Func<object, object> getDataSource, Action<object[]> öffneSchriftverkehr)
        {
            this.canExecute = canExecute;
            this.getSelection = getSelection;
            this.getDataSource = getDataSource;
            // The constructor's öffneSchriftverkehr action is kept under this field name and
            // becomes the command's action.
            this.öffneVorOrtSchriftverkehr = öffneSchriftverkehr;
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            // A null canExecute leaves the command always allowed. A new instance is built on each
            // CreateItems call.
            var schriftverkehrCommand = SchließeVorgänge.CreateCommand(getSelection, öffneVorOrtSchriftverkehr, ()=> canExecute?.Invoke() ?? true);

            ContextMenuExtention.AddCommand(contextMenu, OpenVorOrtTerminSchriftverkehr.Text, OpenVorOrtTerminSchriftverkehr.Icon, schriftverkehrCommand, getDataSource);
            return new[] { schriftverkehrCommand };
        }
    }
}

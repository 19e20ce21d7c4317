/*
 * Adds two entries that act on the selected rows: one opens the Vor-Ort correspondence and one
 * closes Vorgänge. Both commands come from SchließeVorgänge.CreateCommand and differ only in the
 * action and gate they receive. getDataSource supplies the parameter of each, and new command
 * instances are built on every CreateItems call.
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
    public class AddVorOrtTermineMenuItem : BaseAddMenuItems
    {
        private readonly Func<bool> canExecuteVorgängeSchließen;
        private readonly Func<object, ISelectableRows> getSelection;
        private readonly Func<object, object> getDataSource;
        private readonly Action<object[]> schließeVorgänge;
        private readonly Func<bool> canExecuteOpenSchriftverkehr;
        private readonly Action<object[]> öffneVorOrtSchriftverkehr;

        public AddVorOrtTermineMenuItem(Func<bool> canExecute, Func<object, ISelectableRows> getSelection, Func<object, object> getDataSource, Func<bool> canExecuteVorgängeSchließen, Action<object[]> schließeVorgänge, Func<bool> canExecuteOpenSchriftverkehr, Action<object[]> öffneVorOrtSchriftverkehr)
        {
            this.öffneVorOrtSchriftverkehr = öffneVorOrtSchriftverkehr;
            this.canExecuteVorgängeSchließen = canExecuteVorgängeSchließen;
            this.getSelection = getSelection;
            this.getDataSource = getDataSource;
            this.schließeVorgänge = schließeVorgänge;
            this.canExecuteOpenSchriftverkehr = canExecuteOpenSchriftverkehr;
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            // Reuses the close-Vorgänge factory but runs the open-correspondence action. The entry
            // below labels it with the OpenVorOrtTerminSchriftverkehr text and icon.
            var schriftverkehrCommand = SchließeVorgänge.CreateCommand(getSelection, öffneVorOrtSchriftverkehr, () => canExecuteOpenSchriftverkehr?.Invoke() ?? true);
            // A null gate leaves the command always allowed, the same as for the correspondence
            // command.
            var schließeVorgängeCmd = SchließeVorgänge.CreateCommand(getSelection, schließeVorgänge, ()=> canExecuteVorgängeSchließen?.Invoke() ?? true);

            // The correspondence entry is added first, so it appears above the close entry.
            ContextMenuExtention.AddCommand(contextMenu, OpenVorOrtTerminSchriftverkehr.Text, OpenVorOrtTerminSchriftverkehr.Icon, schriftverkehrCommand, getDataSource);
            ContextMenuExtention.AddCommand(contextMenu, SchließeVorgänge.Text, SchließeVorgänge.Icon, schließeVorgängeCmd, getDataSource);
            return new[]{ schriftverkehrCommand, schließeVorgängeCmd };
        }
    }
}

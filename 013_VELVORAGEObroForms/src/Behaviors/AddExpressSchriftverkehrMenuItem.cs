/*
 * Adds one Express-Schriftverkehr command to a context menu. The stored selection, open action and
 * data-source delegates go to the command factory and the menu entry, and a null canExecute counts
 * as always enabled.
 */
using System;
using System.Windows.Forms;
using System.Windows.Input;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Extensions;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddExpressSchriftverkehrMenuItem : BaseAddMenuItems
    {
        private readonly Func<bool> canExecute;
        private readonly Func<object, ISelectableRows> getSelection;
        private readonly Func<object, object> getDataSource;
        private readonly Action<object[]> openExpressSchriftverkehr;

        public AddExpressSchriftverkehrMenuItem(
            Func<bool> canExecute,
            Func<object, ISelectableRows> getSelection,
            Func<object, object> getDataSource,
            Action<object[]> openExpressSchriftverkehr)
        {
            this.canExecute = canExecute;
            this.getSelection = getSelection;
            this.getDataSource = getDataSource;
            this.openExpressSchriftverkehr = openExpressSchriftverkehr;
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            // The lambda reads the canExecute field on every query, and a null field makes the
            // command enabled.
            ICommand command =
                ExpressSchriftverkehr.CreateCommand(
                    getSelection,
                    openExpressSchriftverkehr,
                    () => canExecute?.Invoke() ?? true);
            _ = contextMenu.AddCommand(
                ExpressSchriftverkehr.Text,
                ExpressSchriftverkehr.Icon,
                command,
                getDataSource);


            // The array returned to the base class holds only this one command.
            return [command];
        }
    }
}

/*
 * Adds a single password-reset entry. Its command is built by ResetPasswords from the selection
 * getter and the reset action, and getDataSource supplies the menu parameter.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Extensions;
using System;
using System.Windows.Forms;
using System.Windows.Input;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddResetPasswordsMenuItem : BaseAddMenuItems
    {
        private readonly Func<bool> canExecute;
        private readonly Func<object, ISelectableRows> getSelection;
        private readonly Func<object, object> getDataSource;
        private readonly Action<object[]> resetPasswords;

        public AddResetPasswordsMenuItem(Func<bool> canExecute, Func<object, ISelectableRows> getSelection, Func<object, object> getDataSource, Action<object[]> resetPasswords)
        {
            this.canExecute = canExecute;
            this.getSelection = getSelection;
            this.getDataSource = getDataSource;
            this.resetPasswords = resetPasswords;
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            // A null canExecute leaves the command always allowed. A new command instance is
            // created each time CreateItems runs.
            var command = ResetPasswords.CreateCommand(getSelection, resetPasswords, ()=> canExecute?.Invoke() ?? true);

            // The entry's parameter comes from getDataSource, which in turn feeds the selection
            // getter inside the command.
            ContextMenuExtention.AddCommand(contextMenu, ResetPasswords.Text, ResetPasswords.Icon, command, getDataSource);

            return new ICommand[]{ command };
        }
    }
}

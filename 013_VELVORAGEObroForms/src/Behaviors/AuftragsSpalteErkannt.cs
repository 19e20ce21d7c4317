/*
 * Wraps an action that takes an order id in a command. On execution it reads the focused row's
 * "#Auftrag" value as an int and passes it on. It is enabled when the caller's canExecute (true if
 * missing) holds and RowSelection.ExistValues accepts the "#Auftrag" values of the selection.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using System;
using System.Windows.Input;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AuftragsSpalteErkannt
    {
        public static ICommand Create(Func<object, ISelectableRows> getSelection, Action<int> action, Func<bool> canExecute = null)
        {
            return new DefaultCommand(o =>
            {
                var auftrag = RowSelection.GetFocusedValue<int>(o, getSelection, "#Auftrag");
                action?.Invoke(auftrag);
            }, o => (canExecute?.Invoke() ?? true) && RowSelection.ExistValues(o, getSelection, "#Auftrag", 1));
        }
    }
}

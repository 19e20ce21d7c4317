/*
 * Runs a command through Command.Execute whenever a key pressed in the control passes the given
 * key predicate. The event is not marked handled, so other KeyDown handlers still see the key.
 */
using VELVORA.Core.Commands;
using System;
using System.Windows.Forms;
using System.Windows.Input;

namespace VELVORA.Core.Forms.Behaviors
{
    public class ControlKeyDownEvent
    {
        public ControlKeyDownEvent(Control control, Func<Keys, bool> keyValue, ICommand command)
        {
            control.KeyDown += (object sender, KeyEventArgs e) =>
            {
                if (keyValue(e.KeyCode))
                {
                    Command.Execute(command, null);
                }
            };
        }
    }
}

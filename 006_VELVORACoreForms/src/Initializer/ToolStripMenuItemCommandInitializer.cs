/*
 * The item's initial Enabled value comes from command.Enabled. Later EnabledChanged events set it
 * from CanExecute, passed the object that getCommandObject returns for the item. A click executes
 * the command with getCommandObject(sender); without a delegate, the argument is null.
 */
using VELVORA.Core.Contracts.Commands;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    /// <summary>
    /// Initializes a ToolstripMenuItem
    /// enabled attribute follows the command's enabled state and a click executes the command
    /// </summary>
    public class ToolStripMenuItemCommandInitializer
    {
        private readonly System.Windows.Input.ICommand command;
        private readonly Func<Object, Object> getCommandObject;
        private readonly ToolStripMenuItem item;

        public ToolStripMenuItemCommandInitializer(ToolStripMenuItem item, IDefaultCommand command, Func<Object, Object> getCommandObject = null)
        {
            this.getCommandObject = getCommandObject;
            this.command = command;
            this.item = item;
            // The menu item itself is passed to getCommandObject, as the sender is on click.
            command.EnabledChanged += (sender, e) => item.Enabled = command.CanExecute(GetExecutionObject(item));
            item.Click += item_Click;
            item.Enabled = command.Enabled;
        }

        private Object GetExecutionObject(Object sender)
        {
            if (getCommandObject == null)
            {
                return null;
            }
            return getCommandObject(sender);
        }

        private void item_Click(object sender, EventArgs e)
        {
            var item = GetExecutionObject(sender);
            command.Execute(item);
        }
    }
}

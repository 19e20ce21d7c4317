/*
 * Wires a toolstrip menu item to a command. The item's Enabled state follows the command's, and a
 * click executes the command with a parameter built from the clicked item by getCommandObject, or
 * with null when none was given.
 */
using System;
using System.Windows.Input;
using System.Windows.Forms;
using VELVORA.Core.Commands;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    class MenuItemCommandInitializer
    {
        readonly ICommand command;
		readonly Func<object,object> getCommandObject;
        readonly ToolStripMenuItem item;

		public MenuItemCommandInitializer(ToolStripMenuItem item, DefaultCommand command, Func<object,object> getCommandObject = null)
        {
            this.getCommandObject = getCommandObject;
            this.command = command;
            this.item = item;
            command.EnabledChanged += (sender, e) => item.Enabled = command.Enabled;
            item.Click += item_Click;
            // Initial sync, since EnabledChanged only reports later changes.
            item.Enabled = command.Enabled;
        }

        void item_Click(object sender, EventArgs e)
        {
            var parameter = getCommandObject != null ?
                                getCommandObject(sender) :
                                null;
            command.Execute(parameter);
        }
    }
}

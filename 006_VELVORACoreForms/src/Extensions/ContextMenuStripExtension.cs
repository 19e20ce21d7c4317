/*
 * Adds command-driven items to a ContextMenuStrip. Each item executes the command on Click,
 * passing the selected value of the sender. The selector defaults to the sender itself. The item's
 * visibility tracks CanExecute evaluated for the item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;

namespace VELVORA.Core.Forms.Extensions
{
    public static class ContextMenuStripExtension
    {
        public static ToolStripMenuItem AddCommand(this ContextMenuStrip menu, string caption, Bitmap image,
            ICommand command, Func<object, object> getSenderParameter = null)
        {
            var item = new ToolStripMenuItem(caption, image);
            menu.Items.Add(item);

            item.AddCommand(command, getSenderParameter);

            return item;
        }

        public static ToolStripItem AddCommand(this ToolStripMenuItem item, ICommand command, Func<object, object> getSenderParameter = null)
        {
            getSenderParameter = getSenderParameter ?? (o => o);
            // Unlike the ContextMenu path, Execute is called here without a prior CanExecute
            // check.
            Action<object> action = sender => command.Execute(getSenderParameter(sender));
            item.Click += (sender, _) => action(sender);

            // Visibility is set at once and again whenever CanExecuteChanged fires.
            command.CanExecuteChanged += (sender, _) => item.Visible = command.CanExecute(getSenderParameter(item));
            item.Visible = command.CanExecute(getSenderParameter(item));

            return item;
        }
    }
}

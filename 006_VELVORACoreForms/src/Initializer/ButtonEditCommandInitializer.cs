/*
 * Binds a ButtonEdit to a command. Its Enabled follows the command's Enabled, and a click executes
 * the command with the sender, or with the result of getCommandObject when that mapping is given.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Commands;
using System;

namespace VELVORA.Core.Forms.Initializer
{
    public class ButtonEditCommandInitializer
    {
        private readonly Func<object, object> getCommandObject;

        public ButtonEditCommandInitializer(ButtonEdit button, DefaultCommand command, Func<object, object> getCommandObject = null)
        {
            this.getCommandObject = getCommandObject;

            command.EnabledChanged += (sender, e) => button.Enabled = command.Enabled;
            button.Enabled = command.Enabled;
            // Click is subscribed on the whole edit, so the ButtonEdit itself is the source passed
            // to the mapping.
            button.Click += (sender, e) => command.Execute(GetExecutionObject(sender));
        }

        private object GetExecutionObject(object source)
        {
            if (getCommandObject != null)
            {
                return getCommandObject(source);
            }
            return source;
        }
    }
}

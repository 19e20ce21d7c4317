/*
 * Binds a DevExpress button to a command. The button's Enabled follows the command's Enabled: it
 * is set once immediately and again on each EnabledChanged. A click executes the command with the
 * click's sender, or with getCommandObject applied to the sender when that mapping is supplied.
 * One constructor handles editor buttons and the other handles standalone buttons.
 */
using VELVORA.Core.Contracts.Commands;
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace VELVORA.Core.Forms.Initializer
{
    public class ButtonCommandInitializer
    {
        private readonly Func<object, object> getCommandObject;

        public ButtonCommandInitializer(EditorButton button, IDefaultCommand command, Func<object, object> getCommandObject = null)
        {
            this.getCommandObject = getCommandObject;

            command.EnabledChanged += (sender, e) => button.Enabled = command.Enabled;
            button.Enabled = command.Enabled;
            button.Click += (sender, e) => command.Execute(GetExecutionObject(sender));
        }

        public ButtonCommandInitializer(BaseButton button, IDefaultCommand command, Func<object, object> getCommandObject = null)
        {
            this.getCommandObject = getCommandObject;

            command.EnabledChanged += (_, _) => button.Enabled = command.Enabled;
            button.Enabled = command.Enabled;
            button.Click += (sender, _) => command.Execute(GetExecutionObject(sender));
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

/*
 * Wires one alert button to a command. The button's visibility is decided once, at construction. A
 * click on the alert control runs the command only when the clicked button's name matches.
 * Visibility comes from command.Enabled, or from CanExecute on the mapped button when a mapping is
 * given. Execution passes the click sender, mapped in the same way.
 */
using DevExpress.XtraBars.Alerter;
using VELVORA.Core.Commands;

using System;

namespace VELVORA.Core.Forms.Initializer
{
    public class AlertButtonCommandInitializer
    {
        private readonly Func<object, object> getCommandObject;

        public AlertButtonCommandInitializer(AlertControl alertControl, AlertButton button, DefaultCommand command, Func<object, object> getCommandObject = null)
        {
            this.getCommandObject = getCommandObject;

            button.Visible = CanExecute(command, button);

            alertControl.ButtonClick += (sender, e) =>
            {
                if (e.ButtonName == button.Name)
                {
                    command.Execute(GetExecutionObject(sender));
                }
            };
        }

        private bool CanExecute(DefaultCommand command, object button)
        {
            if (getCommandObject == null)
            {
                return command.Enabled;
            }

            return command.CanExecute(getCommandObject(button));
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

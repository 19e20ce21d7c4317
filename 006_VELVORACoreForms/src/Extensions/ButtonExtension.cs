/*
 * Attaches commands to DevExpress editors and buttons. The CheckEdit overload and the generic
 * SimpleButton overload subscribe directly: they set the control's visibility or enabled state
 * once from CanExecute, refresh it on each CanExecuteChanged, and call Execute from the control's
 * event. The other overloads hand the wiring to initializer objects whose instances are discarded.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.Core.Forms.Extensions
{
    public static class ButtonExtension
    {
        public static void AddCommand(this CheckEdit button, DefaultCommand command)
        {
            // CanExecute drives Visible here, not Enabled, so an unavailable command hides the
            // check box; Execute receives the new Checked value as its parameter.
            Action setButtonState = () => button.Visible = command.CanExecute(null);

            command.CanExecuteChanged += (a, _) => setButtonState();
            setButtonState();

            button.CheckedChanged += (a, _) => command.Execute(button.Checked);
        }

        public static void AddCommand(this ButtonEdit item, IDefaultCommand command, ButtonPredefines kind)
        {
            new RepositoryItemButtonActionInitializer(item.Properties, kind, b => { command.Execute(null); });
        }
        public static void AddCommand(this ButtonEdit item, IDefaultCommand command, int index)
        {
            new RepositoryItemButtonActionInitializer(item.Properties, index, b => { command.Execute(null); });
        }
        /// <summary>
        /// Without an index, the command goes to the editor button at position 0.
        /// </summary>
        public static void AddCommand(this ButtonEdit item, IDefaultCommand command)
        {
            AddCommand(item, command, 0);
        }

        public static void AddCommand<T>(this SimpleButton button, DefaultCommand<T> command, Func<object, T> getSenderParameter) where T : class
        {
            command.CanExecuteChanged += (sender, e) => button.Enabled = command.CanExecute(getSenderParameter(sender));
            button.Enabled = command.CanExecute(getSenderParameter(null));
            button.Click += (sender, e) => command.Execute(getSenderParameter(sender));
        }

        public static void AddCommand(this SimpleButton item, IDefaultCommand command, Func<object, object> getSenderParameter = null)
        {
            new ButtonCommandInitializer(item, command, getSenderParameter);
        }
    }
}

using System;
using System.ComponentModel;
using System.Windows.Input;

namespace VELVORA.Core.Contracts.Commands
{
    public interface IDefaultCommand : ICommand
    {
        /// <summary>
        /// This notifies the bound controls that CanExecute may now give a different result.
        /// </summary>
        void RaiseCanExecuteChanged();

        /// <summary>
        /// Gets a value indicating whether this <see cref="IDefaultCommand"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        bool Enabled { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is executing.
        /// </summary>
        /// <value><c>true</c> if this instance is executing; otherwise,
        /// <c>false</c>.</value>
        bool IsExecuting { get; }

        // events

        /// <summary>
        /// Occurs when <see cref="Enabled"/> is changed.
        /// </summary>
        event EventHandler EnabledChanged;

        /// <summary>
        /// Occurs when [executed].
        /// </summary>
        event EventHandler Executed;

        /// <summary>
        /// Occurs when [executing].
        /// </summary>
        event CancelEventHandler Executing;

        /// <summary>
        /// When this is set, exceptions thrown during Execute are passed to this handler.
        /// </summary>
        Action<Exception> ExecuteExceptionHandler { get; set; }
    }

}

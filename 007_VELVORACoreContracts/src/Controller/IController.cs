using System;
using System.ComponentModel;

namespace VELVORA.Core.Contracts.Controller
{
    /// <summary>
    /// The Saving handlers can cancel a save before it happens, while Loading cannot be cancelled.
    /// </summary>
    public interface IController : IControllerBase
    {
        /// <summary>
        /// Occurs when [saved].
        /// </summary>
        event EventHandler Saved;

        /// <summary>
        /// Occurs when [saving].
        /// </summary>
        event CancelEventHandler Saving;

        /// <summary>
        /// Occurs when [loaded].
        /// </summary>
        event EventHandler Loaded;

        /// <summary>
        /// Occurs when [loading].
        /// </summary>
        event EventHandler Loading;

        /// <summary>
        /// Loads this instance.
        /// </summary>
        void Load();

        /// <summary>
        /// Saves this instance.
        /// </summary>
        void Save();
    }
}

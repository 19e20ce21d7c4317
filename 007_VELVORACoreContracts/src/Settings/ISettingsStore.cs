using System;
using System.ComponentModel;

namespace VELVORA.Core.Contracts.Settings
{
    public interface ISettingsStore
    {
        event EventHandler Loaded;
        /// <summary>
        /// The Loading and Saving handlers can cancel the operation.
        /// </summary>
        event CancelEventHandler Loading;
        event EventHandler Saved;
        event CancelEventHandler Saving;
        bool AutoSave { get; set; }
        string Name { get; }
        /// <summary>
        /// This is used when no stored data exists.
        /// </summary>
        object DefaultSettings { get; set; }
        /// <summary>
        /// This looks a container up by its identifier.
        /// </summary>
        ISettingsContainer GetContainerBy(string identifier);
        /// <summary>
        /// Gets a value indicating whether [exist data].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [exist data]; otherwise, <c>false</c>.
        /// </value>
        bool ExistData();

        /// <summary>
        /// Loads this instance.
        /// </summary>
        /// <returns></returns>
        object Load();

        /// <summary>
        /// Saves the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        void Save(object data);
        /// <summary>
        /// Rejects the changes and return the settings.
        /// </summary>
        /// <returns></returns>
        object RejectChanges();
    }
}

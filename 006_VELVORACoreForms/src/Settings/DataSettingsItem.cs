/*
 * A settings item with a given name whose data is read through getData and written back through
 * setData. Any control state can be stored this way without a dedicated item class.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.Core.Forms.Settings
{
    /// <summary>
    /// Settings item of a control whose data is read and written through the given callbacks.
    /// </summary>
    public class DataSettingsItem : ISettingsItem
    {
        private readonly Func<object> getData;
        private readonly Action<object> setData;

        public DataSettingsItem(string name, Control control, Func<object> getData, Action<object> setData)
        {
            Name = name;
            SettingsControl = control;
            this.getData = getData;
            this.setData = setData;
        }

        public string Name { get; }

        public string Control => SettingsControl.GetType().Name;

        public Control SettingsControl { get; }

        public object Tag { get; set; }

        public void RestoreSettings(object data) => setData(data);

        /// <summary>
        /// Saving depends only on the control: once it is disposed, the item reports that it cannot
        /// save.
        /// </summary>
        public bool CanSaveSettings() => !SettingsControl.IsDisposed;

        public object SaveSettings() => getData();
    }
}

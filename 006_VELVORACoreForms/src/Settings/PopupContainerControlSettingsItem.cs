/*
 * Keeps the width and height of the popup panel of a PopupContainerControl editor as a settings
 * entry, wrapping them in a PopupContainerControlSettings object on save and writing them back on
 * restore.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts.Settings;
using System.Drawing;

namespace VELVORA.Core.Forms.Settings
{
    public class PopupContainerControlSettingsItem : ISettingsItem
    {
        private readonly PopupContainerControl control;

        public PopupContainerControlSettingsItem(PopupContainerControl control, string name)
        {
            Name = name;
            this.control = control;
        }

        /// <summary>
        /// Reports the full name of the editor's runtime type, so a subclass gives its own name
        /// rather than the base type's.
        /// </summary>
        public string Control => control.GetType().ToString();

        public string Name { get; private set; }

        public object Tag { get; set; }
        public void RestoreSettings(object data)
        {
            // A direct cast, so data of any other type throws InvalidCastException, and null data
            // fails when its Size is read.
            var settings = (PopupContainerControlSettings)data;
            control.PopupContainerProperties.PopupControl.Size = settings.Size;
        }

        public object SaveSettings()
        {
            return new PopupContainerControlSettings(control.PopupContainerProperties.PopupControl.Size);
        }

        /// <summary>
        /// Saving is offered only while the editor is visible.
        /// </summary>
        public bool CanSaveSettings()
        {
            return control.Visible;
        }
    }
}

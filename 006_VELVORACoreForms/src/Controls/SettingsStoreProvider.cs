/*
 * Lets a component group other settings controls into one combined store, using a designer
 * extender property to choose the members. Turning the property on or off for a control gives it a
 * generated Ident if it has none, and adds or removes it from the member list. Reading this
 * provider's ControlSettings gathers each member's settings into a StoreSettings dictionary keyed
 * by Ident. Assigning it hands each stored entry back to the member with the same Ident.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// The designer shows ActivateStoreSettings on every control CanExtend accepts, reading and
    /// writing it through the Get/Set pair below.
    /// </summary>
    [ProvideProperty("ActivateStoreSettings", typeof(ISettingsControl))]
    public class SettingsStoreProvider : Component, IExtenderProvider, ISettingsControl
    {
        /// <summary>
        /// Keeps references in insertion order; the setter's Contains check stops the same control
        /// being added twice.
        /// </summary>
        private readonly List<ISettingsControl> storeSettings = new List<ISettingsControl>();

        #region Properties

        [DefaultValue(false)]
        public bool GetActivateStoreSettings(ISettingsControl component)
        {
            return storeSettings.Contains(component);
        }

        public void SetActivateStoreSettings(ISettingsControl component, bool activate)
        {
            // The Ident is set even when deactivating, so every control the setter touches gets a
            // key usable in the dictionaries below.
            if (component.Ident == null || string.IsNullOrEmpty(component.Ident))
            {
                component.Ident = System.Guid.NewGuid().ToString();
            }

            if (activate && !storeSettings.Contains(component))
            {
                storeSettings.Add(component);
            }
            else if (!activate)
            {
                storeSettings.Remove(component);
            }
        }

        #endregion

        #region IExtenderProvider

        public bool CanExtend(object extendee)
        {
            // The provider excludes itself, since reading its own ControlSettings from inside the
            // member loop would recurse without end.
            return extendee is ISettingsControl && !(extendee == this);
        }

        #endregion

        #region ISettingsControl
        [DefaultValue(null)]
        public string Ident { get; set; }

        /// <summary>
        /// Returns null in designer mode.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public ControlSettings ControlSettings
        {
            get
            {
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return null;
                }

                var controlSettingsDict = new Dictionary<string, ControlSettings>();
                foreach (ISettingsControl c in this.storeSettings)
                {
                    // Add throws if two members share an Ident, or if an Ident is null.
                    controlSettingsDict.Add(c.Ident, c.ControlSettings);
                }

                var settings = new StoreSettings();
                settings.Settings = controlSettingsDict;
                return settings;
            }

            set
            {
                // Any value that is not a StoreSettings, null included, changes nothing.
                if (value is StoreSettings)
                {
                    var ident2IControl = new Dictionary<string, ISettingsControl>();
                    foreach (ISettingsControl c in storeSettings)
                    {
                        ident2IControl.Add(c.Ident, c);
                    }

                    var settings = (StoreSettings)value;
                    foreach (string s in settings.Settings.Keys)
                    {
                        // With stored keys {a, b} and members {b, c}, only b is updated; a is
                        // skipped and c keeps its settings.
                        if (ident2IControl.ContainsKey(s))
                        {
                            ident2IControl[s].ControlSettings = settings.Settings[s];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nothing to do since every child ISetting handles this on it's own.
        /// </summary>
        public void SaveSettings()
        {
            
        }

        /// <summary>
        /// Nothing to do since every child ISetting handles this on it's own.
        /// </summary>
        public void RestoreSettings()
        {
            
        }

        #endregion

        #region Nutzl

        [System.Serializable()]
        public class StoreSettings : ControlSettings
        {
            public Dictionary<string, ControlSettings> Settings { get; set; }

            public StoreSettings()
            {
                Version = "1";
            }
        }

        #endregion
    }
}

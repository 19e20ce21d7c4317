/*
 * Keeps named layouts of a DevExpress control that supports Xtra serialization, stored as byte
 * arrays in a dictionary. CurrentSettings is the live link to the control: reading it serializes
 * the current layout, and writing it restores a layout. So saving takes a snapshot and loading
 * replaces the control's layout. The name "Standard" is reserved: its dictionary entry only holds
 * null as a placeholder, its bytes live in defaultSettings, and SaveLayout and DeleteLayout ignore
 * it. SelectedLayout follows the last saved, loaded or deleted name.
 */
using System.Collections.Generic;
using DevExpress.Utils.Serializing;
using VELVORA.Core.Forms.Settings;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class LayoutSettingsInitializer : ILayoutSettingsManager
    {
        private const string STR_Standard = "Standard";
        private readonly ISupportXtraSerializer serializationSupporter;
        private Dictionary<string, byte[]> layoutSettings = new Dictionary<string, byte[]>();
        private XtraSerializationHelper pivotGridSerializationHelper = new XtraSerializationHelper();
        /// <summary>
        /// Stays null until SaveDefaultLayout is called.
        /// </summary>
        private byte[] defaultSettings;

        public string SelectedLayout { get; private set; }

        public Dictionary<string, byte[]> LayoutSettings
        {
            get { return layoutSettings; }
            // The setter swaps the whole dictionary, so the "Standard" placeholder is only added
            // back by the next SaveDefaultLayout.
            set { layoutSettings = value; }
        }

        public LayoutSettingsInitializer(ISupportXtraSerializer serializationSupporter)
        {
            this.serializationSupporter = serializationSupporter;
            AddDefaultSettingsItem();
        }

        public void SaveDefaultLayout()
        {
            defaultSettings = CurrentSettings;
            // Adds the placeholder again if the dictionary was replaced since construction.
            AddDefaultSettingsItem();
        }

        public void SaveLayout(string name)
        {
            if (!IsDefaultLayout(name))
            {
                SelectedLayout = name;
                // An existing name is overwritten; the name "Standard" does nothing here.
                layoutSettings[name] = CurrentSettings;
            }
        }

        private bool IsDefaultLayout(string name)
        {
            return name == STR_Standard;
        }

        public void LoadDefaultLayout()
        {
            SetLayout(STR_Standard, defaultSettings);
        }

        public void LoadLayout(string name)
        {
            if (IsDefaultLayout(name))
            {
                LoadDefaultLayout();
                return;
            }
            // An unknown name is ignored, and SelectedLayout stays as it was.
            if (layoutSettings.ContainsKey(name))
            {
                SetLayout(name, layoutSettings[name]);
            }
        }

        /// <summary>
        /// The parameter hides the dictionary field of the same name inside this method.
        /// </summary>
        private void SetLayout(string name, byte[] layoutSettings)
        {
            SelectedLayout = name;
            CurrentSettings = layoutSettings;
        }

        public void DeleteLayout(string name)
        {
            if (!IsDefaultLayout(name))
            {
                layoutSettings.Remove(name);
                // SelectedLayout is cleared even if the deleted name was not the selected one or
                // did not exist.
                SelectedLayout = null;
            }
        }

        private void AddDefaultSettingsItem()
        {
            // The key is added only when it is missing, with a null value, since the default bytes
            // are kept in defaultSettings.
            if (LayoutSettings == null || !LayoutSettings.ContainsKey(STR_Standard))
            {
                LayoutSettings.Add(STR_Standard, null);
            }
        }

        public byte[] CurrentSettings
        {
            get { return pivotGridSerializationHelper.GetByteArrayFromLayout(serializationSupporter); }
            set { pivotGridSerializationHelper.RestoreLayout(serializationSupporter, value); }
        }
    }
}

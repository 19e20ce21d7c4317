/*
 * Settings entry for the explorer control, named after the control and identified by its type
 * name. It takes part in saving only while the control is visible, and it returns no settings
 * data.
 */
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.TechnischeDatenExplorer
{
    internal class TechnDatenExplorerSettingsItem : ISettingsItem
    {
        private readonly TechnDatenExplorer technDatenExplorer;

        public string Name => technDatenExplorer.Name;
        /// <summary>
        /// Holds the control's runtime type name, fixed at construction.
        /// </summary>
        public string Control { get; }
        public object Tag { get; set; }

        public TechnDatenExplorerSettingsItem(TechnDatenExplorer technDatenExplorer)
        {
            this.technDatenExplorer = technDatenExplorer;
            Control = technDatenExplorer.GetType().Name;
        }

        public bool CanSaveSettings()
        {
            return technDatenExplorer.Visible;
        }
        
        public void RestoreSettings(object data)
        {
        }

        public object SaveSettings()
        {
            return null;
        }
    }
}

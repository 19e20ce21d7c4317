/*
 * Serializable settings for the address view: flags, a layout string, splitter state, optional
 * default ids, a dictionary of default values and a Version the constructor sets to 1.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [Serializable]
    public class GBAdresseSettings : BaseSettings
    {
        public bool PlzAutomatik { get; set; }

        public string DockLayout { get; set; }

        public bool SplitterCollapsed { get; set; }

        public int SplitterPosition { get; set; }

        [DefaultValue(false)]
        public bool IsIngModus { get; set; }

        /// <summary>
        /// Null means no default is set.
        /// </summary>
        public int? DefaultLandId { get; set; }

        public int? DefaultBundeslandId { get; set; }

        public int Version { get; set; }

        public Dictionary<string, object> DefaultERechnung { get; set; }

        public GBAdresseSettings()
        {
            this.Version = 1;
        }
    }
}

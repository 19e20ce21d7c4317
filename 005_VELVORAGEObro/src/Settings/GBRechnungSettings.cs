/*
 * Serializable settings that add grid and layout control strings to the base settings.
 */
using VELVORA.GEObüro.Windows.Forms;
using System;

namespace VELVORA.GEObüro.Settings
{
    [Serializable]
    public class GBRechnungSettings : BaseSettings
    {
        public string GridControlSettings { get; set; }
        public string LayoutControlSettings { get; set; }
    }
}

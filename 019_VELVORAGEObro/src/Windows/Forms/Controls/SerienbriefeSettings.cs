/*
 * Saved settings for the form-letter control: the base settings plus the optional EinzelAusgabe
 * flag.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    using VELVORA.GEObüro.Windows.Forms;
    using System;

    [Serializable]
    public class SerienbriefeSettings : BaseSettings
    {
        public bool? EinzelAusgabe { get; set; }
    }
}

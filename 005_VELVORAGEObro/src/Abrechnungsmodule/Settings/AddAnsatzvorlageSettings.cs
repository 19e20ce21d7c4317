using System;
using System.ComponentModel;
using System.Drawing;

namespace VELVORA.GEObüro.Abrechnungsmodule.Settings
{
    /// <summary>
    /// Soll die letzten Einstellungen von "Neuen Ansatz hinzufügen" Fenster speichern
    /// </summary>
    [Serializable]
    public class AddAnsatzvorlageSettings
    {
        #region Properties

        /// <summary>
        /// Liefert oder setzt die Einstellungen des LayoutControl im <see cref="Base.AddAnsatzvorlage"/> Formular
        /// </summary>
        [DefaultValue(null)]
        public string LayoutControlSettings { get; set; }
        /// <summary>
        /// Liefert oder setzt die Einstellung des AnsatzvorlagenGrid im <see cref="Base.AddAnsatzvorlage"/> Formular
        /// </summary>
        [DefaultValue(null)]
        public string AnsatzvorlagenGridLayout { get; set; }
        /// <summary>
        /// Soll die Größe des Controls im <see cref="Base.AddAnsatzvorlage"/> Formular liefern/setzen
        /// </summary>
        [DefaultValue(null)]
        public Size ControlSize { get; set; }
        #endregion
    }
}

using System.ComponentModel;
using VELVORA.GEObüro.ML;
using VELVORA.Core;

namespace VELVORA.Zeiterfassung {

    /// <summary>
    /// Liste der möglichen Status der Zeiterfassung.
    /// </summary>
    [TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
    public enum STATUS {
        /// <summary>
        /// Wert in der Datenbank 0.
        /// </summary>
        [ml_Description(4826, "Abwesend")]
        Abwesend = 0, 
        /// <summary>
        /// Wert in der Datenbank 1.
        /// </summary>
        [ml_Description(4827, "Anwesend")]
        Anwesend = 1, 
        /// <summary>
        /// Wert in der Datenbank 2.
        /// </summary>
        [ml_Description(4828, "Busy")]
        Busy = 2
    }
}

/*
 * Fee rate levels from Mindestsatz (0) to Frei (3). Some Description texts differ from the member
 * names; for example, Mindestsatz carries "Basishonorarsatz".
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.HOAI.Enums
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum Satz
    {
        [Description("Basishonorarsatz")]
        Mindestsatz,
        [ml_Description(5581, "Mittelsatz")]
        Mittelsatz,
        [Description("Oberer Honorarsatz")]
        Höchstsatz,
        [ml_Description(5583, "frei vereinbart")]
        Frei
    }
}

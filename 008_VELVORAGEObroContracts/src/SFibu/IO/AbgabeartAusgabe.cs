/*
 * Three-way output choice whose explicit values are declared in descending order; Nein is 0, so an
 * unset field means Nein.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum AbgabeartAusgabe
    {
        [Description("Nummer")]
        Nummer = 2,
        [Description("Bezeichnung")]
        Bezeichnung = 1,
        [Description("Nein")]
        Nein = 0
    }
}

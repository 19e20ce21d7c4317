/*
 * Same members and Description patterns as AKDFFormate, declared as a separate type.
 */
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public enum Hiz2Formate
    {
        [Description("FFF-F-VVV-P")]
        FFFFVVVP,
        [Description("FFFFFFVVVVP")]
        FFFFFFVVVVP,
    }
}

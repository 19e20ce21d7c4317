/*
 * Two format choices; each Description holds its letter pattern, one with dashes and one without.
 */
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public enum AKDFFormate
    {
        [Description("FFF-F-VVV-P")]
        FFFFVVVP,
        [Description("FFFFFFVVVVP")]
        FFFFFFVVVVP,
    }
}

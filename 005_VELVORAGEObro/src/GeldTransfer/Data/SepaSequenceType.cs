/*
 * SEPA direct-debit sequence types, using the scheme's own codes: FRST for the first collection,
 * RCUR for a recurring one, OOFF for a one-off and FNAL for the final one.
 */
using VELVORA.GEObüro.ML;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.GeldTransfer.Data
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum SepaSequenceType
    {
        [ml_Description(5588, "Erster wiederkehrender Einzug")]
        FRST,
        [ml_Description(5589, "Folgender wiederkehrender Einzug")]
        RCUR,
        [ml_Description(5590, "Einmaliger Einzug")]
        OOFF,
        [ml_Description(5591, "Letztmaliger Einzug")]
        FNAL
    }
}

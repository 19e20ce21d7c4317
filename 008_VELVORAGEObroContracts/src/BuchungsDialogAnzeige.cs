/*
 * Three display modes, Nie, Nur_bei_offenen_Buchungen and Immer, with implicit values 0, 1 and 2.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum BuchungsDialogAnzeige
    {
        Nie,
        Nur_bei_offenen_Buchungen,
        Immer
    }
}

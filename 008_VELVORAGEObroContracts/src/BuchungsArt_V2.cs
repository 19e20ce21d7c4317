/*
 * Booking kinds whose fixed integers group by range. Umbuchung, Ausbuchung and Zahlung are
 * negative and Invalid is zero. Erlös, Auslagen and Abschlag_angerechnet_netto are 1 to 3, the
 * Umsatzsteuer variants are 100 to 102, and Abschlag_angerechnet and Mahngebühren are 200 and 201.
 * Each member carries an ml_Description made of a number and German default text.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;
using MultiLang;

namespace VELVORA.GEObüro.Contracts
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum BuchungsArt_V2
    {
        [ml_Description(5489, "Umbuchung")]
        Umbuchung = -3,
        [ml_Description(5490, "Ausbuchung")]
        Ausbuchung = -2,
        [ml_Description(5491, "Zahlung")]
        Zahlung = -1,
        [ml_Description(5492, "Invalid")]
        Invalid = 0,
        [ml_Description(1823, "Erlös")]
        Erlös = 1,
        [ml_Description(1553, "Auslagen")]
        Auslagen = 2,
        [ml_Description(5493, "Abschlag angerechnet netto")]
        Abschlag_angerechnet_netto = 3,
        [ml_Description(1501, "Umsatzsteuer")]
        Umsatzsteuer = 100,
        [ml_Description(5494, "Umsatzsteuer nachgefordert")]
        Umsatzsteuer_nachgefordert = 101,
        [ml_Description(5495, "Umsatzsteuer angerechnet")]
        Umsatzsteuer_angerechnet = 102,
        [ml_Description(5496, "Abschlag angerechnet")]
        Abschlag_angerechnet = 200,
        [ml_Description(2823, "Mahngebühren")]
        Mahngebühren = 201,
    }
}

/*
 * Account types whose values start at 2: Bank is 2 and each later member counts up by one, so
 * Anlagen is 7.
 */
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts
{
    public enum KontoTyp
    {
        [Description("Bankkonto")]
        Bank = 2,
        /// <summary>
        /// Description texts differ from member names for Bank and Kostenkonto, so UI labels and
        /// code names do not match.
        /// </summary>
        [Description("Aufwandskonto")]
        Kostenkonto,
        [Description("Erlöskonto")]
        Erlöskonto,
        [Description("Kreditor")]
        Kreditor,
        [Description("Debitor")]
        Debitor,
        [Description("Anlagen")]
        Anlagen
    }
}

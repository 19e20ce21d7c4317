/*
 * Exposes six read-only values: one int, TelefonIntern, three strings, and two booleans,
 * ReplaceAmt and AddOrtsKennziffer.
 */
namespace VELVORA.Core.Contracts.Phone
{
    public interface ICallerParameter
    {
        int TelefonIntern { get; }
        string FernAmtskennziffer { get; }
        string OrtsAmtskennziffer { get; }
        bool ReplaceAmt { get; }
        bool AddOrtsKennziffer { get; }
        string Ortskennzahl { get; }
    }

}

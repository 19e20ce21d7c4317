/*
 * Holds the document totals of one XRechnung as read-only decimals: net sum, document charges, net
 * allowances, VAT base, VAT, grand total, the amount already paid and the amount still due.
 */
namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// The document totals of an XRechnung.
    /// </summary>
    public interface IXRechnungSummen
    {
        decimal SummeNetto { get; }
        decimal SummeDokumentenAbgaben { get; }
        decimal SummeNettoNachlässe { get; }
        decimal SummeUstBasis { get; }
        decimal SummeUst { get; }
        decimal SummeRechnungGesamt { get; }
        decimal BetragBereitsGezahlt { get; }
        decimal BetragAusstehend { get; }
    }
}
